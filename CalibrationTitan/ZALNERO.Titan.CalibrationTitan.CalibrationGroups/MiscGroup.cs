/*
 * Defines the miscellaneous group of service and settings pages: hardware service, screen capture,
 * protocol backup, calibration data and Bluetooth settings. The constructor passes the
 * service-mode flag to the hardware and Bluetooth pages.
 */
using System.Collections.Generic;
using Seldavex.Titan.TitanPlatformCalibration.Miscellaneous;
using ZALNERO.Common.UI.CalibrationUi;
using ICalibrationControl = ZALNERO.Common.UI.CalibrationUi.ICalibrationControl;
using ZALNERO.Titan.CalibrationTitan.Miscellaneous;
using ZALNERO.Common.UI.CalibrationUi.Hardware;
using ZALNERO.Common.UI.CalibrationUi.Impedance;

namespace ZALNERO.Titan.CalibrationTitan.CalibrationGroups
{
    class MiscGroup : ICalibrationGroup
    {
        readonly HardwareService hardwareSettings;
        readonly CalibrationData calibrationData;
        readonly BlueToothSettings bluetoothSettings;
        readonly ScreenCapture screenCapture = new ScreenCapture();
		readonly ProtocolBackup protocolBackup = new ProtocolBackup();

        public MiscGroup(bool serviceMode)
        {
			hardwareSettings = new HardwareService(serviceMode);
            bluetoothSettings = new BlueToothSettings(serviceMode);

            // The calibration data page is created only in service mode. Otherwise the field stays
            // null and Controls yields that null as it is, in fourth place.
            if (serviceMode)
            {
				calibrationData = new CalibrationData();
            }
        }

        public IEnumerable<ICalibrationControl> Controls
        {
            get
            {
                yield return hardwareSettings;
				yield return screenCapture;
                yield return protocolBackup;
                yield return calibrationData;
                yield return bluetoothSettings;
            }
        }

        public override string ToString()
        {
            return Seldavex.Titan.TitanPlatformCalibration.Properties.Resources.Misc;
        }
    }
}
