namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers a wideband absorbance.
    /// </summary>
    public delegate void NewWideBandAbsorbanceMeasurement(double[] frequencies, double[] absorbance, double measuredPressure, int measuredClicks, int rejectedClicks, int pressureDifference);
}
