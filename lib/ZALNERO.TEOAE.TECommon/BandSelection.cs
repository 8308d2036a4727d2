namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The bands the advanced band view draws: the test's own bands or bands of an octave
    /// fraction across the licensed range.
    /// </summary>
    public enum BandSelection
    {
        None = 0,
        OriginalBars = 1,
        OneOctave = 2,
        TwoOctave = 3,
        ThirdOctave = 4,
        SixthOctave = 5,
        TwelfthOctave = 6,
        Clinical = 7
    }
}
