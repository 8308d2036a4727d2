namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a patulous tube sample.
    /// </summary>
    public delegate void NewEtfPatulousMeasurementDelegate(int time, double compliance);
}
