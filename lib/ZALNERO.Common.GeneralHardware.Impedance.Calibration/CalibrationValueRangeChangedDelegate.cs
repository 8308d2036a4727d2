using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Tells that a calibration value left or entered its range.
    /// </summary>
    public delegate void CalibrationValueRangeChangedDelegate(ErrorRange errorRange, double limit);
}
