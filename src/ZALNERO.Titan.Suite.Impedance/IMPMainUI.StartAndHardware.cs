/*
 * Turns user input and hardware events on the impedance module's main control into actions on the
 * test logic: arrow keys, menus, the start button, shoulder-box and handheld buttons, session
 * export, password locking and age selection. Hardware interfaces are looked up from an
 * IGeneralHardware by SetHardware or InitAllHardwareConnections. Each is cached in a field and
 * subscribed to only while that field is still null. Their events can arrive off the UI thread, so
 * handlers re-post themselves with BeginInvoke. Press and release paths share
 * longpressLogic.LongpressButtonIsDown, longpressdetected and the forced-start checkbox, and they
 * end in ButtonStartClick, which calls logicManager.Start.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Common.DatabaseInterface.SummarySheet;
using SELDAVEX.Common.SpecificDatabaseInterface.Attributes;
using SeldavexDiagnostics.Common.DatabaseInterface;
using SeldavexDiagnostics.Common.SpecificDatabaseInterface.Attributes;
using Framework.Common.Communication;
using Framework.Common.Properties;
using ZALNERO.Common.CommonTools;
using ZALNERO.Common.CommonTools.TestTools;
using ZALNERO.Common.CommonTypes;
using ZALNERO.Common.Export;
using ZALNERO.Common.Export.Interfaces;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.Communication;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Plot;
using ZALNERO.SuiteCommon.SuiteData;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Communication;
using ZALNERO.SuiteCommon.SuiteLogic.Details;
using ZALNERO.SuiteCommon.SuiteLogic.View;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.Titan.Suite.Impedance.Communication;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpCommon;
using ImpCommon.Enums;
using ImpCommon.Interfaces;
using ImpTestUI;
using ImpTestUI.ReflexMatrixControl;
using ImpUIControlSettings;
using PrintCommon.OverlayData;
using Titan.Suite.Impedance.CustomControls;
using WBTCommon.Interfaces;
using static SELDAVEX.Common.Helpers.Language;
using LogicManager = ZALNERO.Titan.Suite.Impedance.ImpTestLogic.LogicManager;
using SuiteLogic = ZALNERO.SuiteCommon.SuiteLogic;
using Tools = ZALNERO.SuiteCommon.SuiteData.Tools;
using SuiteTexts = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;
using ImpResources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance
{
    public partial class IMPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, ISettingObserver,
        ISessionObserver, IModuleSync, IPressureData, IModuleCombined, IModuleUi, ISessionAutoSave
    {
        /// <summary>
        /// Moves the test selection one step up or down by simulating a click on the neighbouring
        /// test button. An out-of-range target jumps to the first button, so the selection wraps
        /// from either end. With 3 buttons and currentSettingsIndex 2, pressing down targets index
        /// 3, which fails the range check, so button 0 is clicked. Returns false only when there
        /// are no test buttons, leaving the key unhandled.
        /// </summary>
        private bool ArrowKeyDown(bool isArrowUp)
        {
            if (!GetTestButtons().Any())
            {
                return false;
            }
            if (isArrowUp)
            {
                // Up from index 0 gives -1, which fails the lower bound and falls to the first
                // button.
                if (0 <= currentSettingsIndex - 1 && currentSettingsIndex - 1 < GetTestButtons().Count())
                {
                    var toactive = GetTestButtons().ElementAtOrDefault(currentSettingsIndex - 1);
                    if (toactive != null)
                        OnTestClick(toactive, null);
                }
                else
                {
                    var toactive = GetTestButtons().FirstOrDefault();
                    if (toactive != null)
                        OnTestClick(toactive, null);
                }
            }
            else
            {
                if (0 <= currentSettingsIndex + 1 && currentSettingsIndex + 1 < GetTestButtons().Count())
                {
                    var toactive = GetTestButtons().ElementAtOrDefault(currentSettingsIndex + 1);
                    if (toactive != null)
                        OnTestClick(toactive, null);
                }
                else
                {
                    var toactive = GetTestButtons().FirstOrDefault();
                    if (toactive != null)
                        OnTestClick(toactive, null);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the current test data to a user-chosen XML file as a new session for the patient
        /// selected in the suite database. canBeDeactivated stays false while the save dialog and
        /// the export run, and it is restored on cancel, on success and on failure.
        /// </summary>
        private void Export()
        {
            canBeDeactivated = false;
            var saveFileDialog = Tools.GetSaveXmlFileDialog(SuiteTexts.ExportCurrentSessionHeader);

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                canBeDeactivated = true;
                return;
            }

            // Any exception while building or writing the session ends up in the single error
            // message box; the exception itself is not rethrown.
            try
            {
                var exportHelper = SuiteLogic.Tools.GetExportHelper(configuration,
                    suiteControl.Database.SelectedPatient, true);
                // A fresh session is built for export and filled by logicManager.Save.
                var session = exportHelper.NewSession(ModuleId.Imp);
                logicManager.Save(session, configuration, true);
                SuiteLogic.Tools.ExportSession(exportHelper, session, saveFileDialog.FileName);
            }
            catch
            {
                ImpConstants.IMPMessageBox(this, ImpResources.textErrorWritingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            canBeDeactivated = true;
        }

        private void exportToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void operationManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowView(InfoType.UserGuide);
        }

        /// <summary>
        /// Deactivation is blocked while the modal password dialog is open.
        /// </summary>
        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            passwordProtection.ShowPasswordDialog();
            canBeDeactivated = true;
        }

        private void unlockProtectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            passwordProtection.ShowUnlockDialog();
            canBeDeactivated = true;
        }

        /// <summary>
        /// Once the password changes, the menus are locked if the suite setting now holds a
        /// non-empty password and unlocked if it is empty. The password argument itself is not
        /// read.
        /// </summary>
        private void passwordProtection_PasswordChanged(string password)
        {
            canBeDeactivated = false;
            PasswordProtect(!string.IsNullOrEmpty(suiteControl.SuiteSetting.Password));
            canBeDeactivated = true;
        }

        /// <summary>
        /// Sets the setup menus from the lock state. If the menu strip is disabled, nothing is
        /// changed. Otherwise everything is first reset to the unlocked state, so with no password
        /// set the protect flag has no effect.
        /// </summary>
        private void PasswordProtect(bool protect)
        {
            if (!menuStrip1.Enabled)
                return;

            unlockProtectionToolStripMenuItem.Enabled = false;
            testSetupToolStripMenuItem.Enabled = true;
            showHideProtocolsMenuItem1.Enabled = true;
            generalSetupToolStripMenuItem1.Enabled = true;
            absorbanceNormDataToolStripMenuItem.Enabled = true;

            if (string.IsNullOrEmpty(suiteControl.SuiteSetting.Password))
                return;

            // With a password set, locking enables only the unlock item and disables the four
            // setup items; unlocking does the reverse.
            unlockProtectionToolStripMenuItem.Enabled = protect;
            testSetupToolStripMenuItem.Enabled = !protect;
            showHideProtocolsMenuItem1.Enabled = !protect;
            generalSetupToolStripMenuItem1.Enabled = !protect;
            absorbanceNormDataToolStripMenuItem.Enabled = !protect;
        }

        /// <summary>
        /// Passes the chosen age category to the logic manager. discardAgeChange is true only for
        /// the duration of the SetClientAgeCategory call.
        /// </summary>
        private void comboBoxAgeSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            discardAgeChange = true;
            var ageCategory =
                WBTAgeGroupDictionary.GetAgeCategoryEnum(comboBoxAgeSelection.SelectedItem.ToString());
            logicManager.SetClientAgeCategory(ageCategory);
            discardAgeChange = false;
        }

        /// <summary>
        /// Asks the test control to handle wideband absorbance examples, but only when a wideband
        /// absorbance license applies. Mouse clicks other than the left button are ignored. A null
        /// or non-mouse EventArgs passes the filter.
        /// </summary>
        private void iconButtonAbsorbanceExamples_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The default comes from the installed license; outside the default view it can be
            // replaced below by the license stored with the displayed data.
            var widebandLicens = licenseHolder.HasLicense(TestType.Wba);

            if (logicManager.ViewState != TitanViewState.Default)
            {
                // For stored data, the first selected wideband data line on the current ear
                // decides the license. If no line is selected, the installed license value stands.
                var testData = TestDataManager.Instance().GetTestData(currentSettingsIndex);
                if (testData != null)
                    if (testData.GetType() == typeof(WBT.WideBandTympanometryTestData))
                        foreach (var dataline in
                            ((WBT.WideBandTympanometryTestData)testData).GetWideBandTestDataLine(
                                earSettings.CurrentEarSide))
                            if (dataline.IsSelected())
                            {
                                widebandLicens = dataline.HasWBALicense;
                                break;
                            }
            }

            if (!widebandLicens)
                return;

            iconButtonAbsorbanceExamples.Tag = "ShowExamples";
            // The message is sent with ShowExamples set to false, while the button Tag is set to
            // "ShowExamples".
            var wbam = new ShowWBAExampelsMessage { ShowExamples = false };
            testObs.SendMessageToControl(wbam);
        }

        #region Handling görsel parts
        private void leftTableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion
        #region SessionHandling

        /// <summary>
        /// Index 0 of the session combo box is the live, unsaved session; stored sessions follow
        /// from index 1.
        /// </summary>
        private bool IsCurrentSessionSelected()
        {
            return sessionComboBox.SelectedIndex == 0;
        }

        private IEnumerable<ISession> GetSessionList()
        {
            return SuiteLogic.Tools.GetSessions(suiteControl.Database, ModuleId.Imp);
        }

        /// <summary>
        /// Maps a combo box index to the stored session list, offset by one for the current-session
        /// entry. Index 3 returns sessionList[2]. Returns null for the current session or an index
        /// beyond the list.
        /// </summary>
        private ISession GetSelectedSession()
        {
            var sessionList = GetSessionList().ToList<ISession>();

            if (IsCurrentSessionSelected() || this.sessionComboBox.SelectedIndex > sessionList.Count)
            {
                TestHelper.BreakIfDebuggerIsAttached(this, "CurrentSession selected or index out of range. Should never happen.");
                return null;
            }

            return sessionList.ElementAt(this.sessionComboBox.SelectedIndex - 1);
        }

        /// <summary>
        /// The current session is never treated as read-only; a stored session is checked against
        /// the database type.
        /// </summary>
        public bool IsReadOnlyReport()
        {
            return !IsCurrentSessionSelected() && SuiteLogic.Tools.IsReadOnlyReport(GetSelectedSession(), suiteControl.Database.DatabaseType);
        }

        #endregion SessionHandling
        #region Handling PE-Rohre
        /// <summary>
        /// Copies the forced-start checkbox state into longpressdetected. In manual mode the value
        /// is also pushed to TestManager straight away.
        /// </summary>
        private void checkBoxPETube_Click(object sender, EventArgs e)
        {
            longpressdetected = checkBoxForcedStart.Checked;

            if (isManualSelected)
                TestManager.Instance().SetForcedStart(longpressdetected);
        }

        /// <summary>
        /// Sets the forced-start checkbox and longpressdetected together on the UI thread. Checking
        /// is refused while the checkbox is hidden or disabled, but unchecking always applies.
        /// </summary>
        private void SetPECheck(bool check)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    SetPECheck(check);
                }));
                return;
            }

            if (check)
            {
                if (!checkBoxForcedStart.Visible || !checkBoxForcedStart.Enabled)
                    return;
            }

            checkBoxForcedStart.Checked = check;
            longpressdetected = check;
        }
        #endregion

        #region Start Longpress

        /// <summary>
        /// Handles the shoulder-box button, where buttonArg 1 is a press and 2 a release. Other
        /// values are ignored, and the handler does nothing while a manual test is selected.
        /// </summary>
        private void shoulderBoxButton_ShoulderBoxButtonPushed(int buttonArg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    shoulderBoxButton_ShoulderBoxButtonPushed(buttonArg);
                }));
                return;
            }
            if (isManualSelected)
                return;

            // A press only arms long-press detection; starting happens on release.
            if (buttonArg == 1)
                LongPressButtonDown();
            else if (buttonArg == 2)
            {
                longpressLogic.LongpressButtonIsDown = false;
                // While idle and not allowed to deactivate (for example during a modal dialog), a
                // release is ignored.
                if (logicManager.TestState == TitanTestState.Idle && !CanBeDeactivated)
                    return;

                // With the probe in a ready state, or forced start armed, a release first closes
                // an open dialog. Only if none is open, and the control is active with the start
                // button enabled, does it push the ear to the hardware and start.
                if (probeStatus == ProbeStatus.StatusStandby || probeStatus == ProbeStatus.StatusInEar ||
                    probeStatus == ProbeStatus.StatusInForcedStart || probeStatus == ProbeStatus.StatusPeTubesWorking ||
                    longpressdetected)
                {
                    if (icloseDialog != null)
                        icloseDialog.CloseDialog();
                    else if (isActive && startButton.Enabled)
                    {
                        OnSetTestEarOnHW();
                        LongPressButtonUp();
                    }
                }
                else if (probeStatus == ProbeStatus.StatusHHUPlugged && !logicManager.IsRunnig())
                {
                    if (icloseDialog != null)
                        icloseDialog.CloseDialog();
                    else
                        earSelectionButton_Click(null, null);
                }
                else if (probeStatus == ProbeStatus.StatusHHUPlugged && logicManager.IsRunnig() && isActive &&
                         startButton.Enabled)
                    LongPressButtonUp();
            }
        }

        /// <summary>
        /// Single entry point for starting or stopping a test from the screen, the shoulder box or
        /// the handheld buttons. It always runs on the UI thread, refuses to start while the probe
        /// is still initialising on a real connection, and applies the forced-start state before
        /// calling logicManager.Start.
        /// </summary>
        private void ButtonStartClick()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(ButtonStartClick));
                return;
            }

            if (probeStatus == ProbeStatus.StatusHHUInit && hardware.ConnectionType != ConnectionType.None)
            {
                ImpConstants.IMPMessageBox(this, ImpResources.err_ProbeNotConnected, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            longpressLogic.LongpressButtonIsDown = false;

            // The forced-start flag goes to TestManager only before a test starts; while running,
            // only the checkbox is synchronised.
            if (!logicManager.IsRunnig())
            {
                SetPECheck(longpressdetected);
                TestManager.Instance().SetForcedStart(longpressdetected);
            }
            else
                SetPECheck(longpressdetected);
            CheckNewHWMaximalAvailable();

            // In manual mode, the manual control for the current test toggles between start and
            // stop. A reflex decay test, or missing settings or control, returns before
            // logicManager.Start. Otherwise the manual sub-index is recorded and execution
            // continues to the common start below.
            if (isManualSelected)
            {
                var tSettings = logicManager.GetTestSettings(currentSettingsIndex);
                if (tSettings == null)
                {
                    return;
                }
                if (tSettings.Testtype == TestType.ReflexDecay)
                {
                    return;
                }
                var manualControl = (ManualSettings.ManualUserControl)manualControlList[currentSettingsIndex];
                if (manualControl == null)
                {
                    return;
                }
                if (logicManager.TestState == TitanTestState.Running)
                {
                    manualControl.TestStop();
                }
                else
                {
                    manualControl.TestStart();
                }
                TestManager.Instance().SetSubIndex(currentSettingsIndex, manualControl.CurrentSubIndex);
                TestManager.Instance().SetManual(isManualSelected);
            }

            if (logicManager.CurrentSettings == null)
                return;

            // When this start will run only one test (no further auto-run tests selected), the
            // current test's button is checked so the selection shows which test runs.
            if (!logicManager.IsRunnig() && !logicManager.HasMoreSelectedAutoRunTest() && currentSettingsIndex != -1)
            {
                var toactive = GetTestButtons().ElementAtOrDefault(currentSettingsIndex);
                if (toactive != null)
                    toactive.Checked = true;
            }

            logicManager.Start();
            UpdateStartbutton();
            UpdateControlsByState();
        }

        /// <summary>
        /// Long-press detection is only armed while no test is running.
        /// </summary>
        private void LongPressButtonDown()
        {
            if (logicManager.IsRunnig() ||
                logicManager.TestState == TitanTestState.Running)
                return;

            longpressLogic.LongPressButtonDown();
        }

        /// <summary>
        /// Clears the held state before ButtonStartClick so the start logic sees the button as
        /// released.
        /// </summary>
        private void LongPressButtonUp()
        {
            longpressLogic.LongpressButtonIsDown = false;
            ButtonStartClick();
        }

        /// <summary>
        /// Only the left mouse button drives the start button; other buttons are ignored.
        /// </summary>
        private void startButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && (e.Button != MouseButtons.Left))
                return;

            LongPressButtonDown();
        }

        private void startButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && (e.Button != MouseButtons.Left))
                return;

            LongPressButtonUp();
        }

        /// <summary>
        /// Raised by the long-press logic. It flips the forced-start checkbox only while the start
        /// button is still held and the checkbox is enabled.
        /// </summary>
        private void LongpressLogic_onTogglePETubes()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LongpressLogic_onTogglePETubes));
                return;
            }

            if (longpressLogic.LongpressButtonIsDown && checkBoxForcedStart.Enabled)
                checkBoxForcedStart.Checked = !checkBoxForcedStart.Checked;
        }

        /// <summary>
        /// A completed long press always tries to check forced start; SetPECheck refuses if the
        /// checkbox is hidden or disabled.
        /// </summary>
        private void LongpressLogicOnOnLongPressActivate()
        {
            SetPECheck(true);
        }
        #endregion


        #region AgeSelectionHandling

        /// <summary>
        /// Fills the age combo box from WBTAgeGroupDictionary and selects the logic manager's
        /// current category. For an external database, or when the stored category is not valid,
        /// the category is taken from the wideband tests in the current settings. The loop does not
        /// stop early, so the last wideband test in the list wins and is also written back to the
        /// logic manager.
        /// </summary>
        private void InitializeAgeSelector()
        {
            comboBoxAgeSelection.Items.Clear();
            var currentAgeCategory = logicManager.GetClientAgeCategory();
            toolTip1.SetToolTip(comboBoxAgeSelection, ImpResources.AgeSelection);
            if (suiteControl != null && logicManager.CurrentSettings != null)
            {
                if (suiteControl.Database.DatabaseType == DatabaseType.External ||
                    !logicManager.AgeCategoryIsValid)
                {
                    foreach (var testSetting in logicManager.CurrentSettings.TestsList)
                    {
                        if (!widebandTest.Contains(testSetting.Testtype))
                            continue;
                        currentAgeCategory = testSetting.GetAgeCategory();
                        logicManager.SetClientAgeCategory(currentAgeCategory);
                    }
                }
            }
            // Items are added in dictionary order; the entry whose key equals the resolved
            // category becomes the selected item.
            foreach (var ageCategoryKvp in WBTAgeGroupDictionary.GetDictionary())
            {
                comboBoxAgeSelection.Items.Add(ageCategoryKvp.Value);
                if (ageCategoryKvp.Key == currentAgeCategory)
                    comboBoxAgeSelection.SelectedItem = ageCategoryKvp.Value;
            }
        }
        #endregion AgeSelectionHandling
        /// <summary>
        /// Reacts to a lost hardware connection on the UI thread. It hides the signal indicator,
        /// releases the hardware interfaces and stops the progress indicator. connectionLost stays
        /// set until the next SetHardware, which uses it to reload the settings UI once.
        /// </summary>
        private void logicManager_hwLostConnection()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(logicManager_hwLostConnection));
                return;
            }
            signalStrength1.HideIndicator();

            // In display-only view the start button is left as it is.
            if (logicManager.ViewState != TitanViewState.DisplayOnly)
            {
                UpdateStartbutton();
            }

            ReleaseAllHardwareConnections();
            progressIndicator1.Active = false;

            connectionLost = true;
        }

        /// <summary>
        /// Only Left and Right are accepted. The logic manager always gets the new side, but the UI
        /// and the maximal check are refreshed only while this control is active.
        /// </summary>
        private void earSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            if (newEarSide == EarSide.Right || newEarSide == EarSide.Left)
            {
                logicManager.Earside = newEarSide;
                if (!isActive) return;
                ChangeEarSideUpdateUIElements(null);

                CheckNewHWMaximalAvailable();
            }
        }

        private void passwordProtection_LockedChanged(bool locked)
        {
            PasswordProtect(locked);
        }

        /// <summary>
        /// Moves the SessionsChanged subscription from the previous patient to the newly loaded
        /// one, so only one patient's session changes refresh the combo box. The new patient's
        /// birth date is passed to the logic manager, and deactivation is allowed again.
        /// </summary>
        private void suiteControl_SuiteLoaded(object sender, EventArgs e)
        {
            if (currentClient != null) currentClient.SessionsChanged -= CurrentClient_SessionsChanged;
            currentClient = suiteControl.Database.SelectedPatient;
            if (currentClient != null)
            {
                currentClient.SessionsChanged += CurrentClient_SessionsChanged;
                logicManager.SetClientBirthDate(currentClient.BirthDate);
            }
            canBeDeactivated = true;
        }

        /// <summary>
        /// The session list is refreshed only while active and not during an auto-save; the check
        /// runs before marshalling to the UI thread.
        /// </summary>
        public virtual void CurrentClient_SessionsChanged()
        {
            if (!isActive || IsAutoSaved)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(CurrentClient_SessionsChanged));
                return;
            }

            UpdateSessionsComboBox2();
        }
        #region Connection-Handling

        /// <summary>
        /// Connects new hardware, or none, to the logic manager and the UI on the UI thread. A null
        /// or dummy connection resets the probe status to initialising and drops the probe monitor.
        /// A real connection binds the hardware interfaces only while this control is active.
        /// </summary>
        private void SetHardware(IGeneralHardware hw)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { SetHardware(hw); }));
                return;
            }

            logicManager.SetHardware(hw);

            picturePanel.BackgroundImage = SuiteLogic.Tools.GetHardwareId(hw).HardwareImage();
            picturePanel.Tag = SuiteLogic.Tools.GetHardwareId(hw).HardwareText();
            signalStrength1.SetHardware(hw);

            // A null hardware object is still passed to the logic manager, the image and tag
            // lookup, and the signal indicator before this branch.
            if (hw == null || hw.ConnectionType == ConnectionType.DummyConnection)
            {
                IMPMainUI_ProbeStatusEvent(ProbeStatus.StatusHHUInit);
                probeStatusMonitor = null;
            }
            else if (hw.ConnectionType != ConnectionType.None)
            {
                if (isActive)
                {
                    InitMaximalReader(hw);
                    InitProbeStatusMonitor(hw);
                    InitShoulderBoxButton(hw);
                    InitSetTestEarOnHW(hw);
                }

                // A running manual test is restarted on the new hardware. An index outside 1 to
                // (test count - 1) falls back to 0: with 3 tests, index 5 becomes 0, while index 2
                // is kept.
                if (logicManager.ManualMode && isManualSelected)
                {
                    logicManager.StopManualTest();
                    if (0 < currentSettingsIndex && currentSettingsIndex < logicManager.GetNumberOfTests())
                        logicManager.CurrentSettingsIndex = currentSettingsIndex;
                    else
                        logicManager.CurrentSettingsIndex = 0;
                    logicManager.RunManualTest(true);
                }
            }
            // After a lost connection, the settings UI is rebuilt once and the flag cleared.
            if (connectionLost)
                UpdateUIAfterLoadedSettings();
            connectionLost = false;

            UpdateStartbutton();
            CheckForLicense();
        }

        /// <summary>
        /// Deactivates every reflex matrix control inside the table layout that fills the main
        /// panel. Any other first control, or an empty panel, means there is nothing to close.
        /// Children are iterated as ISessionObserver.
        /// </summary>
        private void CloseReflexZoomForm()
        {
            if (0 >= mainPanel.Controls.Count)
                return;
            if (!(mainPanel.Controls[0] is ZALNERO.Common.UI.TableLayoutPanel))
                return;
            foreach (ISessionObserver control in ((ZALNERO.Common.UI.TableLayoutPanel)mainPanel.Controls[0]).Controls)
            {
                if (control is ReflexMatrixControlFinal)
                {
                    control.Deactivate();
                }
            }
        }

        /// <summary>
        /// Binds the available hardware interfaces when a usable connected device exists. Without
        /// one, the settings are loaded instead and nothing is bound.
        /// </summary>
        private void InitAllHardwareConnections()
        {
            IGeneralHardware hw = logicManager.GetIGeneralHardware();

            if (hw == null || !hw.Connected || hw.ConnectionType == ConnectionType.None)
            {
                LoadSettings();
                return;
            }

            InitProbeStatusMonitor(hw);

            // The error status monitor is set up at most once; the flag keeps the result of the
            // setup call, so an unsuccessful attempt is tried again next time.
            if (!isErrorStatusMonitored)
                isErrorStatusMonitored = SuiteLogic.Tools.InitErrorStatusMonitor(hw, HandleErrorStatusEvent);

            InitShoulderBoxButton(hw);
            InitSetTestEarOnHW(hw);
            InitMaximalReader(hw);
            UpdateStartbutton();
        }

        /// <summary>
        /// Registers leak meter tracking for every test in the current settings whose type supports
        /// it, only in the default view.
        /// </summary>
        private void AddLeakMeterEvents()
        {
            if (logicManager.CurrentSettings == null) return;
            if (logicManager.ViewState == TitanViewState.Default)
            {
                for (var i = 0; i < logicManager.CurrentSettings.TestsList.Count; i++)
                    if (supportLeakMeter.Contains(logicManager.CurrentSettings.TestsList[i].Testtype))
                        AddLeakMeterEvents(i);
            }
        }

        /// <summary>
        /// Sends an "Add" pressure test info with the leak meter's start and new levels for one
        /// test. Indexes out of range, unsupported test types, a view other than default and
        /// missing settings are all ignored.
        /// </summary>
        private void AddLeakMeterEvents(int currentTIndex)
        {
            if (logicManager.CurrentSettings == null) return;
            if (logicManager.ViewState == TitanViewState.Default &&
                0 <= currentTIndex && currentTIndex < logicManager.CurrentSettings.TestsList.Count &&
                supportLeakMeter.Contains(logicManager.CurrentSettings.TestsList[currentTIndex].Testtype))
            {
                var pressureTestInfo =
                    new PressureTestInfo
                    {
                        TaskDescription = "Add",
                        NewLevelDe = LeakMeterControl.NewLevelDe,
                        StartLevelDe = LeakMeterControl.StartLevelDe
                    };
                LogicManager.Instance().SetTestInfo(currentTIndex, pressureTestInfo);
            }
        }

        /// <summary>
        /// Looks up the set-test-ear interface once, while the field is still null, and sends the
        /// current ear to the device. Ear sides other than Left and Right send nothing.
        /// </summary>
        private void InitSetTestEarOnHW(IGeneralHardware hw)
        {
            if (hw == null)
                return;
            if (hw.ConnectionType != ConnectionType.None && setTestEarOnHW == null)
            {
                setTestEarOnHW = hw.GetInterface<ISetTestEar>();
                if (setTestEarOnHW == null)
                    return;
                var suiteCultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(suiteControl.SuiteSetting.Language);
                var chineseCultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("zh-Hans");
                if (logicManager.Earside == EarSide.Left)
                    setTestEarOnHW.SetTestEarSide(Ear.Left);
                else if (logicManager.Earside == EarSide.Right)
                    setTestEarOnHW.SetTestEarSide(Ear.Right);
            }
        }

        /// <summary>
        /// Subscribes to the shoulder-box button and to the handheld buttons. Each interface is
        /// looked up and subscribed only while its field is null, so repeated calls do not add
        /// handlers twice. A missing shoulder box returns before the handheld buttons are tried.
        /// </summary>
        private void InitShoulderBoxButton(IGeneralHardware hw)
        {
            if (hw == null)
                return;
            if (hw.ConnectionType == ConnectionType.None)
                return;
            if (shoulderBoxButton == null)
            {
                shoulderBoxButton = hw.GetInterface<IShoulderBoxButton>();
                if (shoulderBoxButton == null)
                    return;
                shoulderBoxButton.ShoulderBoxButtonPushed += shoulderBoxButton_ShoulderBoxButtonPushed;
            }

            if (titanHHUButtons != null)
                return;

            titanHHUButtons = hw.GetInterface<ITitanButtons>();
            if (titanHHUButtons == null)
                return;
            titanHHUButtons.TitanButtonEarChanged += TitanHhuButtonsTitanHhuButtonEarChanged;
            titanHHUButtons.TitanF3ButtonPushed += TitanHhuButtonsTitanHhuStartButtonPushed;
        }

        /// <summary>
        /// Handles the handheld start button: pressing arms long-press detection and releasing
        /// starts or stops. It is ignored in manual mode, outside the default view, or when more
        /// than one form is open, so a modal dialog blocks it.
        /// </summary>
        private void TitanHhuButtonsTitanHhuStartButtonPushed(TitanF3Text textEnum, bool buttonup)
        {
            if (logicManager.ManualMode || logicManager.ViewState != TitanViewState.Default ||
                Application.OpenForms.Count > 1)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    TitanHhuButtonsTitanHhuStartButtonPushed(textEnum, buttonup);
                }));
                return;
            }

            if (!buttonup)
                LongPressButtonDown();
            else
            {
                // Unlike LongPressButtonUp, the held flag is cleared after ButtonStartClick here.
                ButtonStartClick();
                longpressLogic.LongpressButtonIsDown = false;
            }
        }

        /// <summary>
        /// Applies the handheld ear button to the ear settings unless a test is running or the ear
        /// button is disabled. Every value other than Ear.Right maps to Left.
        /// </summary>
        private void TitanHhuButtonsTitanHhuButtonEarChanged(Ear earSide)
        {
            if (logicManager.TestState == TitanTestState.Running || !earSelectionButton.Enabled)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    TitanHhuButtonsTitanHhuButtonEarChanged(earSide);
                }));
                return;
            }

            earSettings.CurrentEarSide = earSide == Ear.Right ? EarSide.Right : EarSide.Left;
        }

        /// <summary>
        /// Subscribes to probe status changes and starts the monitor in Normal mode. The interface
        /// is taken from the hardware field, not from hw, and the subscription happens only while
        /// probeStatusMonitor is still null.
        /// </summary>
        private void InitProbeStatusMonitor(IGeneralHardware hw)
        {
            if (hw == null)
                return;
            if (hw.ConnectionType == ConnectionType.None)
                return;
            if (probeStatusMonitor != null)
                return;

            probeStatusMonitor = hardware.GetInterface<IProbeStatusMonitor>();
            if (probeStatusMonitor == null)
                return;
            probeStatusMonitor.ProbeStatusEvent += IMPMainUI_ProbeStatusEvent;
            probeStatusMonitor.Type = ProbeStatusType.Normal;
            probeStatusMonitor.Start();
        }

        /// <summary>
        /// Looks up the maximal reader once, subscribes to its new-values event and registers it
        /// with HWMaximalConvert for the logic manager's connection type.
        /// </summary>
        private void InitMaximalReader(IGeneralHardware hw)
        {
            if (hw == null)
                return;
            if (hw.ConnectionType == ConnectionType.None)
                return;
            if (maximalReader != null)
                return;
            maximalReader = hw.GetInterface<IMaximalReader>();
            if (maximalReader == null)
                return;
            maximalReader.NewMaximalsAvailable += maximalReader_NewMaximalsAvailebel;
            HWMaximalConvert.InitHWMaximaler(maximalReader, logicManager.GetConnectionType());
        }

        /// <summary>
        /// Records that new maximal values exist and keeps the latest shoulder box status. The flag
        /// is not cleared here.
        /// </summary>
        private void maximalReader_NewMaximalsAvailebel(ShoulderBoxStatus iShoulderBoxStatus)
        {
            HWMaximalConvert.NewHWMaximalAvailable = true;
            shoulderBoxStatus = iShoulderBoxStatus;
        }
        #endregion Hardware
    }
}
