/*
 * Part of the main test screen. It shows or hides the pressure controls according to configuration
 * and license, keeps the session list and protocol combo box in step with the test manager, and
 * handles temporary protocols, hardware changes, forced start, the resizable side panel, and
 * database connect, disconnect and patient changes. Row 0 of the session list is always the live
 * "Current session"; row n > 0 stands for `SessionList[n - 1]`. The session list, protocol combo,
 * test manager and flags such as `saving`, `sessionChanging`, `protocolChanging`,
 * `viewProtocolAdded`, `lastSelectedSession` and `lastSelectedProtocol` are shared across these
 * handlers, so the order in which they are set matters.
 */
using SELDAVEX.Common.DatabaseInterface;
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;

using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

using GeneralHardware = ZALNERO.Common.GeneralHardware;
using Properties = ZALNERO.TEOAE.TEMainUI.Properties;
using CommonProperties = ZALNERO.TEOAE.TECommon.Properties;

#endregion

namespace ZALNERO.TEOAE.TEMainUI
{
    public partial class TEMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IMessageFilter, IModuleCombined, IModuleSync, IModuleUi, ISessionAutoSave
    {
        #region Methods

        #region License functions

        /// <summary>
        /// Decides whether the pressure group box and the summary table's pressure column are shown
        /// for the test at `testindex`. `testindex` is expected to be a valid index into the chosen
        /// protocol's `Tests`.
        /// </summary>
        private void UpdatePressureVisability(int testindex)
        {
            // A historic view reads the protocol stored with the loaded session, and the live view
            // reads the current session's protocol, so the result follows what is on screen.
            ProtocolSettings protocolSettings = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession.ProtocolSettings : testManager.DataManagerObj.CurrentSession.ProtocolSettings;

            TestSettings testSetting = protocolSettings.Tests[testindex];

            bool visible = configuration.HasPressure;
            // With pressure configured, the controls are always visible. Without it, they are
            // shown only for a historic session whose protocol is a session protocol and whose
            // test was not measured at ambient pressure. For example, with `HasPressure` false, a
            // historic session with `MeasureAtAmbPressure` false gives true, while the current
            // session gives false.
            if (!configuration.HasPressure)
            {
                if (IsCurrentSessionSelected())
                {
                    visible = false;
                }
                else if (protocolSettings.IsSessionprotocol && !testSetting.MeasureAtAmbPressure)
                {
                    visible = true;
                }
            }

            // Writes happen only on a change, and the group box and the summary table are always
            // updated together so they never disagree.
            if (menuGroupBox7.Visible != visible)
            {
                menuGroupBox7.Visible = visible;
                testSummaryTable1.SupportPressure = visible;
            }
        }

        private void UpdatePressureButtonCheck(bool measureAtAmbient)
        {
            if (measureAtAmbient)
            {
                radioButtonAmbient.Checked = true;
                return;
            }

            radioButtonPeak.Checked = true;
        }

        /// <summary>
        /// Clears any earlier license error first, so the error icon is removed once the license is
        /// present or a historic session is selected.
        /// </summary>
        private void ValidatePressureLicense()
        {
            errorProviderLicense.SetError(radioButtonPeak, "");
            // Only the live session without a pressure license is restricted. Historic sessions
            // are viewed read-only, so no license is needed.
            if (IsCurrentSessionSelected() && !testManager.HasLicense(LicenseType.Pressure))
            {
                // If Peak is already checked, the error is shown and Ambient stays enabled so the
                // user can switch away. Otherwise both radio buttons are locked.
                if (radioButtonPeak.Checked)
                {
                    errorProviderLicense.SetError(radioButtonPeak, CommonProperties::Resources.Str_MissingPressureLicense);
                    radioButtonAmbient.Enabled = true;
                    return;
                }
                radioButtonPeak.Enabled = false;
                radioButtonAmbient.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Pauses the running test and relabels the same button so its next press resumes.
        /// </summary>
        private void PauseTest()
        {
            testManager.PauseTest();
            pauseButton1.Text = CommonProperties::Resources.Str_Resume;
        }

        private void ResumeTest()
        {
            testManager.ResumeTest();
            pauseButton1.Text = CommonProperties::Resources.Str_Pause;
        }

        /// <summary>
        /// Rebuilds the session list on the UI thread. When called from another thread, it re-posts
        /// itself and returns at once.
        /// </summary>
        private void UpdateSessionCombo()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateSessionCombo));
                return;
            }

