using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Thrown when the device's firmware is older than a function needs.
    /// </summary>
    [Serializable]
    public class NotSupportedByFirmwareException : GeneralHardwareException
    {
        /// <summary>
        /// Creates the exception for the firmware version needed.
        /// </summary>
        public NotSupportedByFirmwareException(Version requiredVersion)
            : base(string.Format("Firmware version {0} or later is needed.", requiredVersion))
        {
            RequiredVersion = requiredVersion;
        }

        /// <summary>Gets the firmware version needed.</summary>
        public Version RequiredVersion { get; }
    }
}
