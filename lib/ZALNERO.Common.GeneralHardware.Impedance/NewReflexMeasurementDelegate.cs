namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// Delivers a reflex sample.
    /// </summary>
    public delegate void NewReflexMeasurementDelegate(int time, double impedance, double stimulusLevel, double pressureLevel);
}
