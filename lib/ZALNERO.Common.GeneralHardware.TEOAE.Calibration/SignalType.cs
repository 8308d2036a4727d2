namespace ZALNERO.Common.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// The stimulus signals of TEOAE tests.
    /// </summary>
    public enum SignalType
    {
    }
}
