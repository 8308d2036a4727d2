namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// How the frequency bands of a test were chosen: the standard bands around the centre
    /// frequencies, half octave bands, or bands the user typed (custom, shown with a selection box).
    /// </summary>
    public enum BandInformation
    {
        None = 0,
        CenterFrequency = 1,
        CENTER = CenterFrequency,
        Center = CenterFrequency,
        Custom = 2,
        COSTUM = Custom,
        FullBand = Custom,
        HalfOctave = 3,
        HALF_OCTAVE = HalfOctave,
        AssemblyBasedHalfOctave = HalfOctave
    }
}
