namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The measurement ids of the instrument's hardware calibrations (the calibration family in the
    /// upper half, as the other calibration ids).
    /// </summary>
    public enum MeasurementIds
    {
        /// <summary>Output level calibration.</summary>
        OutputCalibration = 0x40010001,

        /// <summary>Pressure sensor calibration.</summary>
        PressureCalibration = 0x40020003,

        /// <summary>Volume (cavity) calibration.</summary>
        VolumeCalibration = 0x40020004,

        /// <summary>Pump and pressure test.</summary>
        PressureTest = 0x40020005
    }
}
