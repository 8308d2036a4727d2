/*
 * Reports the firmware version held in the upgrade file for a connected device and pushes that
 * firmware to it. MinmumFirmwareVersion builds an upgrader from the device's current firmware
 * version and stores the upgrader's version list in Versions, which stays null until that method
 * has run. UpdateFirmware disconnects before anything else and then sends through a separate
 * update target.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace TitanConfiguration
{
	internal class FirmwareControl : IFirmwareControl
	{
		public List<Tuple<string, Version>> Versions { get; private set; }

		public Version MinmumFirmwareVersion(IGeneralHardware hardware)
		{
			var upgrader = new FirmwareUpgrader(hardware.GetInterface<IVersionInfo>().FirmwareVersion);
			Version fileFirmwareVersion = upgrader.GetFileFirmwareVersion();
			Versions = upgrader.Versions;
			return fileFirmwareVersion;
		}

		public bool CanUpdateFirmware(HardwareId hardwareId)
		{
			return true;
		}

		public bool UpdateFirmware(IGeneralHardware hardware)
		{
			// The serial is read before disconnecting because the update target is built from the
			// serial number alone.
			long serial = hardware.Serial;
			hardware.Disconnect();

			Version version = hardware.GetInterface<IVersionInfo>().FirmwareVersion;

			var titanHardware = new ZALNERO.Common.FirmwareUpdate.Titan.TitanHardware(serial);
			new FirmwareUpgrader(version).LoadFirmware(titanHardware);
			titanHardware.Send();

			return true;
		}
	}
}
