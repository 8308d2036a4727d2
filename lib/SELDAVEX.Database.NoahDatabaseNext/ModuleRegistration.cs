/*
 * Holds one module's registration details and hands them to NoahModuleRegistry. Callers fill
 * ModuleData and then call Register, and Unregister removes the entry by the same manufacturer and
 * module ids. CreateDateType and CreateProtocol only build small read-only value objects for the
 * caller, and nothing here stores them in ModuleData.
 */
using System.Collections.Generic;
using NoahStandIn;
using SELDAVEX.Database.NoahDatabaseNext.Interfaces;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// A module's registration in Noah's module registry.
    /// </summary>
    public class ModuleRegistration : IModuleRegistration
    {
        /// <summary>
        /// One data object per registration, created with the instance; callers write its fields
        /// before Register.
        /// </summary>
        public ModuleRegistrationData ModuleData { get; } = new ModuleRegistrationData();

        /// <summary>
        /// Registers the module; a module without manufacturer or module id is refused.
        /// </summary>
        public bool Register()
        {
            // Either id at 0 returns false before the registry is touched, e.g. ManufacturerId 22
            // with ManufacturerModuleId 0.
            if (ModuleData.ManufacturerId == 0 || ModuleData.ManufacturerModuleId == 0)
            {
                return false;
            }

            NoahModuleRegistry.Register(ModuleData.ManufacturerId, ModuleData.ManufacturerModuleId, ModuleData.ModuleName, ModuleData.ExePath, ModuleData.ButtonDLLPath, ModuleData.Version);
            return true;
        }

        public bool Unregister()
        {
            // Passes on the registry's own result.
            return NoahModuleRegistry.Unregister(ModuleData.ManufacturerId, ModuleData.ManufacturerModuleId);
        }

        public IModuleRegistrationDataType CreateDateType(int format, int code)
        {
            return new RegistrationDataType(format, code);
        }

        public IModuleRegistrationProtocol CreateProtocol(int protocolNumber, List<IModuleRegistrationDataType> dataTypes)
        {
            return new RegistrationProtocol(protocolNumber, dataTypes);
        }

        private class RegistrationDataType : IModuleRegistrationDataType
        {
            public RegistrationDataType(int format, int code)
            {
                Format = format;
                Code = code;
            }

            public int Format { get; }

            public int Code { get; }
        }

        private class RegistrationProtocol : IModuleRegistrationProtocol
        {
            /// <summary>
            /// Keeps the caller's list reference, so later changes to that list show in DataTypes.
            /// </summary>
            public RegistrationProtocol(int number, IList<IModuleRegistrationDataType> dataTypes)
            {
                Number = number;
                DataTypes = dataTypes;
            }

            public int Number { get; }

            public IList<IModuleRegistrationDataType> DataTypes { get; }
        }
    }
}
