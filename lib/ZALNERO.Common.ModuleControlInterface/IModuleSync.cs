using System;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.ModuleControlInterface
{
    /// <summary>
    /// What the suite needs of a module to move sessions between the instrument and the database.
    /// </summary>
    public interface IModuleSync
    {
        /// <summary>Saves the data made ready from the instrument as a session of the client.</summary>
        void SaveToDatabase(IPatient patient, DateTime createDate);
    }
}
