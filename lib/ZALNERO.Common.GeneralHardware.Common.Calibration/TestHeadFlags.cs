using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.Common.Calibration
{
    /// <summary>
    /// The shoulder box states of the calibration test head.
    /// </summary>
    public static class TestHeadFlags
    {
        /// <summary>No test head (shoulder box) is present.</summary>
        public const ShoulderBoxStatus NoHead = ShoulderBoxStatus.ShoulderBoxNotPresent;
    }
}
