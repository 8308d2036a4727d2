using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The data management of an instrument.
    /// </summary>
    public interface IDataManagement
    {
        void RestoreData(string sourceDirectory);

        Stream ReadFile(int fileId);

        void WriteFile(Stream data, int fileId);

        string GetFileName(int fileId);

        IEnumerable<int> FileIds { get; }

        void ResetClientIDCounter();

        int RemoveAllClients();

        /// <summary>Copies the instrument's files to a directory.</summary>
        void BackupData(string destinationDirectory);
    }
}
