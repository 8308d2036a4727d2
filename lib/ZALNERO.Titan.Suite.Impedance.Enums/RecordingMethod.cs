namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The frequency resolution a wideband measurement is recorded at, in parts of an octave.
    /// </summary>
    public enum RecordingMethod
    {
        Octave_1_3 = 0,
        Octave_1_6 = 1,
        Octave_1_12 = 2,
        Octave_1_24 = 3,
    }
}
