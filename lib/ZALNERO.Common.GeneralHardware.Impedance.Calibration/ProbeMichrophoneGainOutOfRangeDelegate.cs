using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Tells that the probe microphone gain is out of range.
    /// </summary>
    public delegate void ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRange, double limit);
}
