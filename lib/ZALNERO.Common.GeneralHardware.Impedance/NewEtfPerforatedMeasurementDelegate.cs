namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a perforated drum sample.
    /// </summary>
    public delegate void NewEtfPerforatedMeasurementDelegate(int time, double compliance);
}
