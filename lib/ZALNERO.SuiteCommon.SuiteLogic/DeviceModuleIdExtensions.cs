using DeviceModuleId = ZALNERO.Common.GeneralHardware.DeviceSync.ModuleId;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    /// <summary>
    /// Turns the suite's module id into the id the instrument files that module's records under.
    /// </summary>
    public static class DeviceModuleIdExtensions
    {
        /// <summary>
        /// The instrument's id of the module; <see cref="DeviceModuleId.NullModule"/> for a module
        /// the instrument keeps no records of.
        /// </summary>
        public static DeviceModuleId ToDeviceModuleId(this ModuleId moduleId)
        {
            switch (moduleId)
            {
                case ModuleId.IMP:
                    return DeviceModuleId.Tymp;
                case ModuleId.DPOAE:
                    return DeviceModuleId.DPGram;
                case ModuleId.TEOAE:
                    return DeviceModuleId.TeoaeStandardApplet;
                case ModuleId.ABRIS:
                    return DeviceModuleId.ABRIS;
                default:
                    return DeviceModuleId.NullModule;
            }
        }
    }
}
