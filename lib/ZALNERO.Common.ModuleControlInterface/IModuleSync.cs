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

        /// <summary>Makes an instrument session of this module ready to be saved.</summary>
        void PrepareSyncData(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session);

        /// <summary>The ear whose data of the prepared session is processed next.</summary>
        ZALNERO.Common.GeneralHardware.DeviceSync.Side CurrentSide { set; }

        /// <summary>Writes the setup of the named protocol into an instrument protocol.</summary>
        void GetProtocolSetup(string protocolName, ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol protocol);
    }
}
