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

        void BootedWithCalibrationFirmware();

        void BootedWithImpFirmware();

        event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        Impedance.Calibration.IImpedanceSetup ImpedanceSetup { get; }

        ABRIS.Calibration.IAbrisSetup AbrisSetup { get; }

        OAE.Calibration.IDpoaeSetup DpoaeSetup { get; }

        TransducerType this[OutputTransducer output] { get; set; }

        void Apply();

        bool ProbeStatusOn { get; }

        bool ShoulderBoxStatusOn { get; }

        void Reload();

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        CableType CableType { get; }

        ShortExtensionCableStatus ShortExtensionCableStatus { get; }
    }
}
