/*
 * Handles the user actions of the DP main control: menu items and icon buttons for printing,
 * reports, saving, exiting and setup dialogs, plus callbacks from the logic manager, test manager,
 * probe monitor and shoulder box. Callbacks that can arrive off the UI thread check InvokeRequired
 * and re-post themselves with BeginInvoke, so the rest of each body runs on the control's thread.
 * Modal actions clear canBeDeactivated before opening a dialog and set it again once it returns. A
 * lazily created copy of the current test's common settings, localCommonSetting, is shared by the
 * pressure, timer and progress handlers. Flags such as selectProtocolIsActive,
 * selectCheckBoxActive and cancellingSelectProtocol make the protocol combo box ignore events
 * raised while another change is being processed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Common.DataLogging.Loggers;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.SimulationMode;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.ReportWPF;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPCommon.Properties;
using ZALNERO.DPOAE.DPSettingsUI;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using BorderStyle = System.Windows.Forms.BorderStyle;
using DialogResult = System.Windows.Forms.DialogResult;
using HelperEnums=ZALNERO.DPOAE.DPTestLogic.HelperEnums;
using IaGraph=ZALNERO.DPOAE.DPTestLogic.IaGraph;
using Label=ZALNERO.Common.UI.Label;
using MaskedTextBox=ZALNERO.Common.UI.MaskedTextBox;
using MessageBox=ZALNERO.Common.UI.MessageBox;
using RadioButton=ZALNERO.Common.UI.RadioButton;
using Resources=ZALNERO.DPOAE.DPCommon.Properties.Resources;
using StatusLED=ZALNERO.Common.UI.StatusLED;
using Wizard=ZALNERO.Common.PrintWizard.Wizard;

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave
    {
        #region private methods

        /// <summary>
        /// Prepares norm data first and then passes the client, module id, resolved template id and
        /// output options to Tools.Print. The onPreviewFailed callback lets the print helper report
        /// an unreadable PDF preview through a message box owned by this control.
        /// </summary>
        private void Print(PrintMode mode, bool doPrintToFile = false, bool doOpenAfterSave = false,
            FileType fileType = FileType.Pdf)
        {
            // Kept false for as long as Tools.Print runs and restored when it returns.
            canBeDeactivated = false;
            // An XmlException while building norm data is shown to the user but does not stop the
            // print from going ahead.
            CreateNormDataForPrint();
            Action onPreviewFailed =
                () =>
                    MessageBox.Show(this, Resources.String_UnableToReadPDF, DPStatic.MessageCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            Tools.Print(this.suiteControl, this.currentClient, ModuleId.Dp, GetCurrentPrintTemplateId(), mode, doPrintToFile, doOpenAfterSave,
                fileType, onPreviewFailed);

            canBeDeactivated = true;
        }

        private string GetCurrentPrintTemplateId()
        {
            // A stored session prints with the template saved in its first settings entry. The
            // current session uses the template of the protocol loaded in the logic manager,
            // because that protocol may differ from what was saved.
            return !this.dpSessionManager.IsSelectedCurrent()
                ? this.dpSessionManager.SelectedSession.Settings[0].Settings.PrintTemplateID
                : this.logicManager.CurrentProtocol.GeneralProtocolSettings.PrintTemplateID;
        }

        private void CreateNormDataForPrint()
        {
            try
            {
                // Only XmlException is caught here. The parser's message is appended to the
                // resource text so the user sees the reason.
                this.logicManager.CreateNormDataForPrint();
            }
            catch (XmlException e)
            {
                MessageBox.Show(this, Resources.String_ErrorTransferingNormdataToPrint + e.Message, DPStatic.MessageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }         
        }

        #endregion

        #region events

        #region MenuItem

        private void aboutToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // Cleared while the About view is shown and restored afterwards, the same pattern used
            // by the other modal menu actions.
            canBeDeactivated = false;
            this.logicManager.SuiteControl.ShowView(InfoType.About);
            canBeDeactivated = true;
        }

        private void temporarySetupToolStripMenuItem_Click(object sender, EventArgs args)
        {
            EnterTemporarySetup();
        }

        private void normDataSetupToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // Nothing is persisted unless the dialog returns OK. The graphs below are refreshed in
            // either case.
            this.canBeDeactivated = false;
            var normData = new NormDataSetupDialog(this.logicManager);
            if (normData.ShowDialog() == DialogResult.OK)
            {
                string normDataGuid = string.Empty;
                // The norm set the test manager returns for an empty key after the dialog closes
                // is stored by its Guid. A null set stores an empty Guid.
                DPNormDataCollection selectedNormSet = (DPNormDataCollection)TestManager.Instance().GetNormData(string.Empty);
                if (selectedNormSet != null)
                {
                    normDataGuid = selectedNormSet.Guid;
                }
                Properties.Settings.Default.SelectedNormDataSetGuid = normDataGuid;
                Properties.Settings.Default.Save();
                // Reload after Save re-reads the stored settings, so later reads see the value
                // that was just written.
                Properties.Settings.Default.Reload();
            }
            // This runs even when the dialog was cancelled, so the graphs always pick up whatever
            // norm data the test manager currently returns.
            dpGraphs1.NormData = TestManager.Instance().GetNormData(string.Empty);
            this.canBeDeactivated = true;
        }
        
        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs args)
        {
            canBeDeactivated = false;
            this.passwordProtection.ShowPasswordDialog();
            canBeDeactivated = true;
        }

        private void unlockProtectionToolStripMenuItem_Click(object sender, EventArgs args)
        {
            canBeDeactivated = false;
            this.passwordProtection.ShowUnlockDialog();
            canBeDeactivated = true;
        }

        private void menuToolStripMenuItem_DropDownOpening(object sender, EventArgs args)
        {
            // Item states are recomputed each time the menu drops down, so they match the license,
            // simulation mode and selected session at that moment.
            this.templateSetupToolStripMenuItem.Visible = logicManager.GetLicense.HasLicenseToViewTemplateData;
            this.simulationModeToolStripMenuItem.Checked = this.suiteControl.SimulationModeControl.IsSimulationMode;
            //Only Export Results when there is data available
            this.exportToolStripMenuItem.Enabled = dpSessionManager.SelectedSession.HasData(EarSide.Both);
            //do not allow print a simulated when session is the last one, comparing to db when not switch is done
            this.printToolStripMenuItem.Enabled = !dpSessionManager.IsSelectedCurrent() ||                         
                        (!logicManager.IsSimulated);
            // The database report option is shown only for one exact suite name running on an
            // Access database. Its checked state mirrors the suite setting whether or not the item
            // is visible.
            if (this.suiteControl.Configuration.SuiteName != "ZALNERO OAE Suite" ||
                this.suiteControl.Database.DatabaseType != DatabaseType.Access)
            {
                saveDatabaseReportToolStripMenuItem.Visible = false;
            }
            else
            {
                saveDatabaseReportToolStripMenuItem.Visible = true;
            }
            this.saveDatabaseReportToolStripMenuItem.Checked = this.suiteControl.SuiteSetting.SaveDatabaseReport;
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs args)
        {
            // Export runs with the control marked as not deactivatable and the flag is restored
            // when it returns.
            this.canBeDeactivated = false;
            Export();
            this.canBeDeactivated = true;
        }

        /// <summary>
        /// Button action for  iconButtonGuide.Click 
        /// </summary>
        private void iconButtonGuide_Click(object sender, EventArgs args)
        {
           // When the event comes from the mouse, only a left click goes on. Null or plain
           // EventArgs, such as from a keyboard press or a PerformClick, always pass. The exact
           // type comparison means a subclass of MouseEventArgs also passes. The other icon
           // buttons and the test buttons use the same guard.
           if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            this.ShowUserGuide();
        }

        /// <summary>
        /// Button action for  ReportButton.Click 
        /// </summary>
        private void ReportButton_Click(object sender, EventArgs args)
        {
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            this.canBeDeactivated = false;

            // Starts from an empty document whose root is ReportTemplate and replaces it with
            // Templates.xml from the module data folder when that file exists. The editor works on
            // the root element, and the document is saved back to the same path after the editor
            // closes, creating the file if it was missing.
            XmlDocument document = XmlHelper.CreateDocument("ReportTemplate");
            if (File.Exists(DpSettingsDefaultValues.ModuleDataPath + "Templates.xml"))
            {
                document.Load(DpSettingsDefaultValues.ModuleDataPath + "Templates.xml");
            }

            Session session = this.dpSessionManager.SelectedSession;
            // The report text is read from, and written back to, the first settings entry of the
            // selected session only.
            string reportString = session.Settings[0].Report;

            bool readOnly = IsReadOnlyReport();
            // ShowDialog is modal, so GetReport below reads the text only after the user has
            // closed the editor.
            ReportEditorWPF reportEditor = new ReportEditorWPF(document.DocumentElement, reportString, readOnly);
            reportEditor.ShowDialog();

            string updatedReportString = reportEditor.GetReport();

            // A stored session is written back through UpdateSession only when the text actually
            // changed, which avoids a database update for an unchanged report.
            if (!this.dpSessionManager.SelectedSession.IsCurrent)
            {
                if (session.Settings[0].Report != updatedReportString)
                {
                    session.Settings[0].Report = updatedReportString;
                    // ignoreUpdateCurrentClientList is true only for the duration of UpdateSession
                    // and is cleared right after.
                    this.ignoreUpdateCurrentClientList = true;
                    this.dpSessionManager.UpdateSession(session);
                    this.ignoreUpdateCurrentClientList = false;
                }
            }
            else
            {
                // The current session is updated in memory only here. No UpdateSession call is
                // made for it.
                this.dpSessionManager.SelectedSession.Settings[0].Report = updatedReportString;
            }

            // Template edits made in the editor are saved even when the report text was unchanged
            // or belongs to the current session.
            document.Save(DpSettingsDefaultValues.ModuleDataPath + "Templates.xml");

            this.canBeDeactivated = true;            
        }

        /// <summary>
        /// Button action for iconButtonExit.Click
        /// </summary>
        private void iconButtonExit_Click(object sender, EventArgs args)
        {
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            // Saving and exiting are delegated to the suite control. IsAutoSaved is reset
            // afterwards, as in the save button handler.
            suiteControl.SaveAndExit();
            IsAutoSaved = false;
        }

        /// <summary>
        /// Button action for  iconButtonSave.Click 
        /// </summary>
        private void iconButtonSave_Click(object sender, EventArgs args)
        {
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            // An explicit save marks the session as no longer auto-saved.
            Save();
            IsAutoSaved = false;
        }

        /// <summary>
        /// Print button click
        /// </summary>
        private void iconButtonPrint_Click(object sender, EventArgs args)
        {
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            // Prints in visible mode with the defaults: no file output, no opening afterwards, PDF
            // type.
            Print(PrintMode.Visible);
        }

        /// <summary>
        /// Event handler that handles the test timer when the user clicks on the progress indicator
        /// </summary>
        private void progressIndicatorTest_Click(object sender, EventArgs args)
        {
            // Clicking the progress indicator switches off the time limit of a running test. The
            // timer is disengaged, a positive limit is kept in PreviousMaxTestTime, and
            // MaxTestTime becomes 0, which UpdateProgressIndicator treats as counting up. Example:
            // a 60 s limit stores 60, and a second click leaves 60 in place because MaxTestTime is
            // already 0.
            Test currentTest = TestManager.Instance().CurrentTest;
            if (localCommonSetting == null && currentTest != null)
            {
                // localCommonSetting is taken from the Copy property of the current test's common
                // settings on first use. Later edits go to this local object rather than through
                // TestSettings.
                localCommonSetting = currentTest.TestSettings.CommonSettings.Copy;
            }
            if (currentTest != null && currentTest.IsRunning())
            {
                currentTest.DisengageTimer();

                /* if the MaxTestTime is larger than 0, then we need to set it to zero,
                 * where we switch it on we set the max test time back to the original value.
                 */
                if (localCommonSetting.MaxTestTime > 0)
                {
                    // we store this value in order to be able to turn the timer back on
                    localCommonSetting.PreviousMaxTestTime = localCommonSetting.MaxTestTime;
                }
                localCommonSetting.MaxTestTime = 0;
                // timerDisengaged records that the limit was turned off from the UI.
                timerDisengaged = true;
            }
        }
        #endregion MenuItem

        #region LogicManagerEvents

        private void LogicManagerProtocolEnded(ProtocolSettings protocolSettings)
        {
            if (InvokeRequired)
            {
                // Re-posted to the UI thread with the same settings before any control is touched.
                BeginInvoke(new MethodInvoker(() => this.LogicManagerProtocolEnded(protocolSettings)));
                return;
            }
            this.UpdateStartButton();
            this.UpdatePauseButtonState();
            // Once the protocol has ended, the rejection meter is returned to its minimum so it no
            // longer shows the last noise level.
            this.vuSliderRejectionLevel.ValueOutput = this.vuSliderRejectionLevel.Minimum;
        }
        #endregion LogicManagerEvents

        private void ShoulderBoxButtonPushed(int buttonArg)
        {
            // this happens if the windows popups cause the shoulderbox to lose its
            // focus. Then the button up event are lost, and instead the buttondown
            // are sent again. 
            if (messageBoxActive)
            {
                return;
            }
            else if (this.InvokeRequired)
            {
                // The messageBoxActive check runs before marshalling, so repeated presses while a
                // message box is open are dropped on the calling thread.
                BeginInvoke(new MethodInvoker(() => this.ShoulderBoxButtonPushed(buttonArg)));
                return;
            }

            // first then check if the button is pressed down. 
            if (buttonArg == 1)
            {
                // buttonArg 1 is a press and starts the long-press handling. Values other than 1
                // and 2 do nothing.
                this.LongPressButtonDown();
            }
            //If the button isn't down we know it is from the shoulderbox and therefore released.
            //Do what the ButtonActionEnter would have done
            if (buttonArg == 2)
            {
                // force start? 
                if (TestManager.Instance().ForcedStart)
                {
                    // With a forced start, a release simply completes the long press without the
                    // probe, running-test or ear checks below.
                    this.LongPressButtonUp();
                }
                else
                {
                    // The long-press flag is cleared first, so the handlers called next treat this
                    // as a short press.
                    longPressLogic.LongpressButtonIsDown = false;

                    // The order of checks matters: with the probe in the ear, the test ear is set
                    // on the hardware before the release is handled. Otherwise a running test goes
                    // through the start button logic, and in every other case the release acts
                    // like a click on the ear button.
                    if (this.probeStatus == ProbeStatus.InEar)
                    {
                        this.logicManager.SetTestEarOnHardware();
                        this.LongPressButtonUp();
                        return;
                    }

                    if (logicManager.GetTestManager.IsRunning)
                    {
                        this.StartButtonClick();
                        return;
                    }

                    this.roundButtonEar_Click(this, null);
                }
            }
        }

        #region ILogicEvents

        private void ProbeStatusChangedGeneral(ProbeStatus probeMonitorStatus)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => this.ProbeStatusChangedGeneral(probeMonitorStatus)));
                return;
            }

            // Without a connected probe, every status except Test shows the LED off with the
            // no-probe text and returns without updating probeStatus. Test is the status that can
            // mark the probe connected again.
            if (ProbeConnectedStatus == false && probeMonitorStatus != ProbeStatus.Test)
            {
                this.statusLED1.StatusColor = StatusLED.StatusColors.Off;
                this.labelProbeStatus.Text = Resources.ProbeNoProbe;
                return;
            }

            // Stored before the switch so the shoulder box release handler sees the latest status.
            probeStatus = probeMonitorStatus;

            switch (probeMonitorStatus)
            {
                case ProbeStatus.Open:
                    // Open, InEar, Test and the default case only change the display while no test
                    // is running, so a running test keeps its indicator. With no current test, the
                    // null-conditional gives false and the display updates. The LED is blue for
                    // the left ear and red for the right.
                    if (!(TestManager.Instance().CurrentTest?.IsRunning() ?? false))
                    {
                        this.statusLED1.StatusColor = this.logicManager.EarSide == EarSide.Left
                            ? StatusLED.StatusColors.Blue
                            : StatusLED.StatusColors.Red;
                        this.labelProbeStatus.Text = Resources.ProbeOpen;
                    }

                    break;

                case ProbeStatus.Blocked:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Yellow;
                    this.labelProbeStatus.Text = Resources.ProbeBlocking;
                    break;

                case ProbeStatus.Leaking:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Yellow;
                    this.labelProbeStatus.Text = Resources.ProbeLeaking;
                    break;

                case ProbeStatus.InEar:
                    if (!(TestManager.Instance().CurrentTest?.IsRunning() ?? false))
                    {
                        this.statusLED1.StatusColor = StatusLED.StatusColors.Green;
                        this.labelProbeStatus.Text = Resources.ProbeInEar;
                    }

                    break;

                case ProbeStatus.NoProbe:
                    // Clearing both flags means the next Test status marks the probe as connected,
                    // provided no calibration warning follows.
                    this.ProbeConnectedStatus = false;
                    this.probeCalibrationMissing = false;
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Off;
                    this.labelProbeStatus.Text = Resources.ProbeNoProbe;
                    OnNoProbe();
                    break;

                case ProbeStatus.TooNoisy:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Yellow;
                    this.labelProbeStatus.Text = Resources.TooNoisy;
                    break;

                case ProbeStatus.Test:
                    if (!(TestManager.Instance().CurrentTest?.IsRunning() ?? false))
                    {
                        // After a ProbeNotCalibration status, Test does not mark the probe
                        // connected. Only a NoProbe status clears probeCalibrationMissing.
                        if (!probeCalibrationMissing)
                        {
                            this.ProbeConnectedStatus = true;
                            this.statusLED1.StatusColor = this.logicManager.EarSide == EarSide.Left
                                ? StatusLED.StatusColors.Blue
                                : StatusLED.StatusColors.Red;
                            this.labelProbeStatus.Text = Resources.ProbeOpen;
                        }
                    }

                    break;

                case ProbeStatus.LevelExceeded:
                    // Opens the modal level-exceeded dialog, provided a test is running and none
                    // is already open.
                    this.ShowLevelExceeded();
                    break;

                case ProbeStatus.LevelNotExceeded:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Off;
                    this.labelProbeStatus.Text = "";
                    // LevelNotExceeded blanks the indicator and closes any open level-exceeded
                    // dialog.
                    this.HideExceededDialog();
                    break;

                case ProbeStatus.ProbeNotCalibration:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Off;
                    this.labelProbeStatus.Text = Resources.ProbeStatus_String_NotCalibrated;
                    probeCalibrationMissing = true;
                    break;

                case ProbeStatus.MIMSWarning:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Off;
                    this.labelProbeStatus.Text = Resources.String_ProbeStatus_LevelAdjust;
                    break;

                case ProbeStatus.Warm:
                    this.statusLED1.StatusColor = StatusLED.StatusColors.Off;
                    this.labelProbeStatus.Text = string.Empty;
                    break;

                default:
                    if (!(TestManager.Instance().CurrentTest?.IsRunning() ?? false))
                    {
                        this.statusLED1.StatusColor = this.logicManager.EarSide == EarSide.Left
                            ? StatusLED.StatusColors.Blue
                            : StatusLED.StatusColors.Red;
                        this.labelProbeStatus.Text = Resources.ProbeOpen;
                    }

                    break;
            }
        }
        
        /// <summary>
        /// Event when the user changes between the two radio buttons Peak og ambient
        /// </summary>
        private void radioButtonPressure_CheckedChanged(object sender, EventArgs args)
        {
            // The error on the Peak button is cleared on every change. The handler then acts only
            // for the button that became checked, because CheckedChanged also fires on the button
            // being unchecked.
            this.errorProvider1.SetError(this.radioButtonPeak, "");

            if (!(sender is RadioButton radioButton))
            {
                return;
            }

            if (!radioButton.Checked)
            {
                return;
            }

            if (localCommonSetting == null)
            {
                localCommonSetting = TestManager.Instance().CurrentTest.TestSettings.CommonSettings.Copy;
            }

            // Only the button named radioButtonAmbient selects Ambient; any other radio button
            // selects Peak.
            localCommonSetting.DpPressureType = radioButton.Name == "radioButtonAmbient" ? EarPressureType.Ambient : EarPressureType.Peak;
            string currentTestName = TestManager.Instance().CurrentTest.TestSettings.TestName;
            TestRecord currentTestRecord = this.dpSessionManager.GetTestRecordByName(currentTestName);

            // When no record matches the current test's name, neither the recorded data nor the
            // graphs are updated.
            if (currentTestRecord == null)
            {
                return;
            }

            foreach (RecordedData d in currentTestRecord.Data.Select(d => d))
            {
                // Every recorded data entry of the current test gets the same pressure type, so
                // both ears follow the selection.
                d.Settings.DpPressureType = localCommonSetting.DpPressureType;
            }

            // Peak turns on pressure display in both the detailed graphs and the simple view.
            this.dpGraphs1.UsePressure = this.simpleView.UsePressure = (localCommonSetting.DpPressureType == EarPressureType.Peak);
        }

        /// <summary>
        /// Shows the exceeded dialog.
        /// </summary>
        private void ShowExceededDialog()
        {
            // At most one dialog is open at a time, and only while the current test is running.
            if (this.levelExceededDialog != null || !TestManager.Instance().CurrentTest.IsRunning())
            {
                return;
            }
            // False marks any later Stopped event as coming from the user, so the test is stopped.
            this.autoCloseExceedDialog = false;
            this.levelExceededDialog = new LevelExceededDialog();
            this.levelExceededDialog.Stopped += this.LevelExceededDialogOnStopped;
            this.levelExceededDialog.Skipped += this.LevelExceededDialogOnSkipped;          

            // Modal, so this call blocks until the dialog is closed by the user or by
            // HideExceededDialog.
            this.levelExceededDialog.ShowDialog(this);
        }

        private void HideExceededDialog()
        {
            if (this.levelExceededDialog == null)
            {
                return;
            }
            // Set before Close so that a Stopped event raised while closing is ignored by
            // LevelExceededDialogOnStopped and does not stop the test. The handlers are then
            // detached and the reference cleared before ResetLevelExceeded runs.
            this.autoCloseExceedDialog = true;
            this.levelExceededDialog.Close();
            this.levelExceededDialog.Stopped -= this.LevelExceededDialogOnStopped;
            this.levelExceededDialog.Skipped -= this.LevelExceededDialogOnSkipped;
            this.levelExceededDialog = null;
            this.ResetLevelExceeded();
        }

        private void LevelExceededDialogOnSkipped(object sender, EventArgs eventArgs)
        {
            // Skip goes straight to the test manager. The dialog is not closed here.
            TestManager.Instance().Skip();
        }

        private void LevelExceededDialogOnStopped(object sender, EventArgs eventArgs)
        {
            // A close made by HideExceededDialog returns here without stopping the test.
            if (this.autoCloseExceedDialog)
            {
                return;
            }

            //this prevents a callback when the ExceededDialog is closed
            this.levelExceededDialog = null;
            // Stops the test as if the stop button had been used.
            this.StopButtonAction();
        }

        private void UpdateProgressIndicator(long testtime)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => this.UpdateProgressIndicator(testtime)));
                return;
            }

            TestManager testManager = TestManager.Instance();
            const float roundIt = 0;
            int timeMax;
            TestRecord actualSessionRecord;
            // While the control is inactive, the limit and the record come from the session
            // manager's temporary record, and nothing happens when that record is null.
            if (!this.isActive)
            {
                if (this.dpSessionManager.TempRecordForTesTime == null)
                {
                    return;
                }
                timeMax = this.dpSessionManager.TempRecordForTesTime.Settings.MaxTestTime;
                actualSessionRecord = this.dpSessionManager.TempRecordForTesTime;
            }
            else
            {
                // While active, the local settings copy takes precedence, so a limit set to 0 from
                // the progress indicator is honoured here.
                timeMax = this.localCommonSetting?.MaxTestTime ?? testManager.CurrentTest.TestSettings.CommonSettings.MaxTestTime;
                string currentTestName = testManager.CurrentTest.TestSettings.TestName;
                actualSessionRecord = this.dpSessionManager.GetTestRecordByName(currentTestName);
            }

            // roundIt is used as zero decimal places, so the sum is rounded to whole seconds.
            // Example: a CurrentTimeSpan of 12.6 s plus a testtime of 5 gives 18.
            int testTime = (int)Math.Round(this.CurrentTimeSpan.TotalSeconds + testtime, (int)roundIt);

            if (testManager.CurrentTest != null && testManager.CurrentTest.IsRunning())
            {
                // Elapsed time is shown when points were added, tests were extended or there is no
                // positive limit. Otherwise the remaining time is shown. Example: a limit of 60
                // with 18 elapsed shows 42.
                if (this.HasAddedPoints || (timeMax <= 0 || this.HasExtendedTests))
                {
                    this.progressIndicatorTest.Text = Tools.SecondsToTestTimeString(testTime);
                }
                else
                {
                    this.progressIndicatorTest.Text = Tools.SecondsToTestTimeString(timeMax - testTime);
                }     
            }

           // check if there actually is a  record.
            if (actualSessionRecord != null)
            {
                // The duration goes on the first data entry for the logic manager's ear. Active
                // mode stores the combined time, inactive mode only the raw testtime.
                RecordedData data =
                    actualSessionRecord.Data.Where(
                        d =>
                            d.Measured.Earside ==
                            this.logicManager.EarSide).FirstOrDefault();
                if (data != null)
                {
                    data.Measured.Duration = TimeSpan.FromSeconds(this.isActive ? testTime : testtime);
                }
            }
        }

        private void UpdateNoiseLevel(int level, int currentL1, int currentL2)
        {
            // can be called before the visual part is ready
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => this.UpdateNoiseLevel(level, currentL1, currentL2)));
                return;
            }

            // The level is divided by 10 and rounded to an integer for the meter. Example: 237
            // becomes 23.7, which shows as 24.
            this.vuSliderRejectionLevel.ValueOutput = (int)Math.Round((level / 10f), 0);
        }

        private void ShowLevelExceeded()
        {
            if (InvokeRequired)
            {
                // Re-posts itself to the UI thread before the dialog is created, because the
                // dialog needs this control as its owner.
                BeginInvoke(new MethodInvoker(this.ShowLevelExceeded));
                return;
            }
            this.ShowExceededDialog();
        }

        private void LogicManagerHardwareDisconnected(object sender, EventArgs args)
        {
            // can be called before the visual part is ready
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => this.LogicManagerHardwareDisconnected(sender, args)));
                return;
            }
            // After the hardware disconnects, the buttons are refreshed and the progress indicator
            // stops.
            this.UpdateButtonState(true);
            progressIndicatorTest.Active = false;
        }
        #endregion ILogicEvents
        /// <summary>
        /// Event handler for comboBoxProtocols_SelectedIndexChanged occurs when the selected index in ComboBoxProtocols is changed
        /// </summary>
        private void comboBoxProtocols_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Ignored while a session is being selected or while the control is inactive.
            if (this.selectSessionIsActive || !this.isActive)
            {
                return;
            }

            //this is if the release event happens multiple times for some reason, ignore it.
            if (selectProtocolIsActive || selectCheckBoxActive || saveIsActive || protocolChanged)
            {
                return;
            }

            // this comparison must be equal because if they are no protocols, and I had typed a value they would not be
            // equal
            if (this.comboBoxProtocols.SelectedIndex == -1 || initializing || cancellingSelectProtocol || loadProtocolActive || updateTestButtonsIsActive)
            {
                return;
            }

            // if we select the same protocol that we are currently showing the user, and we don't have made changes and saved to the title bar, then
            // the field will be empty, so we need to handle both null cases.
            if (this.logicManager.CurrentProtocol != null &&
                (this.comboBoxProtocols.SelectedIndex == this.comboBoxProtocols.Items.IndexOf(this.logicManager.CurrentProtocol))
                && this.logicManager.OriginalProtocol == null
            )
            {
                return;
            }

            // Changing the protocol applies only to the current session. With a stored session
            // selected, the new index is not acted on.
            if (!dpSessionManager.IsSelectedCurrent())
            {
                return;
            }

            // Blocks re-entry while the change is processed. It is cleared in the finally block
            // even if one of the handlers throws.
            selectProtocolIsActive = true;
            // Cleared so that TestManagerTestChanged applies the new protocol's rejection level to
            // the slider.
            rejectionLevelHasChanged = false;

            try
            {
                bool anyTestHasData = dpSessionManager.AnyTestHasData();
                // Raised while the change handlers run, so index changes they cause return early
                // at the guard above.
                cancellingSelectProtocol = true;
                // Which handler runs depends on whether any test in the session already has data.
                if (anyTestHasData)
                {
                    this.ProtocolChangedRegularModeWithData();
                }
                else
                {
                    this.ProtocolChangedRegularModeNoData();
                }

                cancellingSelectProtocol = false;
                // Dropped so the next user of localCommonSetting rebuilds it from the newly loaded
                // test settings.
                localCommonSetting = null;

                // In some cases the combobox doesn't update with the checkboxvalues.
                this.UpdateSessionListCheckboxes(true);
            }
            finally
            {
                selectProtocolIsActive = false;
            }
        }

        private void comboBoxProtocols_KeyDown(object sender, KeyEventArgs args)
        {
            // This is needed because we cannot disable the combobox, since that would also disable the listbox.
            // We therefore need to prevent the user from changing the items by eiter arrows or keyboard sequensis 
            if (args.KeyCode == Keys.Up || args.KeyCode == Keys.Down || args.KeyCode == Keys.Right || args.KeyCode == Keys.Left)
            {
                // Marking arrow keys handled stops them from changing the selection, while the
                // control stays enabled.
                args.Handled = true;
            }
        }


        /// <summary>
        ///  This method updates the test buttons (checkboxes) with (has data) state (checked) or (not checked)
        /// </summary>
        private void UpdateTestButtonsForHasDataChecked()
        {
            // Each button is checked when the session has data for its test name on the logic
            // manager's ear, and unchecked otherwise.
            int currentTestIndex = -1;
            int i = 0;
            foreach (TestButton button in this.GetTestButtons())
            {
                if (dpSessionManager.HasData(button.Text, this.logicManager.EarSide))
                {
                    button.HasDataChecked = true;
                    if (currentTestIndex == -1)
                    {
                        currentTestIndex = i;
                    }
                }
                else
                {
                    button.HasDataChecked = false;
                }
                i++;
            }
        }

        /// <summary>
        /// Called when the user changes the state of the autorun tests checkboxes.
        /// </summary>
       public  void OnCheckBoxAutoRun(object sender, EventArgs args)
        {
            // selectCheckBoxActive makes the protocol combo handler ignore events while this runs,
            // and it is reset in the finally block.
            this.selectCheckBoxActive = true;
            try
            {
                int i = -1;
                // The position of the test is found by walking the test manager in order and
                // matching the button's Tag by reference. That index and the new checked state go
                // to AutoRunCheckBoxChanged.
                foreach (Test test in logicManager.GetTestManager)
                {
                    i++;
                    if (test == ((TestButton)sender).Tag)
                    {
                        logicManager.AutoRunCheckBoxChanged(i, ((TestButton)sender).Checked);
                    }
                }
            }
            finally
            {
                this.selectCheckBoxActive = false;
            }
        }

        #region ITestManagerEvent
        private IEnumerable<TestButton> GetTestButtons()
        {
            // Only TestButton controls placed directly in the scroll panel are returned, in
            // control order.
            return this.scrollPanelTests.Controls.OfType<TestButton>();
        }

        private void TestManagerTestChanged(Test test)
        {
            foreach (TestButton button in this.GetTestButtons())
            {
                // Only the button tagged with the new test is active, and only when it is enabled.
                button.Active = button.Tag == test && button.Enabled;
            }

            UpdatePressureVisibility(test);
            // The slider and the off checkbox follow the test's settings unless the user has
            // changed the rejection level since the last protocol selection.
            if (!this.rejectionLevelHasChanged)
            {
                this.vuSliderRejectionLevel.Value = test.GetTestSettings().CommonSettings.RejectionLevel;
                this.checkBoxRLOff.Checked = test.GetTestSettings().CommonSettings.RejectionLevelOff;
            }
        }
        #endregion

        /// <summary>
        /// OnTestButtonClick occurs when user press a testbutton
        /// </summary>
        private void OnTestButtonClick(object sender, EventArgs args)
        {
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            // if we select the same test the button change color by default, no need to update stimuli 
            if (TestManager.Instance().CurrentTest == ((TestButton)sender).Tag && ((TestButton)sender).Active)
            {
                return;
            }

            // sometimes the action will cause the button to be generate two events for down?
            if (this.ignoreTestButtonClick)
            {
                return;
            }

            //If the user has added some points in protocol an this test
            if (this.ManuallyAddedPoints)
            {
                // Cancel keeps the current test and its added points. OK removes the added points
                // before the switch.
                if (MessageBox.Show(this, Resources.AddedPointsDeletion, DPStatic.MessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    this.RemoveAdditionalTestPoints();
                }
            }

            // Markers belong to the previous test, so they are cleared before the switch.
            this.dpGraphs1.ClearMarkers();

            foreach (TestButton otherButton in this.GetTestButtons())
            {
                otherButton.Active = false;
            }

            // CurrentTest must be set first, because the record is then looked up by the test
            // manager's Index. Data[0] feeds the right-ear probe result and Data[1] the left-ear
            // one.
            TestManager.Instance().CurrentTest = (Test)((TestButton)sender).Tag;
            TestRecord record = this.dpSessionManager.SelectedSession.Test[TestManager.Instance().Index];
            this.dpGraphs1.SetProbeResult(EarSide.Right, record.Data[0].Measured.ProbeCorrelation, record.Data[0].PrivateData.ProbeData.MeasurementData);
            this.dpGraphs1.SetProbeResult(EarSide.Left, record.Data[1].Measured.ProbeCorrelation, record.Data[1].PrivateData.ProbeData.MeasurementData);
            // Checkboxes and pressure controls are refreshed for the newly selected test.
            this.UpdateSessionListCheckboxes(true);
            UpdatePressureControls(null);
        }

        #endregion
    }
}
