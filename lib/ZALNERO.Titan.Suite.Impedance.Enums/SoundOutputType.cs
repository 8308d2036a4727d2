namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The two sound outputs of the probe, by the numbers of the instrument's outputs: A the
    /// ipsilateral, B the contralateral one.
    /// </summary>
    public enum SoundOutputType
    {
        B = 0,
        A = 1,
    }
}
