/*
 * Device-side patient storage contract. It lists, saves, loads and removes patients. It walks from
 * a patient to its combined sessions, and from a combined session to its sessions. It fetches
 * protocol name and XML, or session bytes as a BinaryReader, by integer file id. SavePatient
 * reports list changes through its ref flag.
 */
using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal interface IPatientLoadSaveStrategy
    {
        IEnumerable<SyncPatient> LoadList();

        void SaveList(IEnumerable<SyncPatient> patients);

        void LoadPatient(SyncPatient patient);

        void SavePatient(SyncPatient patient, ref bool listChanged);

        void RemovePatient(SyncPatient patient);

        IEnumerable<SyncCombinedSession> LoadData();

        IEnumerable<SyncCombinedSession> LoadSessionList(SyncPatient patient);

        IEnumerable<SyncSession> LoadCombinedSession(SyncCombinedSession combinedSession);

        void LoadProtocolData(int fileId, out string protocolName, out Stream xmlData);

        void RemoveCombinedSessions(SyncPatient patient, IEnumerable<ICombinedSession> combinedSessions);

        BinaryReader LoadSessionData(int fileId);
    }
}
