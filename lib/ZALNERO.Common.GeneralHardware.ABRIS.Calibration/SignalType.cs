namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The stimulus signals of ABRIS tests.
    /// </summary>
    public enum SignalType
    {
    }
}
