/*
 * Creates hardware objects from an id; the legacy variant also takes a module id and a comport
 * number.
 */
using ZALNERO.Common.GeneralHardware;
using SELDAVEX.Common.DatabaseInterface;


namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IHardwareCreator
    {
        IGeneralHardware CreateHardware(HardwareId hardwareId);
        IGeneralHardware CreateLegacyHardware(HardwareId hardwareId, ModuleId moduleId, int comport);
    }
}
