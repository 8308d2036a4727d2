namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Delivers the clicks of a wideband calibration.
    /// </summary>
    public delegate void NewCalibrationClickData(int[] clickData, bool largeDiameter, bool longTube, float tubeDiameter, int probeSN, short hwVersion, short fwVersion);
}
