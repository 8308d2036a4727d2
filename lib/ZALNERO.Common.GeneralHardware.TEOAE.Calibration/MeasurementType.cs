namespace ZALNERO.Common.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// The measurement ids of the TEOAE calibrations (the TEOAE module in the upper half).
    /// </summary>
    public enum MeasurementType
    {
        /// <summary>The TEOAE probe calibration.</summary>
        TeoaeCalibration = 0x40080001
    }
}
