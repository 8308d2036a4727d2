/*
 * Runs the impedance module's save, print, setup, report and session-switching actions and reacts
 * to probe and DSP error events, using the shared logicManager, TestDataManager and suiteControl
 * singletons. Most handlers first stop running tests and force the mode radio back to auto, and
 * may offer to save unsaved test data, before loading another session or protocol. UI-changing
 * work clears canBeDeactivated for the length of a modal dialog, print job or report edit and sets
 * it again afterwards. Event handlers raised off the UI thread re-post themselves with BeginInvoke
 * before touching controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.ReportEditor;
using ZALNERO.Common.ReportWPF;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.IOWidgets;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpTestUI;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.Eabr;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.Eabr.Eabr;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSettings.Wbt;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.Settings.SettingsLogic;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT;
using ImpCommon;

namespace ZALNERO.Titan.Suite.Impedance
{
    public partial class IMPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined, IModuleUi, ISessionAutoSave
    {
        /// <summary>
        /// Rebuilds the session list with the current-session entry at index 0 and one dated entry
        /// per stored session after it. The old selection is kept only if the item count is
        /// unchanged: for example, 4 items with index 2 selected and 4 items again after the
        /// rebuild keeps index 2, but if a session was added (5 items) the selection falls back to
        /// 0.
        /// </summary>
        private void UpdateSessionsComboBox2()
        {
            int oldSelection = 0;
            // Counted before Clear, so this is the item count of the previous list, compared below
            // with the rebuilt count.
            int newItemCount = sessionComboBox.Items.Count;

            if (newItemCount > 0 && 0 <= sessionComboBox.SelectedIndex)
            {
                oldSelection = sessionComboBox.SelectedIndex;
            }

            sessionComboBox.Items.Clear();
            sessionComboBox.Items.Add(global::ImpCommon.Properties.Resources.str_currentSession);

            foreach (ISession session in GetSessionList())
            {
                sessionComboBox.Items.Add(Tools.SessionDate(session.CreateDate));
            }

            if (newItemCount == sessionComboBox.Items.Count && oldSelection < sessionComboBox.Items.Count)
                sessionComboBox.SelectedIndex = oldSelection;
            else
                sessionComboBox.SelectedIndex = 0;
        }

        #region Save
        /// <summary>
        /// Saves the current data; in manual mode, running tests are stopped first so Save sees a
        /// stopped test, and the control is switched back to auto afterwards.
        /// </summary>
        public virtual void saveButton_Click(object sender, EventArgs e)
        {
            // Only left mouse clicks act; a null EventArgs or any non-mouse EventArgs (for example
            // a keyboard activation) passes through.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            if (isManualSelected)
                this.logicManager.StopAllTests();

            Save();

            if (isManualSelected)
            {
                // Cleared before checking radioAuto, so the radio's change handling sees this flag
                // as false during the switch.
                autoRadioValideState = false;
                radioAuto.Checked = true;
            }

            ClearHasBeenInManualMode();
        }
        #endregion
        #region Print

        /// <summary>
        /// Sends the current data to the print queue with the suite's print-to-file settings and
        /// PDF as the file type.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            Print(PrintMode.PRINTQUEUE);
        }

        /// <summary>
        /// Stores images of the session through Tools.SaveSessionImages, using a fixed GUID string
        /// picked from the type of the first test settings and, for wideband and standard
        /// tympanometry, from which of the three curve flags are enabled. When none of those flags
        /// is set, the GUID from the test-type switch is used.
        /// </summary>
        private void SaveSessionImages(ISession session)
        {
            // testIndex is set to -1 when the probe reports it is not calibrated, and then no
            // images are saved.
            if (testIndex == -1)
                return;
            string guid;
            var tests = currentSettings.TestsList;
            var settings = LogicManager.Instance().GetTestSettings(0);
            switch (settings.Testtype)
            {
                case TestType.DPOAE:
                    guid = "22afedaf-972a-4f55-a1e0-4d19f507402d";
                    break;
                case TestType.HUGHSON_WESTLAKE_001:
                    guid = "57c5ae6c-45b9-4816-a0f1-176aa74044de";
                    break;
                case TestType.BEKESY_001:
                    guid = "1f73aec8-dc92-481d-b591-45f0c34d3219";
                    break;
                case TestType.BEKESYMCC_001:
                    guid = "6a6c404f-021a-4299-865f-9609bebf0dc4";
                    break;
                case TestType.MLD_DP_001:
                    guid = "4196b7ae-816c-4676-bd28-ad27f7f0031b";
                    break;
                case TestType.MLD_TONE_TONE_001:
                    guid = "34782758-4883-472a-9de4-5908d08669c3";
                    break;
                case TestType.SISI:
                    guid = "1d600802-a8fd-4778-b84b-02ee4e9d87e5";
                    break;
                default:
                    guid = "a62a3973-1c71-4983-8ab6-8b25767aa061";
                    break;
            }

            // Both the first listed test and the first test settings must be wideband tymp before
            // the cast below.
            if (tests[0].Testtype == TestType.WideBandTymp && settings.Testtype == TestType.WideBandTymp)
            {
                WideBandTympanometrySettings wb = (WideBandTympanometrySettings)settings;
                // The nested assignments also write back into the settings: Tymp2ShowG becomes
                // Tymp2 or Tymp3, and Tymp1ShowG becomes Tymp1 or Tymp2 or Tymp3. With Tymp1
                // false, Tymp2 false and Tymp3 true, both Tymp2ShowG and Tymp1ShowG end up true
                // and G is true. Tymp3ShowG itself is left unchanged.
                bool G = wb.Tymp1ShowG = wb.Tymp1ShowG | (wb.Tymp2ShowG = wb.Tymp2ShowG | wb.Tymp3ShowG);
                bool Y = wb.Tymp1ShowY = wb.Tymp1ShowY | (wb.Tymp2ShowY = wb.Tymp2ShowY | wb.Tymp3ShowY);
                bool B = wb.Tymp1ShowB = wb.Tymp1ShowB | (wb.Tymp2ShowB = wb.Tymp2ShowB | wb.Tymp3ShowB);

                if (Y && !G && !B)
                    guid = "65144560-58e6-458e-820c-5a85ab70d3aa";
                else if (G && !Y && !B)
                    guid = "84192e84-352c-42af-b769-e044181830ca";
                else if (B && !G && !Y)
                    guid = "e97dfc72-eea1-4a99-bfab-73ba965ee871";
                else if (Y && G && !B)
                    guid = "4792acfa-14fb-425f-85c7-cf43af02f455";
                else if (Y && B && !G)
                    guid = "3528ef8d-6ea1-4843-9bd6-a7f4d4d4275c";
                else if (G && B && !Y)
                    guid = "76943cb5-495d-4219-8a68-b61aa30be810";
                else if (Y && G && B)
                    guid = "23e92735-79a8-4183-a170-345ad75847b4";
            }

            // Same seven-way choice as above, but the three flags are read from the tympanometry
            // settings without changing them.
            if (tests[0].Testtype == TestType.IMP && settings.Testtype == TestType.IMP)
            {
                TympanometrySettings tympSettings = (TympanometrySettings)settings;
                bool G = tympSettings.GraphG;
                bool Y = tympSettings.GraphY;
                bool B = tympSettings.GraphB;

                if (Y && !G && !B)
                    guid = "dc52a433-07d3-49da-bd27-7eb2d637f605";
                else if (G && !Y && !B)
                    guid = "84fd010b-9882-44d7-bcf9-3fb43d7c26fb";
                else if (B && !G && !Y)
                    guid = "1ef67c3f-5e76-45e8-bd90-36be32b2f52d";
                else if (Y && G && !B)
                    guid = "a751b644-e970-40fa-af2e-49ce6b0fe896";
                else if (Y && B && !G)
                    guid = "9eba5ec3-b97f-4627-81b1-45500e21a56c";
                else if (G && B && !Y)
                    guid = "e5db4a9d-9976-41a7-9b6f-cbd1ea0eeddf";
                else if (Y && G && B)
                    guid = "7ec0eeaa-2b82-4d57-8b6d-84ceb1020b84";
            }
            Tools.SaveSessionImages(suiteControl, currentClient, ModuleId.IMPEDANCE, guid, logicManager.CurrentSettings.PrintTemplateID, session, null);
        }
        #endregion

        /// <summary>
        /// Takes the print-to-file and open-after-creation options from the suite settings and
        /// always uses PDF.
        /// </summary>
        private void Print(PrintMode mode)
        {
            Print(mode, suiteControl.SuiteSetting.PrintToFileSettings.Enabled, suiteControl.SuiteSetting.PrintToFileSettings.OpenAfterCreation,
                ZALNERO.Common.PrintWizard.FileType.PDF);
        }

        private void Print(PrintMode mode, bool doPrintToFile, bool doOpenAfterSave, ZALNERO.Common.PrintWizard.FileType fileType)
        {
            canBeDeactivated = false;
            // Passed to Tools.Print as the callback that shows the cannot-read-PDF message.
            Action invokeMe = delegate ()
            {
                ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.String_UnableToReadPDF, MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
            Tools.Print(suiteControl, currentClient, ModuleId.IMPEDANCE, logicManager.CurrentSettings.PrintTemplateID, mode, doPrintToFile, doOpenAfterSave, fileType, invokeMe);
            canBeDeactivated = true;
        }

        #region Menus
        /// <summary>
        /// The print-queue entry passes the Sessions collection to the print wizard; the preview
        /// and layout entries pass none.
        /// </summary>
        private void printToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            PrintWizardPrint(PrintMode.PRINTQUEUE, Sessions);
        }

        private void printPreviewToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            PrintWizardPrint(PrintMode.PREVIEW);
        }

        /// <summary>
        /// Asks every control on the first child panel of mainPanel to redraw. The explicit casts
        /// require that child to be a TableLayoutPanel and each of its children to be a
        /// TitanUserControl.
        /// </summary>
        private void InvalidateAllControls()
        {
            if (mainPanel.Controls.Count <= 0)
            {
                return;
            }
            ZALNERO.Common.UI.TableLayoutPanel tlPanel = (ZALNERO.Common.UI.TableLayoutPanel)mainPanel.Controls[0];
            if (tlPanel == null)
            {
                return;
            }
            foreach (var ctrl in tlPanel.Controls)
            {
                ((TitanUserControl)ctrl).InvalidateAll();
            }
        }

        private void printlayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintWizardPrint(PrintMode.EDIT_LAYOUT);
        }

        /// <summary>
        /// Does nothing when LogicManager has no suite control yet. Otherwise it runs the print
        /// wizard in the given mode and then redraws all test controls once the wizard returns.
        /// </summary>
        private void PrintWizardPrint(PrintMode printMode, IEnumerable<ISession> sessions = null)
        {
            if (LogicManager.Instance().GetSuiteControl() == null)
                return;
            canBeDeactivated = false;
            Tools.GetPrintWizard(suiteControl, logicManager.CurrentSettings.PrintTemplateID, sessions).Print(printMode);
            InvalidateAllControls();
            canBeDeactivated = true;
        }
        #endregion

        /// <summary>
        /// Switches between the current (unsaved) session at index 0 and a stored session. Any
        /// manual test is stopped and the mode forced to auto first. loadingSessionDone is false
        /// while loading and is set back to true only at the end; on the early return below it
        /// stays false.
        /// </summary>
        public virtual void sessionComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            loadingSessionDone = false;
            var box = (ZALNERO.Common.UI.ComboBox)sender;
            // Captured before the radio change, which may alter the combo selection; it is
            // restored afterwards.
            int oldSelection = box.SelectedIndex;
            //switch back to auto to make sure the test/PLAYING thread is stoppend...
            if (radioManual.Checked)
            {
                logicManager.StopAllTests();
                if (logicManager.IsRunnig(currentSettingsIndex))
                    logicManager.StopManualTest();
                radioAuto.Checked = true;
                // If the radio refused to switch to auto, the combo goes back to the current
                // session and nothing is loaded.
                if (!radioAuto.Checked)
                {
                    sessionComboBox.SelectedIndex = 0;
                    return;
                }
                sessionComboBox.SelectedIndex = oldSelection;
            }
            //if state "actual" is selected...
            if (box.SelectedIndex == 0)
            {
                //...check if maybe some actual test data is still avilable from previous session...
                if (logicManager.LoadActualSession())
                {
                    //...if so load it...
                    LoadSettings();
                    // Reset to 0 because loading may have changed the combo selection.
                    sessionComboBox.SelectedIndex = 0;
                    UpdateControlsByState();
                }
                else //...else load selected protocol.
                {
                    // No buffered current data, so the last used protocol is loaded instead.
                    logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
                }
                SetPECheck(false);
                //check for missing licenses, display help if necessary...
                CheckForLicense();
                logicManager.DisposeAllControlls = false;
                //since actual session means unstored data, add asterix to protocol name...
                AddAsterixToProtocolName();
            }
            else //load session data to UI
            {
                // Keeps the unsaved current data locally so choosing index 0 again can restore it
                // through LoadActualSession.
                logicManager.SaveActualSessionLocal();
                //now load selected session...
                ISession ses = GetSelectedSession();
                // Cleared before loading so a failed load does not leave the previous session's
                // report text behind.
                TestDataManager.Instance().Report = "";
                try
                {
                    logicManager.Load(ses);
                    checkBoxForcedStart.Checked = logicManager.ForcedStart;
                }
                catch (NullReferenceException)
                {
                    // A NullReferenceException during loading is treated as an unreadable session;
                    // after the message the view falls back to the current session when buffered
                    // data exists.
                    ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_CannotLoadSession, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (logicManager.LoadActualSession())
                    {
                        sessionComboBox.SelectedIndex = 0;
                    }
                }
                //load logicManager.CurrentSettings (this is the protocol settings of the selected session)
                LoadSettings();
                //update age in test data...
                InitializeAgeSelector();
                //set protocol combo to protocol name of session
                int itemIndex = protocolComboBox.Items.Add(logicManager.CurrentSettings.Name);
                // Items.Add returns the index of the entry just added, so the session's protocol
                // name is selected even if it is not in the protocol list.
                protocolComboBox.SelectedIndex = itemIndex;
                //if protocol comboBox is changed to session specific protocol name, add asterix after name...
                AddAsterixToLoadedProtocol();
                //this flags the logic manager to dispose surplus test settings in ui controls
                logicManager.DisposeAllControlls = true;
            }

            UpdateControlsByState();
            UpdateTestButtons();
            loadingSessionDone = true;
        }

        /// <summary>
        /// Handles probe status changes, reposting itself to the UI thread when raised from another
        /// thread.
        /// </summary>
        private void IMPMainUI_ProbeStatusEvent(ProbeStatus iProbeStatus)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate
                {
                    IMPMainUI_ProbeStatusEvent(iProbeStatus);
                });
            }
            else
            {
                if (iProbeStatus == ProbeStatus.NOT_CALIBRATED)
                {
                    ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_ProbeNotCalibrated, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Setting testIndex to -1 also makes SaveSessionImages return without saving.
                    // The return skips the LED, label and stored probeStatus updates.
                    testIndex = -1;
                    UpdateStartbutton();
                    return;
                }

                //check for no probe to integrity device
                if (iProbeStatus == ProbeStatus.INTEGRITY_DEVICE)
                {
                    //load settings in case no test has been brought once
                    if (logicManager.CombinedProtocol == false && logicManager.TestState != TitanTestState.STOP_PLAY && onTestDone == false)
                    {
                        // Settings are reloaded only for a non-combined protocol that is not in
                        // STOP_PLAY and has not finished a test.
                        LoadSettings();
                        UpdateStartbutton();
                    }
                }

                //update ui
                probeStatus = iProbeStatus;

                // Runs for every status except NOT_CALIBRATED, which returned above.
                UpdateProbeStatusUIElements(iProbeStatus);

                if (iProbeStatus == ProbeStatus.NO_PROBE)
                {
                    if (logicManager.IsRunnig())
                    {
                        logicManager.StopAllTests();
                    }
                }

                //set flag for maximal value recalculation after connect with reflexmax-probe
                if (probeStatus == ProbeStatus.NO_PROBE)
                {
                    // Raised whenever the probe is disconnected, so the maximal values are
                    // recalculated after the next connect.
                    HWMaximalConvert.NewHWMaximalAvailable = true;
                }
            }
        }

        /// <summary>
        /// Stops all tests on a DSP error, reposting to the UI thread first. The start button is
        /// refreshed only outside the report view, and the progress indicator is always switched
        /// off.
        /// </summary>
        private void HandleErrorStatusEvent(DspErrorInfo errorInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate
                {
                    HandleErrorStatusEvent(errorInfo);
                });
                return;
            }
            logicManager.StopAllTests();
            if (logicManager.ViewState != TitanViewState.REPORT)
            {
                UpdateStartbutton();
            }
            progressIndicator1.Active = false;
        }

        /// <summary>
        /// Maps the probe status to an LED colour and a label text. Statuses not listed (for
        /// example the integrity device) show the open text with the LED green for the right ear
        /// and blue otherwise. An unplugged probe clears the label.
        /// </summary>
        private void UpdateProbeStatusUIElements(ProbeStatus iProbeStatus)
        {
            switch (iProbeStatus)
            {
                case ProbeStatus.MIC_LOW:
                    statusLED1.StatusColor = StatusLED.StatusColors.Red;
                    this.labelProbeStatus.Text = global::ImpCommon.Properties.Resources.srt_Blocking;
                    break;
                case ProbeStatus.LEAKING:
                    statusLED1.StatusColor = StatusLED.StatusColors.Red;
                    this.labelProbeStatus.Text = global::ImpCommon.Properties.Resources.str_Leaking;
                    break;
                case ProbeStatus.OK:
                case ProbeStatus.WAIT:
                    statusLED1.StatusColor = StatusLED.StatusColors.Yellow;
                    this.labelProbeStatus.Text = global::ImpCommon.Properties.Resources.str_InEar;
                    break;
                case ProbeStatus.NO_PROBE:
                    statusLED1.StatusColor = StatusLED.StatusColors.Orange;
                    this.labelProbeStatus.Text = global::ImpCommon.Properties.Resources.str_NoProbe;
                    break;
                case ProbeStatus.PROBE_UNPLUGGED:
                    statusLED1.StatusColor = StatusLED.StatusColors.Orange;
                    this.labelProbeStatus.Text = string.Empty;
                    break;
                case ProbeStatus.NOISY:
                    statusLED1.StatusColor = StatusLED.StatusColors.Red;
                    this.labelProbeStatus.Text = global::ImpCommon.Properties.Resources.str_TooNoisy;
                    break;
                default:
                    statusLED1.StatusColor = logicManager.Earside == EarSide.RIGHT ? StatusLED.StatusColors.Green : StatusLED.StatusColors.Blue;
                    this.labelProbeStatus.Text = global::ImpCommon.Properties.Resources.str_Open;
                    break;
            }
        }

        /// <summary>
        /// Opens the protocol setup dialog after stopping manual tests and offering to save unsaved
        /// data from real hardware in test view. Cancel at the second prompt aborts, No clears all
        /// data and Yes saves.
        /// </summary>
        private void testSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            CloseReflexZoomForm();
            CheckNewHWMaximalAvailable();
            if (radioManual.Checked)
            {
                logicManager.StopAllTests();
                logicManager.StopManualTest();

                if (!logicManager.IsSimulatiomHardware() && TestDataManager.Instance().HasData() && logicManager.ViewState == TitanViewState.TEST &&
                    logicManager.CurrentSettings != null)
                {
                    // In this first prompt only Yes acts; No and Cancel both go on to switch to
                    // auto.
                    if (ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_SaveBeforeProtocolChange, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Save();
                    }
                }
                autoRadioValideState = false;
                radioAuto.Checked = true;

                autoRadioValideState = true;

                // The radio may refuse to switch; manual mode is then kept and the dialog is not
                // shown.
                if (radioManual.Checked)
                {
                    canBeDeactivated = true;
                    return;
                }
            }
            if (!logicManager.IsSimulatiomHardware() && TestDataManager.Instance().HasData() && logicManager.ViewState == TitanViewState.TEST &&
                logicManager.CurrentSettings != null)
            {
                switch (ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_SaveBeforeProtocolChange, MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question))
                {
                    case DialogResult.Cancel:
                        canBeDeactivated = true;
                        return;
                    case DialogResult.No:
                        logicManager.ClearAll();
                        break;
                    case DialogResult.Yes:
                        Save();
                        break;
                }
            }
            // Set for the length of the modal dialog and cleared once it has been handled.
            isTemporaryDialogBox = true;
            var psForm = new ProtocolSetupDialog(logicManager.GetSuiteControl());
            psForm.panelExports = PanelExports;
            // Apply counts like OK, so changes applied before closing with Cancel are still picked
            // up.
            if (psForm.ShowDialog() == DialogResult.OK || psForm.HasApplyBeenPressed)
            {
                SuspendLayout();
                PanelExports = psForm.panelExports;
                ResumeLayout();
                if (psForm.testComboBox.Text != "")
                {
                    // Protocols are reloaded from XML before loading, so a protocol just created
                    // or changed in the dialog is found by name.
                    ProtocolSettingsHolder.Instance().LoadFromXML();
                    LogicManager.Instance().LoadSelectedProtocol(psForm.testComboBox.Text, true);
                }
            }
            else
            {
                // When the dialog was dismissed, the protocol list is re-read; if it is now empty
                // the view is reset and cleared, and the first protocol is selected if re-reading
                // finds any.
                ReadProtocolCombo();
                if (0 < protocolComboBox.Items.Count)
                {
                    logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
                }
                else
                {
                    protocolComboBox.Items.Clear();
                    Reset();
                    logicManager.ClearAll();
                    ReadProtocolCombo();
                    if (protocolComboBox.Items.Count > 0)
                    {
                        protocolComboBox.SelectedIndex = 0;
                    }
                }
            }
            isTemporaryDialogBox = false;
            ClearHasBeenInManualMode();
            canBeDeactivated = true;
        }

        private void temporarySetupToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CheckNewHWMaximalAvailable();
            // Null arguments pass the left-button check in setupButton_Click.
            setupButton_Click(null, null);
        }

        /// <summary>
        /// After the norm-data dialog is confirmed, updates the norm data of the first control
        /// found by name in mainPanel's control tree: the single absorbance control if present,
        /// otherwise the dual absorbance control, if any.
        /// </summary>
        private void absorbanceNormDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var normDataForm = new AbsorbanceNormDataSetupDialog())
            {
                if (normDataForm.ShowDialog() == DialogResult.OK)
                {
                    var absorbanceControl = this.mainPanel.Controls.Find("WideBandAbsorbanceControl", true).FirstOrDefault() as WideBandAbsorbanceControl;
                    if (absorbanceControl != null)
                    {
                        absorbanceControl.InitiateNormData();
                    }
                    else
                    {
                        var dualAbsorbanceControl = this.mainPanel.Controls.Find("WideBandTympDualAbsorbanceControl", true).FirstOrDefault() as WideBandTympDualAbsorbanceControl;
                        dualAbsorbanceControl?.NormData(false);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the temporary settings dialog on a page chosen by view: SESSION in the report
        /// view, TEST in the test view, PROTOCOL otherwise. Returns early when no protocol is
        /// loaded.
        /// </summary>
        private void setupButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            CloseReflexZoomForm();
            CheckNewHWMaximalAvailable();
            if (logicManager.CurrentSettings == null)
            {
                return;
            }
            TitanSetupState state = TitanSetupState.PROTOCOL;
            if (logicManager.ViewState == TitanViewState.REPORT)
            {
                state = TitanSetupState.SESSION;
            }
            if (logicManager.ViewState == TitanViewState.TEST)
            {
                state = TitanSetupState.TEST;

                // On real hardware with unsaved data, Yes saves through SafeSave and No discards
                // the report text; Cancel returns before the dialog, skipping the calls after it.
                if (!logicManager.IsSimulatiomHardware() && TestDataManager.Instance().HasData() && logicManager.ViewState == TitanViewState.TEST)
                {
                    switch (ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_SaveBeforeProtocolChange, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            SafeSave(GetCurrentSessionAsISession());
                            TestDataManager.Instance().Report = "";
                            break;
                        case DialogResult.Cancel:
                            return;
                        case DialogResult.No:
                            TestDataManager.Instance().Report = "";
                            break;
                    }
                }

                // Set false here and not set back to true in this method.
                autoRadioValideState = false;
                if (!radioAuto.Checked)
                {
                    radioAuto.Checked = true;
                }
            }
            ShowTempSettingsDialog(state);
            ClearHasBeenInManualMode();
            CheckForLicense();
        }
        #region report
        /// <summary>
        /// Edits the report text in a modal editor. Read-only reports are opened as read-only, and
        /// the template document the editor uses is written back to Templates.xml afterwards.
        /// </summary>
        public virtual void ReportButton_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            canBeDeactivated = false;

            string oldText = TestDataManager.Instance().Report;
            bool readOnly = IsReadOnlyReport();
            var reportEditor = new ReportEditorWPF(settingsHolder.TemplateDocument.DocumentElement, oldText, readOnly);

            reportEditor.ShowDialog();
            // Read before Dispose because the editor is no longer used after that.
            string newText = reportEditor.GetReport();
            reportEditor.Dispose();

            // In the report view the stored session is updated only when the text actually
            // changed; in other views the text is just held in TestDataManager until saved.
            if (logicManager.ViewState == TitanViewState.REPORT)
            {
                if (oldText != newText)
                {
                    TestDataManager.Instance().Report = newText;
                    logicManager.UpdateHistoricSession(TestDataManager.Instance().iSession);
                }
            }
            else
            {
                TestDataManager.Instance().Report = newText;
            }

            try
            {
                // A failure to write the templates is passed to MessageHandler at normal priority
                // and does not stop the method.
                settingsHolder.TemplateDocument.Save(Path.Combine(ImpDefaultValues.ModuleDataPath, "Templates.xml"));
            }
            catch (Exception exception)
            {
                MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.TemplateSaveErr, MessagePriority.NORMAL, exception);
            }
            canBeDeactivated = true;
        }
        #endregion

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            // Does nothing when suiteControl is null.
            suiteControl?.ShowView(ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.InfoType.ABOUT);
            canBeDeactivated = true;
        }

        /// <summary>
        /// Returns to the current session: does nothing if it is already selected, stops manual
        /// tests, and loads either the buffered current data or the last protocol. Unlike the combo
        /// handler it also marks the current session as not saved.
        /// </summary>
        public virtual void jumptoActual_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            if (IsCurrentSessionSelected()) return;

            if (radioManual.Checked)
            {
                logicManager.StopAllTests();
                radioAuto.Checked = true;
            }
            if (sessionComboBox.SelectedIndex != 0)
            {
                if (logicManager.LoadActualSession())
                {
                    LoadSettings();
                }
                else
                {
                    logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
                }

                // Set after loading so the combo shows the current session whichever way was used.
                sessionComboBox.SelectedIndex = 0;
            }
            CheckForLicense();
            logicManager.DisposeAllControlls = false;
            AddAsterixToProtocolName();
            UpdateControlsByState();
            isActualSessionSaved = false;
            loadingSessionDone = true;
        }

        /// <summary>
        /// Maps an error code to a user message from the resources. additionalText is used only for
        /// code 500000, and code 3 gives a transducer or shoulder box message depending on
        /// shoulderBoxStatus. An unknown code such as 7 gives the unknown-error text followed by ":
        /// 7".
        /// </summary>
        private string GetErrorTxt(int errorcode, string additionalText)
        {
            switch (errorcode)
            {
                case 2:
                    return global::ImpCommon.Properties.Resources.str_Level_Too_High;
                case 1:
                    return global::ImpCommon.Properties.Resources.str_Reflex_Not_Found;
                case 3:
                    if (shoulderBoxStatus == ShoulderBoxStatus.TRANSDUCER_FOUND)
                    {
                        return global::ImpCommon.Properties.Resources.err_TransducerNotConnected;
                    }
                    return global::ImpCommon.Properties.Resources.err_ShoulderBoxNotConnected;
                case 4:
                    return global::ImpCommon.Properties.Resources.err_ProbeNotConnected;
                case 900:
                    return global::ImpCommon.Properties.Resources.str_LevelOutOfRange;
                case 1000:
                    return global::ImpCommon.Properties.Resources.str_MaximalProblem;
                case 1001:
                    return global::ImpCommon.Properties.Resources.str_NoLicense;
                case 1002:
                    return global::ImpCommon.Properties.Resources.str_NoLicenseToManualTympanometry;
                case 1003:
                    return global::ImpCommon.Properties.Resources.str_NoLicenseToReflexContra;
                case 1004:
                    return global::ImpCommon.Properties.Resources.str_NoLicenseToHighProbeTone;
                case 500000:
                    return global::ImpCommon.Properties.Resources.str_FeatureNot_Supported_By_Firmware + ",\n\n" +
                           global::ImpCommon.Properties.Resources.str_NewFeatureIisSupported + "  " + additionalText + "\n\n" +
                           global::ImpCommon.Properties.Resources.str_PleaseUpdateFirmware;
                case 8:
                    return global::ImpCommon.Properties.Resources.str_ProbeNotWbtCalibrated;
                default:
                    return global::ImpCommon.Properties.Resources.str_Unknow_Error + ": " + errorcode;
            }
        }
    }
}
