using System.Collections.Generic;

namespace SELDAVEX.Database.NoahDatabaseNext.Interfaces
{
    /// <summary>
    /// A protocol a module registers, with the data types it uses.
    /// </summary>
    public interface IModuleRegistrationProtocol
    {
        int Number { get; }

        IList<IModuleRegistrationDataType> DataTypes { get; }
    }
}
