namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers the result of a swept probe tone test.
    /// </summary>
    public delegate void SweptProbeToneResultDelegate(int crossOverFrequency);
}
