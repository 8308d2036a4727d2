/*
 * Handles the impedance module's side of the suite contract: activating and deactivating, closing,
 * exposing and saving sessions, and answering callbacks from the test manager. It also turns
 * keyboard input into test actions. Session data lives in the shared TestDataManager singleton,
 * and test control goes through logicManager. Test callbacks and dialogs are re-posted to the UI
 * thread before they touch controls. The isActive, canBeDeactivated, icloseDialog,
 * currentSettingsIndex and longpressLogic state is shared between these paths. For example, the
 * hotkeys work only while Activate has set isActive and no test is actually running. ProcessCmdKey
 * and ProcessKeyPreview send keys to KeyHandle, which decides whether each key is consumed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.UI;
using ZALNERO.Common.PrintWizard;
using ZALNERO.SuiteCommon.SuiteUi.Model;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using System.Reflection;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteData;
using ZALNERO.SuiteCommon.SuiteData.DataModel;
using ZALNERO.Common.GeneralSoftware;
using System.Xml.Linq;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.ComponentModel;
using ZALNERO.Common.GeneralHardware;
using ImpTestUI;
using ImpCommon;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.Titan.Suite.Impedance.TestUI;
using ZALNERO.SuiteCommon.SuiteData.Exstensions;
using SELDAVEX.Common.DatabaseInterface.Exstensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic.Settings.Data;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;
using ZALNERO.Titan.Suite.Impedance.LongPressButtons;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic.Interfaces;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using Tools = ZALNERO.SuiteCommon.SuiteLogic.Tools;
using IProtocol = ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol;


namespace ZALNERO.Titan.Suite.Impedance
{
    public partial class IMPMainUI :
        GradientUserControl,
        IModuleLogic,
        System.ComponentModel.INotifyPropertyChanged,
        ISettingObserver,
        ISessionObserver,
        IModuleSync,
        IPressureData,
        IModuleCombined,
        IModuleUi,
        ISessionAutoSave
    {
        /// <summary>
        /// Checks if there is an auto saved session with the same date as the currently loaded session. 
        /// If so, deletes the auto-saved session. Since the session is loaded, it will be saved again at 
        /// the next auto save and we can clean up the auto save storage.
        /// </summary>
        private void CheckForAutoSavedSession()
        {
            // The loaded session and this control must both be flagged as auto-saved before any
            // stored session is deleted.
            TestDataManager session = TestDataManager.Instance();
            IPatient patient = suiteControl.Database.SelectedPatient;
            if (session.IsAutoSaved && IsAutoSaved)
            {
                // Dates are compared as strings formatted down to the second, so two sessions that
                // differ only in milliseconds count as equal. Only the first match is deleted, and
                // the null-conditional call skips deletion when nothing matches.
                patient.Sessions.FirstOrDefault(x =>
                x.ModuleId.ToModuleIdEnum() == ModuleId //  Must be the same module
                && $"{x.CreateDate:ddMMyyyyHHmmss}" == $"{session.Created:ddMMyyyyHHmmss}")
                ?.Delete();  // Must have the same date as the current session
            }
        }

        /// <summary>
        /// Runs the same reset sequence as the Ctrl+N hotkey: all test data is cleared, and the
        /// last used protocol is reloaded only if the protocol combo has entries. The report text
        /// is emptied last.
        /// </summary>
        public void ClearActualSession()
        {
            TestDataManager.Instance().ClearAll();
            if (0 < protocolComboBox.Items.Count)
            {
                logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
            }
            TestDataManager.Instance().Report = "";
        }

        /// <summary>
        /// The checks run in order and the first one that applies wins. Simulation hardware without
        /// permission to save reports nothing unsaved. Database view counts only data found in the
        /// historic session. A completed save-and-exit suppresses the prompt. Otherwise any test
        /// data counts as unsaved.
        /// </summary>
        public virtual bool HasUnsavedData
        {
            get
            {
                if (logicManager.IsSimulatiomHardware() && !ImpConstants.CanSaveSimulationData)
                {
                    return false;
                }

                if (logicManager.ViewState == TitanViewState.Database)
                {
                    return TestDataManager.Instance().CurrentSessionHasDataInHistoric();
                }

                if (dataHasBeenSavedFromSaveAndExit)
                {
                    return false;
                }
                return TestDataManager.Instance().HasData();
            }
        }

        /// <summary>
        /// Manual mode is switched back to auto first, with autoRadioValideState cleared before
        /// radioAuto is checked. Then the logic is closed and the hardware released. Clearing
        /// isActive makes KeyHandle ignore hotkeys from here on.
        /// </summary>
        public void Close()
        {
            try
            {
                if (radioManual.Checked == true)
                {
                    autoRadioValideState = false;
                    radioAuto.Checked = true;
                }
                logicManager.Close();
                ReleaseAllHardwareConnections();
                isActive = false;
                CloseReflexZoomForm();

                UnSubscribe();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The control implements IModuleSync itself, so it returns itself.
        /// </summary>
        public IModuleSync ModuleSync
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The list holds at most one session. It is empty when no data manager exists. In Database
        /// view it holds the stored session as loaded. If no session exists yet, it holds a new one
        /// created for the selected patient and filled by logicManager. Otherwise it holds the
        /// current data converted by GetCurrentSessionAsISession.
        /// </summary>
        public virtual IList<ISession> Sessions
        {
            get
            {
                List<ISession> lst = new List<ISession>();

                TestDataManager session = TestDataManager.Instance();
                if (session == null)
                {
                    return lst; //no data available
                }

                if (logicManager.ViewState == TitanViewState.Database)
                {
                    return new List<ISession>()
                        {
                            TestDataManager.Instance().iSession
                        };
                }

                if (session.iSession == null)
                {
                    ISession sessionForHistoricData =
                        Tools.GetExportHelper(configuration, suiteControl.Database.SelectedPatient, true).NewSession(ModuleId);
                    return new List<ISession>()
                        {
                            logicManager.GetIsession(sessionForHistoricData, configuration, false)
                        };
                }
                return new List<ISession>()
                {
                    GetCurrentSessionAsISession()
                };
            }
        }

        public Version ModuleVersion
        {
            get
            {
                // The version is read from the assembly that contains this code.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public virtual void Activate()
        {
            // When called from another thread, the method re-posts itself with BeginInvoke and
            // returns at once, so the caller does not wait for activation to finish.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }

            Cursor = Cursors.WaitCursor;

            // Boots the hardware for this module's measurement group. If there is no hardware or
            // it exposes no IBoot, the step is skipped without error.
            Hardware?.GetInterface<IBoot>()
                ?.Boot(ModuleId.ToMeasurementGroup());

            // Test view only refreshes the combo, the buttons, the ear-side UI and the hardware
            // maximum. Database view first loads the actual session and the settings, then selects
            // the first session entry. That assumes UpdateSessionsComboBox left at least one item.
            if (logicManager.ViewState != TitanViewState.Database)
            {
                UpdateSessionsComboBox();
                UpdateTestButtons();
                ChangeEarSideUpdateUIElements(null);
                CheckNewHWMaximalAvailable();
            }
            else
            {
                logicManager.LoadActualSession();
                LoadSettings();
                UpdateSessionsComboBox();
                UpdateTestButtons();
                sessionComboBox.SelectedIndex = 0;
            }
            // Hardware connections open only after the view-specific setup. The flags set next
            // enable the hotkeys.
            InitAllHardwareConnections();

            isActive = true;
            initiated = true;
            // The ear-side UI is refreshed again now that isActive and initiated are set.
            ChangeEarSideUpdateUIElements(null);
            // Resetting this flag makes HasUnsavedData report real data again for this activation.
            dataHasBeenSavedFromSaveAndExit = false;
            printButton.Image = suiteControl.SuiteSetting.PrintToFileSettings.GetIcon();

            radioAuto.Enabled = radioManual.Enabled = EnableManualRadio;
            checkBoxForcedStart.Checked = false;
            // Forced start is always unchecked on activation. It is enabled only in the
            // Session_Setup view and only when hardware is present.
            checkBoxForcedStart.Enabled = logicManager.ViewState == TitanViewState.Session_Setup
                                        && hardware != null;
            Invalidate();
            Cursor = Cursors.Default;
        }

        public bool RequestDeactivate()
        {
            // Invoke is used here instead of BeginInvoke because the caller needs the boolean
            // result. The lambda writes that result into the captured retVal.
            if (InvokeRequired)
            {
                bool retVal = false;
                Invoke(new MethodInvoker(() => retVal = RequestDeactivate()));
                return retVal;
            }


            bool result;
            // ShowWarning and DoPause clear the canBeDeactivated field while their dialogs are
            // open. On refusal, tests keep running and the hardware stays connected.
            if (!CanBeDeactivated)
            {
                result = false;
            }
            else
            {
                result = true;
                logicManager.StopAllTests();
                ReleaseAllHardwareConnections();

                UnSubscribe();
                isActive = false;
            }

            // Focus is taken back whether or not deactivation was allowed.
            Focus();
            return result;
        }

        public IList<string> ProtocolList
        {
            get
            {
                // Names are returned in the order settingsHolder keeps its protocols.
                return settingsHolder.AllProtocols.Select(x => x.Name).ToList();
            }
        }

        /// <summary>
        /// Automatic save when an other modul is running.
        /// No message post is allowed
        /// </summary>
        public void SaveToDatabase(IPatient patient, DateTime createDate)
        {
            // Does nothing when there is no test data, so an empty module writes no session.
            if (TestDataManager.Instance().HasData())
            {
                // The integration action is logged only when this module is not active, that is,
                // when another module triggered the save.
                if (!isActive)
                {
                    TestManager.Instance().DoAnalyticLog(LogAction.IntegrationAction);
                }

                // The session is built for the given patient and stamped with the caller's date.
                // It is loaded into the data manager before SafeSave, and CleanAll empties the
                // manager afterwards.
                ISession session = GetCurrentSessionAsISession(patient);
                session.CreateDate = createDate;
                TestDataManager.Instance().Load(session);
                SafeSave(session);
                TestDataManager.Instance().CleanAll();
            }
        }

        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            logicManager.GetProtocolSetup(protocolName, protocol);
        }

        public void PrepareSyncData(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            // The local save runs only on the first call while isActualSessionSaved is false.
            // Later calls only prepare the sync data.
            if (!isActualSessionSaved)
            {
                isActualSessionSaved = true;
                logicManager.SaveActualSessionLocal();
            }
            logicManager.PrepareSyncData(session);
        }

        public void PrepareOnlineSession(ZALNERO.Common.GeneralHardware.DeviceSync.ISession session)
        {
            // Unlike PrepareSyncData, this saves the local session on every call, and it reloads
            // the settings after preparing the sync data.
            logicManager.SaveActualSessionLocal();
            logicManager.PrepareSyncData(session);
            LoadSettings();
        }

        public Side CurrentSide
        {
            set
            {
                // The property is write-only: setting it forwards the side to the logic manager's
                // sync data.
                logicManager.PrepareSyncDataChangeSide(value);
            }
        }

        public object GetControl()
        {
            return this;
        }

        public bool IsShown
        {
            get;
            set;
        }

        public double MiddleEarPressure(EarSide side)
        {
            // Any side other than Left returns the right ear's neutral tymp pressure.
            if (side == EarSide.Left)
            {
                return logicManager.NeutralTympLeft;
            }
            return logicManager.NeutralTympRight;
        }

        public void OnPressureMeasurementReady(int testindex, int subIndex)
        {
        }

        public void SendMessageToControls(object obj)
        {
        }

        public void ClearControl(int testindex, int subindex)
        {
        }

        public void OnStartTest(int testindex, int subIndex)
        {
            // Not marshalled to the UI thread here. It reports the running index, marks that the
            // test manager started a test, and forwards to OnStartDelegate.
            MessageHandler.Instance().Report("Running " + testindex.ToString(), MessagePriority.Information);
            testManagerTestStart = true;
            OnStartDelegate(testindex);
        }

        public void OnDataReady(int p)
        {
            // Arrival of data releases the long-press state, so the next Space press starts from
            // button-up.
            longpressLogic.LongpressButtonIsDown = false;
        }

        public void OnSubTestStart(int testindex, int subIndex)
        {
        }

        public void OnTestDone(int testindex, int subIndex)
        {
            // Re-posted with BeginInvoke so that dialogs and controls are touched only on the UI
            // thread.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new MethodInvoker(() => OnTestDone(testindex, subIndex)));
            }
            else
            {
                // onTestDone stays true while OnDoneDelegate and the manual handling run. The
                // returns below for missing settings, dynamic curves or a missing control leave it
                // true and skip the end-of-run cleanup.
                onTestDone = true;
                OnDoneDelegate(testindex);
                if (isManualSelected)
                {
                    TestSettings ts = logicManager.GetTestSettings(currentSettingsIndex);
                    if (ts == null)
                    {
                        return;
                    }
                    if (ts.Testtype == TestType.ImpedanceDymamicCurve)
                    {
                        return;
                    }
                    else
                    {
                        // manualControlList is indexed with the same currentSettingsIndex as the
                        // test settings.
                        ManualUserControl control = (ManualUserControl)manualControlList[currentSettingsIndex];
                        if (control == null)
                        {
                            return;
                        }
                        control.TestStop();
                    }
                }
                onTestDone = false;
                // The long-press is released and SetPECheck receives longpressdetected only after
                // the test manager has no tests left.
                if (!TestManager.Instance().HasMoreTestsToRun())
                {
                    longpressLogic.LongpressButtonIsDown = false;
                    SetPECheck(longpressdetected);
                }
            }
        }

        public void OnSubTestDone(int testindex)
        {
            // Only forwards the index to OnSubTestDoneDelegate.
            OnSubTestDoneDelegate(testindex);
        }

        public void OnTestChange(int testindex)
        {
        }

        public void OnSettingsChanged(int testindex, int subIndex)
        {
        }

        public void InitializeUsercontrol()
        {
        }

        public void ResetSettings()
        {
        }

        public void OnClose()
        {
            // Runs the same shutdown steps as Close, except it does not reset the radios, close
            // the zoom form or unsubscribe.
            logicManager.Close();
            ReleaseAllHardwareConnections();
            isActive = false;
        }

        public void OnChangeSelectedEar(EarSide side)
        {
        }

        public void Activate(int testindex)
        {
        }

        public void Deactivate()
        {
            // Only stops the tests. Hardware stays connected and isActive is unchanged.
            logicManager.StopAllTests();
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SetTestIndex(int testindex)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
            // Re-posted to the UI thread because it opens a modal dialog.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ShowWarning(subIndex, text, level)));
            }
            else
            {
                // Deactivation is refused while the warning dialog is open. The flag is restored
                // at the end, or before either early return.
                canBeDeactivated = false;
                int testindex = subIndex;
                // subIndex selects the sub-reflex entry, while the settings come from
                // currentSettingsIndex.
                TestSettings ts = logicManager.GetTestSettings(currentSettingsIndex);
                if (ts.Testtype == Enums.TestType.ReflexLatency)
                {
                    ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ReflexLatencySettings rls = (ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ReflexLatencySettings)ts;
                    int lastLevelCorrect = -1;
                    // A subIndex of -1 ends the test through NotContinueTest and shows no dialog.
                    if (testindex != -1)
                    {
                        // When no reflex is detected (-1), the dialog starts from the reported
                        // level instead. For example, a warning at level 95 with no detection
                        // opens at 95.
                        lastLevelCorrect = LogicManager.Instance().GetDetectedReflex(logicManager.Earside, rls.SubReflexSettingsList[testindex].Output, rls.SubReflexSettingsList[testindex].Stimulus, Enums.TestStopCriteria.MarkerAndStabLight, 5, 80);
                        if (lastLevelCorrect == -1)
                            lastLevelCorrect = level;
                    }
                    else
                    {
                        logicManager.NotContinueTest(currentSettingsIndex, 0);
                        canBeDeactivated = true;
                        return;
                    }
                    // The maximum level comes from the stimulus table for this output and
                    // stimulus; an index of -1 has already ended the step above.
                    ReflexWarninigDialog warning = new ReflexWarninigDialog(lastLevelCorrect, ZALNERO.Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetMaxLevel(rls.SubReflexSettingsList[testindex].Output, rls.SubReflexSettingsList[testindex].Stimulus), Enums.TestType.ReflexLatency);
                    warning.SetReflexLevel(level);
                    // icloseDialog refers to the dialog only while it is shown modally.
                    icloseDialog = warning;
                    DialogResult result = warning.ShowDialog();
                    icloseDialog = null;
                    // On OK, the chosen intensity is sent with the "SetNewIntensity" description
                    // before ContinueTest, so the resumed test uses it. Any other result stops the
                    // test.
                    if (result == DialogResult.OK)
                    {
                        ManualReflexDecayTestInfo intensityInfo = new ManualReflexDecayTestInfo();
                        intensityInfo.ReflexValue = warning.GetIntensityLevel();
                        intensityInfo.Description = "SetNewIntensity";
                        logicManager.SetManualTestInfo(currentSettingsIndex, intensityInfo);
                        logicManager.ContinueTest(currentSettingsIndex);
                    }
                    else
                    {
                        logicManager.NotContinueTest(currentSettingsIndex, 0);
                    }
                }
                // Reflex decay uses the same flow and the same ManualReflexDecayTestInfo type as
                // reflex latency, but with decay settings.
                if (ts.Testtype == TestType.ReflexDecay)
                {
                    ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ReflexDecaySettings rds = (ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ReflexDecaySettings)ts;
                    int lastLevelCorrect = -1;
                    if (testindex != -1)
                    {
                        lastLevelCorrect = LogicManager.Instance().GetDetectedReflex(logicManager.Earside, rds.SubReflexSettingsList[testindex].Output, rds.SubReflexSettingsList[testindex].Stimulus, Enums.TestStopCriteria.MarkerAndStabLight, 5, 80);
                        if (lastLevelCorrect == -1)
                            lastLevelCorrect = level;
                    }
                    else
                    {
                        logicManager.NotContinueTest(currentSettingsIndex, 0);
                        canBeDeactivated = true;
                        return;
                    }
                    ReflexWarninigDialog warning = new ReflexWarninigDialog(lastLevelCorrect, ZALNERO.Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetMaxLevel(rds.SubReflexSettingsList[testindex].Output, rds.SubReflexSettingsList[testindex].Stimulus), TestType.ReflexDecay);
                    warning.SetReflexLevel(level);
                    icloseDialog = warning;
                    DialogResult result = warning.ShowDialog();
                    icloseDialog = null;
                    if (result == DialogResult.OK)
                    {
                        ManualReflexDecayTestInfo intensityInfo = new ManualReflexDecayTestInfo();
                        intensityInfo.ReflexValue = warning.GetIntensityLevel();
                        intensityInfo.Description = "SetNewIntensity";
                        logicManager.SetManualTestInfo(currentSettingsIndex, intensityInfo);
                        logicManager.ContinueTest(currentSettingsIndex);
                    }
                    else
                    {
                        logicManager.NotContinueTest(currentSettingsIndex, 0);
                    }
                }
                canBeDeactivated = true;
            }
        }
        public void DoPause(int testindex, int subtest, int value)
        {
            // Re-posted with DoPauseDelegate so that the pause dialog runs on the UI thread.
            if (base.InvokeRequired)
            {
                DoPauseDelegate d = new DoPauseDelegate(this.DoPause);
                base.BeginInvoke(d, new object[] { testindex, subtest, value });
            }
            else
            {
                canBeDeactivated = false;
                // The result of CheckForInternalPauseDialogs decides the outcome. OK resumes the
                // test, and anything else stops it at the given subtest. icloseDialog is cleared
                // in both branches.
                DialogResult result = CheckForInternalPauseDialogs(testindex, subtest, value);
                if (result == DialogResult.OK)
                {
                    icloseDialog = null;
                    logicManager.ContinueTest(testindex);
                }
                else
                {
                    icloseDialog = null;
                    logicManager.NotContinueTest(testindex, subtest);
                }
                canBeDeactivated = true;
            }
        }

        /// <summary>
        /// Called when the settings have been changed.
        /// </summary>
        void ISettingObserver.SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
            // Leak meter events are removed before the reload and added back at the end, so each
            // handler is attached only once after the rebuild.
            ReadProtocolCombo();
            RemoveLeakMeterEvents();
            LoadSettings();
            UpdateControlsByState();
            UpdateEarSelectionButton();
            testObs.ChangeSelectedEar(logicManager.Earside);
            CheckForLicense();
            InitializeAgeSelector();
            UpdateAgeSelection();
            AddLeakMeterEvents();
        }

        private void saveAndExitButton_Click(object sender, EventArgs e)
        {
            // Only left mouse clicks go through. Null arguments or non-mouse EventArgs, as from
            // the Ctrl+S path or keyboard activation, are not filtered.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // This flag is set before SaveAndExit runs.
            fromSaveAndExitClickEvent = true;
            // if Manual mode -> stop all tests
            if (isManualSelected)
            {
                // Tests are stopped before saving in manual mode.
                logicManager.StopAllTests();
            }

            ClearHasBeenInManualMode();
            suiteControl.SaveAndExit();
            // The auto-save flag is cleared after the save, so CheckForAutoSavedSession won't
            // delete anything for this session.
            IsAutoSaved = false;
        }

        private void IMPMainUI_VisibleChanged(object sender, EventArgs e)
        {
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // 0x0100 and 0x0104 are the Win32 WM_KEYDOWN and WM_SYSKEYDOWN messages. Key-up and
            // other messages go straight to the base class.
            if (msg.Msg == 0x0100 || msg.Msg == 0x0104)//process only keydown events
            {
                if (keyData == System.Windows.Forms.Keys.Tab)
                {
                    // Tab is always swallowed, so focus never moves by tabbing inside this
                    // control.
                    return true;//ignore Tab
                }

                // Returning true marks the key as handled, so child controls never see it.
                if (KeyHandle(keyData))
                {
                    return true;
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
        {
            // Without a running message loop, the message is pre-processed manually so that
            // command keys are still handled.
            if (!System.Windows.Forms.Application.MessageLoop)
            {
                this.PreProcessMessage(ref m);
            }

            // Every previewed message is passed as Keys.None. Once the gates in KeyHandle pass,
            // the None case consumes it and may start a test pending from a long-press.
            if (KeyHandle(System.Windows.Forms.Keys.None))
            {
                return true;
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Returns true to consume a key. The gates run in order. No settings, an inactive module,
        /// an actually running test or disabled key events all return false and let the key
        /// through. A disconnected database returns true and swallows every key.
        /// </summary>
        private bool KeyHandle(Keys keyData)
        {
            if (settingsHolder == null) { return false; }

            // Check if is active menu  
            if (!isActive
                  // Do not allow hot-key if the test is runing
                || logicManager.TestState == TitanTestState.ActualTestRunning)
            {
                return false;
            }

            // Check if hot-key is allowed.
            if (!LogicManager.Instance().DoHandleKeyEvents)
            {
                return false;
            }

            if (!suiteControl.Database.IsConnected)
            {
                return true;
            }

            // Long Press button handling, using the Space-key.
            if (keyData == Keys.Space)
            {
                // Long Press button can only be used from within the Test view.
                if (logicManager.ViewState != TitanViewState.Database)
                {
                    // In manual mode, Space needs a valid currentSettingsIndex or it is not
                    // consumed. Tymps goes to the manual control's OnSpaceClick. ReflexThreshold
                    // and ImpedanceLadderByFrequency let the key through. Other types toggle the
                    // long-press.
                    if (isManualSelected)
                    {
                        if (0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count)
                        {
                            if (typeList[currentSettingsIndex] == TestType.Tymps)
                            {
                                if (0 < manualControlList.Count && manualControlList[currentSettingsIndex] is ManualTympSettings)
                                {
                                    ((ManualTympSettings)manualControlList[currentSettingsIndex]).OnSpaceClick();
                                }
                                return true;
                            }
                            else
                            {
                                if (typeList[currentSettingsIndex] == TestType.ReflexThreshold
                                 || typeList[currentSettingsIndex] == TestType.ImpedanceLadderByFrequency)
                                {
                                    return false;
                                }
                                else
                                {
                                    // The long-press toggles only in Session_Setup when the button
                                    // is not already down. A running test gets button-up, and any
                                    // other state gets button-down. Space is consumed either way.
                                    if (logicManager.ViewState == TitanViewState.Session_Setup && !longpressLogic.LongpressButtonIsDown)
                                    {
                                        if (logicManager.TestState == TitanTestState.Running)
                                        {
                                            LongPressButtonUp();
                                        }
                                        else
                                        {
                                            LongPressButtonDown();
                                        }

                                        return true;
                                    }

                                    return true;
                                }
                            }
                        }

                        return false;
                    }
                    else
                    {
                        if (logicManager.ViewState == TitanViewState.Session_Setup && !longpressLogic.LongpressButtonIsDown)
                        {
                            if (logicManager.TestState == TitanTestState.Running)
                            {
                                LongPressButtonUp();
                            }
                            else
                            {
                                LongPressButtonDown();
                            }

                            return true;
                        }

                        return true;
                    }
                }

                return false;
            }
            else if (logicManager.IsRunnig() || logicManager.IsRunnig(currentSettingsIndex))
            {
                if (logicManager.ViewState == TitanViewState.Session_Setup && logicManager.ManualMode)
                {
                    if (keyData == Keys.Right)
                    {
                        // Manual Test Tymp
                        if (0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count && typeList[currentSettingsIndex] == TestType.Tymps)
                        {
                            ManualTympTestInfo manualTympInfo = new ManualTympTestInfo();
                            // Right and Left send pressure increase and decrease commands to the
                            // manual tymp test through the test manager.
                            manualTympInfo.ManualPressureLevel = "IncreaseManualPressureLevel";
                            TestManager.Instance().SetManualTestInfo(currentSettingsIndex, manualTympInfo);
                            return true;
                        }

                        return false;
                    }
                    else if (keyData == Keys.Left)
                    {
                        // Manual Test Tymp
                        if (logicManager.ViewState == TitanViewState.Session_Setup && logicManager.ManualMode && 0 <= currentSettingsIndex
                         && currentSettingsIndex < typeList.Count  && typeList[currentSettingsIndex] == TestType.Tymps)
                        {
                            ManualTympTestInfo manualTympInfo = new ManualTympTestInfo();
                            manualTympInfo.ManualPressureLevel = "DecreaseManualPressureLevel";
                            TestManager.Instance().SetManualTestInfo(currentSettingsIndex, manualTympInfo);
                            return true;
                        }

                        return false;
                    }
                    else if (keyData == Keys.M)
                    {
                        if (logicManager.ViewState == TitanViewState.Session_Setup && logicManager.ManualMode == true
                         && 0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count && typeList[currentSettingsIndex] == TestType.Tymps)
                        {
                            // From auto, the switch goes straight to manual. From manual, tests
                            // are stopped and the UI thread is blocked for 100 ms before auto is
                            // checked.
                            if (radioAuto.Checked)
                            {
                                radioManual.Checked = true;
                            }
                            else
                            {
                                logicManager.StopAllTests();
                                System.Threading.Thread.Sleep(100);
                                radioAuto.Checked = true;
                            }

                            return true;
                        }

                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Debug: Throw an exception! Ctrl+X
            if (keyData.ToString() == "X, Control")
            {
                if (System.Diagnostics.Debugger.IsAttached || configuration.DevelopmentState != DevelopmentState.Release)
                {
                    throw new Exception("Forced exception");
                }
            }

            // Save
            if (keyData.ToString() == "S, Control")
            {
                // Saves only when no test is actually running, the view is Session_Setup and the
                // hardware is not simulated. Ctrl+S is consumed even when nothing is saved.
                if (logicManager.TestState != TitanTestState.ActualTestRunning && logicManager.ViewState == TitanViewState.Session_Setup && !logicManager.IsSimulatiomHardware())
                {
                    saveButton_Click(null, null);
                }

                return true;
            }

            // Print: Ctrl+P
            if (keyData.ToString() == "P, Control")
            {
                // Ctrl+P is consumed only when printing happens. Otherwise it passes through.
                if (logicManager.TestState != TitanTestState.ActualTestRunning
                 && TestDataManager.Instance().HasData())
                {
                    Print(PrintMode.Print);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // New: Ctrl+N
            if (keyData.ToString() == "N, Control")
            {
                // Runs the same reset as ClearActualSession, but only in Session_Setup with no
                // actual test running.
                if (logicManager.TestState != TitanTestState.ActualTestRunning
                 && logicManager.ViewState == TitanViewState.Session_Setup)
                {
                    TestDataManager.Instance().ClearAll();
                    if (0 < protocolComboBox.Items.Count)
                    {
                        logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
                    }

                    TestDataManager.Instance().Report = "";
                    return true;
                }

                return false;
            }

            // keyData carries its modifiers, so a combination such as Shift+L matches no case and
            // goes to default.
            switch (keyData)
            {

                // Left ear selection
                case Keys.L:
                    // Sets the ear, refreshes the UI, and also tells the manual tymp control when
                    // one is shown for the current test.
                    earSettings.CurrentEarSide = EarSide.Left;
                    ChangeEarSideUpdateUIElements(null);
                    if (isManualSelected)
                    {
                        if (0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count && typeList[currentSettingsIndex] == TestType.Tymps)
                        {
                            if (0 < manualControlList.Count && manualControlList[currentSettingsIndex] is ManualTympSettings)
                            {
                                ((ManualTympSettings)manualControlList[currentSettingsIndex]).ChanceSelectedEar(EarSide.Left);
                            }
                        }
                    }
                    return true;

                // Right ear selection
                case Keys.R:
                    earSettings.CurrentEarSide = EarSide.Right;
                    ChangeEarSideUpdateUIElements(null);
                    if (isManualSelected)
                    {
                        if (0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count && typeList[currentSettingsIndex] == TestType.Tymps)
                        {
                            if (0 < manualControlList.Count && manualControlList[currentSettingsIndex] is ManualTympSettings)
                            {
                                ((ManualTympSettings)manualControlList[currentSettingsIndex]).ChanceSelectedEar(EarSide.Right);
                            }
                        }
                    }
                    return true;

                // Switch between manual and automatic mode.
                case Keys.M:
                    // Unlike the M branch for a running test, this toggle needs the test state to
                    // be Stopped. Database view lets the key through.
                    if (logicManager.ViewState == TitanViewState.Database)
                    {
                        return false;
                    }
                    else if (logicManager.ViewState == TitanViewState.Session_Setup && logicManager.TestState == TitanTestState.Stopped)
                    {
                        if (radioAuto.Checked == true)
                        {
                            radioManual.Checked = true;
                        }
                        else
                        {
                            logicManager.StopAllTests();
                            System.Threading.Thread.Sleep(100);
                            radioAuto.Checked = true;
                        }
                        return true;
                    }
                    return false;

                // Select All: A
                case Keys.A:
                    if (logicManager.ViewState == TitanViewState.Session_Setup
                        && !logicManager.ManualMode)
                    {
                        // One flag toggles all buttons together. The first press checks every
                        // button, whatever its earlier state, and the second press unchecks every
                        // one.
                        isSelectAllHotkeys = !isSelectAllHotkeys;
                        foreach (TestButton button in GetTestButtons())
                        {
                            button.Checked = isSelectAllHotkeys;
                        }

                        return true;
                    }

                    return false;

                // Release
                case Keys.P:
                    // Releasing pressure works only for a manual tymp test in Session_Setup. P is
                    // consumed even if no ManualTympSettings control is found.
                    if (logicManager.ViewState == TitanViewState.Session_Setup && logicManager.ManualMode == true && 0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count && typeList[currentSettingsIndex] == TestType.Tymps)
                    {
                        if (0 < manualControlList.Count && manualControlList[currentSettingsIndex] is ManualTympSettings)
                        {
                            ((ManualTympSettings)manualControlList[currentSettingsIndex]).OnReleasePressure();
                        }
                        return true;
                    }
                    return false;

                // Setup: T
                case Keys.T:
                    // Opens setup in any view, and the key is always consumed.
                    setupButton_Click(null, null);
                    return true;

                // Moving Up & Down with Key Arrows
                case Keys.Up:
                    // ArrowKeyDown receives true for Up and false for Down, and its result decides
                    // whether the key is consumed.
                    return ArrowKeyDown(true);

                case Keys.Down:
                    return ArrowKeyDown(false);

                case Keys.PageUp:
                    // Session paging waits until loading is done. The change handler is called
                    // directly because setting SelectedIndex in code does not raise
                    // SelectionChangeCommitted.
                    if (!loadingSessionDone)
                    {
                        return false;
                    }

                    if (0 < sessionComboBox.SelectedIndex)
                    {
                        sessionComboBox.SelectedIndex = sessionComboBox.SelectedIndex - 1;
                        sessionComboBox_SelectionChangeCommitted(sessionComboBox, null);
                        return true;
                    }

                    return false;

                case Keys.PageDown:
                    if (!loadingSessionDone)
                    {
                        return false;
                    }

                    // Moves only when a next entry exists. With 3 items at index 2, 3 < 3 fails
                    // and the key is let through.
                    if (sessionComboBox.SelectedIndex + 1 < sessionComboBox.Items.Count)
                    {
                        sessionComboBox.SelectedIndex = sessionComboBox.SelectedIndex + 1;
                        sessionComboBox_SelectionChangeCommitted(sessionComboBox, null);
                        return true;
                    }

                    return false;

                case Keys.Enter:
                    // Enter is always swallowed, so it never activates a focused button.
                    return true;

                case Keys.None: // Intentionally - ProcessKeyPreview
                    // A pending long-press is released here and the test is started through
                    // ButtonStartClick. The None preview is consumed whether or not a long-press
                    // was pending.
                    if (longpressLogic.LongpressButtonIsDown)
                    {
                        longpressLogic.LongpressButtonIsDown = false;
                        ButtonStartClick();
                    }

                    return true;

                default:
                    return false;
            }
        }
    }
}
