namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers an ESRT sample: its time (ms) and the two values the instrument reports with it
    /// (compliance and pressure).
    /// </summary>
    public delegate void NewESTRMeasurementDelegate(int time, int compliance, int pressure);
}
