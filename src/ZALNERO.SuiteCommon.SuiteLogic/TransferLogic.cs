/*
 * Copies recorded sessions from a connected device into the database and can then delete them from
 * the device. SetHardware attaches the device's sync interface and patient list.
 * FindQuickTransferClient picks the device client with the newest session and wraps its recent
 * sessions in a ClientHolder. DoTransfer sends each session through SendCombinedSession, saves it
 * through the matching module, and can then call Delete. Sessions that throw
 * HardwareErrorException are kept in failedSessions, so Delete leaves them on the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    public class TransferLogic
    {
        #region variables
        private readonly SELDAVEX.Common.DatabaseInterface.IDatabase database;
        private IDeviceSync deviceSync;
        /// <summary>
        /// Maps each module's device module ID, as given by ToDeviceModuleId, to that module's sync
        /// object.
        /// </summary>
        private readonly Dictionary<ModuleId, IModuleSync> moduleDictionary;
        private IPatientList hwPatientList;
        /// <summary>
        /// Cleared at the start of each transfer and read by Delete.
        /// </summary>
        private readonly List<ICombinedSession> failedSessions = new List<ICombinedSession>();
        #endregion

        #region constructer
        public TransferLogic(MainLogic mainLogic)
        {
            moduleDictionary = new Dictionary<ModuleId, IModuleSync>();
            foreach (var module in mainLogic.Modules)
            {
                if (module.ModuleId != SELDAVEX.Common.DatabaseInterface.ModuleId.None)
                {
                    // Dictionary.Add throws if two modules map to the same device module ID.
                    moduleDictionary.Add(module.ModuleId.ToDeviceModuleId(), module.ModuleSync);
                }
            }
            database = mainLogic.Database;
        }
        #endregion

        #region properties
        /// <summary>
        /// No method here resets it. Each processed session, skipped or not, increments it.
        /// </summary>
        public int SessionTransferCount { get; set; }
        #endregion

        #region public functions
        public ClientHolder FindQuickTransferClient()
        {
            // Stays null until SetHardware supplies a device with a patient list.
            if (hwPatientList == null)
            {
                return null;
            }
            // Reloads the list from the device on every call.
            hwPatientList.Load();

            // Sessions created more than seven days before now count as old. For example, noon on
            // the 10th gives a limit of noon on the 3rd.
            var dateLimit = DateTime.Now - new TimeSpan(7, 0, 0, 0, 0);
            // Pairs each session with its client, for clients whose UniqueId equals Guid.Empty.
            // The pairs are sorted by CreateDate, newest first, and the client of the first pair
            // is taken, so the owner of the newest session wins. A client with no sessions never
            // appears.
            var hwClient = (from clientSession in hwPatientList.Clients.Where(client => client.UniqueId == Guid.Empty).SelectMany(client => client.CombinedSessions.Select(session => new { client, session }))
                          orderby clientSession.session.CreateDate descending
                          select clientSession.client).FirstOrDefault();
            if (hwClient == null)
            {
                return null;
            }
            var oldSessions = new List<ICombinedSession>();
            foreach (var session in hwClient.CombinedSessions)
            {
                if (session.CreateDate < dateLimit)
                {
                    oldSessions.Add(session);
                }
            }
            foreach (var session in oldSessions)
            {
                // Old sessions are removed from the client's in-memory collection, so the holder
                // gets only sessions from the last seven days.
                hwClient.CombinedSessions.Remove(session);
            }
            if (hwClient == null || hwClient.CombinedSessions.Count == 0)
            {
                return null;
            }
            // HasOldSessions later stops Delete from removing this patient from the device once
            // its recent sessions are gone.
            var holder = new ClientHolder(database.SelectedPatient, hwClient, hwClient.CombinedSessions)
            {
                HasOldSessions = oldSessions.Count > 0
            };
            if (hwClient.CombinedSessions.Count == 0)
            {
                return null;
            }
            holder.RemovedExistingSessions();
            return holder;
        }

        public delegate void DownloadDelegate(int current);

        public event DownloadDelegate OnDownload;

        public void DoTransfer(ClientHolder hardwareClient, bool delete)
        {
            // Passes no skip callback.
            DoTransfer(new[] {hardwareClient}, null, delete);
        }
        #endregion

        #region local functions
        private void DoTransfer(IEnumerable<ClientHolder> syncClients, SessionSkippedDelegate sessionSkipped, bool delete)
        {
            var clients = syncClients as ClientHolder[] ?? syncClients.ToArray();
            failedSessions.Clear();
            foreach (var client in clients)
            {
                if (client == null)
                {
                    continue;
                }
                foreach (var hwSession in client.Sessions)
                {

                    // The listener gets the count before it is incremented, so a fresh instance
                    // reports 0 for the first session.
                    OnDownload?.Invoke(SessionTransferCount++);

                    // A session the client already has, matched by CreateDate, is neither sent nor
                    // saved.
                    if (client.SessionExists(hwSession.CreateDate))
                    {
                        if (sessionSkipped != null)
                        {
                            sessionSkipped(hwSession.CreateDate);
                        }
                        continue;
                    }

                    try
                    {
                        // deviceSync must already be set by SetHardware.
                        SendCombinedSession(deviceSync, hwSession);
                    }
                    catch (HardwareErrorException)
                    {
                        failedSessions.Add(hwSession);
                        continue;
                    }
                    // Saves through the first module that matches the session's first read
                    // session. If no module matches, nothing is saved.
                    foreach (var sync in moduleDictionary.Values)
                    {
                        if (IsSameModule(hwSession, sync))
                        {
                            sync.SaveToDatabase(client.DatabaseClient, hwSession.CreateDate);
                            break;
                        }
                    }
                }
            }
            // Deletion runs after every client has been handled, including sessions that were
            // skipped; failed sessions stay on the device.
            if (delete)
            {
                Delete(clients);
            }
        }

        private void Delete(IEnumerable<ClientHolder> syncClients)
        {
            var deleteSessions = new List<Tuple<IPatient, List<ICombinedSession>>>();
            // HasOldSessions is read from the first holder only and applies to all patients.
            bool hasOldSessions = syncClients.Count() > 0 ? syncClients.First().HasOldSessions : false;
            var clients = syncClients as ClientHolder[] ?? syncClients.ToArray();
            var hardwareClients = clients.Select(client => client.HardwareClient);
            // Handles only device patients that are, by Equals, the hardware client of some
            // holder.
            foreach (var patient in hwPatientList.Clients)
            {
                if (hardwareClients.Select(client => client).FirstOrDefault(client => Equals(client, patient)) == null)
                {
                    continue;
                }
                var holderSessions = clients.Where(holder => Equals(holder.HardwareClient, patient))
                    .Select(holder => holder.Sessions);
                bool first = true;
                Tuple<IPatient, List<ICombinedSession>> patientDeletion = null;
                foreach (var deviceSession in patient.CombinedSessions)
                {
                    if (first)
                    {
                        // An entry is created for each handled patient with at least one session,
                        // even if none of its sessions end up marked.
                        patientDeletion = new Tuple<IPatient, List<ICombinedSession>>(patient, new List<ICombinedSession>());
                        deleteSessions.Add(patientDeletion);
                        first = false;
                    }
                    foreach (var transferredSessions in holderSessions)
                    {
                        // A device session is marked when a holder for this patient has a session
                        // with the same CreateDate that was not in failedSessions.
                        if (transferredSessions.Any(transferred => transferred.CreateDate == deviceSession.CreateDate && !failedSessions.Contains(transferred)))
                        {
                            patientDeletion.Item2.Add(deviceSession);
                        }
                    }
                }
            }
            foreach (var sessions in deleteSessions)
            {
                sessions.Item1.RemoveCombinedSessions(sessions.Item2);
                // A patient is removed only when its device list is now empty and the first holder
                // had no old sessions.
                if (sessions.Item1 != null && sessions.Item1.CombinedSessions.Count == 0 && hasOldSessions == false)
                {
                    hwPatientList.RemovePatient(sessions.Item1);
                    hwPatientList.ListChanged = true;
                }
            }

            // Writes the list back once, after all removals.
            hwPatientList.Save();
            
        }

        private bool IsSameModule(ICombinedSession session, IModuleSync sync)
        {
            // Throws if the session holds no read sessions.
            var sessionModuleId = session.ReadSessions().First().ModuleId;
            // sync must also implement IModuleLogic, or the cast throws.
            var syncModuleId = ((IModuleLogic)sync).ModuleId.ToDeviceModuleId();
            return sessionModuleId.Equals(syncModuleId);
        }

        internal void SetHardware(IGeneralHardware hardware)
        {
            // Null hardware gives a null deviceSync, and the method returns below with
            // hwPatientList left as it was.
            deviceSync = hardware?.GetInterface<IDeviceSync>();
            // A removed device clears both fields, even if it returned an interface.
            if (hardware != null && hardware.ConnectionType == ConnectionType.Removed)
            {
                deviceSync = null;
                hwPatientList = null;
            }
            if (deviceSync == null)
            {
                return;
            }
            hwPatientList = deviceSync.PatientList;
        }

        private void SendCombinedSession(IDeviceSync device, ICombinedSession combinedSession)
        {
            var sessionModules = new Dictionary<ModuleId, IModuleSync>();
            foreach (var session in combinedSession.ReadSessions())
            {
                ModuleId key = session.ModuleId;
                // Read sessions of modules not in the dictionary are skipped.
                if (moduleDictionary.TryGetValue(key, out var module))
                {
                    module.PrepareSyncData(session);
                    // Each read session of a module is prepared, but the module is listed once for
                    // the side loops.
                    if (!sessionModules.ContainsKey(key))
                    {
                        sessionModules.Add(key, module);
                    }
                }
            }
            // Every module involved must have CurrentSide set before ProcessData runs for that
            // side. The left side is processed fully before the right.
            foreach (var module in sessionModules.Values)
            {
                module.CurrentSide = Side.Left;
            }
            combinedSession.ProcessData(device, Side.Left);
            foreach (var module in sessionModules.Values)
            {
                module.CurrentSide = Side.Right;
            }
            combinedSession.ProcessData(device, Side.Right);
        }
        #endregion
    }
}
