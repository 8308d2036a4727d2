namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers an ESRT sample.
    /// </summary>
    public delegate void NewESTRMeasurementDelegate(int time, double frequency, double compliance);
}
