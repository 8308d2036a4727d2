/*
 * Exposes whether probe and shoulder box are connected, the shoulder box and short extension cable
 * states, and an event carrying both connection flags; ICalibrationSetup declares every one of
 * these members too.
 */
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Common.Calibration;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The probe shoulder box status of an instrument.
    /// </summary>
    public interface IProbeShoulderBoxStatus
    {
        void Load();

        event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        void Apply();

        bool ProbeStatusOn { get; }

        bool ShoulderBoxStatusOn { get; }

        void Reload();

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        ShortExtensionCableStatus ShortExtensionCableStatus { get; }
    }
}
