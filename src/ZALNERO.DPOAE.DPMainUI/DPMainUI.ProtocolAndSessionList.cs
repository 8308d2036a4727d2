/*
 * Handles protocol selection, the session list, pressure display, historic-session overlays,
 * forced start, side-panel resizing and database connect/disconnect for the main control.
 * Selecting a session sets the view state and calls SessionChangedCommonPart. That method rebuilds
 * both ears' protocol settings from the session's stored test data, rebinds the protocol combo box
 * and loads the protocol into logicManager. Protocol changes go through ProtocolChangedCommonPart,
 * which acts only on the current session. Session list index 0 is the current session and higher
 * indices are historic ones, while Data[0] of a test record holds the right ear and Data[1] the
 * left. Guard flags (selectSessionIsActive, selectProtocolIsActive, sessionlistChanging) suppress
 * re-entrant handlers, and localCommonSetting caches a copy of one test's common settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Common.Utils;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.Keypad;
using ZALNERO.Connect.Interface;
using ZALNERO.DPOAE.Data.DPControls;
using ZALNERO.DPOAE.Data.DPEnums;
using ZALNERO.DPOAE.Data.DPProtocolEditing;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPCommon.Data;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPTestLogic.DataStorage;
using ZALNERO.DPOAE.DPTestLogic.Helpers;
using ZALNERO.DPOAE.DPTestLogic.LogFile;
using ZALNERO.DPOAE.DPTestLogic.Settings;
using ZALNERO.DPOAE.UI.DPProtocolEditing;
using ZALNERO.DPOAE.UI.DPResults;
using ZALNERO.DPOAE.UI.DPSettingsUi;
using ZALNERO.DPOAE.UI.DPTestUi;
using ZALNERO.DPOAE.UI.Ui;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.EventArguments;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources.SuiteEnums;
using ZALNERO.SuiteCommon.SuiteUi;
using Ia.Communication;
using PrintAdmin;
using ZALNERO.DPOAE.DataStorage;
using DataStorageFactory = ZALNERO.DPOAE.DataStorage.DataStorageFactory;
using MessageBox = ZALNERO.Common.UI.MessageBox;

namespace ZALNERO.DPOAE.DPMainUI
{
    public partial class DPMainUI : GradientUserControl, IModuleLogic, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave, INotifyPropertyChanged
    {
        #region public Methods

        #region ModuleComponentRequirements Methods

        /// <summary>
        /// Applies a changed protocol to both ears, rebinds the combo box, reloads the test manager
        /// and rebuilds the session's test records. It does nothing unless the current session is
        /// selected. When a protocol is resolved and not temporary, it also re-enables setup,
        /// refreshes pressure and forced-start controls and records the protocol as last active.
        /// </summary>
        private void ProtocolChangedCommonPart(ProtocolSettings currentSettings)
        {
            ProtocolSettings changedProtocol = null;

            if (!dpSessionManager.SelectedSession.IsCurrent)
            {
                return;
            }


            if (currentSettings != null)
            {
                // The protocol is looked up by name in the collection so the instance from the
                // collection is used. If the name is not found, or no settings were passed, the
                // combo box's selected item is used instead.
                changedProtocol = protocolSettingsCollection.GetNamedProtocolSettings(currentSettings.Name);
            }

            if (changedProtocol == null)
                changedProtocol = (ProtocolSettings) comboBoxProtocols.SelectedItem;

            if (changedProtocol != null)
            {
                protocolSettingsCollection.SetProtocolSettings(changedProtocol, EarSide.Right);
                protocolSettingsCollection.SetProtocolSettings(changedProtocol, EarSide.Left);
            }




            // Rebinding resets the combo box selection to the last selected protocol, so the
            // changed protocol has to be reselected afterwards.
            ReloadProtocols(protocolSettingsCollection.GetAllProtocols(logicManager.EarSide));

            dpGraphs1.ClearMarkers();
            leakMeter1.Value = 0;

            logicManager.LoadProtocolToTestManager(changedProtocol);

            if (changedProtocol != null)
            {
                comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(changedProtocol);
            }
                

            // IndexOf returns -1 when the changed protocol is not among the bound items. In that
            // case the name is shown as text so the box is not blank.
            if (comboBoxProtocols.SelectedIndex == -1 && changedProtocol != null)
                comboBoxProtocols.Text = changedProtocol.Name;

            // The session's first settings are marked non-temporary before test records are
            // created from the collection.
            dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = false;
            dpSessionManager.CreateTestRecords(protocolSettingsCollection);

            LoadTestButtons();

            // A null or temporary protocol stops here, so the setup buttons, pressure controls,
            // forced start and last-active protocol are left as they are.
            if (changedProtocol == null || changedProtocol.Temporary == true)
                return;

            iconButtonSetup.Enabled = true;
            temporarySetupToolStripMenuItem.Enabled = true;

            startButton1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MeasurementButtonStart;
            UpdatePressureControls(null);
            // Forced start comes from the current test's protocol settings and is applied to both
            // ears.
            SetForcedStart(TestManager.Instance().CurrentTest.TestSettings.CommonSettings.ForcedStart, EarSide.Both);
            TestManagerTestChanged(TestManager.Instance().CurrentTest);
            dpGraphs1.ShowResponse = changedProtocol.Tests[0].CommonSettings.ResponseVisible;
            dpGraphs1.ShowProbeCheck = changedProtocol.Tests[0].CommonSettings.ProbeCheckVisible;

            protocolSettingsCollection.UpdateLastActiveProtocol(changedProtocol.Guid);

            protocolSettingsCollection.LastActiveProtocol = changedProtocol.Guid;

        }

        /// <summary>
        /// Sets the peak/ambient radio buttons, target pressure and leak meter. A null tr means no
        /// recorded data is shown. localCommonSetting is copied from the current test only when it
        /// is null, and it is reset on every session selection, so the pressure type stays fixed
        /// until the next selection.
        /// </summary>
        private void UpdatePressureControls(TestRecord tr)
        {
           
                var test = TestManager.Instance().CurrentTest;
                if (test == null)
                    return;

                if (localCommonSetting == null)
                {
                    localCommonSetting = test.TestSettings.CommonSettings.Copy;
                }

                radioButtonPeak.Checked = localCommonSetting.DpPressureType == EarPressureType.Peak;

                // A historic session with a record reads target and peak pressures from the
                // record's entry for the active ear.
                if (tr != null && sessionListControl1.SelectedIndex > 0)
                    // (historical session)
                {
                    int targetPressure = TestManager.Instance().EarSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right ?
                        tr.Data[0].Measured.TargetPressure : tr.Data[1].Measured.TargetPressure;

                    int peakPressure = TestManager.Instance().EarSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right ?
                        tr.Data[0].Measured.PeakPressure : tr.Data[1].Measured.PeakPressure;

                    radioButtonPeak.Text = string.Format(DPCommon.Properties.Resources.Peak, targetPressure);

                    simpleView.TargetPressure = targetPressure;

                    dpGraphs1.TargetPressure = targetPressure;
                    radioButtonPeak.Checked = dpGraphs1.UsePressure = simpleView.UsePressure = localCommonSetting.DpPressureType == EarPressureType.Peak;
                    // The leak meter shows peak minus target, for example peak 85 and target 100
                    // give -15. A target of 0 always shows 0.
                    leakMeter1.Value = targetPressure == 0 ? 0 : peakPressure - targetPressure;
                }
                else
                {
                    // A current session with no measured data for the ear uses the live peak
                    // pressure from logicManager, truncated to int, as the label and target, and
                    // the leak meter reads 0.
                    if (IsCurrentSessionSelected())
                    {
                        var peakpressure = (int) logicManager.PeakPressure;
                        radioButtonPeak.Text = string.Format(DPCommon.Properties.Resources.Peak, peakpressure);

                        if (dpSessionManager.CurrentTestHasData(TestManager.Instance().EarSide) && tr != null)
                        {
                            // have data
                            int targetPressure = TestManager.Instance().EarSide ==
                                                 ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right
                                ? tr.Data[0].Measured.TargetPressure
                                : tr.Data[1].Measured.TargetPressure;

                            int peakPressure = TestManager.Instance().EarSide ==
                                               ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right
                                ? tr.Data[0].Measured.PeakPressure
                                : tr.Data[1].Measured.PeakPressure;

                            radioButtonPeak.Text = string.Format(DPCommon.Properties.Resources.Peak,
                                targetPressure);

                            simpleView.TargetPressure = targetPressure;

                            dpGraphs1.TargetPressure = targetPressure;
                            radioButtonPeak.Checked = dpGraphs1.UsePressure =
                                simpleView.UsePressure = localCommonSetting.DpPressureType == EarPressureType.Peak;
                            leakMeter1.Value = targetPressure == 0 ? 0 : peakPressure - targetPressure;
                        }
                        else
                        {
                            simpleView.TargetPressure = peakpressure;
                            dpGraphs1.TargetPressure = peakpressure;
                            leakMeter1.Value = 0;
                        }
                    }
                }

                // Ambient is always the complement of peak, even when neither branch above ran.
                radioButtonAmbient.Checked = !radioButtonPeak.Checked;
                UpdatePressureRadioButtons();
                errorProvider1.SetError(radioButtonPeak, "");

                // Without the license, peak gets an error mark, and ambient is re-enabled outside
                // the historic view so the user can switch away.
                if (radioButtonPeak.Checked)
                {
                    if (!licenseHolder.HasLicenseToEditPeakPressure)
                    {
                        errorProvider1.SetError(radioButtonPeak, DPCommon.Properties.Resources.MissingLicense);

                        if (logicManager.ViewState != LibraViewState.Historic)
                            radioButtonAmbient.Enabled = true;
                    }
                }

                // The leak meter is enabled only for historic sessions.
                leakMeter1.Enabled = sessionListControl1.SelectedIndex > 0;

                // Peak is disabled only once the license holder reports ready, so it stays usable
                // while license state is still unknown.
                if (licenseHolder.IsReady && !licenseHolder.HasLicenseToEditPeakPressure)
                {
                    radioButtonPeak.Enabled = false;
                }
            
        }

        /// <summary>
        /// Decides whether the pressure group box is shown. The configured suite name chooses the
        /// default, with visibility on unless one specific suite name matches. Historic sessions
        /// using peak pressure always show it. Controls are changed only when visibility actually
        /// differs.
        /// </summary>
        private void UpdatePressureVisibility(Test test)
        {
            bool show;

            switch (suiteControl?.Configuration?.SuiteName)
            {
                case "Titan Suite":
                    show = true;
                    break;
                case "ZALNERO OAE Suite":
                    show = false;
                    break;
                default:
                    show = true;
                    break;
            }

            if (localCommonSetting == null)
            {
                localCommonSetting = test.TestSettings.CommonSettings.Copy;
            }
            
            if (localCommonSetting.DpPressureType == EarPressureType.Peak && !IsCurrentSessionSelected())
            {
                show = true;
            }

            if (menuGroupBox7.Visible != show)
            {
                menuGroupBox7.Visible = show;
                dpGraphs1.SupportPressure = show;
            }
        }

        /// <summary>
        /// Makes the session at the list's selected index the selected session. Protocol settings
        /// for both ears are rebuilt from the session's own stored test data, so historic sessions
        /// show the settings they were measured with. Historic sessions offer only their own
        /// protocol, with the combo box disabled. The current session reinitializes device
        /// specifications and lists all protocols.
        /// </summary>
        private void SessionChangedCommonPart()
        {
            roundButtonEar.Enabled = true;
            startButton1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MeasurementButtonStart;
            dpSessionManager.SetSelectedSession(dpSessionManager.SessionList[sessionListControl1.SelectedIndex]);
            Graphs.ClearTest();

            if (dpSessionManager.SelectedSession.IsCurrent)
            {
                logicManager.InitDeviceSpecifications();
            }

            //Load protocols
            protocolSettingsCollection.SetProtocolSettings(GetProtocolSettingsFromSelectedSession(EarSide.Left), EarSide.Left);
            protocolSettingsCollection.SetProtocolSettings(GetProtocolSettingsFromSelectedSession(EarSide.Right), EarSide.Right);

            if (!dpSessionManager.IsSelectedCurrent())
            {
                dpGraphs1.TurnResponseGraphOff();
                ReloadProtocols(protocolSettingsCollection.GetCurrentProtocol(logicManager.EarSide));

                comboBoxProtocols.Enabled = false;
                setupToolStripMenuItem.Visible = false;
            }
            else
            {
                dpGraphs1.TurnResponseGraphOn();
                ReloadProtocols(protocolSettingsCollection.GetAllProtocols(logicManager.EarSide));
                comboBoxProtocols.Enabled = true;
                iconButtonSetup.Enabled = true;
                setupToolStripMenuItem.Visible = true;
            }

            // The test manager's index is used when set and otherwise 0, then clamped to the last
            // test. For example, index 5 with 3 tests uses test 2.
            var selectedIndex = TestManager.Instance().Index > -1 ? TestManager.Instance().Index : 0;
            var tr =
                dpSessionManager.SelectedSession.Test[Math.Min(selectedIndex,
                    dpSessionManager.SelectedSession.Test.Count - 1)];
            dpGraphs1.SetProbeResult(EarSide.Right, tr.Data[0].Measured.ProbeCorrelation,
                tr.Data[0].PrivateData.ProbeData.MeasurementData);
            dpGraphs1.SetProbeResult(EarSide.Left, tr.Data[1].Measured.ProbeCorrelation,
                tr.Data[1].PrivateData.ProbeData.MeasurementData);


            // Setting the text to the session's protocol name is relied on to select the matching
            // item, which the next line reads and dereferences.
            comboBoxProtocols.Text = dpSessionManager.SelectedSession.ProtocolName; //Update group box text

            var protocolSettings = (ProtocolSettings) comboBoxProtocols.SelectedItem;
            logicManager.LoadProtocolToTestManager(protocolSettings);
            dpGraphs1.ShowResponse = protocolSettings.Tests[0].CommonSettings.ResponseVisible;
            dpGraphs1.ShowProbeCheck = protocolSettings.Tests[0].CommonSettings.ProbeCheckVisible;
            LoadTestButtons();
            DisplayLogic();
            UpdateTestButtonsForHasDataChecked();

            // Forced start is read from the stored measured data for the current test where
            // available, not from the protocol.
            SetForcedStart(
                GetForcedStartSetting(TestManager.Instance().Index, logicManager.EarSide, false),
                logicManager.EarSide);
        }

        /// <summary>
        /// Binds the combo box to the given protocols and reselects the last selected protocol,
        /// unless that protocol is hidden, in which case the first item is selected. When hardware
        /// is present, it then checks the current ear's protocol levels and warns if a frequency
        /// exceeds its maximum.
        /// </summary>
        private void ReloadProtocols(IList<ProtocolSettings> protocols)
        {
            ProtocolSettings currentProtocol;
            if (protocolSettingsCollection.GetLastSelectedSettings() != null &&
                protocolSettingsCollection.HiddenProtocols.Contains(protocolSettingsCollection.GetLastSelectedSettings()
                    .Guid))
                currentProtocol = null;
            else
                currentProtocol = protocolSettingsCollection.GetLastSelectedSettings();

            // The flag is raised during rebinding so that handlers which check it, such as the
            // session list selection handler, return early on events raised by the rebind.
            selectProtocolIsActive = true;
            comboBoxProtocols.DataSource =
                new BindingList<ProtocolSettings>(protocols);
            selectProtocolIsActive = false;

            // IndexOf can yield -1 when the last selected protocol is not in the new list, which
            // leaves nothing selected. An empty list also selects -1.
            if (comboBoxProtocols.Items.Count > 0)
                comboBoxProtocols.SelectedIndex = currentProtocol != null
                    ? comboBoxProtocols.Items.IndexOf(currentProtocol)
                    : 0;
            else
                comboBoxProtocols.SelectedIndex = -1;

            if (hardware != null)
            {
                if (!logicManager.CheckLevels(
                    protocolSettingsCollection.GetProtocolSettings(earSettings.CurrentEarSide)))
                {
                    e = TestManager.Instance().GetStartError();
                    if (e != null && e.Cause == StartErrorCause.MaximalsExceeded)
                    {
                        string messageText = string.Format(DPCommon.Properties.Resources.String_MaximalsEceeded, e.Frequency);
                        MessageBox.Show(this, messageText, DPStatic.MessageCaption, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new protocol from the selected session's tests rather than taking one from the
        /// collection. The print template is taken from logicManager's current protocol. A test
        /// with one data entry uses that entry's settings for either ear. Otherwise the entry whose
        /// measured ear matches the side is used, or the other entry if none matches. Settings are
        /// taken as copies.
        /// </summary>
        private ProtocolSettings GetProtocolSettingsFromSelectedSession(EarSide side)
        {
            ProtocolSettings protocol = new ProtocolSettings()
            {
                Name = dpSessionManager.SelectedSession.ProtocolName,
                Temporary = dpSessionManager.SelectedSession.Settings[0].Settings.Temporary,
                PrintTemplateID = logicManager.CurrentProtocol.PrintTemplateID
            };

            foreach (var test in dpSessionManager.SelectedSession.Test)
            {
                TestSettings settings = new TestSettings()
                {
                    TestName = test.TestName
                };

                if (test.Data.Count == 1)
                {
                    settings.CommonSettings = (test.Data[0].Settings.Copy);
                }
                else
                {
                    settings.CommonSettings = test.Data[0].Measured.Earside == side
                        ? test.Data[0].Settings.Copy
                        : test.Data[1].Settings.Copy;
                }
                protocol.Tests.Add(settings);
            }

            return protocol;
        }

        /// <summary>
        /// Ignores the event while any guard flag is set or the control is inactive. Otherwise it
        /// resets cached pressure settings and overlays, then switches between the normal view
        /// (index 0) and the historic view.
        /// </summary>
        private void sessionListControl1_SelectedIndexChanged(object sender, EventArgs args)
        {
            if (selectSessionIsActive || selectProtocolIsActive || selectCheckBoxActive || saveIsActive || !isActive)
                return;

            localCommonSetting = null;

            dpGraphs1.ClearOverlay();
            overlaySessions.Clear();
            selectSessionIsActive = true;
            checkBoxForcedStart.Enabled = sessionListControl1.SelectedIndex == 0;
            // Only index 0, the current session, allows forced start editing and the normal view
            // state.
            logicManager.ViewState = sessionListControl1.SelectedIndex == 0 ? LibraViewState.Normal : LibraViewState.Historic;
            // try/finally guarantees the selection guard is cleared even if reloading the session
            // throws, otherwise later selections would be ignored.
            try
            {
                SessionChangedCommonPart();
                UpdateSessionListCheckboxes(true);
            }
            finally
            {
                selectSessionIsActive = false;
            }

            UpdatePressureVisibility(TestManager.Instance().CurrentTest);

            TestManager.Instance().IsHistoric = sessionListControl1.SelectedIndex > 0;
        }

        /// <summary>
        /// Adds or removes a historic session overlay on the graphs. sessionlistChanging blocks
        /// re-entry from checkbox changes made during handling. The item's Tag holds the session's
        /// index in SessionList.
        /// </summary>
        private void sessionListControl1_CheckedChanged(object sender, EventArgs args)
        {
            if (sessionlistChanging)
                return;

            var item = (SessionListItem) sender;

            sessionlistChanging = true;

            int index = Convert.ToInt16(item.Tag);
            if (item.Checked)
            {
                Color color;
                // A new overlay takes a color from DPStatic and is tracked in overlaySessions. An
                // overlay that already exists keeps the item's current color but is drawn again.
                if (!OverlayExist(index))
                {
                    color = DPStatic.GetColor();
                    item.ForeColor = color;
                    overlaySessions.Add(new PrintSession(dpSessionManager.SessionList[index], index, color));
                    // Once 8 overlays exist, unchecked items are disabled so no more can be added.
                    if (overlaySessions.Count >= 8)
                    {
                        sessionListControl1.DisableUncheckedItems();
                    }
                }
                else
                {
                    color = item.ForeColor;
                }

                dpGraphs1.AddOverlay(dpSessionManager.SessionList[index], index,
                    color,
                    TestManager.Instance().CurrentTest.TestSettings.CommonSettings);
            }
            else
            {
                // The graphs can only clear all overlays, so after the unchecked session is
                // removed and its color released, the remaining overlays are redrawn.
                dpGraphs1.ClearOverlay();
                var session = overlaySessions.FirstOrDefault(x => x.Index == index);
                if (session != null)
                {
                    DPStatic.ReleaseColor(session.Color);
                    overlaySessions.Remove(session);
                    item.ForeColor = sessionListControl1.ForeColor;
                }

                foreach (var session2 in overlaySessions)
                {
                    Color color = session2.Color;
                    dpGraphs1.AddOverlay(dpSessionManager.SessionList[session2.Index], session2.Index,
                        color,
                        TestManager.Instance().CurrentTest.TestSettings.CommonSettings);
                }

                // The guard is cleared before refreshing the checkboxes so that changes raised by
                // the refresh are handled rather than ignored.
                sessionlistChanging = false;
                UpdateSessionListCheckboxes(false);
            }

            sessionlistChanging = false;
        }

        /// <summary>
        /// Overlays are matched by the session's creation time, so two sessions with equal creation
        /// times count as the same overlay.
        /// </summary>
        private bool OverlayExist(int index)
        {
            return overlaySessions.Any(ses => ses.Session.Created == dpSessionManager.SessionList[index].Created);
        }

        /// <summary>
        /// Expands the session list to the saved expand position. move is the stored position minus
        /// 46, but at least 46. For example, 300 gives 254, and 60 gives 46.
        /// </summary>
        private void sessionListControl1_Expanded(object sender, EventArgs args)
        {
            int move = protocolSettingsCollection.GlobalProtocolSettings.SidePanelExpandPosition - 46;

            move = Math.Max(46, move);

            UpdateSidePanel(move, true);

            // The expanded position is saved only after initialization, so restoring the panel at
            // startup does not rewrite the setting.
            if (!initializing)
            {
                protocolSettingsCollection.GlobalProtocolSettings.SidePanelPosition =
                    protocolSettingsCollection.GlobalProtocolSettings.SidePanelExpandPosition;
            }
        }

        /// <summary>
        /// Shrinks the list by its height minus 46. For example, a height of 300 gives -254, which
        /// leaves 46. A saved position of 0 marks the panel as collapsed.
        /// </summary>
        private void sessionListControl1_Collapsed(object sender, EventArgs args)
        {
            int move = -(sessionListControl1.Height - 46);
            UpdateSidePanel(move, true);

            protocolSettingsCollection.GlobalProtocolSettings.SidePanelPosition = 0;
        }

        /// <summary>
        /// Starts a drag and stores the pointer's Y in client coordinates, which DragMouseMove uses
        /// as its reference.
        /// </summary>
        private void sessionListControl1_DragMouseDown(object sender, EventArgs args)
        {
            sessionlistDrag = true;
            sessionlistDragYPos = ScreenToClient(MousePosition).Y;
        }

        /// <summary>
        /// The height reached by dragging becomes both the current and the expand position, so a
        /// later expand restores it.
        /// </summary>
        private void sessionListControl1_DragMouseUp(object sender, EventArgs args)
        {
            sessionlistDragYPos = ScreenToClient(MousePosition).Y;

            protocolSettingsCollection.GlobalProtocolSettings.SidePanelPosition = sessionListControl1.Height;
            protocolSettingsCollection.GlobalProtocolSettings.SidePanelExpandPosition = sessionListControl1.Height;

            sessionlistDrag = false;
        }

        /// <summary>
        /// Shifts the four group boxes below the session list vertically by move pixels and
        /// optionally resizes the list by the same amount. A move of 0 is ignored. Update()
        /// repaints the control immediately.
        /// </summary>
        private void UpdateSidePanel(int move, bool updateOwnGroupbox)
        {
            if (move == 0)
                return;

            menuGroupBox7.Location = new Point(menuGroupBox7.Location.X,
                menuGroupBox7.Location.Y + move);

            menuGroupBox5.Location = new Point(menuGroupBox5.Location.X,
                menuGroupBox5.Location.Y + move);

            menuGroupBox4.Location = new Point(menuGroupBox4.Location.X,
                menuGroupBox4.Location.Y + move);

            menuGroupBox3.Location = new Point(menuGroupBox3.Location.X,
                menuGroupBox3.Location.Y + move);

            if (updateOwnGroupbox)
            {
                sessionListControl1.Expand(sessionListControl1.Height + move, false);
            }

            Update();
        }

        /// <summary>
        /// For plain MouseEventArgs only the left button continues. Null arguments and derived
        /// argument types go through unchecked.
        /// </summary>
        private void startButton1_MouseDown(object sender, MouseEventArgs args)
        {
            if (args != null && args.GetType().Equals(typeof(MouseEventArgs)))
            {
                if (args.Button != MouseButtons.Left)
                    return;
            }

            LongPressButtonDown();
        }

        private void startButton1_MouseUp(object sender, MouseEventArgs args)
        {
            if (args != null && args.GetType().Equals(typeof(MouseEventArgs)))
            {
                if (args.Button != MouseButtons.Left)
                    return;
            }

            LongPressButtonUp();
        }

        /// <summary>
        /// A press is ignored while the current test is running, so a long press cannot trigger
        /// during a measurement.
        /// </summary>
        private void LongPressButtonDown()
        {
            if (TestManager.Instance().CurrentTest.IsRunning())
            {
                return;
            }

            longPressLogic.LongPressButtonDown();
        }

        /// <summary>
        /// Release always clears the pressed state and issues a start click, even when the press
        /// was ignored.
        /// </summary>
        private void LongPressButtonUp()
        {
            longPressLogic.LongpressButtonIsDown = false;

            StartButtonClick();
        }

        /// <summary>
        /// Sets forced start in the checkbox, the graphs and the test manager, and in every
        /// protocol test's record that has no data for the side. The call is ignored while the
        /// control is inactive.
        /// </summary>
        private void SetForcedStart(bool value, EarSide side)
        {
            if (!isActive)
                return;

            checkBoxForcedStart.Checked = value;

            // For the current session, forced start is forced off when there is no hardware.
            if (IsCurrentSessionSelected())
                value &= Hardware != null;


            dpGraphs1.ForcedStart(value, side);

            checkBoxForcedStart.Checked = value;
            // setting is kept even if disabled.

            checkBoxForcedStart.Enabled = hardware != null && IsCurrentSessionSelected();

            TestManager.Instance().ForcedStart = value;
            foreach (var test in logicManager.CurrentProtocol.Tests)
            {
                var tr = dpSessionManager.GetTestRecordByName(test.TestName);
                // Records that already have data keep their stored value. Data[0] (right) is set
                // unless the side is Left, and Data[1] (left) unless it is Right, so Both sets
                // both.
                if (!tr.HasData(side))
                {
                    if (side != EarSide.Left )
                        tr.Data[0].Measured.ForcedStart = value;
                    if (side != EarSide.Right )
                        tr.Data[1].Measured.ForcedStart = value;
                }
            }
        }

        /// <summary>
        /// Forced start can only be changed for the current session.
        /// </summary>
        private void checkBoxForcedStart_Click(object sender, EventArgs args)
        {
            if (!IsCurrentSessionSelected())
                return;

            SetForcedStart(checkBoxForcedStart.Checked, logicManager.EarSide);
        }

        /// <summary>
        /// Called from long-press logic, possibly off the UI thread, so it re-posts itself to the
        /// UI thread with BeginInvoke before touching the checkbox.
        /// </summary>
        private void LongPressLogicOnTogglePeTubes()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LongPressLogicOnTogglePeTubes));
                return;
            }

            checkBoxForcedStart.Checked = !checkBoxForcedStart.Checked;
        }

        /// <summary>
        /// Re-posts to the UI thread the same way, then turns forced start on for the active ear.
        /// </summary>
        private void LongPressLogicOnOnLongPressActivate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LongPressLogicOnOnLongPressActivate));
                return;
            }

            SetForcedStart(true, logicManager.EarSide);
        }

        private void saveDatabaseReportToolStripMenuItem_Click(object sender, EventArgs ea)
        {
            suiteControl.SuiteSetting.SaveDatabaseReport = saveDatabaseReportToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Unless forceUseSettings is set, the value is read from the session's stored measured
        /// data when the test at index has two data entries, with Data[0] for the right ear and
        /// Data[1] otherwise. If not, the current protocol's setting is used, and false is returned
        /// when there is no protocol.
        /// </summary>
        private bool GetForcedStartSetting(int index, EarSide side, bool forceUseSettings)
        {
            var session = dpSessionManager.SelectedSession;
            
            if (!forceUseSettings)
            {
                if (session?.Test != null && session.Test.Count > index && session.Test[index].Data != null && session.Test[index].Data.Count == 2)
                {
                    if (side == EarSide.Right)
                    {
                        return dpSessionManager.SelectedSession.Test[index].Data[0].Measured.ForcedStart;
                    }

                    return dpSessionManager.SelectedSession.Test[index].Data[1].Measured.ForcedStart;
                }
            }

            return logicManager.CurrentProtocol != null && logicManager.CurrentProtocol.Tests[index].CommonSettings.ForcedStart;
        }

        /// <summary>
        /// Resizes the session list while dragging. height is the list's height above its 46-pixel
        /// minimum, and a move that would go below it is clamped. For example, a height of 100 (54
        /// above) with move -80 gives heightPlus -26, so move becomes -54. The drag ends if growing
        /// without room to expand or shrinking below the minimum.
        /// </summary>
        private void sessionListControl1_DragMouseMove(object sender, EventArgs args)
        {
            if (!sessionlistDrag)
                return;

            int move = ScreenToClient(MousePosition).Y - sessionlistDragYPos;

            int height = sessionListControl1.Height - 46;

            int heightPlus = height + move;

            if (heightPlus == 0)
                return;

            if (heightPlus < 0)
            {
                move -= heightPlus;
            }

            // The reference Y advances by the clamped move, so pointer travel beyond the limit is
            // not applied later.
            sessionlistDragYPos += move;

            if (SessionListExpandSpace < 0 && move > 0)
            {
                sessionlistDrag = false;
                return;
            }

                

            if (sessionListControl1.Height - 46 < 0 && move < 0)
            {
                sessionlistDrag = false;
                return;
            }

            UpdateSidePanel(move, true);
        }

        #endregion

        #region ISessionAutoSave methods

        /// <summary>
        /// Unhooks the shoulder-box button so measurements cannot start while disconnected. Under
        /// lockObject, it saves the session if unsaved data exists and marks it as auto-saved. With
        /// nothing unsaved it returns without setting IsAutoSaved.
        /// </summary>
        public void DisconnectFromDB()
        {
            logicManager.ShoulderBoxButtonPushed -= ShoulderBoxButtonPushed; // To be sure we don't start stuff through the headbox when it's opened.
            // The DB connect is done in ConnectToDb() 
            
            lock(lockObject)
            {
                if (!HasUnsavedData)
                    return;

                SaveSession(false); // Data is saved when disconnecting from db
                IsAutoSaved = true; 
            }
        }

        /// <summary>
        /// Re-hooks the shoulder-box button that DisconnectFromDB removed and caches the selected
        /// patient, which may be null.
        /// </summary>
        public void ConnectToDB()
        {
            logicManager.ShoulderBoxButtonPushed += ShoulderBoxButtonPushed; // will be disconnected in DisconnectFromDB
            currentClient = suiteControl?.Database?.SelectedPatient;
        }

        /// <summary>
        /// Reloads everything for a newly selected patient. The dirty flag is set on the calling
        /// thread before the call is marshalled to the UI thread. Under lockObject, it clears the
        /// session, loads the patient's sessions, refreshes the list and checkboxes, selects the
        /// session and returns to the non-historic view before checking for a preselected session.
        /// </summary>
        public void PatientChanged()
        {
            sessionListDirty = true;
            
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(PatientChanged));
                return;
            }

            lock (lockObject)
            {
                Cursor = Cursors.WaitCursor;

                currentClient = suiteControl.Database.SelectedPatient;

                ClearSession();

                dpSessionManager.LoadSessions(GetSessionList());

                UpdateSessionCombo(true);
                UpdateSessionListCheckboxes(true);

                SessionChangedCommonPart();

                TestManager.Instance().IsHistoric = false;

                LoadSelectedSessionFromDb();

                Cursor = Cursors.Default;
            }
        }

        private void LoadSelectedSessionFromDb()
        {
            CheckForPreSelectedSession();
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Disposes designer components only when disposing is true, then lets the base class
        /// release its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

    }
}
