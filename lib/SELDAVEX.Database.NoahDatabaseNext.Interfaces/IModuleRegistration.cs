using System.Collections.Generic;

namespace SELDAVEX.Database.NoahDatabaseNext.Interfaces
{
    /// <summary>
    /// A module's registration with Noah 4: its data, and registering or removing it.
    /// </summary>
    public interface IModuleRegistration
    {
        ModuleRegistrationData ModuleData { get; }

        /// <summary>Registers the module; false when Noah refused.</summary>
        bool Register();

        /// <summary>Removes the module's registration; false when it was not registered.</summary>
        bool Unregister();

        IModuleRegistrationDataType CreateDateType(int format, int code);

        IModuleRegistrationProtocol CreateProtocol(int protocolNumber, List<IModuleRegistrationDataType> dataTypes);
    }
}
