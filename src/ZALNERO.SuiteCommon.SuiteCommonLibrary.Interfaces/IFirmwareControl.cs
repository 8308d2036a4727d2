/*
 * Firmware contract: a list of name and version pairs, a minimum version per hardware, whether a
 * hardware id allows an update, and the update itself.
 */
using ZALNERO.Common.GeneralHardware;
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IFirmwareControl
    {
        System.Collections.Generic.List<Tuple<string, Version>> Versions { get; }
        Version MinmumFirmwareVersion(IGeneralHardware hardware);
        bool CanUpdateFirmware(HardwareId hardwareId);
        bool UpdateFirmware(IGeneralHardware hardware);
    }
}
