/*
 * Holds a platform name and firmware version string, both set only by the constructor.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	class PlatformInformation {
		public PlatformInformation(string name, string firmwareVersion) {
			Name=name;
			FirmwareVersion=firmwareVersion;
		}
		
		public string Name { get; private set; }
		public string FirmwareVersion { get; private set; }
	}
}
