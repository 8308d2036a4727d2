using ZALNERO.Common.GeneralHardware.Common.Calibration;

namespace ZALNERO.Common.GeneralHardware.Calibration
{
    /// <summary>
    /// The calibration data of an instrument.
    /// </summary>
    public interface ICalibrationData
    {
        void GetAllCalibrationData(string path);

        void SetAllCalibrationData(string path);
    }
}
