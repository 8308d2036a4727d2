namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a reflex latency.
    /// </summary>
    public delegate void NewLatencyMeasurementDelegate(double latency);
}