            int selidx = 0;
            // The list holds one extra row for the current session, so the selection is kept only
            // when the session count has not changed. For example, 3 sessions and 4 rows keep the
            // selection; after a fourth session is saved, 4 sessions against 4 rows reset the
            // selection to row 0.
            if (testManager.DataManagerObj.SessionList.Count == sessionListControl1.GetItemCount() - 1)
                selidx = sessionListControl1.SelectedIndex;

            List<String> l = new List<string>();
            l.Add("Current session");
            if (testManager.DataManagerObj.SessionList.Count > 0)
            {
                foreach (TETestData.TeSession session in testManager.DataManagerObj.SessionList)
                {
                    // Prefers the create date of the database session and falls back to the local
                    // `Created` time when no database session is attached.
                    l.Add(session.Session != null
                        ? Tools.SessionDate(session.Session.CreateDate)
                        : Tools.SessionDate(session.Created));
                }
            }

            sessionListControl1.SetSessions(l, selidx);
        }

        /// <summary>
        /// The start button ends up enabled only if every check passes. Each failing condition
        /// switches it off and nothing switches it back on within this method.
        /// </summary>
        private void UpdateStartButton()
        {
            startButton1.Enabled = true;

            if (hardware == null || hardware.ConnectionType == GeneralHardware.ConnectionType.TestMode)
                startButton1.Enabled = false;

            if (testManager.SettingHolderObj.CurrentProtocol == null || !testManager.SettingHolderObj.CurrentProtocol.IsValid)
                startButton1.Enabled = false;

            if (testManager.CurrentTestIndex < 0)
                startButton1.Enabled = false;

            // Tests can only be started on the live session row (row 0), never while a historic
            // session is shown.
            if (sessionListControl1.SelectedIndex != 0)
                startButton1.Enabled = false;

            if (!testManager.HasLicense(LicenseType.AabrOaeTymp))
                startButton1.Enabled = false;

            if (!GetTestButtons().Any(x => x.Active))
            {
                startButton1.Enabled = false;
            }
        }

        /// <summary>
        /// Open Temporary Setup Dialog Box
        /// Shows the Setting Dialog Box with temporary env where it is possibyle to save the settings as a new Temporary Settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButtonTempSetup_Click(object sender, EventArgs e)
        {
            // Only a left click opens the dialog. Non-mouse event args, such as a keyboard
            // activation or a null `e`, pass through.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            if (comboBoxProtocols.Text == "" || testManager.SettingHolderObj.CurrentProtocol == null)
                return;

            // `canBeDeactivated` is held false while the modal flow runs and is set back to true
            // on every exit path below.
            canBeDeactivated = false;
            if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both, false))
            {
                // Unsaved data must be dealt with first. Yes saves it, No discards it, and Cancel
                // or closing the box aborts the whole setup.
                switch (TEMessageBox.Show(this, CommonProperties::Resources.Str_SaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        SaveToDatabase();
                        break;
                    case DialogResult.No:
                        ClearActualSession();
                        break;
                    default:
                        canBeDeactivated = true;
                        return;
                }
            }

            // The dialog edits the settings returned by `Copy` from whichever session is on
            // screen, marked `Temporary` before it is shown.
            ProtocolSettings protocolSettings = (testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession).ProtocolSettings.Copy;
            protocolSettings.Temporary = true;
            bool withPressureandTypanometry = configuration.HasPressure;
            bool withProbeVal = configuration.AllowConnect(GeneralHardware.HardwareId.Basic);
            var frm = new TESettingsUI.SettingsDialog(protocolSettings, testManager, 0, withPressureandTypanometry, withProbeVal);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // If a temporary protocol is already active, it is replaced with the edited
                // settings rather than another one being added.
                if (testManager.SettingHolderObj.CurrentProtocol.Temporary)
                {
                    testManager.SettingHolderObj.LoadProtocol(protocolSettings);
                    testManager.SettingHolderObj.UpdateLoadedProtocol();
                    canBeDeactivated = true;
                    return;
                }

                CreateTempProtocol(protocolSettings, true);
            }
            canBeDeactivated = true;
        }

        /// <summary>
        /// Registers `protocolSettings` as a new temporary protocol and makes it the active one. A
        /// protocol named "Screening" becomes "Screening*".
        /// </summary>
        private void CreateTempProtocol(ProtocolSettings protocolSettings, bool updateui)
        {
            protocolSettings.Name += "*";
            // A fresh Guid makes the temporary protocol distinct from its source, because
            // `ReloadProtocolCombo` matches the current protocol by `GuidString`.
            protocolSettings.Guid = Guid.NewGuid();
            protocolSettings.Temporary = true;
            testManager.SettingHolderObj.AddProtocol(protocolSettings);
            testManager.SettingHolderObj.LoadProtocol(protocolSettings);
            if (updateui)
            {
                testManager.SettingHolderObj.UpdateLoadedProtocol();
            }
            // The combo must be reloaded before reading `SelectedIndex` below, so that the index
            // points at the new temporary entry.
            ReloadProtocolCombo();
            // Stores the selection from before the temporary protocol so that
            // `UpdateProtocolCombo` can fall back to it. The property is read before
            // `lastSelectedProtocol` is overwritten on the next line.
            lastSelectedProtocolBeforeTemp = LastSelectedProtocol;
            lastSelectedProtocol = comboBoxProtocols.SelectedIndex;
        }

        /// <summary>
        /// Selects the current protocol in the combo. When `forceRemoveTmpProtocol` is set, it also
        /// removes every temporary protocol from both the combo and the setting holder.
        /// </summary>
        private void UpdateProtocolCombo(bool forceRemoveTmpProtocol)
        {
            List<ProtocolSettings> protocolsettings = testManager.SettingHolderObj.GetVisibleProtocols();
            int newIdx = -1;
            for (int i = 0; i < protocolsettings.Count; i++)
            {
                // Finds the current protocol's position with `IsEqual`. If nothing matches,
                // `newIdx` stays -1 and the combo ends up with no selection.
                if (protocolsettings[i].IsEqual(testManager.SettingHolderObj.CurrentProtocol)) newIdx = i;

                if (protocolsettings[i].Temporary & forceRemoveTmpProtocol)
                {
                    comboBoxProtocols.Items.Remove(protocolsettings[i].Name);
                    testManager.SettingHolderObj.RemoveProtocol(protocolsettings[i]);
                    // Only if the temporary protocol being removed was the selected one does the
                    // selection fall back to the protocol chosen before it was created.
                    if (i == newIdx) newIdx = lastSelectedProtocolBeforeTemp;
                }
            }

            // Keeps the index within the combo after removals. For example, with 3 items left and
            // `newIdx` 3, the first item is selected.
            if (newIdx >= comboBoxProtocols.Items.Count)
            {
                newIdx = 0;
            }

            comboBoxProtocols.SelectedIndex = newIdx;
        }

        /// <summary>
        /// Rebuilds the combo from the visible protocols and selects the current protocol by Guid,
        /// or selects nothing (-1) when there is no match or no current protocol.
        /// </summary>
        private void ReloadProtocolCombo(bool preventUpdate = true)
        {
            comboBoxProtocols.Items.Clear();
            List<ProtocolSettings> protocolsettings = testManager.SettingHolderObj.GetVisibleProtocols();
            int idx = -1;
            for (int i = 0; i < protocolsettings.Count; i++)
            {
                if (testManager.SettingHolderObj.CurrentProtocol != null && protocolsettings[i].GuidString == testManager.SettingHolderObj.CurrentProtocol.GuidString)
                    idx = i;
                comboBoxProtocols.Items.Add(protocolsettings[i].Name);
            }

            // `protocolChanging` is true only while `SelectedIndex` is assigned, and only when
            // `preventUpdate` is set. It is reset to false in both cases.
            if (preventUpdate)
            {
                protocolChanging = true;
            }

            comboBoxProtocols.SelectedIndex = idx;

            protocolChanging = false;
        }

        /// <summary>
        /// Callback from the hardware error monitor, moved onto the UI thread. A running or
        /// starting test is stopped. In any other state the error is ignored here.
        /// </summary>
        private void HandleErrorStatusEvent(GeneralHardware.Auxiliary.DspErrorInfo errorInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => HandleErrorStatusEvent(errorInfo)));
                return;
            }
            if (testManager.TestStatus == TestStatus.RUNNING || testManager.TestStatus == TestStatus.STARTING)
            {
                StopTest(true);
            }
        }

        private void earSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            try
            {
                // Only a single ear switches the active ear. Any other side value is ignored, and
                // a `TimeoutException` from the switch is swallowed.
                if (newEarSide == EarSide.Left || newEarSide == EarSide.Right)
                    SetEarside(newEarSide);
            }
            catch (TimeoutException)
            {
            }
        }

        private void passwordProtection_LockedChanged(bool locked)
        {
            PasswordProtect(locked);
        }


        private void passwordProtection_PasswordChanged(string password)
        {
            // Ignores the value passed in and turns protection on whenever a non-empty password is
            // stored in the suite settings.
            PasswordProtect(!string.IsNullOrEmpty(suiteControl.SuiteSetting.Password));
        }


        /// <summary>
        /// Runs once after the user settings file has changed location. `Upgrade` pulls in the
        /// previous settings, and clearing the flag then saving keeps the upgrade from repeating on
        /// later starts.
        /// </summary>
        static void InitializeSettings()
        {
            // This handles upgrade scenarios 
            if (Properties::Settings.Default.UpgradeRequired)
            {
                Properties::Settings.Default.Upgrade();
                Properties::Settings.Default.UpgradeRequired = false;
                Properties::Settings.Default.Save();
                Properties::Settings.Default.Reload();
            }
        }

        /// <summary>
        /// Loading the patient must come before `startup` is cleared, because
        /// `currentClient_SessionListUpdated` only auto-opens a selected AABR session while
        /// `startup` is true.
        /// </summary>
        private void suiteControl_SuiteLoaded(object sender, EventArgs e)
        {
            LoadCurrentPatient();
            startup = false;
            canBeDeactivated = true;
        }

        private void LoadCurrentPatient()
        {
            // Unsubscribes from the previous patient first, so session changes of an old patient
            // no longer reach this control and the handler is not attached twice.
            if (currentClient != null)
            {
                currentClient.SessionsChanged -= currentClient_SessionListUpdated;
            }

            // Assumes the database has a selected patient, since it is dereferenced right away.
            currentClient = suiteControl.Database.SelectedPatient;
            currentClient.SessionsChanged += currentClient_SessionListUpdated;
            ReadClientInfo();

            // if no session selected show current session
            if (suiteControl.Database.SelectedPatient.SelectedSession == null)
            {
                sessionListControl1.SelectedIndex = 0;
            }
        }

        void SessionTransferOnChangingModule(bool showsplash)
        {
            sessionsLoaded = false;
        }

        /// <summary>
        /// Picks the norm category from the patient. Anyone younger than 120 days counts as a
        /// newborn; otherwise gender decides. For example, a patient born 90 days ago is NewBorn,
        /// and a 200-day-old male is MaleAdult. Any other gender keeps the previous category.
        /// </summary>
        private void ReadClientInfo()
        {
            if ((DateTime.Now - currentClient.BirthDate).Days < 120)
            {
                testManager.SettingHolderObj.GeneralSettings.NormCategory = TECommon.NormCategory.NewBorn;
            }
            else if (currentClient.Gender == Gender.Male)
            {
                testManager.SettingHolderObj.GeneralSettings.NormCategory = TECommon.NormCategory.MaleAdult;
            }
            else if (currentClient.Gender == Gender.Female)
            {
                testManager.SettingHolderObj.GeneralSettings.NormCategory = TECommon.NormCategory.FemaleAdult;
            }

            echoView1.SetNormCategory(testManager.SettingHolderObj.GeneralSettings.NormCategory);
        }

        private void currentClient_SessionListUpdated()
        {
            //The patient was auto saved so the session list is already up to date
            if (!isActive || IsAutoSaved) return;
            // Skipped while the control is inactive or after an auto save, because
            // `DisconnectFromDB` has already stored the data.
            testManager.DataManagerObj.SetSessions(GetSessionList());

            // `saving` lets `sessionListControl1_SelectedIndexChanged` run even when the selected
            // row index is unchanged.
            saving = true;
            UpdateSessionCombo();
            // The AABR session is opened automatically only during startup and only when the suite
            // has selected a session.
            if (suiteControl.Database.SelectedPatient.SelectedSession == null || !startup)
                return;

            if (suiteControl?.Database.SelectedPatient.SelectedSession != null &&
                suiteControl.Database.SelectedPatient.SelectedSession.ModuleId ==
                ModuleId.AABR.ToGuid())
            {
                //Findng and loading an AABR session
                testManager.IsHistoric = true;
                iconButtonReport.Enabled = true;
                // `idx` counts 1-based rows, matching the session list, where row 0 is the current
                // session. A match at the second stored session gives `idx` 2, so `LoadSession(1)`
                // is called and row 2 is selected. With no match, the last session is used.
                int idx = 0;
                foreach (TETestData.TeSession session in testManager.DataManagerObj.SessionList)
                {
                    idx++;
                    if (session.Session.CreateDate ==
                        suiteControl.Database.SelectedPatient.SelectedSession.CreateDate)
                        break;
                }

                testManager.DataManagerObj.LoadSession(idx - 1);
                sessionListControl1.SelectedIndex = idx;
            }

            saving = false;
        }

        /// <summary>
        /// Applies a new or lost hardware connection on the UI thread and refreshes every control
        /// that depends on it.
        /// </summary>
        private void SetHardware(GeneralHardware.IGeneralHardware hw)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => SetHardware(hw)));
                return;
            }

            hardware = hw;

            signalStrength1.SetHardware(hardware);

            labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(hardware).HardwareImage();
            // No hardware or a disconnected device detaches it from the test manager. A session
            // recorded with the simulator is cleared so simulated data is not kept.
            if (hardware == null || !hardware.Connected)
            {
                testManager.Hardware = null;
                if (previousConnectionType == GeneralHardware.ConnectionType.Simulated) //If previous connection was simulated, the current session is cleaned

                    ClearActualSession();
            }
            else
            {
                // Simulated hardware is also handed to the current session. Real hardware gets the
                // error-status monitor.
                if (hardware.ConnectionType == GeneralHardware.ConnectionType.Simulated)
                {
                    testManager.Hardware = hardware;
                    testManager.IsSimulated = true;
                    testManager.DataManagerObj.CurrentSession?.SetHardware(hardware);
                }
                else
                {
                    labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(Hardware).HardwareImage();

                    testManager.IsSimulated = false;
                    testManager.Hardware = hardware;

                    // The monitor is installed once. After it succeeds, `isErrorStatusMonitored`
                    // stays true, so later reconnects do not add more handlers.
                    if (!isErrorStatusMonitored)
                    {
                        isErrorStatusMonitored = Tools.InitErrorStatusMonitor(testManager.Hardware, HandleErrorStatusEvent);
                    }
                }
            }

            labelInstrumentImage.Tag = Tools.GetHardwareId(hw).HardwareText();

            UpdateStartButton();
            UpdatePressureButtonsEnable();

            // Forced start is reset from the protocol's first test for both ears, ignoring any
            // per-session value.
            SetForcedStart(GetForcedStartSetting(0, EarSide.Both, true), EarSide.Both);
        }

        /// <summary>
        /// Shows the full set of test controls. The pressure group box and the pressure column
        /// follow `HasPressure`, as in `UpdatePressureVisability`.
        /// </summary>
        private void LoadSuiteConfig()
        {
            startButton1.Visible = true;
            pauseButton1.Visible = true;
            iconButtonGuide.Visible = true;
            userGuideSetupToolStripMenuItem.Visible = true;
            menuGroupBox3.Visible = true; // MENUGROUPBOX VISILIGTY PROPERTY CONTROL IS FOR TEST SLECTION
            progressIndicatorTest.Visible = true;
            menuGroupBox4.Visible = true;
            menuGroupBox7.Visible = configuration.HasPressure;
            labelInstrumentImage.Visible = true;
            generalSetupToolStripMenuItem.Visible = true;
            templateSetupToolStripMenuItem.Visible = true;
            simulationModeToolStripMenuItem.Visible = true;
            testSummaryTable1.SupportPressure = configuration.HasPressure;
            menuGroupBox1.Visible = true;
            protocolSetupToolStripMenuItem.Visible = true;
            temporarySetupToolStripMenuItem.Visible = true;
            showHideProtocolsToolStripMenuItem.Visible = true;
        }

        private void sessionListControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reselecting the same row does nothing unless `saving` forces a refresh after the
            // session list was rebuilt.
            if (!saving && lastSelectedSession == sessionListControl1.SelectedIndex) return;
            try
            {
                // `sessionChanging` stays true for the whole switch and is cleared in `finally`,
                // even if loading throws.
                sessionChanging = true;
                checkBoxForcedStart.Enabled = sessionListControl1.SelectedIndex == 0;

                // A historic view appends its protocol name as the last combo item. That item is
                // removed and the earlier selection restored before anything else.
                if (viewProtocolAdded)
                {
                    comboBoxProtocols.Items.RemoveAt(comboBoxProtocols.Items.Count - 1);
                    comboBoxProtocols.SelectedIndex = lastSelectedProtocol;
                }

                if (IsCurrentSessionSelected())
                {
                    //Load current session
                    testManager.IsHistoric = false;
                    viewProtocolAdded = false;
                    comboBoxProtocols.Enabled = true;
                    vuSliderRejectionLevel.Enabled = true;
                    roundButtonEar.Enabled = true;


                    // The stored live session is restored only when coming back from a historic
                    // row. Reselecting row 0 while already on it just reloads the protocol.
                    if (lastSelectedSession != 0)
                    {
                        if (comboBoxProtocols.Items.Count > 0)
                        {
                            // Keeps the remembered protocol index within the combo. If the list
                            // has shrunk, it falls back to the first protocol.
                            if (LastSelectedProtocol >= comboBoxProtocols.Items.Count)
                                LastSelectedProtocol = 0;
                            comboBoxProtocols.SelectedIndex = lastSelectedProtocol;
                        }

                        testManager.SettingHolderObj.UpdateLoadedProtocol();
                        testManager.DataManagerObj.RestoreCurrentSession(true);
                        testManager.SettingHolderObj.LoadProtocol(testManager.DataManagerObj.CurrentSession.ProtocolSettings);
                        testManager.DataManagerObj.LoadSession(-1);
                        overlaySession = null;
                        echoView1.UpdateOverlay(overlaySession);
                    }
                    else
                    {
                        testManager.SettingHolderObj.UpdateLoadedProtocol();
                    }

                    // Save is allowed only if the session reports it can be saved. Print and
                    // preview only need some recorded data.
                    if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both, false))
                    {
                        iconButtonSave.Enabled = testManager.DataManagerObj.CurrentSession.CanSave(EarSide.Both);
                        iconButtonPrint.Enabled = true;
                        printPreviewToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        iconButtonSave.Enabled = false;
                        iconButtonPrint.Enabled = false;
                        printPreviewToolStripMenuItem.Enabled = false;
                    }
                }
                else if (sessionListControl1.SelectedIndex > 0)
                {
                    comboBoxProtocols.Enabled = false;
                    iconButtonSave.Enabled = false;
                    vuSliderRejectionLevel.Enabled = false;
                    testManager.IsHistoric = true;
                    // The live session is stored only when leaving row 0. Moving between two
                    // historic rows must not overwrite it with a loaded session.
                    if (lastSelectedSession == 0)
                        testManager.DataManagerObj.StoreCurrentSession(true);
                    // Row n maps to stored session n - 1. For example, selecting row 3 loads
                    // `SessionList[2]`.
                    testManager.DataManagerObj.LoadSession(sessionListControl1.SelectedIndex - 1);
                    int idx;
                    viewProtocolAdded = true;
                    idx = comboBoxProtocols.Items.Add(testManager.DataManagerObj.LoadedSession.GetProtocolSettings().Name);
                    // Remembers the live protocol selection before the added view entry is
                    // selected, so the entry can be undone when returning to row 0.
                    lastSelectedProtocol = comboBoxProtocols.SelectedIndex;
                    comboBoxProtocols.SelectedIndex = idx;

                    iconButtonPrint.Enabled = true;
                    printPreviewToolStripMenuItem.Enabled = true;
                }

                lastSelectedSession = sessionListControl1.SelectedIndex;
                echoView1.UpdateOverlay(overlaySession);
                UpdateTestButtonsCheckmarks(false);
                UpdateStartButton();
                // Forced start now comes from the session's per-test value for the active ear
                // rather than from the protocol settings.
                SetForcedStart(GetForcedStartSetting(0, testManager.EarSide, false), testManager.EarSide);
            }
            finally
            {
                sessionChanging = false;
            }
        }

        private void sessionListControl1_CheckedChanged(object sender, EventArgs e)
        {
            // Guards against re-entry while the overlay is being changed.
            if (sessionlistChanging) return;

            sessionlistChanging = true;
            ZALNERO.SuiteCommon.SuiteUi.SessionListItem sessitem = (ZALNERO.SuiteCommon.SuiteUi.SessionListItem)sender;
            // Row 0 means the session being shown live, or its historic counterpart while a
            // historic session is loaded. Row n means `SessionList[n - 1]`.
            int idx = Convert.ToInt16(sessitem.Tag);

            TETestData.TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.CurrentSessionInHistoric : testManager.DataManagerObj.CurrentSession;
            if (idx > 0)
                session = testManager.DataManagerObj.SessionList[idx - 1];
            // Checking any row makes it the single overlay. Unchecking clears the overlay whatever
            // row was unchecked.
            overlaySession = sessitem.Checked ? session : null;
            echoView1.UpdateOverlay(overlaySession);

            sessionlistChanging = false;
        }

        /// <summary>
        /// Converts a screen point into coordinates relative to this control's client area. For
        /// example, with the control at screen (100, 200), mouse position (150, 260) gives (50,
        /// 60).
        /// </summary>
        private Point ScreenToClient(Point ip)
        {
            Point r = PointToScreen(ClientRectangle.Location);
            return new Point(ip.X - r.X, ip.Y - r.Y);
        }

        private void sessionListControl1_DragMouseDown(object sender, EventArgs e)
        {
            sessionlistDrag = true;
            sessionlistDragYPos = ScreenToClient(Control.MousePosition).Y;
        }

        /// <summary>
        /// Shifts the group boxes below the session list by `move` pixels and, optionally, resizes
        /// the list by the same amount. Growth is capped at `SessionListExpandSpace`; shrinking is
        /// not capped here. For example, a move of 30 with 20 free pixels moves everything by 20.
        /// </summary>
        private void UpdateSidePanel(int move, bool updateOwnGroupbox)
        {
            if (move == 0) return;

            if (move > 0)
            {
                move = Math.Min(move, SessionListExpandSpace);
            }
            menuGroupBox7.Location = new Point(menuGroupBox7.Location.X, menuGroupBox7.Location.Y + move);
            menuGroupBox5.Location = new Point(menuGroupBox5.Location.X, menuGroupBox5.Location.Y + move);
            menuGroupBox4.Location = new Point(menuGroupBox4.Location.X, menuGroupBox4.Location.Y + move);
            menuGroupBox3.Location = new Point(menuGroupBox3.Location.X, menuGroupBox3.Location.Y + move);

            if (updateOwnGroupbox)
            {
                sessionListControl1.Expand(sessionListControl1.Height + move, false);
            }
            // Repaints at once so the panel follows the mouse during a drag.
            Update();
        }

        private void sessionListControl1_DragMouseMove(object sender, EventArgs e)
        {
            if (!sessionlistDrag) return;

            // `move` is the vertical change since the last processed position, not since the drag
            // began.
            int move = ScreenToClient(Control.MousePosition).Y - sessionlistDragYPos;
            // `actheight` is the list height above 46 pixels, and the list is not shrunk below
            // that.
            int actheight = sessionListControl1.Height - 46;

            if (actheight + move == 0)
            {
                return;
            }

            // Limits shrinking to what is left. For example, with a height of 100 (`actheight` 54)
            // and a move of -70, `move` becomes -54 and the height ends at 46.
            if (actheight + move < 0)
            {
                move -= (actheight + move);
            }

            sessionlistDragYPos += move;

            // The drag ends when there is no room to grow and the user keeps pulling down, or when
            // the list is already below 46 pixels and the user pulls up.
            if ((SessionListExpandSpace < 0) && (move > 0))
            {
                sessionlistDrag = false;
                return;
            }

            if ((sessionListControl1.Height - 46 < 0) && (move < 0))
            {
                sessionlistDrag = false;
                return;
            }

            UpdateSidePanel(move, true);
        }

        private void sessionListControl1_DragMouseUp(object sender, EventArgs e)
        {
            // Persists the dragged height as both the current position and the height to restore
            // on the next expand.
            testManager.SettingHolderObj.GeneralSettings.SidePanelPosition = sessionListControl1.Height;
            testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition = sessionListControl1.Height;
            sessionlistDrag = false;
        }

        private void sessionListControl1_Collapsed(object sender, EventArgs e)
        {
            // Shrinks the list back to 46 pixels and pulls the group boxes up by the same amount.
            // Position 0 records the collapsed state, while the expand height is kept.
            int move = -(sessionListControl1.Height - 46);
            UpdateSidePanel(move, true);
            testManager.SettingHolderObj.GeneralSettings.SidePanelPosition = 0;
        }

        private void sessionListControl1_Expanded(object sender, EventArgs e)
        {
            // Restores the saved height. For example, a saved height of 200 grows the list by 154
            // pixels, and a negative result is treated as 0.
            int expandto = testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition - 46;
            expandto = Math.Max(0, expandto);
            UpdateSidePanel(expandto, true);
            // During initialization the saved position is left untouched.
            if (!initializing) { testManager.SettingHolderObj.GeneralSettings.SidePanelPosition = testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition; }
        }

        private void checkBoxPETube_Click(object sender, EventArgs e)
        {
            // Forced start can only be changed on the live session.
            if (!IsCurrentSessionSelected())
                return;

            SetForcedStart(checkBoxForcedStart.Checked, testManager.EarSide);
        }

        /// <summary>
        /// Applies forced start to the view, the checkbox, the test manager and every test of the
        /// current session. It does nothing while the control is inactive.
        /// </summary>
        private void SetForcedStart(bool value, EarSide side)
        {
            if (!isActive) { return; }
            checkBoxForcedStart.Checked = value;
            // On the live session, forced start needs hardware. A historic view keeps the stored
            // value for display.
            if (IsCurrentSessionSelected())
                value = Hardware != null && value;

            echoView1.ForcedStart = value;
            checkBoxForcedStart.Checked = value;
            checkBoxForcedStart.Enabled = hardware != null && IsCurrentSessionSelected();

            testManager.ForcedStart = value;

            foreach (TETestData.TETest test in testManager.DataManagerObj.CurrentSession.Tests)
            {
                test.SetForcedStart(side, value);
            }
        }

        private void LongPressButtonDown()
        {
            // A long press cannot be started while a test is running.
            if (testManager.TestStatus == TestStatus.RUNNING) return;

            longpressLogic.LongPressButtonDown();
        }

        private void LongPressButtonUp()
        {
            // Releasing the button always ends the long press and goes on to the normal
            // start-button action.
            longpressLogic.LongpressButtonIsDown = false;

            StartButtonClick();
        }

        /// <summary>
        /// Raised from the long-press logic and run on the UI thread. It only flips the checkbox.
        /// </summary>
        private void LongpressLogic_onTogglePETubes()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LongpressLogic_onTogglePETubes));
                return;
            }

            checkBoxForcedStart.Checked = !checkBoxForcedStart.Checked;
        }

        private void LongpressLogicOnOnLongPressActivate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LongpressLogicOnOnLongPressActivate));
                return;
            }

            // An activated long press turns forced start on for the active ear.
            SetForcedStart(true, testManager.EarSide);
        }

        /// <summary>
        /// Returns forced start for test `index` and `side`. Unless `forceusesettings` is set, a
        /// per-test value stored in the displayed session wins. Otherwise, or when that test does
        /// not exist, the current protocol's setting is used, and the result is false if there is
        /// no protocol or no such test.
        /// </summary>
        private bool GetForcedStartSetting(int index, EarSide side, bool forceusesettings)
        {
            TETestData.TeSession session = IsCurrentSessionSelected() ? testManager.DataManagerObj.CurrentSession : testManager.DataManagerObj.LoadedSession;

            if (!forceusesettings)
            {
                if (session?.Tests != null && session.Tests.Count > index)
                {
                    return session.Tests[index].GetForcedStart(side);
                }
            }

            ProtocolSettings pset = testManager.SettingHolderObj.CurrentProtocol;
            return pset != null && pset.Tests.Count > index && pset.Tests[index].ForcedStart;
        }

        private void startButton1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && e.Button != MouseButtons.Left)
                return;

            LongPressButtonDown();
        }

        private void startButton1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && e.Button != MouseButtons.Left)
                return;

            // The checkbox is enabled only while a test is running or starting, and this is set
            // before the release triggers the start action.
            checkBoxForcedStart.Enabled = ((testManager.TestStatus == TestStatus.RUNNING) || (testManager.TestStatus == TestStatus.STARTING));
            LongPressButtonUp();
        }

        /// <summary>
        /// Detaches the shoulder-box button. Under `lockObject`, it saves unsaved data without
        /// clearing the session and sets `IsAutoSaved`, so the next session-list update skips
        /// reloading.
        /// </summary>
        public void DisconnectFromDB()
        {
            testManager.OnShoulderBoxButtonPush -= testManager_onShoulderBoxButtonPush;
            lock (lockObject)
            {
                if (!HasUnsavedData) return;

                SaveToDatabaseNoClear();
                IsAutoSaved = true;
            }
        }

        public void ConnectToDB()
        {
            // Null-tolerant, so `currentClient` can become null. Each call should be matched by
            // `DisconnectFromDB`, since every `+=` adds another subscription.
            currentClient = suiteControl?.Database?.SelectedPatient;
            testManager.OnShoulderBoxButtonPush += testManager_onShoulderBoxButtonPush;
        }

        public void PatientChanged()
        {
            // Cleared before switching threads, so the flag is reset as soon as the call is made.
            sessionsLoaded = false;
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(PatientChanged));
                return;
            }

            // Shares `lockObject` with `DisconnectFromDB`, so an auto save and a patient switch
            // never overlap.
            lock (lockObject)
            {
                Cursor = Cursors.WaitCursor;

                // The old patient's unsaved session is discarded before the new patient's sessions
                // are read.
                ClearActualSession();

                currentClient = suiteControl.Database.SelectedPatient;
                testManager.DataManagerObj.SetSessions(GetSessionList());

                UpdateSessionCombo();

                ReloadProtocolCombo();

                // Puts the screen back into live-session mode with an editable protocol before the
                // database's selected session is loaded.
                viewProtocolAdded = false;
                testManager.IsHistoric = false;
                comboBoxProtocols.Enabled = true;
                vuSliderRejectionLevel.Enabled = true;
                LoadSelectedSessionFromDb();

                Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
