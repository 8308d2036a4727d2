namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a swept probe tone point.
    /// </summary>
    public delegate void NewSweptProbeToneMeasurementDelegate(double pressure, double impedance, double phase);
}
