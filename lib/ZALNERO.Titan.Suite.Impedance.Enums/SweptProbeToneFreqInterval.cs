namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The frequency steps of a swept probe-tone test.
    /// </summary>
    public enum SweptProbeToneFreqInterval
    {
        Linear = Norm,
        Norm = 0,
        Steps = 1,
    }
}
