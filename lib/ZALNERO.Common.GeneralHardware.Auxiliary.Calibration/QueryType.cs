namespace ZALNERO.Common.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// The measurement ids of the auxiliary calibrations.
    /// </summary>
    public enum QueryType
    {
        /// <summary>The click monitor calibration.</summary>
        ClickMonitorCalibration = 0x40070001
    }
}
