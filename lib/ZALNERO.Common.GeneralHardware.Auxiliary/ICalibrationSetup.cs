using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Common.Calibration;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The calibration setup of an instrument.
    /// </summary>
    public interface ICalibrationSetup
    {
        void Load();

        event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        void Apply();

        bool ProbeStatusOn { get; }

        bool ShoulderBoxStatusOn { get; }

        void Reload();

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        CableType CableType { get; }

        ShortExtensionCableStatus ShortExtensionCableStatus { get; }
    }
}
