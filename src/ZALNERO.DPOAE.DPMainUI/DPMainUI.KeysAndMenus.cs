/*
 * Key handling, hardware switching, client and session loading, and the setup and print menus for
 * the main form. Key-down messages enter through ProcessCmdKey, and key-up messages through
 * PreFilterMessage; the two share keyPressed and keydownRepeating so that a held key reaches
 * KeyHandle once per press. Loading a client subscribes to its session-change event, and sessions
 * are reloaded lazily through the sessionListDirty flag, which module changes set. The setup
 * dialogs clear canBeDeactivated while they are open and set it back before they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DPCommon = ZALNERO.DPOAE.DPCommon;
using DPSettings = ZALNERO.DPOAE.Data.DPSettings;
using DPStatic = ZALNERO.DPOAE.DPCommon.DPStatic;
using DPTest = ZALNERO.DPOAE.DPTestLogic.Test;
using DPTestData = ZALNERO.DPOAE.Data.DPTestData;
using DPTestLogic = ZALNERO.DPOAE.DPTestLogic;
using DPGraphs = ZALNERO.DPOAE.DPTestUI.Graphs;
using DPSettingsUI = ZALNERO.DPOAE.DPSettingsUI;

using Constants = ZALNERO.DPOAE.DPMainUI.Constants;

using ZALNERO.DPOAE.DPMainUI.Events;

using SELDAVEX.Common.DatabaseInterface;

using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.PrintWizard;

using ZALNERO.Common.ReportEditor;
using ZALNERO.Common.ReportEditor.Interface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

using ZALNERO.Common.UI;
using ZALNERO.Common.Utilities;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteDataBaseInterface;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.SessionSaveCanceledInfoProvider;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.Configuration;
using ZALNERO.SuiteCommon.SuiteUi.Enums;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using ZALNERO.SuiteCommon.SuiteUi.UserGuide;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using Settings = ZALNERO.DPOAE.DPMainUI.Properties.Settings;
using Tools = ZALNERO.SuiteCommon.SuiteLogic.Tools;
using ToolsSuiteCommon = ZALNERO.SuiteCommon.SuiteCommonLibrary.Tools;
#pragma warning disable CS0618 // Type or member is obsolete
#pragma warning disable CS0612 // Type or member is obsolete

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI
    {
        private void passwordProtection_LockedChanged(bool locked) => PasswordProtect(locked);

        /// <summary>
        /// The new password argument is ignored. Protection follows whether the stored suite
        /// password is non-empty.
        /// </summary>
        private void passwordProtection_PasswordChanged(string password) => PasswordProtect(!string.IsNullOrEmpty(suiteControl.SuiteSetting.Password));

        /// <summary>
        /// The setup menu handlers below clear this flag again for the time their modal dialogs are
        /// open.
        /// </summary>
        private void SuiteControl_SuiteLoaded(object sender, EventArgs args) => canBeDeactivated = true;

        private void LoadClient()
        {
            // Does nothing while the form is inactive. The next call after activation does the
            // work.
            if (!isActive) return;

            // Unsubscribes from the previous client so that its session changes stop reaching this
            // form and the handler is not attached twice.
            if (currentClient != null) currentClient.SessionsChanged -= CurrentClient_SessionListUpdated;

            // Precondition: SelectedPatient must be non-null, because the subscription on the next
            // line dereferences it.
            currentClient = suiteControl.Database.SelectedPatient;
            currentClient.SessionsChanged += CurrentClient_SessionListUpdated;

            // Age is a TimeSpan from the birth date to now, so a patient born ten years ago gives
            // about 3652 days. Norm data is then chosen from this age and the gender.
            var age = DateTime.Now.Subtract(suiteControl.Database.SelectedPatient.BirthDate);
            var gender = suiteControl.Database.SelectedPatient.Gender;
            SetNormDataSetOnAgeGender(age, gender);

            // Reloads only if sessionListDirty is set, for example after a module change.
            LoadSessions();
        }

        /// <summary>
        /// Marks the list stale so that the next LoadSessions call reloads it instead of returning
        /// early.
        /// </summary>
        private void SuiteControlOnOnChangingModule(bool showsplash) => sessionListDirty = true;

        private void LoadSessions()
        {
            if (!sessionListDirty) return;

            dpSessionManager.LoadSessions(GetSessionList());
            // The flag is cleared after loading, so repeated calls return at once until something
            // marks the list dirty again.
            sessionListDirty = false;

            UpdateSessionCombo(true);
            UpdateSessionListCheckboxes(true);
        }

        private void CurrentClient_SessionListUpdated()
        {
            // Skipped while inactive, while ignoreUpdateCurrentClientList is set or while
            // IsAutoSaved is true. Unlike LoadSessions, it reloads without checking the dirty flag
            // and leaves the checkboxes untouched.
            if (!isActive || ignoreUpdateCurrentClientList
                || IsAutoSaved) return;

            dpSessionManager.LoadSessions(GetSessionList());
            UpdateSessionCombo(false);
        }

        private void SetHardware(IGeneralHardware hw)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once. The re-entry runs on the UI
                // thread, where InvokeRequired is false.
                BeginInvoke(new MethodInvoker(() => SetHardware(hw)));
                return;
            }

            // Existing connections are kept only when switching to a simulation. A null or any
            // real connection type clears them first.
            if (hw == null || hw.ConnectionType != ConnectionType.Simulation) logicManager.ClearHardwareConnections();

            closed = false;

            signalStrength1.SetHardware(hardware);

            if (hw == null || hw.ConnectionType == ConnectionType.None)
            {
                // Leaving simulation for no hardware discards the simulated session, so no
                // simulated data stays on screen.
                if (previousConnectionType == ConnectionType.Simulation) ClearActualSession();

                logicManager.Hardware = null;
                labelInstrumentImage.BackgroundImage =
                    Tools.GetHardwareId(hw).HardwareImage();

                ProbeStatusChangedGeneral(ProbeStatus.NotConnected);
            }
            else if (hw.ConnectionType == ConnectionType.Simulation)
            {
                // changingToSimulation is true only for the two logicManager assignments that
                // follow.
                changingToSimulation = true;
                logicManager.Hardware = hw;
                labelInstrumentImage.BackgroundImage = ZALNERO.SuiteCommon.SuiteCommonLibrary.Properties.HardwareImagesResource.Disconnected_Simulation;
                logicManager.IsSimulated = true;
                changingToSimulation = false;
            }
            else
            {
                labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(Hardware).HardwareImage();
                logicManager.Hardware = hw;
                logicManager.IsSimulated = false;

                // The monitor is set up once per form while active. The flag latches the init
                // result, so a false return is retried on the next SetHardware call.
                if (isActive
                    && !isErrorStatusMonitored) isErrorStatusMonitored = Tools.InitErrorStatusMonitor(hw, HandleErrorStatusEvent);
            }

            // The tag is set for every branch, including null hardware.
            labelInstrumentImage.Tag = Tools.GetHardwareId(hw).HardwareText();

            UpdateLicensedPermissions();
            UpdatePressureControls(null);

            // Forced-start settings are recomputed from the first test with no ear side, and
            // forceUseSettings is true here. SetEar passes false.
            SetForcedStart(GetForcedStartSetting(
                              index: 0,
                              side: EarSide.NotSet,
                              forceUseSettings: true),
                          EarSide.NotSet);
        }

        /// <summary>
        /// Any DSP error reported by the monitor stops the measurement as the stop button would.
        /// errorInfo is not inspected.
        /// </summary>
        private void HandleErrorStatusEvent(DspErrorInfo errorInfo)
        {
            StopButtonAction();
        }

        private void SaveSessionColors()
        {
            // The list is replaced rather than appended to, and its colors follow the order of
            // overlaySessions. No overlays give an empty list.
            DPStatic.OverlayColors = new List<Color>();

            foreach (var ss in overlaySessions)
                DPStatic.OverlayColors.Add(ss.Color);
        }

        private void LoadSuiteConfig()
        {
            startButton1.Visible = true;
            progressIndicatorTest.Visible = true;
            iconButtonGuide.Visible = true;
            userGuideSetupToolStripMenuItem.Visible = true;
            pauseButton1.Visible = true;
            menuGroupBox3.Visible = true;
            menuGroupBox4.Visible = true;
            // Only the pressure menu group and the graph's pressure support depend on the
            // configuration. Everything else is forced visible.
            menuGroupBox7.Visible = configuration.HasPressure;
            dpGraphs1.SupportPressure = configuration.HasPressure;
            generalSetupToolStripMenuItem.Visible = true;
            templateSetupToolStripMenuItem.Visible = true;
            simulationModeToolStripMenuItem.Visible = true;
            protocolSetupToolStripMenuItem.Visible = true;
            temporarySetupToolStripMenuItem.Visible = true;
            showHideProtocolsToolStripMenuItem.Visible = true;
            menuGroupBox1.Visible = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A held key sends repeated key-downs. While the same key is still recorded, they
            // return false and skip KeyHandle until PreFilterMessage sees the key-up.
            if (keyData == keyPressed && keydownRepeating) return false;
            // WM_SYSKEYDOWN is included so that Alt combinations are recorded too.
            if ((msg.Msg == WindowsMessages.WM_KEYDOWN) || (msg.Msg == WindowsMessages.WM_SYSKEYDOWN))
            {
                // Record that the current key is down
                keyPressed = keyData;
                keydownRepeating = true;

                // Tab and a bare None are swallowed, so Tab never moves focus on this form.
                if (keyData == Keys.Tab || keyData == Keys.None) return true;
                else if (KeyHandle(keyData)) return true;
                else return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Acts only on a key-up that follows a recorded key-down. Every other message is left
            // alone.
            if (keyPressed == Keys.None || m.Msg != WindowsMessages.WM_KEYUP) return false;

            // Clearing the repeat flag lets the next key-down of the same key reach KeyHandle
            // again.
            keydownRepeating = false;

            // The release of Space ends the long press that KeyHandle started. It uses the same
            // database-connected condition that KeyHandle requires.
            if (keyPressed == Keys.Space && suiteControl.Database.IsConnected) LongPressButtonUp();

            keyPressed = Keys.None;

            // Returning false keeps the key-up in normal dispatch.
            return false;
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // With no running message loop on this thread, the message is passed through
            // PreProcessMessage by hand.
            if (!Application.MessageLoop) PreProcessMessage(ref m);

            // Focus moves to the start button for every previewed key.
            startButton1.Focus();

            // With the database connected, KeyHandle(None) reaches the None case and returns true,
            // so the preview consumes the message. When disconnected, it returns false and base
            // handling runs.
            if (KeyHandle(Keys.None)) return true;

            return base.ProcessKeyPreview(ref m);
        }

        private bool KeyHandle(Keys keyData)
        {
            // While a test runs, or when there is no current test (the null case counts as
            // running), only None, Space, Right and Ctrl+Shift+L get through. For example, L with
            // no current test returns false.
            if (((DPTestLogic.TestManager.Instance().CurrentTest?.IsRunning()) ?? true) && keyData != Keys.None && keyData != Keys.Space && keyData != Keys.Right && keyData != (Keys.Shift | Keys.Control | Keys.L)) return false;

            // No shortcut acts without a database connection.
            if (!suiteControl.Database.IsConnected) return false;

            // The key is compared by its enum text, so this matches Ctrl+X only. It raises an
            // exception on purpose when a debugger is attached, or in any development state other
            // than Release and NumatoTest.
            if (keyData.ToString() == "X, Control")
                if (Debugger.IsAttached || (configuration.DevelopmentState != DevelopmentState.Release && configuration.DevelopmentState != DevelopmentState.NumatoTest))
                    throw new Exception("Forced exception");

            switch (keyData)
            {
                case Keys.Space:
                    // Space does nothing while the start button is disabled, and returning false
                    // then leaves the key to normal processing.
                    if (!startButton1.Enabled) return false;

                    // LongpressButtonIsDown stops a second LongPressButtonDown for the same press.
                    if (!longPressLogic.LongpressButtonIsDown)
                    {
                        LongPressButtonDown();
                        longPressLogic.LongpressButtonIsDown = true;
                    }

                    return true;

                case Keys.L:
                    // The click handler is reused with null args, which pass its mouse-button
                    // check. Pressing L on the left ear is consumed but does nothing.
                    if (logicManager.EarSide != EarSide.Left) roundButtonEar_Click(this, null);

                    return true;

                case Keys.R:
                    if (logicManager.EarSide != EarSide.Right) roundButtonEar_Click(this, null);

                    return true;

                case Keys.A:
                    // Works only on the current session. Alternate presses check and uncheck every
                    // enabled test button, and disabled buttons keep their state.
                    if (!dpSessionManager.SelectedSession.IsCurrent) return false;
                    toggleTestsChecked = !toggleTestsChecked;

                    foreach (TestButton tb in GetTestButtons())
                        if (tb.Enabled)
                            tb.Checked = toggleTestsChecked;

                    return true;

                case Keys.T:
                    EnterTemporarySetup();
                    return true;

                case Keys.S | Keys.Control:
                    Save();
                    return true;

                case Keys.P | Keys.Control:
                    Print(PrintMode.QuickPrint);
                    return true;

                case Keys.N | Keys.Control:
                    // Close runs the form's closing logic, and closed is left false afterwards
                    // whatever that logic sets.
                    closed = false;
                    Close();
                    closed = false;
                    return true;

                case Keys.PageUp:
                    // The selection stops at either end, but the key is consumed there as well.
                    if (sessionListControl1.SelectedIndex > 0)
                        sessionListControl1.SelectedIndex--;
                    return true;

                case Keys.PageDown:
                    if (sessionListControl1.SelectedIndex < sessionListControl1.GetItemCount() - 1)
                        sessionListControl1.SelectedIndex++;
                    return true;

                case Keys.Down:
                    // Positions in GetTestButtons are compared with the TestManager index. With
                    // the current test at index 2, the button at position 3 is clicked; on the
                    // last test nothing matches and false is returned.
                    int index = 0;

                    foreach (TestButton tb in GetTestButtons())
                    {
                        if (index == DPTestLogic.TestManager.Instance().IndexOf(DPTestLogic.TestManager.Instance().CurrentTest) + 1)
                        {
                            OnTestButtonClick(tb, null);
                            return true;
                        }
                        index++;
                    }

                    return false;

                case Keys.Up:
                    // The index variable declared in the Down case is reused, as C# scopes it to
                    // the whole switch. On the first test the target is -1, which never matches.
                    index = 0;

                    foreach (TestButton tb in GetTestButtons())
                    {
                        if (index == DPTestLogic.TestManager.Instance().IndexOf(DPTestLogic.TestManager.Instance().CurrentTest) - 1)
                        {
                            OnTestButtonClick(tb, null);
                            return true;
                        }
                        index++;
                    }

                    return false;

                case Keys.Right:
                    // During a running test, the key advances to the next measure point only when
                    // loops are off and the manager is running. With no running test, it moves the
                    // graph selection instead. Either way the key is consumed.
                    if (DPTestLogic.TestManager.Instance().CurrentTest != null && DPTestLogic.TestManager.Instance().CurrentTest.IsRunning())
                    {
                        if (!DPTestLogic.TestManager.Instance().CurrentTest.GetTestSettings().CommonSettings.RunInLoops && DPTestLogic.TestManager.Instance().IsRunning) logicManager.NextMeasurepoint();
                    }
                    else dpGraphs1.SelectNextPoint();
                    return true;

                case Keys.Left:
                    dpGraphs1.SelectPreviousPoint();
                    return true;

                case Keys.D | Keys.Shift | Keys.Control:
                    // Consumed with no action, so base handling never sees Ctrl+Shift+D.
                    return true;

                case Keys.L | Keys.Shift | Keys.Control:

                    DPTestLogic.TestManager testManager = DPTestLogic.TestManager.Instance();

                    // Needs real, non-simulated hardware, and the manager must be neither running
                    // nor historic. The earlier running-test guard lets this key through, so this
                    // check is what blocks it during a test.
                    if (hardware == null || hardware.ConnectionType == ConnectionType.Simulation || testManager.IsRunning || testManager.IsHistoric) return false;

                    DPSettings.DpSettingsDefaultValues.SaveProbeCheck = true;

                    return true;

                case Keys.None:
                    return true;

                default:
                    // Returning false lets ProcessCmdKey hand the key to base processing.
                    return false;
            }
        }

        /// <summary>
        /// Re-measures one point, identified by selectionGuid, in the current test: it marks the
        /// point manually added, pushes the changed settings into the test and starts.
        /// </summary>
        void OnReTestMeasurePoint(string selectionGuid)
        {
            // Only Left and Right set an extended-tests flag. Any other side sets neither.
            if (earSettings.CurrentEarSide == EarSide.Left) hasExtendedTestsLeft = true;
            if (earSettings.CurrentEarSide == EarSide.Right) hasExtendedTestsRight = true;
            int iIdx = logicManager.GetTestManager.Index;
            // TEOAE points are matched among levels and DPOAE points among frequencies. For other
            // types no point is marked, but PointsAdded is still set below.
            switch (logicManager.CurrentProtocol.Tests[iIdx].CommonSettings.TestType)
            {
                case DPCommon.TestType.TEOAE:
                    foreach (DPSettings.Level level in logicManager.CurrentProtocol.Tests[iIdx].CommonSettings.Levels)
                        if (level.Guid == selectionGuid) level.ManuallyAdded = true;
                    break;

                case DPCommon.TestType.DPOAE:
                    foreach (DPSettings.Frequency frequency in logicManager.CurrentProtocol.Tests[iIdx]
                        .CommonSettings.Frequencies)
                        if (frequency.Guid == selectionGuid) frequency.ManuallyAdded = true;
                    break;
            }

            logicManager.CurrentProtocol.Tests[iIdx].CommonSettings.PointsAdded = true;
            // The modified settings must reach the test object before StartButtonClick, or the new
            // point would not be measured.
            logicManager.GetTestManager.CurrentTest.SetTestSettings(logicManager.CurrentProtocol.Tests[iIdx]);
            StartButtonClick();
        }

        protected override void OnMouseWheel(MouseEventArgs args)
        {
            base.OnMouseWheel(args);
            // The wheel is forwarded to the graphs after base handling, whichever control has
            // focus.
            dpGraphs1.ChartMouseWheel(args);
        }

        private void roundButtonEar_Click(object sender, EventArgs args)
        {
            // Mouse clicks count only with the left button. Null args from the keyboard path pass.
            if (args != null && args.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)args).Button != MouseButtons.Left) return;
            // The flag is set for the duration of the toggle, and finally resets it even on the
            // Cancel return or an exception.
            roundButtonEarClicked = true;
            try
            {
                // Changing ear would drop manually added points, so the user confirms first.
                // Cancel leaves the ear unchanged.
                if (ManuallyAddedPoints)
                {
                    if (Common.UI.MessageBox.Show(this, DPCommon.Properties.Resources.AddedPointsDeletion, DPStatic.MessageCaption, MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1) == DialogResult.Cancel) return;
                    RemoveAdditionalTestPoints();
                }

                dpGraphs1.ClearMarkers();
                leakMeter1.Value = 0;
                // The toggle starts from logicManager's side, not from earSettings'.
                earSettings.ToggleEarSide(logicManager.EarSide);
            }
            finally
            {
                roundButtonEarClicked = false;
            }
        }

        private void SetEar(EarSide side)
        {
            // The singleton manager and logicManager both track the side and are kept equal here.
            DPTestLogic.TestManager.Instance().EarSide = side;
            logicManager.EarSide = side;
            // Cleared first so that tests from the previous side's protocol do not remain.
            logicManager.GetTestManager.Clear();

            // Adds one test per TestSettings entry of the side's protocol, in protocol order.
            foreach (DPSettings.TestSettings ts in protocolSettingsCollection.GetProtocolSettings(side).Tests)
            {
                DPTest gt = DPTestLogic.TestManager.CreateTest(dpSessionManager,
                    ts.CommonSettings.TestType);
                gt.SetTestSettings(ts);
                logicManager.GetTestManager.Add(gt);
            }

            // Unlike SetHardware, this keeps the current test index and the chosen side, and
            // forceUseSettings is false.
            SetForcedStart(GetForcedStartSetting(
                               index: DPTestLogic.TestManager.Instance().Index,
                               side: side,
                               forceUseSettings: false),
                           side);
        }

        private void UpdateUi()
        {
            if (!isActive) return;

            UpdateTestButtons_EarSideChanged();
            ProbeStatusChangedGeneral(probeStatus);
            DisplayLogic();
        }

        private void UpdateTestButtons_EarSideChanged()
        {
            // The flag is true while the buttons rebuild, and finally resets it even if a step
            // throws.
            updateTestButtonsIsActive = true;

            try
            {
                Graphs.ClearTest();

                // Both sides' protocol settings come from the selected session, so a historic
                // session shows its recorded protocols.
                protocolSettingsCollection.SetProtocolSettings(GetProtocolSettingsFromSelectedSession(EarSide.Right), EarSide.Right);
                protocolSettingsCollection.SetProtocolSettings(GetProtocolSettingsFromSelectedSession(EarSide.Left), EarSide.Left);

                // A non-current session locks the protocol combo to that session's protocol.
                if (!dpSessionManager.IsSelectedCurrent())
                {
                    ReloadProtocols(protocolSettingsCollection.GetCurrentProtocol(logicManager.EarSide));
                    comboBoxProtocols.Enabled = false;
                }

                else
                {
                    comboBoxProtocols.Enabled = true;
                    iconButtonSetup.Enabled = true;
                    temporarySetupToolStripMenuItem.Enabled = true;
                }

                comboBoxProtocols.Text = dpSessionManager.SelectedSession.ProtocolName;

                LoadTestButtons();

                // The record is taken at the TestManager's current index. Data[0] is shown as the
                // left ear and Data[1] as the right, so the record needs at least two entries.
                DPTestData.TestRecord record = dpSessionManager.SelectedSession.Test[DPTestLogic.TestManager.Instance().Index];

                dpGraphs1.SetProbeResult(EarSide.Left, record.Data[0].Measured.ProbeCorrelation, record.Data[0].PrivateData.ProbeData.MeasurementData);
                dpGraphs1.SetProbeResult(EarSide.Right, record.Data[1].Measured.ProbeCorrelation, record.Data[1].PrivateData.ProbeData.MeasurementData);

                // The start button reads "Continue" while manually added points are waiting to be
                // measured.
                startButton1.Text = ManuallyAddedPoints ? ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MeasurementButtonContinue : ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MeasurementButtonStart;
            }
            finally
            {
                updateTestButtonsIsActive = false;
            }
        }

        private void userGuideSetupToolStripMenuItem_Click(object sender, EventArgs args)
        {
            canBeDeactivated = false;
            var usg = new UserGuideSetup(userGuideDataPath, defaultUserGuide, Settings.Default.ShowUserGuide);
            // Cancel restores canBeDeactivated and returns without saving anything.
            if (usg.ShowDialog(this) != DialogResult.OK)
            {
                canBeDeactivated = true;
                return;
            }

            Settings.Default.ShowUserGuide = usg.ShowOnStartup;
            Settings.Default.Save();
            // Reload re-reads the values just saved into the settings object.
            Settings.Default.Reload();
            canBeDeactivated = true;
        }

        private void operationToolStripMenuItem_Click(object sender, EventArgs args)
        {
            suiteControl.ShowView(InfoType.ConfigFile);
        }

        private void showHideProtocolsToolStripMenuItem_Click(object sender, EventArgs args)
        {
            canBeDeactivated = false;

            // Allowed only for the current session while no test holds data. Otherwise an
            // information box is shown instead.
            if (!dpSessionManager.IsSelectedCurrent() || dpSessionManager.AnyTestHasData())
            {
                Common.UI.MessageBox.Show(this,
                                          DPCommon.Properties.Resources.CurrentSessionNoData,
                                          DPStatic.MessageCaption,
                                          MessageBoxButtons.OK, MessageBoxIcon.Information);
                canBeDeactivated = true;
                return;
            }

            // The dialog gets the collection itself, and OK then rebuilds the combo from it.
            var shDialog = new ShowHideProtocolsDialog(protocolSettingsCollection);
            if (shDialog.ShowDialog(this) == DialogResult.OK) ShowHideProtocols();
            canBeDeactivated = true;
        }

        private void ShowHideProtocols()
        {
            // The selection is remembered before the reload so that it can be restored afterwards.
            var laProtocol = (DPSettings.ProtocolSettings)comboBoxProtocols.SelectedItem;
            ReloadProtocols(protocolSettingsCollection.GetVisibleProtocolsListClone());
            leakMeter1.Value = 0;
            dpGraphs1.ClearMarkers();

            if (laProtocol == null && comboBoxProtocols.Items.Count > 0)
                comboBoxProtocols.SelectedIndex = 0;

            // Reselect the selected protocol
            else if (laProtocol != null)
                foreach (DPSettings.ProtocolSettings ps in comboBoxProtocols.Items)
                {
                    if (ps.Name != laProtocol.Name) continue;
                    comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(ps);
                    break;
                }

            // When the previous protocol is still visible and selected again, the method ends
            // here, and the test manager, records and saved collection stay as they were.
            if (comboBoxProtocols.SelectedIndex != -1 && (laProtocol != null)) return;
            if (comboBoxProtocols.Items.Count > 0) comboBoxProtocols.SelectedIndex = 0;

            // Reached when nothing was selected before or the old protocol is no longer listed.
            // The first protocol is then loaded, with new test records and buttons.
            logicManager.LoadProtocolToTestManager((DPSettings.ProtocolSettings)comboBoxProtocols.SelectedItem);
            dpSessionManager.CreateTestRecords(protocolSettingsCollection);
            LoadTestButtons();

            // At this point laProtocol is non-null only when it was not found among the visible
            // items.
            if (laProtocol != null) protocolSettingsCollection.LastActiveProtocol = laProtocol.Guid;
            protocolSettingsCollection.Save();
        }

        private void protocolSetupToolStripMenuItem_Click(object sender, EventArgs args)
        {
            canBeDeactivated = false;

            // Real unsaved data in the current session needs a choice: Yes saves, No discards it
            // by recreating the test records, and Cancel aborts the menu action.
            if (dpSessionManager.AnyTestHasData() && dpSessionManager.IsSelectedCurrent() && !logicManager.IsSimulated)
            {
                switch (Common.UI.MessageBox.Show(this, DPCommon.Properties.Resources.SaveAllDataMessage, DPStatic.MessageCaption, MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Information))
                {
                    case DialogResult.Yes:
                        Save();
                        break;


                    case DialogResult.No:
                        dpSessionManager.CreateTestRecords(protocolSettingsCollection);
                        break;

                    default:
                        canBeDeactivated = true;
                        return;
                }
            }
            else if (logicManager.CurrentProtocol != null && logicManager.CurrentProtocol.Temporary)
                comboBoxProtocols.SelectedIndex = logicManager.OriginalProtocol != null ? comboBoxProtocols.Items.IndexOf(logicManager.OriginalProtocol) : 0;


            var psDialog = new DPSettingsUI.ProtocolSetupDialog(protocolSettingsCollection, suiteControl);
            {
                psDialog.HasPressure = configuration.HasPressure;
            }
            // The dialog result is ignored, so the selected protocol is applied however the dialog
            // closes.
            psDialog.ShowDialog();
            localCommonSetting = null;

            // protocolChanged is true only while ProtocolChangedCommonPart runs.
            protocolChanged = true;
            ProtocolChangedCommonPart(psDialog.SelectedProtocol);
            protocolChanged = false;

            canBeDeactivated = true;
        }

        private void generalSetupToolStripMenuItem_Click(object sender, EventArgs args)
        {
            canBeDeactivated = false;

            // The dialog gets logicManager itself. The else branch below therefore restores
            // logicManager and the static defaults from the saved settings.
            var generalDialog = new DPSettingsUI.GeneralSetupDialog(logicManager);
            {
                generalDialog.EarSettings = earSettings;
                // A clone is edited, so a cancelled dialog leaves the suite's print-to-file
                // settings unchanged.
                generalDialog.PrintToFileSettings = suiteControl.SuiteSetting.PrintToFileSettings.Clone();
            }

            DialogResult result = generalDialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                // On OK, norm data and the print-to-file settings are applied whether or not
                // IsDirty is set.
                InitializeNormData();

                suiteControl.SuiteSetting.PrintToFileSettings = generalDialog.PrintToFileSettings;
                suiteControl.SuiteSetting.Save(false);
                iconButtonPrint.Image = generalDialog.PrintToFileSettings.GetIcon();
            }
            // Display options are persisted only on OK with IsDirty. OK without changes falls to
            // the else branch and reloads the stored values.
            if (result == DialogResult.OK && generalDialog.IsDirty)
            {
                Settings.Default.ShowTimeoutIcons = DPSettings.DpSettingsDefaultValues.ShowTimeoutIcons;
                Settings.Default.ShowAllSessions = DPSettings.DpSettingsDefaultValues.ShowAllSessions;
                Settings.Default.ShowResidualNoiseReachedIcons = DPSettings.DpSettingsDefaultValues.ShowResidualNoiseReachedIcons;
                Settings.Default.ShowNoiseStabilityIcons = DPSettings.DpSettingsDefaultValues.ShowNoiseStabilityIcons;
                Settings.Default.ShowDPCheckmarks = DPSettings.DpSettingsDefaultValues.ShowDPCheckmarks;
                Settings.Default.SelectedNormCategory = logicManager.SelectedNormCategory;
                Settings.Default.SelectedUpperPercentile = logicManager.UpperPercentile;
                Settings.Default.SelectedLowerPercentile = logicManager.LowerPercentile;
                earSettings.DefaultEarSide = logicManager.DefaultEar;
                // The current ear is reset to the new default ear.
                earSettings.CurrentEarSide = earSettings.DefaultEarSide;
                Settings.Default.Save();
            }
            else
            {
                DPSettings.DpSettingsDefaultValues.ShowTimeoutIcons = Settings.Default.ShowTimeoutIcons;
                DPSettings.DpSettingsDefaultValues.ShowAllSessions = Settings.Default.ShowAllSessions;
                DPSettings.DpSettingsDefaultValues.ShowResidualNoiseReachedIcons = Settings.Default.ShowResidualNoiseReachedIcons;
                DPSettings.DpSettingsDefaultValues.ShowNoiseStabilityIcons = Settings.Default.ShowNoiseStabilityIcons;
                DPSettings.DpSettingsDefaultValues.ShowDPCheckmarks = Settings.Default.ShowDPCheckmarks;
                logicManager.SelectedNormCategory = Settings.Default.SelectedNormCategory;
                logicManager.UpperPercentile = Settings.Default.SelectedUpperPercentile;
                logicManager.LowerPercentile = Settings.Default.SelectedLowerPercentile;
            }

            // The graphs take the percentiles and norm category after either branch, so they show
            // the kept values.
            dpGraphs1.UpperNormDataPercentile = logicManager.UpperPercentile;
            dpGraphs1.LowerNormDataPercentile = logicManager.LowerPercentile;
            dpGraphs1.SelectedNormCategory = logicManager.SelectedNormCategory;
            dpGraphs1.UpdateCurve();

            canBeDeactivated = true;
        }

        private void printTemplateToolStripMenuItem_Click(object sender, EventArgs args) => Print(PrintMode.Template);

        private void printToolStripMenuItem1_Click(object sender, EventArgs args) => Print(PrintMode.Print);

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs args) => Print(PrintMode.Preview);


        /// <summary>
        /// One image set is saved per test in the current protocol. The template GUID depends on
        /// the test type, DPOAE tests with the advanced view use a different one, and other types
        /// use a default.
        /// </summary>
        private void SaveSessionImages(ISession session)
        {
            CreateNormDataForPrint();

            foreach (DPSettings.TestSettings testSettings in logicManager.CurrentProtocol.Tests)
            {
                string tempalteGuid;
                switch (testSettings.CommonSettings.TestType)
                {
                    case DPCommon.TestType.TEOAE:
                        tempalteGuid = "bddcf4c0-7ca1-4644-878a-d3d584c7b455";
                        break;

                    case DPCommon.TestType.DPOAE:
                        tempalteGuid = testSettings.CommonSettings.AdvancedView
                            ? "c08729cb-7821-450d-93c0-bde9d6c72838"
                            : "47d3db6e-9441-4af8-beb1-1f877ccab144";
                        break;

                    default:
                        tempalteGuid = "8b5775d1-be48-4f1b-a05f-a231afdb98af";
                        break;
                }

                Tools.SaveSessionImages(suiteControl, currentClient, ModuleId.Dp, tempalteGuid, GetCurrentPrintTemplateId(), session);
            }
        }

        /// <summary>
        /// The print-to-file flags come from the suite settings as they stand when printing.
        /// </summary>
        private void Print(PrintMode mode) => Print(
                                                   mode,
                                                   suiteControl.SuiteSetting.PrintToFileSettings.Enabled,
                                                   suiteControl.SuiteSetting.PrintToFileSettings.OpenAfterCreation);
    }
}
