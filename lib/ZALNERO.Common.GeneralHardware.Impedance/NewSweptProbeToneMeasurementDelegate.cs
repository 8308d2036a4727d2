namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a swept probe tone point.
    /// </summary>
    public delegate void NewSweptProbeToneMeasurementDelegate(int frequency, double impedance, double phase);
}
