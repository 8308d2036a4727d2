namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers a wideband reflex.
    /// </summary>
    public delegate void NewWideBandReflexMeasurement(double[] frequencies, double[] absorbanceData, int startTime, int endTime, double[] reflexData, int stimulusLevel);
}
