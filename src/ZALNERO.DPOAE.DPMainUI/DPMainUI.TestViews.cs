/*
 * Reacts to the Measure view's buttons, check boxes, sliders and graph events, turning each into
 * changes on the shared TestManager, LogicManager, DpSessionManager and the user Settings. Picking
 * a test loads its settings into the graphs and timer display for both ears. Adding a frequency or
 * level swaps the active protocol for a marked temporary clone, and Save later returns to the
 * original protocol. UpdateButtonState and SetState save and restore control enabled states
 * through buttonStates, so the disable call and the enable call must visit the same controls in
 * the same order. The initializing, addingMeasurePoint and rejectionLevelHasChanged flags carry
 * state between these handlers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ZALNERO.Common.ModuleControlInterface;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.Logic;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPMainUI.Properties;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPTestUI;
using ZALNERO.DPOAE.DPTestUI.Report;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enum;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.SuiteCommon.SuiteUi;
using SeldavexDiagnostics.Common.DatabaseInterface;
using ZALNERO.Common.Data.SystemChangeLog;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Logging;
using Resources = ZALNERO.DPOAE.DPCommon.Properties.Resources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// The Measure module. The entry point for new tests.
    /// </summary>
    public partial class DPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave
    {
        #region Delegates

        /// <summary>
        /// Gets called after a test has been clicked
        /// </summary>
        private void OnTestButtonActivated(object sender, EventArgs args)
        {
            // The clicked button's Tag holds the Test it stands for; it becomes the shared current
            // test that every later step reads.
            TestManager.Instance().CurrentTest = (Test)((TestButton)sender).Tag;

            var testData = (TestManager.Instance().CurrentTest.GetTestSettings());

            var frequencyCount = testData.CommonSettings.Frequencies.Count;
            var levelCount = testData.CommonSettings.Levels.Count;
            var testType = testData.CommonSettings.TestType;

            // An InputOutput test with no frequencies, or a Threshold test with no levels, counts
            // as unconfigured. The selection is undone, AutoRun is turned off and a tooltip
            // explains why.
            var levelEmpty = (frequencyCount == 0 && testType == TestType.InputOutput);
            var frequencyEmpty = (levelCount == 0 && testType == TestType.Threshold);

            if (levelEmpty || frequencyEmpty)
            {
                ((TestButton)sender).Checked = ((TestButton)sender).Active = false;
                TestManager.Instance().CurrentTest = null;
                testData.CommonSettings.AutoRun = false;
                this.toolTip1.SetToolTip(((Control)sender), Resources.UnconfiguredTest);
                return;
            }

            // The license check returns a number. Only a positive result, outside initialization,
            // on an active view with the current session selected, unchecks the button and turns
            // AutoRun off.
            var hasLicense = this.licenseHolder.HasLicenseToFrequency(TestManager.Instance().CurrentTest);

            if ((!this.initializing && this.isActive && hasLicense > 0 && dpSessionManager.IsSelectedCurrent()))
            {
                ((TestButton)sender).Checked = ((TestButton)sender).Active = false;
                testData.CommonSettings.AutoRun = false;

                // Only the Screener suite with the current session selected stops here with a
                // message. Every other case goes on loading the test, even though the button is
                // now unchecked.
                if (this.configuration.SuiteId == SuiteID.Screener && hasLicense > 0)
                {
                    if (this.IsCurrentSessionSelected())
                    {
                        ZALNERO.Common.UI.MessageBox.Show(this, Resources.TheScreenerIsNotLicensed, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }                   
                }
            }

            this.SetView(testData.CommonSettings.AdvancedView);

            // Not toggle on button releases.
            if (!this.roundButtonEarClicked)
            {
                // First update the dual view button.
                var isSingleView = testData.CommonSettings.SingleView;
                // While a point is being added, the view comes from the saved ShowDualView setting
                // instead of the test's own SingleView flag.
                if (addingMeasurePoint)
                {
                    isSingleView = !Settings.Default.ShowDualView;
                }
                // The graphs' ear side is set before the check box. Changing
                // checkBoxDualView.Checked raises checkBoxDualView_CheckStateChanged outside
                // initialization, and that handler saves ShowDualView and redraws.
                this.SetSingleView(isSingleView);

                // Second update the remaining buttons
                this.checkBoxDualView.Checked = !isSingleView;
                this.checkBoxSummary.Checked = testData.CommonSettings.SummaryView;
            }

            this.DisplayLogic();
            // The active ear gets the current test. The other ear gets a fresh test built from its
            // own protocol's settings, matched by TestName, so each side draws from its own
            // configuration.
            this.Graphs.SetTest(TestManager.Instance().CurrentTest, this.logicManager.EarSide, true);

            var otherEar = (this.logicManager.EarSide == EarSide.Left) ? EarSide.Right : EarSide.Left;
            foreach (var settings in this.protocolSettingsCollection.GetCurrentProtocol(otherEar)[0].Tests)
            {
                if (settings.TestName == testData.TestName)
                {
                    var test = DPTestLogic.TestManager.CreateTest(this.dpSessionManager, settings.CommonSettings.TestType);
                    test.SetTestSettings(settings);
                    this.Graphs.SetTest(test, otherEar, true);
                }
            }

            // Once the slider has moved outside initialization, each newly picked test takes the
            // slider's value instead of its stored rejection level.
            if (this.rejectionLevelHasChanged)
            {
                TestManager.Instance().CurrentTest.SetRejectionLevel(this.vuSliderRejectionLevel.Value);
            }

            // The graphs and pressure controls use the record looked up by the button's text. The
            // data check below uses the record looked up by the protocol test name at the current
            // test's index.
            var testData2 = this.dpSessionManager.GetTestRecordByName(((TestButton)sender).Text);

            var index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
            var testRecord = dpSessionManager.GetTestRecordByName(this.logicManager.CurrentProtocol.Tests[index].TestName);
            this.Graphs.SetData(testData2);
            this.UpdatePressureControls(testData2);

            if (testRecord != null && testRecord.HasData(this.logicManager.EarSide))
            {
                var measuredData = testData2.Data.Where(d => d.Measured.Earside == this.logicManager.EarSide).FirstOrDefault();

                // When measured data exists for the active ear, the timer shows the duration of
                // that ear's first entry. If no entry matches, it shows nothing.
                this.progressIndicatorTest.Text = measuredData != null ? Tools.SecondsToTestTimeString((int)measuredData.Measured.Duration.TotalSeconds) : string.Empty;
            }
            else
            {
                // The copy of the common settings is made once and reused for every later test
                // picked. The timer text comes from this copy, not from the new test's settings.
                if (this.localCommonSetting == null)
                {
                    this.localCommonSetting = testData.CommonSettings.Copy;
                }

                if (this.timerDisengaged)
                {
                    this.progressIndicatorTest.Text = Tools.SecondsToTestTimeString(this.localCommonSetting.PreviousMaxTestTime);
                }
                else
                {
                    // With the timer engaged, a MaxTestTime of 0 or less leaves the display empty.
                    // A value of 90 is shown as SecondsToTestTimeString(90).
                    this.progressIndicatorTest.Text = this.localCommonSetting.MaxTestTime > 0 ? Tools.SecondsToTestTimeString(this.localCommonSetting.MaxTestTime) : string.Empty;
                }
            }

            this.AddOverlays();
        }

        /// <summary>
        /// Re-runs the session list's CheckedChanged handler with null args for each active item,
        /// so that item's overlays are added again after the graphs get a new test and data.
        /// </summary>
        private void AddOverlays()
        {
            foreach (var item in this.sessionListControl1.GetActiveitems())
            {
                this.sessionListControl1_CheckedChanged(item, null);
            }
        }

        /// <summary>
        /// With single view, the graphs show only the logic manager's ear. Any side other than
        /// Left, Both included, maps to Right. Dual view shows both ears.
        /// </summary>
        private void SetSingleView(bool showSingleView)
        {
            if (showSingleView)
            {
                var side = this.logicManager.EarSide == EarSide.Left ? EarSide.Left : EarSide.Right;
                this.Graphs.EarSide = side;
            }
            else
            {
                this.Graphs.EarSide = EarSide.Both;
            }
        }

        #endregion Delegates

        /// <summary>
        /// Undoes manually added points. It removes every frequency and level flagged ManuallyAdded
        /// from the current test, resets PointsAdded and the start button text, clears markers,
        /// reloads the stored record into the graphs and clears both per-ear flags.
        /// </summary>
        private void RemoveAdditionalTestPoints()
        {
            this.logicManager.GetTestManager.CurrentTest.GetTestSettings().CommonSettings.Frequencies.RemoveAll(frequency => frequency.ManuallyAdded);
            this.logicManager.GetTestManager.CurrentTest.GetTestSettings().CommonSettings.Levels.RemoveAll(level => level.ManuallyAdded);
            this.logicManager.GetTestManager.CurrentTest.GetTestSettings().CommonSettings.PointsAdded = false;

            this.startButton1.Text = SuiteResources.MeasurementButtonStart;

            this.dpGraphs1.ClearMarkers();
            this.iconButtonSetup.Enabled = true;

            var oldTestRecord = this.dpSessionManager.GetTestRecordByName(this.logicManager.GetTestManager.CurrentTest.GetTestSettings().TestName);
            this.Graphs.SetData(oldTestRecord);
            this.hasAddedPointsRight = this.hasAddedPointsLeft = false;
        }

        private void OnFrequencyAddedToTest(Frequency frequency)
        {
            // The flag is cleared in finally, so it also resets on the early return and on
            // exceptions. While it is set, OnTestButtonActivated takes the view from the
            // ShowDualView setting.
            this.addingMeasurePoint = true;
            this.HasAddedPoints = true;
            try
            {
                // This index is the current test's position in TestManager. It is used against
                // CurrentProtocol.Tests, so both lists must keep the same test order.
                var index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
                if (!this.logicManager.CurrentProtocol.GeneralProtocolSettings.Temporary)
                {
                    this.logicManager.OriginalProtocol = this.logicManager.CurrentProtocol;
                    if (this.logicManager.CurrentProtocol == null)
                    {
                        return;
                    }

                    // The first added point copies a non-temporary protocol into OriginalProtocol,
                    // so Save can go back to it. Later points clone the protocol that is already
                    // temporary.
                    CreateTemporaryProtocol((ProtocolSettings)this.logicManager.OriginalProtocol.Clone());
                }
                else
                {
                    CreateTemporaryProtocol((ProtocolSettings)this.logicManager.CurrentProtocol.Clone());
                }
                frequency.ManuallyAdded = true;
                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Add(frequency);
                // After sorting, the new point's neighbours decide interpolation: at the start
                // only the next point is used, at the end only the previous one, otherwise both. A
                // list holding only the new frequency has no neighbours to pass.
                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Sort();

                // Example: frequencies 1000, 2000 and 4000 plus a new 3000 sort to 1000, 2000,
                // 3000, 4000. The new point's position is 2, so it interpolates between 2000 and
                // 4000.
                var pos = this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.IndexOf(frequency);

                if (pos == 0)
                {
                    this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos].InterpolateValues(null, (pos + 1) < logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Count ? logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos + 1] : null);
                }
                else if ((pos + 1) == this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies.Count)
                {
                    this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos].InterpolateValues(this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos - 1], null);
                }
                else
                {
                    this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos].InterpolateValues(this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos - 1], this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Frequencies[pos + 1]);
                }

                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.EnablePassRefer = false;
                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.PointsAdded = true;

                // Every test in TestManager with the same name gets the changed settings, so the
                // running test objects match the temporary protocol.
                foreach (var test in TestManager.Instance())
                {
                    if (test.TestSettings.TestName == this.logicManager.CurrentProtocol.Tests[index].TestName)
                    {
                        test.SetTestSettings(this.logicManager.CurrentProtocol.Tests[index]);
                    }
                }

                // The session's first settings entry is marked temporary, and the protocol is
                // pushed to the session and the combo box so the "*" name appears.
                this.dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = true;
                DpSessionManager.UpdateCurrentProtocolSettings(this.dpSessionManager.SelectedSession, this.protocolSettingsCollection, this.logicManager);
                this.LoadCurrentProtocolToComboBox();

                this.UpdateStartButton();

                // Setup stays disabled while added points exist. RemoveAdditionalTestPoints
                // enables it again.
                this.iconButtonSetup.Enabled = false;
                this.temporarySetupToolStripMenuItem.Enabled = false;

                this.UpdateTestButtonsForHasDataChecked();
            }
            finally
            {
                this.addingMeasurePoint = false;
            }
        }

        /// <summary>
        /// Works like OnFrequencyAddedToTest but for levels. New levels are only sorted in, not
        /// interpolated. The test's pass/refer flag is left unchanged here, though
        /// CreateTemporaryProtocol still clears it, and the start button is set straight to
        /// Continue.
        /// </summary>
        private void OnLevelAddedToTest(Level level)
        {
            this.addingMeasurePoint = true;
            this.HasAddedPoints = true;
            try
            {
                if (!this.logicManager.CurrentProtocol.GeneralProtocolSettings.Temporary)
                {
                    this.logicManager.OriginalProtocol = this.logicManager.CurrentProtocol;
                    if (this.logicManager.CurrentProtocol == null)
                    {
                        return;
                    }

                    CreateTemporaryProtocol((ProtocolSettings)this.logicManager.OriginalProtocol.Clone());
                }
                else
                {
                    CreateTemporaryProtocol((ProtocolSettings)this.logicManager.CurrentProtocol.Clone());
                }

                // The index is read after the temporary protocol is loaded into TestManager, then
                // used to address that protocol's Tests list.
                var index = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);

                level.ManuallyAdded = true;
                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Levels.Add(level);
                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.Levels.Sort();
                this.logicManager.CurrentProtocol.Tests[index].CommonSettings.PointsAdded = true;

                foreach (var test in TestManager.Instance())
                {
                    if (test.TestSettings.TestName == this.logicManager.CurrentProtocol.Tests[index].TestName)
                    {
                        test.SetTestSettings(this.logicManager.CurrentProtocol.Tests[index]);
                    }
                }

                this.dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = true;
                DpSessionManager.UpdateCurrentProtocolSettings(this.dpSessionManager.SelectedSession, this.protocolSettingsCollection, this.logicManager);
                this.LoadCurrentProtocolToComboBox();

                this.startButton1.Text = SuiteResources.MeasurementButtonContinue;

                this.iconButtonSetup.Enabled = false;
                this.temporarySetupToolStripMenuItem.Enabled = false;

                this.UpdateTestButtonsForHasDataChecked();
            }
            finally
            {
                this.addingMeasurePoint = false;
            }
        }

        private void pauseButton1_Click(object sender, EventArgs args)
        {
            // A mouse click is ignored unless it is the left button. Keyboard activation, null
            // args and MouseEventArgs subclasses are not filtered, because the check compares the
            // exact type.
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // If there is no test manager, nothing toggles, but the pause button state is still
            // refreshed.
            this.logicManager.GetTestManager?.TogglePause();
            this.UpdatePauseButtonState();
        }

        private void checkBoxDualView_CheckStateChanged(object sender, EventArgs args)
        {
            if (initializing) { return; }

            // Dual view and summary exclude each other. Unchecking summary here raises its own
            // handler, which saves ShowSummaryView and redraws before this handler goes on.
            if (this.checkBoxSummary.Checked && this.checkBoxDualView.Checked)
            {
                this.checkBoxSummary.Checked = false;
            }

            Settings.Default.ShowDualView = this.checkBoxDualView.Checked;
            Settings.Default.Save();
            
            this.DisplayLogic();

            // The record at the current test index is read with Data[0] passed as the left ear and
            // Data[1] as the right, so the record needs at least two data entries.
            var testRecord = dpSessionManager.SelectedSession.Test[TestManager.Instance().Index];
            dpGraphs1.SetProbeResult(EarSide.Left, testRecord.Data[0].Measured.ProbeCorrelation, testRecord.Data[0].PrivateData.ProbeData.MeasurementData);
            dpGraphs1.SetProbeResult(EarSide.Right, testRecord.Data[1].Measured.ProbeCorrelation, testRecord.Data[1].PrivateData.ProbeData.MeasurementData);
        }

        private void checkBoxSummary_CheckStateChanged(object sender, EventArgs args)
        {
            if (initializing) { return; }

            // This mirrors the dual-view handler. Checking summary while dual view is on unchecks
            // dual view, and that raises the dual-view handler.
            if (this.checkBoxSummary.Checked && this.checkBoxDualView.Checked)
            {
                this.checkBoxDualView.Checked = false;
            }

            Settings.Default.ShowSummaryView = this.checkBoxSummary.Checked;
            Settings.Default.Save();

            this.DisplayLogic();

            var testRecord = dpSessionManager.SelectedSession.Test[TestManager.Instance().Index];
            dpGraphs1.SetProbeResult(EarSide.Left, testRecord.Data[0].Measured.ProbeCorrelation, testRecord.Data[0].PrivateData.ProbeData.MeasurementData);
            dpGraphs1.SetProbeResult(EarSide.Right, testRecord.Data[1].Measured.ProbeCorrelation, testRecord.Data[1].PrivateData.ProbeData.MeasurementData);
        }

        /// <summary>
        /// A norm category change is saved, passed to the logic manager and followed by reloading
        /// norm data. The percentile handlers below only save and pass their value on.
        /// </summary>
        private void dpGraphs1_NormDataChanged(object sender, NormCategory category)
        {
            Settings.Default.SelectedNormCategory = category;
            Settings.Default.Save();
            this.logicManager.SelectedNormCategory = category;

            this.InitializeNormData();
        }

        private void dpGraphs1_LowerPercentileChanged(object sender, NormDataPercentile percentile)
        {
            Settings.Default.SelectedLowerPercentile = percentile;
            Settings.Default.Save();
            this.logicManager.LowerPercentile = percentile;
        }

        private void dpGraphs1_UpperPercentileChanged(object sender, NormDataPercentile percentile)
        {
            Settings.Default.SelectedUpperPercentile = percentile;
            Settings.Default.Save();
            this.logicManager.UpperPercentile = percentile;
        }

        private void vuSliderRejectionLevel_ValueChanged(object sender, EventArgs args)
        {
            // The logic manager gets every slider value, even during initialization. Only changes
            // made after initialization mark the level as changed for later test picks.
            this.logicManager.SetRejectionLevel(this.vuSliderRejectionLevel.Value);

            if (!initializing)
            {
                rejectionLevelHasChanged = true;
            }
        }

        private void vuSliderRejectionLevel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs args)
        {
            // Arrow keys are handed to ProcessCmdKey with an empty Message. Every key is then
            // flagged as an input key, so the slider receives it instead of normal focus
            // navigation.
            if (args.KeyCode == Keys.Up || args.KeyCode == Keys.Down || args.KeyCode == Keys.Left || args.KeyCode == Keys.Right)
            {
                var m = new Message();
                ProcessCmdKey(ref m, args.KeyData);
            }
            args.IsInputKey = true;
        }

        private void checkBoxRLOff_CheckStateChanged(object sender, EventArgs args)
        {
            this.logicManager.SetRejectionLevelOff(this.checkBoxRLOff.Checked);
        }

        private void iconButtonSetup_Click(object sender, EventArgs args)
        {
            if (args != null && args.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)args).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Right- and middle-clicks are filtered out above, as in the pause handler. Any other
            // activation enters temporary setup.
            this.EnterTemporarySetup();
        }

        private void OnHoverTimerTick(object sender, EventArgs args)
        {
            // The timer is disabled first, so each hover shows the info panel once, placed 10
            // pixels right of and 20 pixels below the cursor.
            hoverTimer.Enabled = false;
            var pos = Cursor.Position;
            pos.Offset(10, 20);
            this.testInfo.Location = pos;
            this.testInfo.Show();
        }

        /// <summary>
        /// Performs the export from the "Export Session..."-menu item. Also initializes the
        /// save-as file dialog and saves to selected file.
        /// </summary>
        private void Export()
        {
            // Cancelling the dialog ends the export. The dialog call is outside the try, while any
            // exception from building or writing the session shows one generic error message.
            SaveFileDialog sd = ZALNERO.SuiteCommon.SuiteData.Tools.GetSaveXmlFileDialog(SuiteResources.ExportCurrentSessionHeader);

            if (sd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                IExportHelpers h = Tools.GetExportHelper(this.configuration, this.suiteControl.Database.SelectedPatient, true);
                // The exported session takes its name from the selected session's protocol name
                // and is filled from the session manager before it is written to the chosen file.
                ISession session = h.NewSession(ModuleId.Session);
                session.Name = dpSessionManager.SelectedSession.ProtocolName;

                dpSessionManager.SaveISession(session, false);
                Tools.ExportSession(h, session, sd.FileName);
            }
            catch
            {
                ZALNERO.Common.UI.MessageBox.Show(this, Resources.ErrorSavingSession, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void Save()
        {
            // Simulated data is refused unless a switch to simulation is under way or the session
            // allows saving simulation data.
            if (!this.changingToSimulation && this.logicManager.IsSimulated && !Session.CanSaveSimulationData)
            {
                ZALNERO.Common.UI.MessageBox.Show(this, Resources.UnableToSaveDataInSimulationMode, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // saveIsActive stays true for the whole save and is reset in finally, including on the
            // no-data return below.
            this.saveIsActive = true;

            try
            {
                // The protocol name is read before the combo box gets a new data source. It is the
                // fallback selection when no original protocol was kept.
                var oldProtocolName = ((ProtocolSettings)comboBoxProtocols.SelectedItem).Name;

                if (this.dpSessionManager.SelectedSession.HasData(EarSide.Both))
                {
                    ZALNERO.Common.UI.Splash.ShowSplash(Resources.Saving, null, SplashSize.Large);
                    this.SaveSession(true);
                    ZALNERO.Common.UI.Splash.CloseSplash();
                }
                else
                {
                    // Without data, nothing is saved, and the temporary protocol and added points
                    // stay in place.
                    return;
                }

                this.RemoveAdditionalTestPoints();

                this.comboBoxProtocols.DataSource = this.protocolSettingsCollection.GetStandardProtocolBindingList();
                this.comboBoxProtocols.Text = this.logicManager.OriginalProtocol != null ? this.logicManager.OriginalProtocol.Name : oldProtocolName;

                // The original protocol, or else the combo box selection, is loaded into the test
                // manager and both ears, and the test records are rebuilt from it.
                var ps = this.logicManager.OriginalProtocol ?? (ProtocolSettings)this.comboBoxProtocols.SelectedItem;
                this.logicManager.LoadProtocolToTestManager(ps);
                this.protocolSettingsCollection.SetProtocolSettings(ps, EarSide.Left);
                this.protocolSettingsCollection.SetProtocolSettings(ps, EarSide.Right);
                this.dpSessionManager.CreateTestRecords(protocolSettingsCollection);

                SetForcedStart(GetForcedStartSetting(0, EarSide.Both, true), EarSide.Both);

                // Clearing OriginalProtocol means the next added point copies the current protocol
                // again as the new original.
                logicManager.OriginalProtocol = null;

                LoadTestButtons();
                this.roundButtonEar.Enabled = true;
                this.UpdateButtonState(true);
                this.iconButtonSetup.Enabled = true;
                // The temporary flag is cleared on the restored protocol, the logic manager's
                // protocol and the session settings. The restored protocol is then stored as the
                // last active one.
                ps.Temporary = false;
                LogicManager.Instance().CurrentProtocol.Temporary = false;
                this.dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = false;
                this.protocolSettingsCollection.LastActiveProtocol = ps.Guid;
                protocolSettingsCollection.Save();
            }
            finally
            {
                this.saveIsActive = false;
            }
        }

        private void CreateTemporaryProtocol(ProtocolSettings ps)
        {
            // The temporary clone is only applied when a single ear is active. With Both, only the
            // combo box is reloaded.
            if (this.logicManager.EarSide == EarSide.Left || this.logicManager.EarSide == EarSide.Right)
            {
                // The name gets "*" only when the protocol is not yet temporary, so repeated
                // additions give "Standard*" and never "Standard**".
                var clone = (ProtocolSettings)ps.Clone();
                if (!clone.Temporary)
                {
                    clone.Name += "*";
                    clone.Temporary = true;
                }

                // Disable pass/refer in temporary setup
                clone.Tests[TestManager.Instance().Index].CommonSettings.EnablePassRefer = false;

                this.protocolSettingsCollection.SetProtocolSettings(clone, this.logicManager.EarSide);
                this.logicManager.LoadProtocolToTestManager(clone);
            }
            this.LoadCurrentProtocolToComboBox();
        }

        private void SelectCurrentSession()
        {
            // Calls from other threads are sent back to the UI thread through Invoke before the
            // list is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.SelectCurrentSession));
                return;
            }
            // An empty session list leaves the selection and the historic flag unchanged.
            // Otherwise the first entry is selected and the test manager is set to non-historic.
            if (sessionListControl1.GetItemCount() > 0)
            {
                this.sessionListControl1.SelectedIndex = 0;

                TestManager.Instance().IsHistoric = false;
            }
        }




        /// <summary>
        /// The saved states are a stack, not a toggle. Disabling pushes each control's state and
        /// disables it. Enabling with nothing saved does nothing.
        /// </summary>
        private void UpdateButtonState(bool enabled)
        {
            if (enabled)
            {
                if (this.buttonStates.Count == 0)
                {
                    return;
                }
            }

            // Enabling reads the saved states from the start. After two disables in a row, the
            // enable restores the states from the first one, then clears the list.
            this.buttonStatesIndex = 0;
            SetState(this.roundButtonEar, enabled);
            SetState(this.iconButtonSetup, enabled);
            SetState(this.iconButtonSave, enabled);
            SetState(this.iconButtonReport, enabled);
            SetState(this.iconButtonPrint, enabled);
            SetState(this.iconButtonExit, enabled);

            // Forced start follows only whether a test is running, not the enabled argument.
            this.checkBoxForcedStart.Enabled = !this.logicManager.GetTestManager.IsRunning;

            if (enabled)
            {
                // After a restore, Save depends only on unsaved data. Print is enabled for a
                // non-current session, or for the current one with unsaved data.
                this.iconButtonSave.Enabled = this.HasUnsavedData;
                this.iconButtonPrint.Enabled = !this.dpSessionManager.IsSelectedCurrent() || (this.dpSessionManager.IsSelectedCurrent() && this.HasUnsavedData);
            }


            // While e is null, these four controls follow the enabled argument. Otherwise four
            // controls are forced on whatever the argument is.
            if (this.e == null)
            {
                this.roundButtonEar.Enabled = enabled;
                this.menuToolStripMenuItem.Enabled = enabled;
                this.comboBoxProtocols.Enabled = enabled;
                this.sessionListControl1.Enabled = enabled;
            }
            else
            {
                // These needs to be set when the application is shutting down
                this.roundButtonEar.Enabled = true;
                this.iconButtonSetup.Enabled = true;
                this.iconButtonExit.Enabled = true;
                this.iconButtonReport.Enabled = true;
            }

            this.UpdatePressureRadioButtons();

            this.UpdatePauseButtonState();

            this.UpdateStartButton();

            if (enabled)
            {
                this.buttonStates.Clear();
            }
        }

        private void UpdatePressureRadioButtons()
        {
            // isHistoricMode is true when the first session entry or nothing is selected, meaning
            // index 0 or -1.
            var isHistoricMode = sessionListControl1.SelectedIndex <= 0;
            var isConnected = this.hardware != null && this.hardware.ConnectionType != ZALNERO.Common.GeneralHardware.ConnectionType.None;
            var hasLicense = licenseHolder.HasLicenseToEditPeakPressure;
            var currentTestHasData = dpSessionManager.CurrentTestHasData(this.logicManager.EarSide);

            // The peak and ambient buttons are enabled only when all five conditions hold
            // together. Otherwise both are disabled.
            if (isHistoricMode && isConnected && hasLicense && !currentTestHasData && !this.logicManager.GetTestManager.IsRunning)
            {
                this.radioButtonPeak.Enabled = true;
                this.radioButtonAmbient.Enabled = true;
            }
            else
            {
                this.radioButtonAmbient.Enabled = false;
                this.radioButtonPeak.Enabled = false;
            }

            // If Peak is checked but cannot be edited under the license, Ambient is enabled again
            // for every suite except one named suite, so the user can still pick Ambient.
            if (!this.radioButtonAmbient.Enabled)
            {
                if (this.radioButtonPeak.Checked)
                {
                    if (!this.licenseHolder.HasLicenseToEditPeakPressure)
                    {
                        if (suiteControl.Configuration.SuiteName != "ZALNERO OAE Suite")
                        {
                            this.radioButtonAmbient.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The test buttons' enabled state is untouched. Only the flag that makes clicks on them
        /// ignored is set.
        /// </summary>
        private void UpdateTestButtonState(bool enable)
        {
            ignoreTestButtonClick = !enable;
        }

        /// <summary>
        /// Restore works by position. Enabling with saved states left takes the next saved value.
        /// Otherwise the control's current state is pushed and the new state applied, which
        /// includes enabling with the list already used up.
        /// </summary>
        private void SetState(Control control, bool state)
        {
            if (state && this.buttonStatesIndex < this.buttonStates.Count)
            {
                control.Enabled = this.buttonStates[this.buttonStatesIndex++];
            }
            else
            {
                this.buttonStates.Add(control.Enabled);
                control.Enabled = state;
            }
        }

        private void PasswordProtect(bool protect)
        {
            // Every item is enabled first and unlock disabled, so the protect argument has no
            // effect without a password.
            this.unlockProtectionToolStripMenuItem.Enabled = false;

            protocolSetupToolStripMenuItem.Enabled = true;
            generalSetupToolStripMenuItem.Enabled = true;
            showHideProtocolsToolStripMenuItem.Enabled = true;
            templateSetupToolStripMenuItem.Enabled = true;
            userGuideSetupToolStripMenuItem.Enabled = true;

            // With a password set, protecting enables Unlock and disables the five setup items.
            // Unprotecting reverses this.
            if (! string.IsNullOrEmpty(this.suiteControl.SuiteSetting.Password))
            {
                this.unlockProtectionToolStripMenuItem.Enabled = protect;
                this.protocolSetupToolStripMenuItem.Enabled = !protect;
                this.generalSetupToolStripMenuItem.Enabled = !protect;
                this.showHideProtocolsToolStripMenuItem.Enabled = !protect;
                this.templateSetupToolStripMenuItem.Enabled = !protect;
                this.userGuideSetupToolStripMenuItem.Enabled = !protect;
            }

        }

        /// <summary>
        /// The advanced flag is saved inverted as ShowSimpleView, and the layout is rebuilt
        /// straight away from that setting.
        /// </summary>
        private void SetView(bool advanced)
        {
            Settings.Default.ShowSimpleView = !advanced;
            Settings.Default.Save();
            this.UpdateLayout();
        } 
    }
}
