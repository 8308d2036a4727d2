namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a tympanogram point.
    /// </summary>
    public delegate void NewTympMeasurementDelegate(double pressure, double impedance, double phase);
}
