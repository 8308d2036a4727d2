namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The stimulus signals of impedance tests.
    /// </summary>
    public enum SignalType
    {
    }
}
