using System;

namespace ZALNERO.Common.FirmwareUpdate.Interfaces
{
    /// <summary>
    /// An instrument whose firmware can be updated: the version it runs, the version of the
    /// firmware files loaded for it and the sending of those files.
    /// </summary>
    public interface IHardware
    {
        /// <summary>
        /// Whether the instrument answered when it was looked for.
        /// </summary>
        bool Detected { get; }

        /// <summary>
        /// The firmware version the instrument runs; 0.0 when it was not detected.
        /// </summary>
        Version HardwareFirmwareVersion { get; }

        /// <summary>
        /// The firmware version of the loaded files; null until files are loaded.
        /// </summary>
        Version FileFirmwareVersion { get; }

        /// <summary>
        /// The format string that shows the firmware versions ({0} to {3}: major to revision).
        /// </summary>
        string VersionFormat { get; }

        /// <summary>
        /// Sends the loaded firmware files to the instrument.
        /// </summary>
        void Send();
    }
}
