using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    /// <summary>
    /// Licence questions asked of an instrument for a module.
    /// </summary>
    public static class HardwareLicenseExtensions
    {
        /// <summary>
        /// Whether the instrument holds the licence for the module (what lets data of the module
        /// be kept in a licensed database such as Echo's): for its general test type or its own module
        /// licence where the module has one, else for the instrument itself. False without an
        /// instrument or licence.
        /// </summary>
        public static bool HasEchoLicense(this IGeneralHardware hardware, ModuleId moduleId)
        {
            ILicense license = hardware?.GetInterface<ILicense>();
            if (license == null)
            {
                return false;
            }

            switch (moduleId)
            {
                case ModuleId.Impedance:
                case ModuleId.Fitting:
                case ModuleId.Speech:
                case ModuleId.Otoscope:
                    return license.IsLicensedGeneral(moduleId.ToGeneralTypes(), GeneralTypes.None);
                case ModuleId.DPOAE:
                    return license.IsLicensedGeneral(GeneralTypes.Dpoae, GeneralTypes.None);
                case ModuleId.TEOAE:
                    return license.IsLicensedGeneral(GeneralTypes.Teoae, GeneralTypes.None);
                case ModuleId.ABRIS:
                    return license.IsLicensedGeneral(GeneralTypes.Abris, GeneralTypes.None);
                default:
                    return license.IsLicensed(Types.Titan, Types.None);
            }
        }
    }
}
