/*
 * Runs the TE tests from the screen: it builds one button per test of the shown session, starts
 * and stops tests, switches the ear, and lays the graphs out for the chosen test. The test
 * manager's events (protocol loaded, index change, start, running data, bulk data, probe status,
 * end, session loaded) arrive here and are re-posted to the UI thread with BeginInvoke before any
 * control is touched. A start goes from StartButtonClick to testManager.StartTest, then
 * testManager_onStartTest locks the controls, and testManager_onEndTest unlocks them and may start
 * the next ticked test. The test buttons' Tag holds the test index, and NextTestToRun, the button
 * handlers and the index-change handler all rely on it; protocolRunning and startTestInvoked are
 * shared between the start and end paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using ModuleResources = ZALNERO.TEOAE.TECommon.Properties.Resources;
using ProbeStatus = ZALNERO.Common.GeneralHardware.TEOAE.ProbeStatus;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;
using TestStatus = ZALNERO.TEOAE.TECommon.TestStatus;

namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// The TE screen running its tests: the test buttons, the start, stop and ear buttons, and what
    /// the screen does when the test manager starts or ends a test or sends its data.
    /// </summary>
    public partial class TEMainUI
    {
        private delegate void OnUpdateSessionListCheckboxesDelegate();

        /// <summary>
        /// The tests of a protocol run from StartProtocol, ending with ProtocolEnded.
        /// </summary>
        private bool protocolRunning;

        /// <summary>
        /// Builds the long-press logic only on the first load, so its two handlers are never
        /// subscribed twice if Load is raised again, then loads the buttons, layout and start
        /// button.
        /// </summary>
        private void TEMainUI_Load(object sender, EventArgs e)
        {
            if (longpressLogic == null)
            {
                longpressLogic = new LongPressButtonLogic();
                longpressLogic.OnTogglePETubes += LongpressLogic_onTogglePETubes;
                longpressLogic.OnLongPressActivate += LongpressLogicOnOnLongPressActivate;
            }

            initializing = false;
            LoadTestButtons();
            SetTableLayout();
            UpdateStartButton();
        }

        /// <summary>
        /// Starts the selected test in the current ear, or stops the running one.
        /// </summary>
        private void StartButtonClick()
        {
            // Called from the protocol and end-of-test paths as well as the UI; off the UI thread
            // the call is re-posted with BeginInvoke and this call returns at once.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(StartButtonClick));
                return;
            }

            // While a test is in any state other than Ended, the same button stops it;
            // StopTest(false) shows no error text.
            if (testManager.TestStatus != TestStatus.Ended)
            {
                StopTest(false);
                return;
            }

            // A start needs an enabled button and the current session (list index 0 or none),
            // never a stored one.
            if (!startButton1.Enabled || !IsCurrentSessionSelected())
            {
                return;
            }

            // Only Left or Right is copied to the test manager; any other ear value leaves the
            // manager's ear unchanged.
            if (earSettings != null && (earSettings.CurrentEarSide == EarSide.Left || earSettings.CurrentEarSide == EarSide.Right))
            {
                testManager.EarSide = earSettings.CurrentEarSide;
            }

            // Set before StartTest so it is already true during the call; it is cleared here on
            // failure or in testManager_onStartTest on success.
            startTestInvoked = true;
            if (!testManager.StartTest())
            {
                startTestInvoked = false;
                UpdateProbeStatus(StatusLED.StatusColors.Red, ModuleResources.String_TestNotStarted);
            }
        }

        /// <summary>
        /// Stops the running test; a stop for an instrument error says so.
        /// </summary>
        private void StopTest(bool byError)
        {
            testManager.StopTest();
            if (byError)
            {
                UpdateProbeStatus(StatusLED.StatusColors.Red, SuiteResources.HardwareException);
            }
        }

        /// <summary>
        /// Ordered by the Tag, the test index, not by their order in the panel; a Tag that is not
        /// an int makes the cast throw.
        /// </summary>
        private IEnumerable<TestButton> GetTestButtons()
        {
            return scrollPanelTests.Controls.OfType<TestButton>().OrderBy(button => (int)button.Tag);
        }

        /// <summary>
        /// Makes a button per test of the session on screen, the current test active, each ticked
        /// to run and marked when it has data for the ear.
        /// </summary>
        private void LoadTestButtons()
        {
            // A historic view reads the loaded session, otherwise the current one; the same choice
            // is made in the other lookups below.
            TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            scrollPanelTests.SuspendLayout();
            // The list is copied first because removing controls while enumerating Controls would
            // change the collection; the Click handler is removed so disposed buttons keep no
            // reference to the screen.
            foreach (TestButton button in GetTestButtons().ToList())
            {
                button.Click -= OnTestButtonClick;
                scrollPanelTests.Controls.Remove(button);
                button.Dispose();
            }

            var buttons = new List<TestButton>();
            if (session != null)
            {
                for (int i = 0; i < session.Tests.Count; i++)
                {
                    // In a historic session only tests with data for either ear can be picked; in
                    // the current session every test is enabled.
                    var button = new TestButton
                    {
                        Text = session.Tests[i].Name,
                        Tag = i,
                        Checked = true,
                        Dock = DockStyle.Top,
                        BackColor = EarColor(testManager.EarSide),
                        HasDataChecked = session.Tests[i].HasData(testManager.EarSide),
                        Enabled = !testManager.IsHistoric || session.Tests[i].HasData(EarSide.Both)
                    };
                    button.Click += OnTestButtonClick;
                    buttons.Add(button);
                }
            }

            // Added in reverse because docked-top controls added later sit above earlier ones, so
            // test 0 ends up at the top.
            for (int i = buttons.Count - 1; i >= 0; i--)
            {
                scrollPanelTests.Controls.Add(buttons[i]);
            }

            // Only the button whose Tag equals the current index is active; with index -1 none is.
            int index = testManager.CurrentTestIndex;
            foreach (TestButton button in buttons)
            {
                button.Active = (int)button.Tag == index;
            }

            scrollPanelTests.ResumeLayout();
            UpdateStartButton();
        }

        /// <summary>
        /// Shows the test of the button clicked; not while a test runs.
        /// </summary>
        private void OnTestButtonClick(object sender, EventArgs e)
        {
            // Clicks while a test runs are ignored, even though the panel is also disabled then.
            var button = sender as TestButton;
            if (button == null || testManager.TestStatus != TestStatus.Ended)
            {
                return;
            }

            foreach (TestButton other in GetTestButtons())
            {
                other.Active = other == button;
            }

            // The buttons' Active state is set here before the index changes, so the clicked
            // button shows at once.
            testManager.CurrentTestIndex = (int)button.Tag;
        }

        /// <summary>
        /// Marks the test buttons whose test has data for the ear shown (for either ear when asked).
        /// </summary>
        private void UpdateTestButtonsCheckmarks(bool bothEars)
        {
            TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            foreach (TestButton button in GetTestButtons())
            {
                // The bound check keeps buttons of a longer session from reading past the end of a
                // shorter one; such buttons show no data mark.
                int index = (int)button.Tag;
                button.BackColor = EarColor(testManager.EarSide);
                button.HasDataChecked = session != null && index < session.Tests.Count && session.Tests[index].HasData(bothEars ? EarSide.Both : testManager.EarSide);
            }
        }

        /// <summary>
        /// The colour of the ear tested: the active test's button has it.
        /// </summary>
        private static System.Drawing.Color EarColor(EarSide side)
        {
            // Any side but Left, Both included, gets red.
            return side == EarSide.Left ? Colors.Blue : Colors.Red;
        }

        private bool IsCurrentSessionSelected()
        {
            // Index 0 and -1 (nothing selected) both count as the current session; every higher
            // entry is a stored session.
            return sessionListControl1.SelectedIndex <= 0;
        }

        /// <summary>
        /// Tests the ear from now on: the views and buttons show it (once the screen has been shown
        /// and made its session; another module's screen may change the ear before). Not while a
        /// test runs.
        /// </summary>
        private void SetEarside(EarSide side)
        {
            // Both or any other value is ignored, as is a change while a test runs.
            if (side != EarSide.Left && side != EarSide.Right)
            {
                return;
            }

            if (testManager.TestStatus != TestStatus.Ended)
            {
                return;
            }

            // The manager's ear is set even before the screen is initiated; the controls are only
            // updated once it is.
            testManager.EarSide = side;
            if (!initiated)
            {
                return;
            }

            roundButtonEar.Text = side == EarSide.Left ? SuiteResources.Left : SuiteResources.Right;
            roundButtonEar.Checked = side == EarSide.Left;
            probeView1.SetEar(side);
            echoView1.EarSide = side;
            SetTableLayout();
            UpdateTestButtonsCheckmarks(false);
            UpdateSummaries();
            // The time and sweep text is only refreshed when a test is selected.
            if (testManager.CurrentTestIndex >= 0)
            {
                progressIndicatorTest.Text = GetTimeSweeps();
            }

            // Math.Max maps index -1 to test 0, so the forced-start setting is always read from an
            // existing slot.
            SetForcedStart(GetForcedStartSetting(Math.Max(0, testManager.CurrentTestIndex), side, false), side);
        }

        private void roundButtonEar_Click(object sender, EventArgs e)
        {
            if (testManager.TestStatus != TestStatus.Ended)
            {
                return;
            }

            // Toggles the ear; with ear settings present the change goes through them and
            // SetEarside is not called here.
            EarSide next = testManager.EarSide == EarSide.Left ? EarSide.Right : EarSide.Left;
            if (earSettings != null)
            {
                earSettings.CurrentEarSide = next;
            }
            else
            {
                SetEarside(next);
            }
        }

        /// <summary>
        /// Lays the graphs out for the test: both ears or the current one, the probe view rows the
        /// test shows, and the summary column when it is switched on.
        /// </summary>
        private void SetTableLayout()
        {
            TestSettings settings = CurrentTestSettings();
            // The dual check box always shows both ears; otherwise the test's ViewBothEar does,
            // but not while the summary column is on. Example: ViewBothEar true and summary
            // checked gives one ear unless dual is checked.
            bool dual = checkBoxDualView.Checked || (settings != null && settings.ViewBothEar && !checkBoxSummary.Checked);
            ProbeViewType probeViewType = ProbeViewType.Both;
            bool showProbeView = true;
            if (settings != null)
            {
                // Without settings, or for any other view type, both probe rows are shown.
                switch (settings.ViewType)
                {
                    case TECommon.ViewType.OnlyTE:
                        probeViewType = ProbeViewType.ProbeCheck;
                        break;
                    case TECommon.ViewType.OnlyWaveform:
                        probeViewType = ProbeViewType.ResponseView;
                        break;
                    case TECommon.ViewType.None:
                        showProbeView = false;
                        break;
                }
            }

            probeView1.SetDualView(dual);
            probeView1.SetCurveView(probeViewType);
            echoView1.DualView = dual;
            // Graph rows split 55/45 with the probe view or 0/100 without it; the count check
            // keeps a missing row style from throwing.
            if (tableLayoutPanelGraphs.RowStyles.Count > 1)
            {
                tableLayoutPanelGraphs.RowStyles[0].Height = showProbeView ? 55 : 0;
                tableLayoutPanelGraphs.RowStyles[1].Height = showProbeView ? 45 : 100;
            }

            if (tableLayoutPanelAll.ColumnStyles.Count > 1)
            {
                // The summary column takes 30 of 100 when checked, otherwise 0.
                tableLayoutPanelAll.ColumnStyles[0].Width = checkBoxSummary.Checked ? 70 : 100;
                tableLayoutPanelAll.ColumnStyles[1].Width = checkBoxSummary.Checked ? 30 : 0;
            }

            probeView1.SetTableLayout();
            echoView1.SetTableLayout();
            echoView1.UpdateBarView();
        }

        private TestSettings CurrentTestSettings()
        {
            TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            int index = testManager.CurrentTestIndex;
            // Null when no session is shown or the index is -1 or past the end; callers check for
            // null.
            return session != null && index >= 0 && index < session.Tests.Count ? session.Tests[index].Settings : null;
        }

        private TETest CurrentTest()
        {
            TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            int index = testManager.CurrentTestIndex;
            return session != null && index >= 0 && index < session.Tests.Count ? session.Tests[index] : null;
        }

        private void UpdateSummaries()
        {
            TETest test = CurrentTest();
            testSummaryTable1.SetTest(test);
            bandSummaryTable1.SetTest(test, testManager.EarSide);
        }

        private void UpdateProbeStatus(StatusLED.StatusColors color, string text)
        {
            statusLED1.StatusColor = color;
            labelProbeStatus.Text = text;
        }

        /// <summary>
        /// After a protocol loads, the buttons, start button and pressure controls are rebuilt for
        /// its tests.
        /// </summary>
        private void testManager_ProtocolLoaded()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(testManager_ProtocolLoaded));
                return;
            }

            LoadTestButtons();
            UpdateStartButton();
            UpdatePressureControls(null);
        }

        private void testManager_TestIndexChange(int index, bool keepUISettings)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_TestIndexChange(index, keepUISettings)));
                return;
            }

            foreach (TestButton button in GetTestButtons())
            {
                button.Active = (int)button.Tag == index;
            }

            TestSettings settings = CurrentTestSettings();
            if (settings != null)
            {
                echoView1.LoadSettings(settings);
                // The echo view type is reset from the test only when neither the caller nor the
                // screen keeps the user's view choice.
                if (!keepUISettings && !keepUserViewSettings)
                {
                    echoView1.ViewType = settings.EchoViewType;
                }

                vuSliderRejectionLevel.Value = settings.MaxNoiseLevel;
                progressIndicatorTest.Text = GetTimeSweeps();
            }

            echoView1.UpdateTest();
            SetTableLayout();
            UpdateSummaries();
            UpdatePressureControls(null);
            UpdateStartButton();
        }

        private void testManager_onStartTest(bool extend)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_onStartTest(extend)));
                return;
            }

            // The start succeeded, so the flag set in StartButtonClick is cleared.
            startTestInvoked = false;
            timerClick = false;
            hasBeenTestedOnce = true;
            // An extended test keeps its curves; a new one clears the current ear's curves in both
            // views.
            if (!extend)
            {
                echoView1.Clear(testManager.EarSide);
                probeView1.Clear(testManager.EarSide, false);
            }

            // Locks protocol, ear, setup, save, print, session list and test buttons during the
            // run; testManager_onEndTest unlocks them, save and print only when there is data.
            startButton1.Text = SuiteResources.MeasurementButtonStop;
            pauseButton1.Text = SuiteResources.MeasurementButtonPause;
            pauseButton1.Enabled = true;
            progressIndicatorTest.Active = true;
            comboBoxProtocols.Enabled = false;
            roundButtonEar.Enabled = false;
            iconButtonSetup.Enabled = false;
            iconButtonSave.Enabled = false;
            iconButtonPrint.Enabled = false;
            sessionListControl1.Enabled = false;
            scrollPanelTests.Enabled = false;
            UpdateProbeStatus(StatusLED.StatusColors.Green, ModuleResources.String_Testing);
        }

        private void testManager_onRunningData(RunningData runningData)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_onRunningData(runningData)));
                return;
            }

            // Data arriving after the end or with no test selected is dropped.
            if (testManager.TestStatus == TestStatus.Ended || testManager.CurrentTestIndex < 0)
            {
                return;
            }

            progressIndicatorTest.Text = GetTimeSweeps();
            // The pressure is cut to an int and clamped to the meter's range: for a meter from 0
            // to 400, a reading of 450 shows 400.
            leakMeter1.Value = Math.Max(leakMeter1.Minimum, Math.Min(leakMeter1.Maximum, (int)runningData.peakPressure));
            TestSettings settings = CurrentTestSettings();
            // The stimulus check is skipped with no tolerance, a forced start or no stimulus level
            // yet. Example: level 80, tolerance 3: 84 differs by 4 and shows the dialog, 82 hides
            // it.
            if (settings != null && settings.StimulusTolerance > 0 && !testManager.ForcedStart && runningData.stimLevel > 0)
            {
                if (Math.Abs(runningData.stimLevel - settings.StimulusLevel) > settings.StimulusTolerance)
                {
                    ShowExceededDialog();
                }
                else
                {
                    HideExceededDialog();
                }
            }
        }

        private void testManager_onBulkData(int testIndex)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_onBulkData(testIndex)));
                return;
            }

            // Bulk data for a test other than the one shown only updates nothing here.
            if (testIndex != testManager.CurrentTestIndex)
            {
                return;
            }

            UpdateTestButtonsCheckmarks(false);
            UpdateSummaries();
        }

        private void testManager_onProbeStatus(ProbeStatus probeStatus)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_onProbeStatus(probeStatus)));
                return;
            }

            lastProbeStatus = probeStatus;
            // OK and completed check states show green, a missing probe or box red, every other
            // state yellow; the text is the enum name.
            switch (probeStatus)
            {
                case ProbeStatus.ProbeOk:
                case ProbeStatus.CavityCheckClosedCavity:
                case ProbeStatus.ToneCheckStabilityTestDone:
                case ProbeStatus.ToneCheckWaveRepTestDone:
                    UpdateProbeStatus(StatusLED.StatusColors.Green, probeStatus.ToString());
                    break;
                case ProbeStatus.ProbeNotFound:
                case ProbeStatus.ShouldBoxNotFound:
                    UpdateProbeStatus(StatusLED.StatusColors.Red, probeStatus.ToString());
                    break;
                default:
                    UpdateProbeStatus(StatusLED.StatusColors.Yellow, probeStatus.ToString());
                    break;
            }
        }

        /// <summary>
        /// The test ended: the screen goes back to rest, shows the result, and runs the next ticked
        /// test set to run by itself (or the next of a protocol run).
        /// </summary>
        private void testManager_onEndTest(EndTestData endTestData)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_onEndTest(endTestData)));
                return;
            }

            HideExceededDialog();
            startButton1.Text = ModuleResources.Str_Start;
            pauseButton1.Text = SuiteResources.MeasurementButtonPause;
            pauseButton1.Enabled = false;
            progressIndicatorTest.Active = false;
            comboBoxProtocols.Enabled = true;
            roundButtonEar.Enabled = true;
            iconButtonSetup.Enabled = true;
            sessionListControl1.Enabled = true;
            scrollPanelTests.Enabled = true;
            progressIndicatorTest.Text = GetTimeSweeps();
            UpdateTestButtonsCheckmarks(false);
            UpdateSummaries();
            echoView1.UpdateTest();
            // Save and print look at the current session for either ear, not the loaded one; save
            // also needs CanSave.
            bool hasData = testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both);
            iconButtonSave.Enabled = hasData && testManager.DataManagerObj.CurrentSession.CanSave(EarSide.Both);
            iconButtonPrint.Enabled = hasData;
            printPreviewToolStripMenuItem.Enabled = hasData;
            UpdateProbeStatus(StatusLED.StatusColors.Gray, ModuleResources.String_TestEnded);
            UpdateStartButton();
            // Raised with TestCompletion at every end, before deciding on a next test.
            TestEnded?.Invoke(StopReason.TestCompletion);

            TETest test = CurrentTest();
            // A manual stop or no test ends a protocol run as not completed and starts nothing.
            if (test == null || test.ManualStop)
            {
                EndProtocolRun(false);
                return;
            }

            // No further ticked test ends a protocol run as completed.
            int next = NextTestToRun(testManager.CurrentTestIndex);
            if (next < 0)
            {
                EndProtocolRun(true);
                return;
            }

            TETest nextTest = testManager.DataManagerObj.CurrentSession.Tests[next];
            // The status is Ended by now, so StartButtonClick starts rather than stops; the next
            // test runs in a protocol run or when its AutoRun is set.
            if (protocolRunning || nextTest.Settings.AutoRun)
            {
                testManager.CurrentTestIndex = next;
                StartButtonClick();
            }
        }

        /// <summary>
        /// The ticked test after the index; -1 when there is none.
        /// </summary>
        private int NextTestToRun(int index)
        {
            // The buttons are ordered by index, so this is the lowest ticked, enabled test after
            // the index. Example: index 1, test 2 unticked, test 3 ticked gives 3.
            TestButton next = GetTestButtons().FirstOrDefault(button => (int)button.Tag > index && button.Checked && button.Enabled);
            return next == null ? -1 : (int)next.Tag;
        }

        private void EndProtocolRun(bool completed)
        {
            // The flag is cleared first, so ProtocolEnded is raised at most once per run.
            if (protocolRunning)
            {
                protocolRunning = false;
                ProtocolEnded?.Invoke(completed);
            }
        }

        private void testManager_onSessionLoaded(bool iscurrent)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => testManager_onSessionLoaded(iscurrent)));
                return;
            }

            LoadTestButtons();
            // An index of -1 or past the shown session's last test falls back to test 0.
            if (testManager.CurrentTestIndex < 0 || !IsIndexInShownSession(testManager.CurrentTestIndex))
            {
                testManager.CurrentTestIndex = 0;
            }
            else
            {
                testManager.CurrentTestIndex = testManager.CurrentTestIndex;
            }

            UpdateStartButton();
        }

        private bool IsIndexInShownSession(int index)
        {
            TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            // Only the upper bound is checked; the caller checks for a negative index.
            return session != null && index < session.Tests.Count;
        }

        /// <summary>
        /// Runs the named protocol's ticked tests in the ear, one after the other.
        /// </summary>
        public void StartProtocol(EarSide side, string protocolName)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => StartProtocol(side, protocolName)));
                return;
            }

            // The protocol's index among the visible protocols is also used as the combo box
            // index, so both lists must be in the same order.
            int index = testManager.SettingHolderObj.GetVisibleProtocols().FindIndex(protocol => protocol.Name == protocolName);
            // An unknown protocol or a running test reports a failed run at once.
            if (index < 0 || testManager.TestStatus != TestStatus.Ended)
            {
                ProtocolEnded?.Invoke(false);
                return;
            }

            comboBoxProtocols.SelectedIndex = index;
            if (earSettings != null)
            {
                earSettings.CurrentEarSide = side;
            }

            SetEarside(side);
            // Index -1 gives the first ticked, enabled test; none ends the run as failed.
            int first = NextTestToRun(-1);
            if (first < 0)
            {
                ProtocolEnded?.Invoke(false);
                return;
            }

            // Set before the start so testManager_onEndTest chains the protocol's remaining tests.
            protocolRunning = true;
            testManager.CurrentTestIndex = first;
            StartButtonClick();
        }
    }
}
