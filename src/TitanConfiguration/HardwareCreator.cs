/*
 * Maps a hardware id to a device object: a real Titan over USB, or simulated hardware for
 * SimulatedNeptune. Any other id throws ArgumentException. Legacy creation by module and COM port
 * is not supported and always throws NotSupportedException.
 */
using System;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Common.TitanHardware;

namespace TitanConfiguration
{
	public class HardwareCreator : IHardwareCreator
	{
		public IGeneralHardware CreateHardware(HardwareId hardwareId)
		{
			switch (hardwareId)
			{
				case HardwareId.Titan:
					return TitanHwCreator.CreateHardware(PcConnectionType.Usb);
				case HardwareId.SimulatedNeptune:
					return TitanHwCreator.CreateSimulatedHardware();
				default:
					throw new ArgumentException(@"Unsupported hardwareId");
			}
		}

		public IGeneralHardware CreateLegacyHardware(HardwareId hardwareId, ModuleId moduleId, int comport)
		{
			throw new NotSupportedException();
		}
	}
}
