/*
 * Hosts a DPOAE measurement screen inside a suite: it hands out its interfaces, takes the suite
 * reference, and answers activation, deactivation, device-sync and database-save calls. Initialize
 * stores the suite, hooks ear-side, suite and password events, and builds the starting session and
 * protocol state through InitializeLogic. The sessions live in dpSessionManager; InitializeLogic
 * adds the current, unsaved session first, so list index 0 means "current" and index i > 0 maps to
 * database session i − 1. PrepareSyncData snapshots the selected session into
 * currentSessionBeforeSync, and the next Activate puts it back. The start button toggles the
 * current test, and two hardware error codes are turned into a stopped test instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.FittingRule;
using ZALNERO.Common.GeneralHardware.TemperatureSensor;
using ZALNERO.Common.GeneralHardware.Trigger;
using ZALNERO.Common.General.Trigger;
using ZALNERO.Common.Logging;
using ZALNERO.Common.GeneralHardware.WarmingThread;
using ZALNERO.Common.GeneralHardware.WarmThreadMeasurement;
using ZALNERO.Common.Logic.App.Config;
using ZALNERO.Common.Logic.Scope;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.Logic.UiIntegration;
using ZALNERO.Common.Logic.UserSettings;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.StandardCommunication.DGMCommand;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.Controls;
using Command = ZALNERO.Common.GeneralHardware.Command;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPTestUI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources.Dialogs;
using ZALNERO.SuiteCommon.SuiteResources.Dialogs.ConnectToServer;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.Dialogs;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.SuiteCommon.SuiteUi.Monitors;
using ZALNERO.SuiteCommon.SuiteUi.UserGuide;
using SELDAVEX.Common.DatabaseInterface;
using ScopeColor = ZALNERO.Common.Logic.Scope.Color;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using IProtocol = ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.DPOAE.DPMainUI.Properties;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.Logic.Exstensions;
using ZALNERO.DPOAE.DPMainUI.Dialogs;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave
    {
        /// <summary>
        /// Error codes of CommandFailedException that StartButtonClick absorbs by stopping the test
        /// and restoring the buttons; only TransducerConfigErrorCode also shows a warning box, and
        /// every other code is rethrown.
        /// </summary>
        private const uint TransducerConfigErrorCode = 33882120u;
        private const uint NotCalibratedErrorCode = 100728960u;

        /// <summary>
        /// Compares the exact requested type, so only IModuleCombined (this control) and
        /// IEchoLicenseChecker (the echoLicenseChecker field) resolve; any other type, including a
        /// base or derived interface of those, returns null.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            Type t = typeof(T);

            if (t == typeof(IModuleCombined))
            {
                return this as T;
            }
            if (t == typeof(IEchoLicenseChecker))
            {
                return echoLicenseChecker as T;
            }
            return null;
        }//GetInterface

        /// <summary>
        /// Sets up state that later calls read: earSettings, suiteControl and passwordProtection
        /// are dereferenced elsewhere without null checks, so they must be assigned here first.
        /// </summary>
        public void Initialize(ISuiteLogic suite)
        {
            suiteControl = suite;
            logicManager.SuiteControl = suite;
            // The menu check mirrors the suite setting only at this point; later changes to the
            // suite setting are not read back here.
            saveDatabaseReportToolStripMenuItem.Checked = suiteControl.SuiteSetting.SaveDatabaseReport;
           
            earSettings = suiteControl.GetInterface<IEarSettings>();
            earSettings.CurrentEarSideChanged += earSettings_CurrentEarSideChanged;

            //Initilialize current ear prior to the logic in order for CalibrationData to be
            //parsed before ProtocolSettings
            logicManager.DefaultEar = logicManager.EarSide = earSettings.CurrentEarSide;

            // InitializeLogic reads earSettings.CurrentEarSide and builds the first session and
            // protocol combo, so earSettings must already be assigned above.
            InitializeLogic();

            suiteControl.SuiteLoaded += SuiteControl_SuiteLoaded;
            suiteControl.OnChangingModule += SuiteControlOnOnChangingModule;

            //-- Language
            UiTools.GenerateLanguageSetup(this, suite, new ResourceManager(typeof(DPCommon.Properties.Resources)), languageToolStripMenuItem);

            // Applies the suite's ear side again after InitializeLogic has loaded the protocol and
            // the language setup has run.
            logicManager.EarSide = earSettings.CurrentEarSide;

            passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            passwordProtection.PasswordChanged += passwordProtection_PasswordChanged;
            passwordProtection.LockedChanged += passwordProtection_LockedChanged;

            // Runs last, after passwordProtection is assigned and both of its handlers are hooked.
            PasswordProtect(true);
        }//Initialize

        /// <summary>
        /// The license manager is rebuilt from the new hardware before permissions are recomputed,
        /// so UpdateLicensedPermissions sees the new license state.
        /// </summary>
        public void LicenseUpdated(IGeneralHardware hw)
        {
            licenseHolder.InitLicenseManager(hw);
            UpdateLicensedPermissions();
        }

        /// <summary>
        /// The closed flag makes a second call return at once. When the current session (index 0)
        /// is shown, its data is discarded and empty test records are rebuilt from the protocol
        /// collection before the protocols are saved. The combo is then rebound to the standard
        /// list with the original protocol reselected by name, and a temporary protocol is swapped
        /// back to the original.
        /// </summary>
        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            if (IsCurrentSessionSelected())
            {
                dpSessionManager.ClearSession();
                dpSessionManager.CreateTestRecords(protocolSettingsCollection);
                RemoveAdditionalTestPoints();
                Graphs.ClearTest();
                Graphs.SetTest(TestManager.Instance().CurrentTest);
            }
            protocolSettingsCollection.Save();
            comboBoxProtocols.DataSource = protocolSettingsCollection.GetStandardProtocolBindingList();
            if (logicManager.OriginalProtocol != null)
            {
                comboBoxProtocols.Text = logicManager.OriginalProtocol.Name;
            }

            // The null-coalescing treats a missing CurrentProtocol as not temporary, so no swap
            // happens then.
            if (logicManager.CurrentProtocol?.Temporary ?? false)
            {
                logicManager.CurrentProtocol = logicManager.OriginalProtocol;
            }
        }//Close

        /// <summary>
        /// Unlike Close, this empties both graph views and leaves the protocol list and combo
        /// untouched.
        /// </summary>
        public void ClearActualSession()
        {
            dpSessionManager.ClearSession();
            dpSessionManager.CreateTestRecords(protocolSettingsCollection);
            simpleView.ClearTest();
            dpGraphs1.ClearTest();
        }//ClearActualSession


        /// <summary>
        /// A simulated run whose data Session may not save never counts as unsaved, even when the
        /// current test has measured data.
        /// </summary>
        public bool HasUnsavedData
        {
            get
            {
                if (logicManager.IsSimulated && !Session.CanSaveSimulationData)
                {
                    return false;
                }

                return dpSessionManager.CurrentTestHasData();
            }
        }//HasUnsavedData

        public IModuleSync ModuleSync 
        { get { return this; } }


        /// <summary>
        /// Gets the module version.
        /// </summary>
        /// <value>The module version.</value>
        public Version ModuleVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }//ModuleVersion


        /// <summary>
        /// Builds the sessions list with the selected entry first and any overlay sessions after
        /// it. A SelectedIndex of −1 is clamped to 0, so the current session is used. An entry
        /// without a database ISession gets a new one for the selected patient, named after its
        /// protocol and saved before it is returned.
        /// </summary>
        public IList<ISession> Sessions
        {
            get
            {
                int index = Math.Max(sessionListControl1.SelectedIndex, 0);
                ISession iSession = dpSessionManager.SessionList[index].ISession;
                if (iSession == null)
                {
                    iSession = Tools.GetExportHelper(configuration, suiteControl.Database.SelectedPatient, true).NewSession(ModuleId.DPOAE);
                    iSession.Name = dpSessionManager.SelectedSession.ProtocolName;
                    dpSessionManager.SaveISession(iSession, true);
                }
                if (overlaySessions.Count > 0)
                {
                    // Session colours are stored before the overlay sessions are collected; this
                    // happens only when overlays exist.
                    SaveSessionColors();
                    List<ISession> sessions = new List<ISession> { iSession };

                    foreach (var printSession in overlaySessions)
                    {
                        ISession session = printSession.Session.ISession;
                        if (session == null)
                        {
                            session = Tools.GetExportHelper(configuration, suiteControl.Database.SelectedPatient, true).NewSession(ModuleId.DPOAE);
                            session.Name = printSession.Session.ProtocolName;
                            dpSessionManager.SaveISession(printSession.Session, session);
                        }
                        sessions.Add(session);
                    }
                    return sessions;
                }
                return new List<ISession> { iSession };
            }
        }//Sessions

        /// <summary>
        /// When called off the UI thread, the method queues itself with BeginInvoke and returns at
        /// once, so the caller does not wait for activation to finish.
        /// </summary>
        public void Activate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }
            Cursor = Cursors.WaitCursor;
            // Both Hardware and its IBoot interface may be null; in that case no boot request is
            // sent.
            Hardware?.GetInterface<IBoot>()?.Boot(ModuleId.ToMeasurementGroup());
            // The side panel's height and expanded state come from the global protocol settings;
            // expansion is requested only when the stored position is greater than zero.
            sessionListControl1.ExpandedHeight = protocolSettingsCollection.GlobalProtocolSettings.SidePanelExpandPosition;
            sessionListControl1.Expand(protocolSettingsCollection.GlobalProtocolSettings.SidePanelPosition > 0,
                SessionListExpandSpace, true, true);
            isActive = true;
            logicManager.Activate();
            // Paired with the unsubscribe in RequestDeactivate, so an activate/deactivate cycle
            // adds and removes one handler.
            logicManager.ShoulderBoxButtonPushed += ShoulderBoxButtonPushed;

            LoadClient();

            //Some things should only happen the first time Activate is called
            if (initializing)
            {
                // These checks run only on the first activation, while initializing is still true.
                // The standard protocols are reloaded when a non-temporary protocol is loaded on
                // the current session, or when hardware is connected and no test holds data.
                if (!logicManager.CurrentProtocol.Temporary && sessionListControl1.SelectedIndex == 0)
                {
                    ReloadProtocols(protocolSettingsCollection.GetStandardProtocolBindingList());
                }
                else if (HardwareConnection.Instance().Connected && !dpSessionManager.AnyTestHasData())
                {
                    ReloadProtocols(protocolSettingsCollection.GetStandardProtocolBindingList());
                }
            }
            //Resolve sync protocols reset
            if (currentSessionBeforeSync != null)
            {
                // Puts back the copy taken by the first PrepareSyncData call as entry 0, replacing
                // the sync-prepared session. The field is then cleared so the restore happens once
                // per sync.
                dpSessionManager.SessionList[0] = currentSessionBeforeSync.Copy();
                currentSessionBeforeSync = null;
                dpGraphs1.ClearOverlay();
                overlaySessions.Clear();
                // selectSessionIsActive is raised only for the session-change refresh and checkbox
                // update below.
                selectSessionIsActive = true;
                checkBoxForcedStart.Enabled = sessionListControl1.SelectedIndex == 0;
                SessionChangedCommonPart();
                UpdateSessionListCheckboxes(true);
                selectSessionIsActive = false;
                // Any database session (index above 0) is marked historic in the test manager.
                TestManager.Instance().IsHistoric = sessionListControl1.SelectedIndex > 0;
            }
            //Update ui controls
            int peak = (int)logicManager.PeakPressure;
            radioButtonPeak.Text = string.Format(DPCommon.Properties.Resources.Peak, peak);
            iconButtonPrint.Image = suiteControl.SuiteSetting.PrintToFileSettings.GetIcon();
            LoadSuiteConfig();
            // Overrides the ExpandedHeight set at the start of this method with the
            // SidePanelPosition value.
            sessionListControl1.ExpandedHeight = protocolSettingsCollection.GlobalProtocolSettings.SidePanelPosition;

            // Reapplies the forced-start setting for both ears on each activation.
            SetForcedStart(GetForcedStartSetting(0, EarSide.Both, true), EarSide.Both);
            dpGraphs1.TargetPressure = simpleView.TargetPressure = (int)logicManager.PeakPressure;

            // The user guide is queued with BeginInvoke, so it opens after Activate returns.
            // Without a window handle no guide is shown for this activation.
            if (IsHandleCreated)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    if (Settings.Default.ShowUserGuide)
                    {
                        ShowUserGuide();
                    }
                }));
            }
            // Cleared after the first-run checks, so later activations skip them.
            initializing = false;
            DisplayLogic();
            Cursor = Cursors.Default;
            UpdateUi();
        }//Activate


        /// <summary>
        /// Display UserGuide
        /// </summary>
        private void ShowUserGuide()
        {
            // canBeDeactivated stays false while the modal guide is open and is set back to true
            // once it closes.
            canBeDeactivated = false;
            var userGuideDialog = new UserGuideDialog(userGuideDataPath, GetDefaultUserGuide(), Settings.Default.ShowUserGuide);
            userGuideDialog.ShowDialog(this);
            // The choice in the dialog is written back and saved, so it controls whether the guide
            // opens at the next activation.
            Settings.Default.ShowUserGuide = userGuideDialog.ShowUserGuideAtStartup;
            Settings.Default.Save();
            Settings.Default.Reload();
            canBeDeactivated = true;
        }//ShowUserGuide

        /// <summary>
        /// Gets the default user guide.
        /// </summary>
        /// <returns></returns>
        private UserGuide GetDefaultUserGuide()
        {
            try
            {
                // changing pathe from old value in settings to the new value
                string defaultUserguidePath = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, @"GuideData\default.xml");
                // Moves the old default guide file to userGuideDataPath when it exists. File.Move
                // throws when the destination already exists or the file is locked, and those
                // errors are swallowed, so the old file may stay in place.
                if (File.Exists(defaultUserguidePath))
                {
                    File.Move(defaultUserguidePath, userGuideDataPath);
                }
            }
            catch (Exception)
            {
                // mute exception while file is locked 
            }

            // The defaultUserGuide field is returned whether or not the move succeeded.
            return defaultUserGuide;
        }//GetDefaultUserGuide

        public bool RequestDeactivate()
        {
            bool returnValue;
            // A running test refuses deactivation and keeps the shoulder box handler. Otherwise the
            // handler is unhooked, and Activate hooks it again.
            if (logicManager.GetTestManager.IsRunning)
            {
                // Returning false tells the caller to keep this module. The deactivating branch
                // also clears isActive, which SaveToDatabase and the ear-side handler read to
                // decide whether to refresh the UI.
                returnValue = false;
                Focus(); // to show the "busy cursor"
            }
            else
            {
                isActive = false;
                returnValue = true;
                logicManager.DeActivate();
                logicManager.ShoulderBoxButtonPushed -= ShoulderBoxButtonPushed;
            }
            return returnValue;
        }//RequestDeactivate

        public IList<string> ProtocolList
        {
            get
            {
                // Hidden protocols are left out; the names keep the order of AllProtocols.
                return protocolSettingsCollection.AllProtocols.Where(x => x.Visible).Select(x => x.Name).ToList();
            }
        }//ProtocolList

        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            logicManager.GetProtocolSetup(protocolSettingsCollection, protocolName, protocol);
        }//GetProtocolSetup

        /// <summary>
        /// The snapshot is taken only while currentSessionBeforeSync is null, so repeated sync
        /// preparations keep the first pre-sync session until Activate restores it.
        /// </summary>
        public void PrepareSyncData(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            if (currentSessionBeforeSync == null)
            {
                currentSessionBeforeSync = dpSessionManager.SelectedSession.Copy();
            }
            // The protocol is rebuilt from the sync session's setup XML. AutoRun is then switched
            // off for every test and the protocol is marked non-temporary before it is loaded and
            // stored for both ears.
            ProtocolSettings protocolSettings= Serializer<ProtocolSettings>.LoadFromString(session.Setup.InnerXml, true);
            foreach (TestSettings testSettings in protocolSettings.Tests)
            {
                testSettings.CommonSettings.AutoRun = false;
            }
            protocolSettings.Temporary = false;
            logicManager.LoadProtocolToTestManager(protocolSettings);
            protocolSettingsCollection.SetProtocolSettings(protocolSettings, EarSide.Both);
            // The session is emptied and its test records rebuilt from the new protocol before
            // logicManager receives the sync session.
            dpSessionManager.ClearSession();
            dpSessionManager.CreateTestRecords(protocolSettingsCollection);
            dpSessionManager.SetCurrentProtocolSettings(protocolSettingsCollection);
            logicManager.PrepareSyncData(session);
        }//PrepareSyncData

        /// <summary>
        /// Write-only property: setting a side only forwards it to logicManager and stores nothing
        /// here.
        /// </summary>
        public ZALNERO.Common.GeneralHardware.DeviceSync.Side CurrentSide
        {
            set
            {
                logicManager.PrepareSyncDataChangeSide(value);
            }
        }//CurrentSide

        public void PrepareOnlineSession(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            // The current session is written to the database, images first, before the online sync
            // session is prepared.
            ISession currentSession = dpSessionManager.GetISession();
            SaveSessionImages(currentSession);
            dpSessionManager.SaveSession(currentSession, false, null);
            logicManager.PrepareSyncData(session);
        }//PrepareOnlineSession

        /// <summary>
        /// On sync mode
        /// Save current session to database -> selecteted patient
        /// </summary>
        public void SaveToDatabase()
        {
            // The current session is selected first because SaveSession returns without saving
            // unless the selected session is the current one.
            SelectCurrentSession();
            SaveSession(true);
            // Reset after the save, so the next save is not handled as an autosave.
            IsAutoSaved = false;
        }//SaveToDatabase

        /// <summary>
        /// Called from Suite
        /// Save current session to database -> "patient"
        /// - used in application offline/online mode
        /// </summary>
        /// <param name="patient"></param>
        /// <param name="createDate"></param>
        public void SaveToDatabase(IPatient patient, DateTime createDate)
        {
            // Nothing is written when no test in the session holds data.
            if (!dpSessionManager.AnyTestHasData())
            {
                return;
            }
            UiTools.SaveToDatabase(this, configuration, ModuleId, suiteControl.Database, () =>
            {
                ISession currentSession = dpSessionManager.GetISession(createDate, patient);
                SaveSessionImages(currentSession);
                // The second argument is true only while the module is inactive.
                dpSessionManager.SaveSession(currentSession, isActive ? false : true, null);
            });
            // An active module is reset after saving: the combo's protocol is reloaded, empty
            // records are created and the buttons and graphs are cleared.
            if (isActive)
            {
                logicManager.LoadProtocolToTestManager((ProtocolSettings)comboBoxProtocols.SelectedItem);

                dpSessionManager.CreateTestRecords(protocolSettingsCollection);
                UpdateSessionCombo(false);
                Graphs.ClearTest();
                UpdateTestButtonsForHasDataChecked();
            }
        }//SaveToDatabase

        /// <summary>
        /// Session save handler.
        /// </summary>
        private void SaveSession(bool clearAfterSave)
        {
            //Saving of simulation data
            if (!changingToSimulation && logicManager.IsSimulated && !Session.CanSaveSimulationData)
            {
                // Simulated data is skipped unless the mode is just being switched to simulation
                // or Session allows saving simulation data.
                return;
            }
            // Only the current session (the one flagged IsCurrent) can be saved. Otherwise the
            // debugger breaks if one is attached, and nothing is written.
            if (!dpSessionManager.IsSelectedCurrent())
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                return;
            }
            //Update selected session protocol settings from protocol in Setup form
            dpSessionManager.SelectedSession.Settings.First().Settings = logicManager.CurrentProtocol.GeneralProtocolSettings;
            // Whatever the protocol says, the saved analysis parameters (sampling, FFT lengths,
            // frequency and level range, bin width) are overwritten with the module defaults.
            GeneralProtocolSettings settings = dpSessionManager.SelectedSession.Settings.First().Settings;
            settings.SamplingFrequency = DpSettingsDefaultValues.SamplingFrequency;
            settings.FFTlength = DpSettingsDefaultValues.FftLength;
            settings.FFTlengthProbeCheck = DpSettingsDefaultValues.FftLengthProbeCheck;
            settings.MinFrequency = DpSettingsDefaultValues.MinFrequency;
            settings.MaxFrequency = DpSettingsDefaultValues.MaxFrequency;
            settings.MinLevel = DpSettingsDefaultValues.MinLevel;
            settings.MaxLevel = DpSettingsDefaultValues.MaxLevel;
            settings.BinWidth = DpSettingsDefaultValues.BinWidth;

            // The flag is copied to the session before CheckForAutoSavedSession, which reads both
            // values.
            dpSessionManager.SelectedSession.IsAutoSaved = IsAutoSaved;
            CheckForAutoSavedSession();
            // The ISession is built before the save callback runs, and the same object receives
            // the images and the session data.
            ISession currentSession = dpSessionManager.GetISession();
            UiTools.SaveToDatabase(this, configuration, ModuleId, suiteControl.Database, () =>
            {
                SaveSessionImages(currentSession);
                dpSessionManager.SaveSession(currentSession, true, hardware);
            });
            // After clearing, the list is reloaded from the database, so the session just saved
            // appears as a historic entry.
            if (clearAfterSave)
            {
                ClearSession();
                dpSessionManager.LoadSessions(GetSessionList());
                UpdateSessionCombo(false);
            }
        }//SaveSession

        /// <summary>
        /// Deletes the auto saved session if needed.
        /// </summary>
        private void CheckForAutoSavedSession()
        {
            // The earlier autosaved copy is deleted only when both the module flag and the session
            // flag are set.
            Session session = dpSessionManager.SelectedSession;
            var sessions = suiteControl.Database.SelectedPatient.Sessions;
            if (IsAutoSaved && session.IsAutoSaved)
            {
                // Both timestamps are formatted to whole seconds with the same pattern, so any
                // difference below a second is ignored. Only the first session of this module with
                // a matching time is deleted, and nothing happens when none matches.
                string createDate = string.Format("{0:ddMMyyyyHHmmss}", session.Created);
                ISession autoSavedSession = sessions.FirstOrDefault(sess => sess.ModuleId.ToModuleIdEnum() == ModuleId && string.Format("{0:ddMMyyyyHHmmss}", sess.CreateDate) == createDate);
                autoSavedSession?.Delete();
            }
        }//CheckForAutoSavedSession

        /// <summary>
        /// Clears the session.
        /// </summary>
        private void ClearSession()
        {
            // The report text is emptied and fresh, empty test records are built from the protocol
            // collection, so the session keeps its identity but loses its data.
            Graphs.ClearTest();
            dpSessionManager.SelectedSession.Settings[0].Report = "";
            dpSessionManager.CreateTestRecords(protocolSettingsCollection);
            UpdateTestButtonsForHasDataChecked();
            UpdateSessionListCheckboxes(true);
        }//ClearSession

        public object GetControl()
        {
            return this;
        }//GetControl

        public bool IsShown { get; set; }

        /// <summary>
        /// Updates the test chart offline session menu item checkboxes.
        /// </summary>
        private void UpdateSessionListCheckboxes(bool uncheckAll)
        {
            //Перевірка на те чи викликаний метод із головної нитки
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => UpdateSessionListCheckboxes(uncheckAll)));
                return;
            }
            // hasData refers to the selected session. When unchecking everything, or when it is
            // empty, every entry is unchecked in the loop.
            bool hasData = dpSessionManager.SelectedSession.HasData(EarSide.Both);
            for (int i = 0; i < dpSessionManager.SessionList.Count; i++)
            {
                if (uncheckAll || !hasData)
                {
                    sessionListControl1.SetItemCheck(i, false);
                }
                // Disables the entry when the current session is selected and empty, when it is
                // the selected entry itself, or when it is entry 0 and the current session is
                // empty. Any other entry is enabled only if it can be overlaid on the current
                // test's common settings.
                bool currentSessionHasData = dpSessionManager.SessionList[0].HasData(EarSide.Both);
                if ((IsCurrentSessionSelected() && !currentSessionHasData)
                    || (i == sessionListControl1.SelectedIndex)
                    || (i == 0 && !currentSessionHasData))
                {
                    // Both operands are plain bools, so the non-short-circuit | gives the same
                    // result as ||.
                    if (!uncheckAll | hasData)
                    {
                        sessionListControl1.SetItemCheck(i, false);
                    }
                    sessionListControl1.SetItemEnable(i, false);
                    continue;
                }
                sessionListControl1.SetItemEnable(i, dpSessionManager.SessionList[i].IsOverlayable(TestManager.Instance().CurrentTest.TestSettings.CommonSettings));
            }
            // Overlay colours start over only after a full uncheck.
            if (uncheckAll)
            {
                DPStatic.ResetColors();
            }
        }//UpdateSessionListCheckboxes

        /// <summary>
        /// Screens to client.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <returns>Point</returns>
        private Point ScreenToClient(Point ip)
        {
            // Subtracts the screen position of the client origin. For example, with the origin at
            // (100, 50) on screen, the screen point (130, 70) becomes (30, 20).
            Point clientOffset = PointToScreen(this.ClientRectangle.Location);
            return new Point(ip.X - clientOffset.X, ip.Y - clientOffset.Y);
        }//ScreenToClient
        #region Session handling

        private bool IsCurrentSessionSelected()
        {
            // Index 0 is the current session that InitializeLogic adds first.
            return (sessionListControl1.SelectedIndex == 0);
        }//IsCurrentSessionSelected

        private IEnumerable<ISession> GetSessionList()
        {
            return Tools.GetSessions(suiteControl.Database, ModuleId.DPOAE);
        }//GetSessionList

        /// <summary>
        /// Gets selected session - if current session is selected null is returned
        /// </summary>
        /// <returns></returns>
        private ISession GetSelectedSession()
        {
            // List index i > 0 maps to database session i − 1; for example, SelectedIndex 3
            // returns ElementAt(2). An index past the patient's session count gives null.
            if (IsCurrentSessionSelected() || sessionListControl1.SelectedIndex > suiteControl.Database.SelectedPatient.Sessions.Count())
            {
                return null;
            }
            return GetSessionList().ElementAt(sessionListControl1.SelectedIndex - 1);
        }//GetSelectedSession

        public bool IsReadOnlyReport()
        {
            // The current session never counts as read-only; only a selected database session is
            // checked.
            return !IsCurrentSessionSelected() && Tools.IsReadOnlyReport(GetSelectedSession(), suiteControl.Database.DatabaseType);
        }//IsReadOnlyReport

        private void simulationModeToolStripMenuItem_Click(object sender, EventArgs args)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            // The menu item's Checked state is passed as the requested mode.
            Tools.SwitchSimulationMode(this, menuItem.Checked, suiteControl, ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.SwitchSimulationModeSuiteContainsMeasuredData, DPStatic.MessageCaption);
        }//simulationModeToolStripMenuItem_Click
        #endregion

        private void StartButtonClick()
        {
            // Clicks are ignored while the start button is disabled or no test is loaded;
            // StopButtonAction relies on this by disabling the button.
            if (!startButton1.Enabled || TestManager.Instance().CurrentTest == null)
            {
                return;
            }
            longPressLogic.LongpressButtonIsDown = false;
            e = null;
            try
            {
                // A single button toggles between start and stop based on the test's running
                // state.
                if (!TestManager.Instance().CurrentTest.IsRunning())
                {
                    StartButtonAction();
                }
                else
                {
                    StopButtonAction();
                }
            }
            catch (CommandFailedException failedException)
            {
                // For the two handled codes the test is stopped and the buttons and checkboxes are
                // restored. The bare throw rethrows any other code with its stack trace intact.
                if (failedException.ErrorCode == TransducerConfigErrorCode || failedException.ErrorCode == NotCalibratedErrorCode)
                {
                    logicManager.Stop();
                    ManualTestDone(TestManager.Instance().CurrentTest);
                    UpdateButtonState(true);
                    UpdateTestButtonState(true);
                    UpdateSessionListCheckboxes(false);
                    if (failedException.ErrorCode == TransducerConfigErrorCode)
                    {
                        MessageBox.Show(this, DPCommon.Properties.Resources.String_TransducerConfigError, DPStatic.MessageCaption,
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    throw;
                }
            }
        }

        private void StartButtonAction()
        {
            // The response graph and the current ear's probe result are reset before any checks,
            // so they stay reset even when a check below stops the start.
            dpGraphs1.TurnResponseGraphOff();
            dpGraphs1.SetProbeResult(logicManager.EarSide, 0, null);

            // A missing probe blocks the start unless the connection type is Debugger.
            if (probeStatus == ProbeStatus.NotConnected || !ProbeConnectedStatus)
            {
                if (logicManager.ConnectionType != ConnectionType.Debugger)
                {
                    // messageBoxActive is true only while each dialog is open.
                    messageBoxActive = true;
                    MessageBox.Show(this, DPCommon.Properties.Resources.NoProbeConnected, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    messageBoxActive = false;
                    return;
                }
            }
            if (probeCalibrationMissing)
            {
                messageBoxActive = true;
                MessageBox.Show(this, DPCommon.Properties.Resources.ProbeUncalibrated, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                messageBoxActive = false;
                return;
            }
            // If no test button is checked, the first active one is checked; First throws
            // InvalidOperationException when none is active.
            if (!GetTestButtons().Any(x => x.Checked))
            {
                GetTestButtons().First(x => x.Active).Checked = true;
            }
            // The overwrite warning is skipped when points were added by hand; that path continues
            // the test instead of starting it.
            if (logicManager.CheckSelectedTestsForData() && !ManuallyAddedPoints)
            {
                messageBoxActive = true;
                DialogResult result = MessageBox.Show(this, DPCommon.Properties.Resources.TestsContainingDataMessage, DPStatic.MessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                messageBoxActive = false;
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            UpdateTestButtonState(false);
            if (ManuallyAddedPoints)
            {
                ContinueTest();
            }
            else
            {
                StartTest();
            }
            UpdateButtonState(false);
        }//StartButtonAction

        private void StopButtonAction()
        {
            dpGraphs1.TurnResponseGraphOn();
            // Disabling the start button makes further clicks return early in StartButtonClick
            // while the stop is handled.
            startButton1.Enabled = false;
            pauseButton1.Enabled = false;
            logicManager.Stop();
            ManualTestDone(TestManager.Instance().CurrentTest);
            HideExceededDialog();
        }//StopButtonAction

        private void InitializeSimpleView()
        {
            simpleView = new DPGraphsSimple
                        {
                            Dock = DockStyle.Fill,
                        };
        }//InitializeSimpleView

        private static void InitializeSettings()
        {
            // Upgrade runs only while UpgradeRequired is set; clearing and saving the flag makes
            // it run once per settings store.
            if (!Settings.Default.UpgradeRequired)
            {
                return;
            }

            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
            Settings.Default.Save();
            Settings.Default.Reload();
        }//InitializeSettings

        private void InitializeLogic()
        {
            // The first session added has IsCurrent set, which makes index 0 the current session
            // that IsCurrentSessionSelected and SaveSession depend on.
            Session session = new Session(dpSessionManager.GetCurrentSuiteInfo(configuration)) { IsCurrent = true };
            dpSessionManager.SessionList.Add(session);
            dpSessionManager.SetSelectedSession(session);
            logicManager.EarSide = earSettings.CurrentEarSide;
            roundButtonEar.Image = earSettings.CurrentEarSide.ToImage();
            roundButtonEar.Tag = earSettings.CurrentEarSide.ToString();
            // The combo is filled before LoadProtocolToTestManager reads its SelectedItem.
            ReloadProtocols(protocolSettingsCollection.GetStandardProtocolBindingList());
            logicManager.SetRejectionLevelOff(Settings.Default.RejectionSliderOff);
            logicManager.GetTestManager.TestChanged += TestManagerTestChanged;
            logicManager.LoadProtocolToTestManager((ProtocolSettings)comboBoxProtocols.SelectedItem);
            LoadTestButtons();
            // Graph visibility comes from the first test of the protocol; First throws
            // InvalidOperationException if the protocol has no tests.
            dpGraphs1.ShowResponse = logicManager.CurrentProtocol.Tests.First().CommonSettings.ResponseVisible;
            dpGraphs1.ShowProbeCheck = logicManager.CurrentProtocol.Tests.First().CommonSettings.ProbeCheckVisible;
            dpGraphs1.UpperNormDataPercentile = Settings.Default.SelectedUpperPercentile;
            dpGraphs1.LowerNormDataPercentile = Settings.Default.SelectedLowerPercentile;
            dpGraphs1.SelectedNormCategory = Settings.Default.SelectedNormCategory;
            UpdateLayout();
            checkBoxDualView.Checked = Settings.Default.ShowDualView;
            dpGraphs1.FrequencyAddedToTest += OnFrequencyAddedToTest;
            dpGraphs1.LevelAddedToTest += OnLevelAddedToTest;
            dpGraphs1.ReTestMeasurepointEvent += OnReTestMeasurePoint;
            DisplayLogic();
            dpGraphs1.TurnResponseGraphOn();
            // Both ears' probe results start empty.
            dpGraphs1.SetProbeResult(EarSide.Right, 0, null);
            dpGraphs1.SetProbeResult(EarSide.Left, 0, null);
            // Test records are created last, after the protocol has been loaded into the test
            // manager.
            dpSessionManager.CreateTestRecords(protocolSettingsCollection);
        }//InitializeLogic

        private void InitializeNormData()
        {
            TestManager testManager = TestManager.Instance();
            // The selected GUID is set before GetNormData is called; when no norm data is
            // returned, the graphs keep their existing norm data.
            testManager.NormDataGuid = Settings.Default.SelectedNormDataSetGuid;
            IDPNormDataCollection normData = testManager.GetNormData("");
            if (normData != null)
            {
                dpGraphs1.NormData = normData;
            }
        }//InitializeNormData

        #region IEarSideListener Members

        private void earSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            try
            {
                // roundButtonEarClicked is true only while this handler runs, and the finally
                // block clears it even if SetEar throws.
                roundButtonEarClicked = true;
                // Only Right or Left changes the ear. Any other side skips SetEar but still
                // refreshes the UI when the module is active.
                if (newEarSide == EarSide.Right || newEarSide == EarSide.Left)
                {
                    SetEar(newEarSide);
                }
                if (isActive)
                {
                    UpdateUi();
                }
            }
            finally
            {
                roundButtonEarClicked = false;
            }
        }//earSettings_CurrentEarSideChanged
        #endregion
    }
}
