/*
 * Tracks which hardware units are attached to the suite's modules and keeps looking for missing
 * ones on a background thread. Activate runs one seek pass on the calling thread and then starts
 * the seeking thread, which repeats SeekHardwareOnce about every five seconds until seeking is
 * cleared or no enabled, non-simulation module lacks connected hardware. Each pass creates or
 * reuses hardware objects in allUsedHardware, connects them, checks firmware, records them in
 * connectedHardware and assigns them to module logic. A lost connection removes the unit and
 * restarts seeking. Refused units are blacklisted until RemoveFromBlackList or Deactivate, and
 * per-module status is cached in ConnectionStatuses under connectionStatusesLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.DataLogging;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.License;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    internal class HardwareConnectionControl : IHardwareConnectionControl
    {
        private readonly ISuiteLogic suiteLogic;
        private readonly IHardwareCreator hardwareCreator;
        private readonly ISimulationModeControl simulationModeControl;

        /// <summary>
        /// Liste over hardware, som kører.
        /// </summary>
        private readonly Dictionary<HardwareId, IGeneralHardware> connectedHardware = new Dictionary<HardwareId, IGeneralHardware>();

        /// <summary>
        /// Liste over hardware objekter
        /// </summary>
        private readonly Dictionary<HardwareId, IGeneralHardware> allUsedHardware = new Dictionary<HardwareId, IGeneralHardware>();

        private readonly object connectionStatusesLock = new object();

        /// <summary>
        /// Når 'suiteLogic.SeekHardware' køres, så frigives 'HardwareControl.dictLogicUnits' (readonly List<LogicUnit> dictLogicUnits)
        /// først og efterfølgende tilføjes de som senest fundende, som er som at erklære at de er de aktive.
        /// Det 'blackList' skal så forhindre at der efteflgende tilføjes to gange.
        /// 'blackList' kan nulstilles med 'HardwareControl.ClearBlackList()'
        /// </summary>
        private readonly List<HardwareId> blackList = new List<HardwareId>();

        /// <summary>
        /// Starts with an empty delegate so it can be raised without a null check; ConnectingEvent
        /// and OnHardwareConnectionLost have no default and are raised with ?.Invoke.
        /// </summary>
        public event TransferredSessionReady OnTransferredSessionReady = delegate { };
        public event ConnectingDelegate ConnectingEvent;
        public event ConnectionLostDelegate OnHardwareConnectionLost;
        public event HardwareToTestScreenDelegate HardwareHasOpenDialog = delegate { };
        /// <summary>
        /// Remembers the handler attached to each unit's DataTransferEvent, so a later connection
        /// of the same id can detach the old handler before adding a new one; OnConnectionLost
        /// drops the entry.
        /// </summary>
        private readonly Dictionary<HardwareId, DataTransferDelegate> dataTransferDelegates = new Dictionary<HardwareId, DataTransferDelegate>();

        /// <summary>
        /// The property hands out the dictionary itself, so callers see later updates made by
        /// GetConnectionStatus(ModuleId), the seek passes and OnConnectionLost.
        /// </summary>
        public Dictionary<ModuleId, ConnectionStatus> ConnectionStatuses { get; } = new Dictionary<ModuleId, ConnectionStatus>();

        public HardwareConnectionControl(ISuiteLogic suiteLogic, IHardwareCreator hardwareCreator, ISimulationModeControl simulationModeControl)
        {
            this.suiteLogic = suiteLogic;
            this.hardwareCreator = hardwareCreator;
            this.simulationModeControl = simulationModeControl;
        }

        public void Activate()
        {
            // seeking must be true during this pass because SeekHardwareOnce returns early when it
            // is false; it is cleared again so SeekHardware below does not see a running seek and
            // actually starts the thread.
            seeking = true;
            SeekHardwareOnce();
            seeking = false;
            this.SeekHardware();
        }

        public void Deactivate()
        {
            // Clearing the flag stops a running seek thread at its next check, inside
            // SeekHardwareOnce or in the wait loop between passes.
            seeking = false;

            foreach (var hardware in connectedHardware.Values)
                hardware.Disconnect();
            connectedHardware.Clear();

            // Refused units are forgotten as well, so after the next Activate they are tried
            // again.
            blackList.Clear();
        }

        public void ReconnectHardware(IGeneralHardware hardware)
        {
            // A null argument is allowed: nothing is disconnected or unassigned, but the
            // lost-connection handling and a new seek still run.
            hardware?.Disconnect();

            foreach (var mod in suiteLogic.Modules)
            {
                // Unassigning the hardware makes the module count as lacking hardware, so the next
                // seek pass looks for a unit for it again.
                if (hardware != null && hardware == mod.Hardware)
                    mod.Hardware = null;
            }

            OnConnectionLost();
        }

        public void ReconnectAllHardware()
        {
            lock (connectionStatusesLock)
            {
                // Cached statuses are discarded so each module is evaluated afresh when next
                // queried.
                ConnectionStatuses.Clear();
            }

            // Makes the next CannotConnect call skip blacklisting once, so a unit refusing during
            // this forced reconnect is retried instead of blocked.
            firstTimeAfterReconnect = true;
            foreach (KeyValuePair<HardwareId, IGeneralHardware> kvp in connectedHardware)
            {
                // Handlers are detached first so any ConnectionLost raised by this deliberate
                // disconnect no longer reaches OnConnectionLost.
                kvp.Value.ConnectionLost -= OnConnectionLost;
                kvp.Value.Disconnect();
            }

            connectedHardware.Clear();

            // With connectedHardware now empty, OnConnectionLost takes its else branch, raising
            // OnHardwareConnectionLost, and then restarts seeking.
            OnConnectionLost();
        }

        private bool firstTimeAfterReconnect;
        /// <summary>
        /// Ids already blacklisted are ignored. Otherwise, unless this is the first call after
        /// ReconnectAllHardware, the id is blacklisted, its ConnectionLost handler detached, its
        /// connectedHardware entry removed and HardwareHasOpenDialog raised. In both cases the
        /// one-time reconnect allowance is used up.
        /// </summary>
        public void CannotConnect(HardwareId id)
        {
            if (blackList.Contains(id))
                return;

            if (!firstTimeAfterReconnect)
            {
                blackList.Add(id);
                // Only the refused unit is dropped from connectedHardware and detached from
                // ConnectionLost; other connected units stay tracked.
                IGeneralHardware refused;
                if (connectedHardware.TryGetValue(id, out refused))
                {
                    refused.ConnectionLost -= OnConnectionLost;
                    connectedHardware.Remove(id);
                }
                HardwareHasOpenDialog(id);
            }

            firstTimeAfterReconnect = false;
        }

        public ConnectionStatus GetConnectionStatus(ModuleId moduleId)
        {
            lock (connectionStatusesLock)
            {
                // The status is recomputed from the module's current hardware on every call and
                // then stored; the module logic returned by GetModuleLogic is dereferenced
                // directly.
                var status = GetConnectionStatus(moduleId, suiteLogic.GetModuleLogic(moduleId).Hardware);
                if (!ConnectionStatuses.ContainsKey(moduleId))
                {
                    ConnectionStatuses.Add(moduleId, status);
                }
                else
                {
                    ConnectionStatuses[moduleId] = status;
                }

                return status;
            }
        }

        /// <summary>
        /// Matches ProductName exactly against the first module whose hardware has that name; when
        /// none matches, LegacyUsbConnected is returned, not NotConnected.
        /// </summary>
        public ConnectionStatus GetConnectionStatus(string hardware)
        {
            foreach (var module in suiteLogic.Modules)
            {
                if (module.Hardware != null && module.Hardware.ProductName == hardware)
                    return GetConnectionStatus(module.ModuleId);
            }

            return ConnectionStatus.LegacyUsbConnected;
        }

        public void RemoveFromBlackList(HardwareId hardwareId)
        {
            if (blackList.Contains(hardwareId))
                blackList.Remove(hardwareId);
        }

        /// <summary>
        /// seeking is true while a seek pass or the seek thread runs and acts as the stop signal
        /// when cleared.
        /// </summary>
        private bool seeking;
        /// <summary>
        /// quickSeek cuts the thread's wait between passes short, so a new pass starts at once
        /// after SeekHardware is called.
        /// </summary>
        private bool quickSeek;
        private Thread seekHardwareThread;
        /// <summary>
        /// The selected module's status is reported first. With units tracked, one disconnected
        /// unit is unregistered from the license checker and removed along with its data-transfer
        /// entry, and every module using it is marked NotConnected. With none tracked,
        /// OnHardwareConnectionLost is raised instead. Seeking restarts in both cases.
        /// </summary>
        public void OnConnectionLost()
        {
            var selectedModuleId = suiteLogic.SelectedModule.ModuleId;
            ConnectingEvent?.Invoke(selectedModuleId, GetConnectionStatus(selectedModuleId));

            if (connectedHardware.Count > 0)
            {
                // Expects at least one tracked unit to report Connected == false, since First
                // throws otherwise; a null value is never picked because null?.Connected is null,
                // not false.
                var lostHardwareEntry = connectedHardware.First(n => n.Value?.Connected == false);

                lostHardwareEntry.Value.ConnectionLost -= OnConnectionLost;
                suiteLogic.GetInterface<IEchoLicenseChecker>().UnregisterHardware(connectedHardware[lostHardwareEntry.Key]);

                var hardwareId = lostHardwareEntry.Value.GetInterface<HardwareId>();
                if (hardwareId != 0 && dataTransferDelegates.ContainsKey(hardwareId))
                    dataTransferDelegates.Remove(hardwareId);

                connectedHardware.Remove(lostHardwareEntry.Key);
                // Only modules already in the cache are updated; a module with no cached status
                // stays absent and is computed on its next GetConnectionStatus call.
                foreach (var module in suiteLogic.Modules.Where(mod => mod.Hardware != null))
                {
                    if (module.Hardware.GetInterface<HardwareId>() == lostHardwareEntry.Key)
                    {
                        if (ConnectionStatuses.ContainsKey(module.ModuleId))
                            ConnectionStatuses[module.ModuleId] = ConnectionStatus.NotConnected;
                    }
                }

            }
            else
            {
                OnHardwareConnectionLost?.Invoke();
            }

            // If the seek thread is still running this only sets quickSeek; otherwise a new thread
            // is started.
            SeekHardware();
        }

        /// <summary>
        /// Leder efter hardware, der ikke er tilsluttet og der er tilgængelig hardware til den.
        /// </summary>
        /// <returns>Returnerer 'true', hvis 'SeekHardware' har været eksklusiv, så den ikke skal metoden skal igen og vil ekskluderne metodens 'lock'</returns>
        private bool SeekHardwareOnce()
        {
            // The module list is taken once at the start; modules set to simulation are handled by
            // ConnectSimulatedHardware instead.
            var modulesWithoutHardware =
                suiteLogic.Modules.Where(n =>
                    (n.Hardware == null || !n.Hardware.Connected) &&
                    suiteLogic.SuiteSetting.GetModuleSetting(n.ModuleId).HardwareTypeToUse !=
                    HardwareType.Simulation).ToList();

            foreach (var moduleLogic in modulesWithoutHardware)
            {
                var moduleId = moduleLogic.ModuleId;
                var currentModuleLogic = moduleLogic;
                // Returning true tells the thread loop that the pass was stopped, so it exits
                // without another round.
                if (!seeking) return true;

                var setting = suiteLogic.SuiteSetting.GetModuleSetting(moduleId);
                // Legacy modules use the single configured unit on the configured COM port; the
                // unit is assigned to the module even if Connect fails, and no ConnectionLost
                // handler or license registration is added for it.
                if (setting.HardwareTypeToUse == HardwareType.Legacy)
                {
                    if (allUsedHardware.ContainsKey(setting.SelectedLegacyHardware))
                    {
                        // A new object is created on every pass for a known legacy id, replacing
                        // the earlier one in allUsedHardware whether or not it connects.
                        var hardware = hardwareCreator.CreateLegacyHardware(setting.SelectedLegacyHardware, moduleId, setting.Comport);
                        if (hardware.Connect())
                        {
                            if (connectedHardware.ContainsKey(setting.SelectedLegacyHardware))
                            {
                                connectedHardware[setting.SelectedLegacyHardware] = hardware;
                            }
                            else
                            {
                                connectedHardware.Add(setting.SelectedLegacyHardware, hardware);
                            }
                        }
                        allUsedHardware[setting.SelectedLegacyHardware] = hardware;
                        currentModuleLogic.Hardware = hardware;
                        setting.IsVisible = suiteLogic.Configuration.ModuleVisible(hardware, moduleId);
                    }
                    else if (setting.SelectedLegacyHardware != 0)
                    {
                        // First sighting of this id; a zero id is skipped. Add is used for both
                        // dictionaries, which assumes neither has an entry for the id yet.
                        var hardware = hardwareCreator.CreateLegacyHardware(setting.SelectedLegacyHardware, moduleId, setting.Comport);
                        if (hardware.Connect())
                        {
                            connectedHardware.Add(setting.SelectedLegacyHardware, hardware);
                        }

                        allUsedHardware.Add(setting.SelectedLegacyHardware, hardware);
                        currentModuleLogic.Hardware = hardware;
                        setting.IsVisible = suiteLogic.Configuration.ModuleVisible(currentModuleLogic.Hardware, moduleId);
                    }
                }
                else
                {
                    // Simulated ids are left to ConnectSimulatedHardware; the remaining enabled
                    // entries are tried in settings order until one is assigned or the loop
                    // breaks.
                    var usbSettings = setting.UsbHardwareSettings.Where(n => n.Enabled && !n.HardwareId.IsSimulated())
                        .ToList(); //Get only enabled usb hardware

                    foreach (var usbHardwareSetting in usbSettings)
                    {
                        if (!seeking) return true;
                        // Blacklisted units are skipped until RemoveFromBlackList or Deactivate
                        // clears them.
                        if (blackList.Contains(usbHardwareSetting.HardwareId))
                            continue;

                        //Connected, connect moduleLogic
                        if (connectedHardware.ContainsKey(usbHardwareSetting.HardwareId))
                        {
                            //Found some hardware that is connected but has no moduleLogic.Hardware assigned to it
                            currentModuleLogic.Hardware = connectedHardware[usbHardwareSetting.HardwareId];
                            setting.IsVisible = suiteLogic.Configuration.ModuleVisible(currentModuleLogic.Hardware, moduleId);
                            break;
                        }

                        //Not connected, try connecting it
                        if (!allUsedHardware.ContainsKey(usbHardwareSetting.HardwareId))
                        {
                            // When the creator returns null, the module's remaining settings are
                            // not tried in this pass.
                            var hardware = hardwareCreator.CreateHardware(usbHardwareSetting.HardwareId);
                            if (hardware == null)
                                break;

                            // Created objects are kept even if Connect fails, so later passes
                            // reuse the same object.
                            allUsedHardware.Add(usbHardwareSetting.HardwareId, hardware);
                        }

                        // Units with PC control are put in Locked mode before connecting; the
                        // final mode is set once the connection status is known.
                        var controlMode =
                            allUsedHardware[usbHardwareSetting.HardwareId].GetInterface<IPcControlMode>();
                        if (controlMode != null)
                            controlMode.PcControlMode = PcControlMode.Locked;

                        // AllowConnect is checked first, so Connect is not called for an id the
                        // configuration refuses; on either refusal the module's hardware is
                        // cleared and the next setting is tried.
                        if (suiteLogic.Configuration.AllowConnect(usbHardwareSetting.HardwareId) && allUsedHardware[usbHardwareSetting.HardwareId].Connect())
                        {
                            ConnectingEvent?.Invoke(moduleId, ConnectionStatus.StartingUp);

                            var minimumAllowedFirmware = suiteLogic.Configuration.FirmwareControl.MinmumFirmwareVersion(allUsedHardware[usbHardwareSetting.HardwareId]);
                            var versionInfo = allUsedHardware[usbHardwareSetting.HardwareId].GetInterface<IVersionInfo>();
                            // Firmware below the configuration's minimum leads to a disconnect
                            // unless IsRunningImc is set; a unit without IVersionInfo skips this
                            // check.
                            if (versionInfo != null && versionInfo.FirmwareVersion < minimumAllowedFirmware && !suiteLogic.IsRunningImc)
                            {
                                allUsedHardware[usbHardwareSetting.HardwareId].Disconnect();
                                // We have found legacy Echo Top firmware, as we should not connect them
                                if (suiteLogic.Configuration.FirmwareControl.CanUpdateFirmware(usbHardwareSetting.HardwareId))
                                {
                                    // The updated unit stays in allUsedHardware and off the
                                    // blacklist, so a later pass tries to connect it again.
                                    suiteLogic.Configuration.FirmwareControl.UpdateFirmware(allUsedHardware[usbHardwareSetting.HardwareId]);
                                }
                                else
                                {
                                    blackList.Add(usbHardwareSetting.HardwareId);
                                }

                                // Ends this module's search for this pass, leaving it without
                                // hardware.
                                break;
                            }

                            connectedHardware.Add(usbHardwareSetting.HardwareId, allUsedHardware[usbHardwareSetting.HardwareId]);
                            // Subscribing here lets a later drop reach OnConnectionLost, which
                            // removes the entry and restarts seeking.
                            connectedHardware[usbHardwareSetting.HardwareId].ConnectionLost += OnConnectionLost;
                            var deviceSyncInterface =
                                connectedHardware[usbHardwareSetting.HardwareId].GetInterface<IDeviceSync>();
                            if (deviceSyncInterface != null)
                            {
                                var dataTransferDelegate = CreateDataTransferDelegate(deviceSyncInterface);

                                // A handler left from an earlier connection of the same id is
                                // detached from this unit's event and forgotten first, so a
                                // transfer is not handled twice.
                                if (dataTransferDelegates.ContainsKey(usbHardwareSetting.HardwareId))
                                {
                                    deviceSyncInterface.DataTransferEvent -=
                                        dataTransferDelegates[usbHardwareSetting.HardwareId];
                                    dataTransferDelegates.Remove(usbHardwareSetting.HardwareId);
                                }

                                deviceSyncInterface.DataTransferEvent += dataTransferDelegate;

                                if (!dataTransferDelegates.ContainsKey(usbHardwareSetting.HardwareId))
                                    dataTransferDelegates.Add(usbHardwareSetting.HardwareId, dataTransferDelegate);
                            }

                            lock (connectionStatusesLock)
                            {
                                // ConnectionStatuses must be reset in order for the following call to have effect
                                if (ConnectionStatuses.ContainsKey(moduleId))
                                { ConnectionStatuses.Remove(moduleId); }
                                // The cached status is computed against the newly connected unit,
                                // which the module logic does not yet hold.
                                ConnectionStatuses.Add(moduleId, GetConnectionStatus(moduleId, connectedHardware[usbHardwareSetting.HardwareId]));
                            }

                            if (controlMode != null)
                            {
                                var pcControlMode = GetPcControlMode(moduleId,
                                    connectedHardware[usbHardwareSetting.HardwareId]);
                                // NotControlled is replaced by Locked, so a unit with PC control
                                // is never left uncontrolled; Controlled needs PCControlled in the
                                // settings and a Connected status.
                                if (pcControlMode == PcControlMode.NotControlled)
                                    pcControlMode = PcControlMode.Locked;
                                controlMode.PcControlMode = pcControlMode;

                                // If the hardware is no longer connected, then the license connection made an message box ask to connect to the license server.
                                // This ruined everything, so the call made here is very close to 'allUsedHardware[usbHardwareSetting.HardwareId].Connect();'.
                                // The message box may have been shut down for unknown reasons with other errors because of this,
                                // but that should be investigated somewhere else in the code as well as it was independent from the connect order (They do use the license server).
                                if (!allUsedHardware[usbHardwareSetting.HardwareId].Connected)
                                {
                                    // The whole pass ends with false rather than trying further
                                    // modules, and the thread loop then decides whether another
                                    // pass is needed.
                                    CannotConnect(usbHardwareSetting.HardwareId);
                                    return false;
                                }
                            }

                            currentModuleLogic.Hardware = connectedHardware[usbHardwareSetting.HardwareId];
                            // Only units reaching this point are registered with the license
                            // checker; OnConnectionLost unregisters them.
                            suiteLogic.GetInterface<IEchoLicenseChecker>().RegisterHardware(connectedHardware[usbHardwareSetting.HardwareId]);

                            setting.IsVisible = suiteLogic.Configuration.ModuleVisible(currentModuleLogic.Hardware,
                                moduleId);
                            break;
                        }
                        else
                        {
                            // Reached when AllowConnect refuses or Connect fails; the loop then
                            // tries the module's next enabled setting.
                            currentModuleLogic.Hardware = null;
                        }
                    }
                }
            }

            // false lets the thread loop check again whether any module still lacks hardware.
            return false;
        }

        /// <summary>
        /// When a seek is already running, only quickSeek is set so the running thread starts its
        /// next pass without waiting. seeking is set before Start so a later call sees the seek as
        /// running.
        /// </summary>
        private void SeekHardware()
        {
            quickSeek = true;
            if (seeking) return;

            seekHardwareThread = new Thread(SeekHardwareThreadStart)
            {
                Name = "Hardware Seeking Thread"
            };

            seeking = true;
            seekHardwareThread.Start();
        }

        /// <summary>
        /// Connects enabled simulated ids for each module lacking hardware without firmware,
        /// license, blacklist, event or delegate handling. There is no break after a connect, so
        /// when several simulated settings connect, the module keeps the last one.
        /// </summary>
        private void ConnectSimulatedHardware()
        {
            var modulesWithoutHardware =
                suiteLogic.Modules
                    .Where(n =>
                    (n.Hardware == null || !n.Hardware.Connected) && suiteLogic.SuiteSetting.GetModuleSetting(n.ModuleId).HardwareTypeToUse != HardwareType.Simulation)
                .ToList();

            foreach (var moduleLogic in modulesWithoutHardware)
            {
                var moduleId = moduleLogic.ModuleId;
                var currentModuleLogic = moduleLogic;
                //Not connected, try connecting it
                var usbSettings =
                    suiteLogic.SuiteSetting.GetModuleSetting(moduleId).UsbHardwareSettings
                        .Where(n => n.Enabled && n.HardwareId.IsSimulated())
                        .ToList(); //Get only enabled usb hardware

                foreach (var usbHardwareSetting in usbSettings)
                {
                    if (!allUsedHardware.ContainsKey(usbHardwareSetting.HardwareId))
                    {
                        var hardware = hardwareCreator.CreateHardware(usbHardwareSetting.HardwareId);
                        if (hardware == null)
                            break;

                        allUsedHardware.Add(usbHardwareSetting.HardwareId, hardware);
                    }

                    if (allUsedHardware[usbHardwareSetting.HardwareId].Connect())
                    {
                        connectedHardware.Add(usbHardwareSetting.HardwareId, allUsedHardware[usbHardwareSetting.HardwareId]);

                        // Only the cached status is dropped here; it is recomputed on the next
                        // GetConnectionStatus(ModuleId) call.
                        lock (connectionStatusesLock)
                        {
                            // ConnectionStatuses must be reset in order for the following call to have effect
                            if (ConnectionStatuses.ContainsKey(moduleId))
                            { ConnectionStatuses.Remove(moduleId); }
                        }

                        currentModuleLogic.Hardware = allUsedHardware[usbHardwareSetting.HardwareId];
                    }
                }
            }
        }

        /// <summary>
        /// Exits at once when no enabled, non-simulation module lacks connected hardware. In
        /// simulation mode a single pass of simulated connections replaces the loop. Otherwise
        /// passes repeat until seeking is cleared or no such module remains.
        /// </summary>
        private void SeekHardwareThreadStart(object state)
        {
            if (!suiteLogic.Modules.Any(n =>
                (n.Hardware == null || !n.Hardware.Connected) &&
                suiteLogic.SuiteSetting.GetModuleSetting(n.ModuleId).HardwareTypeToUse !=
                HardwareType.Simulation &&
                suiteLogic.SuiteSetting.GetModuleSetting(n.ModuleId).IsEnabled))
            {
                seeking = false;
                return;
            }

            if (simulationModeControl.IsSimulationMode == true)
            {
                ConnectSimulatedHardware();

                seeking = false;
                return;
            }

            while (seeking)
            {
                // A stopped pass has already seen seeking as false, so the thread just returns.
                if (SeekHardwareOnce()) return;

                // Unlike the pass itself, this check also requires IsEnabled, so disabled modules
                // without hardware do not keep the thread running.
                seeking = (seeking && suiteLogic.Modules.Any(n =>
                               (n.Hardware == null || !n.Hardware.Connected) &&
                               suiteLogic.SuiteSetting.GetModuleSetting(n.ModuleId).HardwareTypeToUse !=
                               HardwareType.Simulation &&
                               suiteLogic.SuiteSetting.GetModuleSetting(n.ModuleId).IsEnabled));

                // Waits up to 50 × 100 ms = 5 s between passes, ending early when quickSeek is set
                // or seeking is cleared.
                var waitSteps = 50;
                while (waitSteps-- > 0 && !quickSeek && seeking)
                    Thread.Sleep(100);

                // Reset after each wait so one SeekHardware call shortens only one wait.
                quickSeek = false;
            }
        }

        /// <summary>
        /// The returned handler reloads the unit's patient list and reports the newest transferred
        /// sessions through OnTransferredSessionReady.
        /// </summary>
        private DataTransferDelegate CreateDataTransferDelegate(IDeviceSync deviceSync)
        {
            return () =>
            {
                deviceSync.PatientList.Load();

                var monitorClientId = Guid.Parse("2597C880-FB18-4962-AC6D-5BBAED94D0E2");
                // Takes at most the two newest sessions of clients whose UniqueId equals
                // monitorClientId, newest first.
                var sessions = deviceSync.PatientList.Clients
                    .Where(client => client.UniqueId == monitorClientId)
                    .SelectMany(client => client.XmlSessions, (client, session) => new { client, session })
                    .OrderByDescending(c => c.session.CreateDate)
                    .Select(c => c.session)
                    .Take(2).ToArray();

                // Fallback when those clients have no sessions: the single newest session of
                // clients with an empty id or monitorClientId is reported, even if its TestData is
                // empty.
                if (sessions.Count() == 0)
                {
                    var lastSession =
                        deviceSync.PatientList.Clients
                            .Where(client => client.UniqueId == Guid.Empty || client.UniqueId == monitorClientId) // BPU4.1 seems to use an empty guid. Now it monitors database
                            .SelectMany(client => client.XmlSessions, (client, session) => new { client, session })
                            .OrderByDescending(c => c.session.CreateDate)
                            .Select(c => c.session)
                            .FirstOrDefault();
                    RaiseDataTransferForXmlSessionAd226(lastSession);
                    return;
                }

                var first = sessions[0];
                var second = sessions.Length > 1 ? sessions[1] : null;

                // Use lates 2 docs as the newer (or last) might a .etpc doc transfered in the same second as the latest transfere,
                //and it may not contain data yet, but both have the same sessionId.
                if ((second != null) && (first.CreateDate - second.CreateDate <= TimeSpan.FromSeconds(5)) && first.ModuleId != second.ModuleId)
                {
                    // Example: sessions created at t = 4 s and t = 1 s are 3 s apart; with
                    // different ModuleId values the older one is raised first, then the newer one.
                    RaiseDataTransferForXmlSession(second);
                }
                RaiseDataTransferForXmlSession(first);
            };
        }

        private void RaiseDataTransferForXmlSessionAd226(IXmlSession xmlSession)
        {
            if (xmlSession == null)
                return;

            OnTransferredSessionReady(xmlSession);
        }

        private void RaiseDataTransferForXmlSession(IXmlSession xmlSession)
        {
            // Sessions with no test data are not reported on this path.
            if (xmlSession == null || xmlSession.TestData.Length == 0)
                return;

            OnTransferredSessionReady(xmlSession);
        }

        public PcControlMode GetPcControlMode(ModuleId moduleId)
        {
            // First throws when no module has this id; a module without hardware yields
            // NotControlled.
            var hardware = suiteLogic.Modules.First(m => m.ModuleId == moduleId).Hardware;

            return GetPcControlMode(moduleId, hardware);
        }

        /// <summary>
        /// Returns NotControlled for no hardware, legacy ids or ids absent from the module's USB
        /// settings; otherwise Controlled only when PCControlled is set and the computed status is
        /// Connected, else Locked.
        /// </summary>
        private PcControlMode GetPcControlMode(ModuleId moduleId, IGeneralHardware hardware)
        {
            if (hardware == null)
                return PcControlMode.NotControlled;
            var hardwareId = hardware.GetInterface<HardwareId>();
            if (hardwareId.IsLegacy())
                return PcControlMode.NotControlled;

            var hardwareSetting = suiteLogic.SuiteSetting.GetModuleSetting(moduleId).UsbHardwareSettings.FirstOrDefault(n => n.HardwareId == hardwareId);
            if (hardwareSetting == null)
                return PcControlMode.NotControlled;

            // Visiondoc connects with the wrong PC control mode if status is connecting, so we have to wait until connected
            var connected = GetConnectionStatus(moduleId, hardware) == ConnectionStatus.Connected;

            return hardwareSetting.PCControlled && connected ? PcControlMode.Controlled : PcControlMode.Locked;
        }

        /// <summary>
        /// Computes the status from the hardware and settings alone and does not read or write the
        /// ConnectionStatuses cache.
        /// </summary>
        public ConnectionStatus GetConnectionStatus(ModuleId moduleId, IGeneralHardware hardware)
        {
            if (hardware == null || !hardware.Connected)
                return ConnectionStatus.NotConnected;

            ConnectionStatus connectionStatus = ConnectionStatus.NotConnected;

            var hardwareId = hardware.GetInterface<HardwareId>();
            if (hardwareId.IsBlackBox())
                connectionStatus = ConnectionStatus.ResearchModeNotLicensed;

            // Checked after the black-box test, so an id matching both ends up LegacyUsbConnected;
            // either result is returned without any license check.
            if (hardwareId.IsLegacy())
                connectionStatus = ConnectionStatus.LegacyUsbConnected;

            if (connectionStatus != ConnectionStatus.NotConnected)
                return connectionStatus;

            // A connected unit absent from the module's USB settings, or without an ILicense
            // interface, falls through to NotConnected.
            var hardwareSetting = suiteLogic.SuiteSetting.GetModuleSetting(moduleId).UsbHardwareSettings.FirstOrDefault(n => n.HardwareId == hardwareId);

            if (hardwareSetting != null)
            {
                // Has hardware a license available?
                var license = hardware.GetInterface<ILicense>();
                if (license != null)
                {
                    bool pcControlLicense = false;
                    bool researchLicense = false;
                    // Only ModuleId.Otology reads a PC-control license; the module checked next
                    // reads only a research license, and any other module has neither.
                    if (moduleId == ModuleId.Otology)
                    {
                        pcControlLicense = license.IsLicensedGeneral((ZALNERO.Common.License.Enumerators.GeneralTypes)OtoGeneralType.Otoscopy, (ZALNERO.Common.License.Enumerators.GeneralTypes)OtoGeneralFeatures.PcControlled);
                        researchLicense = license.IsLicensedGeneral((ZALNERO.Common.License.Enumerators.GeneralTypes)OtoGeneralType.Otoscopy, (ZALNERO.Common.License.Enumerators.GeneralTypes)OtoGeneralFeatures.Research);
                    }
                    if (moduleId == ModuleId.Visioscreen)
                    {
                        researchLicense = license.IsLicensed((ZALNERO.Common.License.Enumerators.Types)VisioscreenType.Visioscreen, (ZALNERO.Common.License.Enumerators.Types)VisioscreenFeatures.ResearchSuite);
                    }
                    // Exceptions (PC Controll Feature)!
                    if (hardwareId == HardwareId.EchoScreening2_40DHP_blackline || hardwareId == HardwareId.EchoScreening2_40DHP_plus || hardwareId == HardwareId.EchoScreening2_30DHP)
                    {
                        // For these three ids the PC-control license is ignored, so at best they
                        // reach ResearchModeLicensed.
                        pcControlLicense = false;
                    }

                    pcControlLicense = pcControlLicense && hardwareSetting.PCControlled;

                    // Decision order: PC control gives Connected, else a research license gives
                    // ResearchModeLicensed, else ResearchModeNotLicensed; for example, a research
                    // license with PCControlled off gives ResearchModeLicensed.
                    connectionStatus = ConnectionStatus.ResearchModeNotLicensed;

                    if (pcControlLicense)
                        connectionStatus = ConnectionStatus.Connected;
                    else if (researchLicense)
                        connectionStatus = ConnectionStatus.ResearchModeLicensed;

                    return connectionStatus;
                }

            }
            return ConnectionStatus.NotConnected;
        }
    }
}
