using System;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The version info of an instrument.
    /// </summary>
    public interface IVersionInfo
    {
        System.Version HardwareVersion { get; }

        System.Version FirmwareVersion { get; }
    }
}
