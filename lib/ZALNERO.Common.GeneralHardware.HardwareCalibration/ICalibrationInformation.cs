using System;

namespace ZALNERO.Common.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// The calibration information of an instrument.
    /// </summary>
    public interface ICalibrationInformation
    {
        DateTime LastCalibrationDate { get; }

        DateTime NextCalibrationDate { get; set; }

        string CalibrationContact { get; set; }
    }
}
