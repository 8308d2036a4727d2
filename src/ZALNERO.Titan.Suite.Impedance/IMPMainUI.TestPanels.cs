/*
 * Builds and switches the impedance test screens for the loaded protocol, and reacts to test start
 * and end signals. LoadSettings resets the screen and turns saved layout placeholders into live
 * graph controls with CheckForEmptyControl. It then creates one manual settings control per
 * supported test type and builds the test button list, whose Tag strings carry test indexes back
 * to the click and auto-run handlers. The start, done and sub-test done handlers may arrive off
 * the UI thread, so each re-posts itself with BeginInvoke before touching controls. LoadPanel
 * swaps the active layout into mainPanel, deactivating the outgoing controls and activating the
 * incoming ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ImpCommon;
using ImpTestUI;
using ImpTestUI.ReflexMatrixControl;
using ImpTestUI.WBT;
using ZALNERO.Common.UI;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.Main;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using TableLayoutPanel = ZALNERO.Common.UI.TableLayoutPanel;
using UserControl = System.Windows.Forms.UserControl;

namespace ZALNERO.Titan.Suite.Impedance
{
    public partial class IMPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged,
        ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined, IModuleUi, ISessionAutoSave
    {
        private void SendProtocolStateToHHU()
        {
            // While a test is running this does nothing, so the LED and probe monitor are left
            // alone until the run ends.
            if (logicManager.TestState == TitanTestState.Running)
            {
                return;
            }

            var ledControl = hardware.GetInterface<ILedControl>();

            // Both the probe monitor and the LED interface are optional, and without either one
            // there is nothing to signal.
            if (probeStatusMonitor == null || ledControl == null)
            {
                return;
            }

            // Left ear shows blue; any other ear side shows red.
            var color = logicManager.Earside == EarSide.Left ? Color.Blue : Color.Red;
            var mainUiCultureInfo =
                CultureInfo.GetCultureInfoByIetfLanguageTag(suiteControl.SuiteSetting.Language);
            var defaultCulture = CultureInfo.GetCultureInfoByIetfLanguageTag("zh-Hans");

            // Under lockObject the monitor is stopped, diode 0 is set ten times with 50 ms pauses,
            // and the monitor is restarted as Listen. This blocks the calling thread, which is the
            // UI thread when called from OnDoneDelegate, for about half a second.
            lock (lockObject)
            {
                probeStatusMonitor.Stop();

                for (var i = 0; i < 10; i++)
                {
                    ledControl.SetSingleColoredDiode(0, LedState.On, color.ToArgb());
                    Thread.Sleep(50);
                }

                probeStatusMonitor.Type = ProbeStatusType.Listen;
                probeStatusMonitor.Start();
            }
        }

        private void OnStartDelegate(int index)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the caller does
            // not wait for the click to run.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => { OnStartDelegate(index); }));
                return;
            }

            // The index is a position in the button list. An index past the end gives null and
            // nothing is clicked.
            var testButton = GetTestButtons().ElementAtOrDefault(index);
            if (testButton != null)
            {
                OnTestClick(testButton, null);
            }
        }

        private void OnDoneDelegate(int index)
        {
            if (InvokeRequired)
            {
                var method = new DoneDelegate(OnDoneDelegate);
                BeginInvoke(method, new object[] { index });
                return;
            }

            // The hotkey flag is cleared before the disposed check, so it resets even when the
            // control is already gone.
            isSelectAllHotkeys = false;

            if (IsDisposed)
            {
                return;
            }

            // The button marked comes from currentSettingsIndex, not from the index argument,
            // which only goes to EndOfTest.
            var testButton = GetTestButtons().ElementAtOrDefault(currentSettingsIndex);

            if (testButton != null)
            {
                testButton.HasDataChecked = true;
                // A button stays checked after its test only when the logic is no longer in the
                // Running state.
                if (logicManager.TestState == TitanTestState.Running)
                {
                    testButton.Checked = false;
                }
            }

            // In manual mode every button is unchecked, so no test remains queued after one
            // finishes.
            if (logicManager.ManualMode)
            {
                foreach (var button in GetTestButtons())
                {
                    button.Checked = false;
                }
            }

            logicManager.EndOfTest(index);
            UpdateStartbutton();
            if (!logicManager.ManualMode)
            {
                // The HHU LED and probe signal is sent only after automatic runs.
                SendProtocolStateToHHU();
            }

            UpdateControlsByState();

            // The combined panel is shown at the end only if the protocol asks for it and the
            // tests did not already run inside it.
            if (logicManager.TestState == TitanTestState.Test && endWithCombinedView && !runInCombinedView)
            {
                LoadPanel(combinedPanel, currentSettingsIndex);
                SetCombinedViewButton(true);
            }

            // TestEnded is raised last, after buttons, state and view are up to date.
            TestEnded?.Invoke(StopReason.TestCompletion);
        }

        private void OnSubTestDoneDelegate(int index)
        {
            if (InvokeRequired)
            {
                var nextstate = new SubTestDoneDelegate(OnSubTestDoneDelegate);
                BeginInvoke(nextstate, new object[] { index });
                return;
            }

            // The finished sub-test is reported against whichever test is currently selected.
            logicManager.EndOfSubTest(currentSettingsIndex, index);
        }

        private void Reset()
        {
            scrollPanelTests.Clear();
            // AddTestEntry increments testIndex before use, so starting at -1 makes the first
            // entry 0.
            testIndex = -1;
            foreach (var control in manualControlList)
            {
                // The null-conditional call skips the null slots that LoadSettings adds for
                // AirPulse tests.
                control?.Dispose();
            }

            manualControlList.Clear();
            typeList.Clear();

            startButton.Visible = true;

            testViews.Clear();
        }
        private void LoadSettings()
        {
            // Reset runs first, so a null settings object still leaves an empty screen.
            Reset();
            currentSettings = logicManager.CurrentSettings;

            if (currentSettings == null)
            {
                protocolComboBox.Items.Clear();
                protocolComboBox.Text = "";
                return;
            }

            TestObserver.Instance.ResetSettings();
            // Old subscriptions are dropped before CheckForEmptyControl subscribes the controls of
            // the new layout.
            UnSubscribe();

            if (currentSettings.CombinedView != null)
            {
                // The combined view is converted with TestType.Unknown, so a Tymp placeholder in
                // it becomes a plain Tymp control, not the swept tone kind.
                CheckForEmptyControl(currentSettings.CombinedView.Panel, TestType.Unknown);
                combinedPanel = currentSettings.CombinedView.Panel;
                hasCombinedView = true;
            }
            else
            {
                combinedPanel = null;
                hasCombinedView = false;
            }

            //Set ProtocolName in the protocol combobox to the current settings name
            var protocolIndex = protocolComboBox.FindStringExact(currentSettings.Name);
            // FindStringExact gives -1 when the name is missing. A non-empty name is added to the
            // list. An empty name keeps -1, which clears the selection.
            if (protocolIndex < 0 && currentSettings.Name.Length > 0)
            {
                protocolIndex = protocolComboBox.Items.Add(currentSettings.Name);
            }

            protocolComboBox.SelectedIndex = protocolIndex;

            var testSettingsList = currentSettings.TestsList;
            runInCombinedView = currentSettings.RunTestInCombinedView;
            endWithCombinedView = currentSettings.EndWithCombinedView;
            // Any session entry other than the first forces the run into the combined view when
            // the protocol ends with it.
            if (sessionComboBox.SelectedIndex != 0 && endWithCombinedView)
            {
                runInCombinedView = true;
            }
            isCombinedView = runInCombinedView;
            TableLayoutPanel tableLayoutPanel = null;
            int i;
            // tableLayoutPanel holds the previous test's panel, so consecutive tests sharing one
            // panel are converted and registered once. After the loop, i equals the test count.
            for (i = 0; i < testSettingsList.Count; i++)
            {
                if (testSettingsList[i].testView.Panel == null
                    || !testSettingsList[i].testView.Panel.Equals(tableLayoutPanel))
                {
                    if (testSettingsList[i].testView.Panel == null)
                    {
                        // A test without a panel gets an empty one, which then receives a default
                        // view below.
                        testSettingsList[i].testView.Panel = new TableLayoutPanel();
                    }
                    CheckForEmptyControl(testSettingsList[i].testView.Panel, testSettingsList[i].Testtype);

                    if (testSettingsList[i].testView.Panel.Controls.Count == 0)
                    {
                        // A default view is added only if no existing view already lists this test
                        // index.
                        if (!testViews.Any(tv => tv.AssociatedTests.IndexOf(i) >= 0))
                        {
                            AddDefaultView(testSettingsList, i);
                        }
                    }
                    else
                    {
                        testViews.Add(testSettingsList[i].testView);
                    }

                    tableLayoutPanel = testSettingsList[i].testView.Panel;
                }
            }
            iconButtonAbsorbanceExamples.Visible = false;


            // One manual control is created per test in list order. typeList receives every test
            // type, including types that get no manual control.
            foreach (var test in testSettingsList)
            {
                switch (test.Testtype)
                {
                    case TestType.Tymp:
                        var manualTymp = new ManualTympSettings();
                        manualTymp.IsRecordingChanged += (sender, isRecording) =>
                        {
                            // When the Tymp manual control stops recording, the pressure
                            // equalisation check is cleared.
                            if (!isRecording)
                            {
                                SetPECheck(false);
                            }
                        };

                        manualControlList.Add(manualTymp);
                        break;
                    case TestType.Ipsilateral:
                        var ipsilateral = new ManualReflexSettings();

                        manualControlList.Add(ipsilateral);
                        break;
                    case TestType.TDH:
                        var tdhReflex = new ManualReflexSettings();

                        manualControlList.Add(tdhReflex);
                        break;
                    case TestType.Decay:
                        manualControlList.Add(new ManualDecaySettings());
                        break;
                    case TestType.Latency:
                        manualControlList.Add(new ManualLatencySettings());
                        break;
                    case TestType.ETF1:
                        manualControlList.Add(new ManualETF1Settings());
                        break;
                    case TestType.ETF2:
                        manualControlList.Add(new ManualETF2Settings());
                        break;
                    case TestType.ETF3:
                        manualControlList.Add(new ManualETF3Settings());
                        break;
                    case TestType.SweptTone:
                        manualControlList.Add(new ManualSweptProbeSettings());
                        break;
                    case TestType.AirPulse:
                        // AirPulse has no manual settings control. A null placeholder is stored,
                        // which LoadManualControl replaces with a plain ManualUserControl.
                        manualControlList.Add(null);
                        break;
                    case TestType.AbsorbanceWithReflex:
                        var reflexAbs = new ManualReflexSettings();
                        manualControlList.Add(reflexAbs);
                        // The absorbance examples button, hidden above, is shown if any absorbance
                        // or wideband test is in the protocol.
                        iconButtonAbsorbanceExamples.Visible = true;
                        break;
                    case TestType.WideBandAbsorbance:
                        var wideband = new ManualWideBandAbsrobanceSettings();
                        manualControlList.Add(wideband);
                        iconButtonAbsorbanceExamples.Visible = true;
                        break;
                    case TestType.WideBand3DPressureSweep:
                        var widetymp = new Manual3DTSettings();
                        manualControlList.Add(widetymp);
                        iconButtonAbsorbanceExamples.Visible = true;
                        break;
                    default:
                        break;
                }
                typeList.Add(test.Testtype);
            }
            bool checkedStatus;
            // During a run the buttons load unchecked. Otherwise they load checked, overriding the
            // AutoRun value that AddTestEntry set.
            if (logicManager.TestState == TitanTestState.Running)
            {
                checkedStatus = false;
            }
            else
            {
                checkedStatus = true;
            }
            LoadTestButtons(checkedStatus);
            if (i > 0)
            {
                TestButton testButton;
                // During a run the current test stays selected. currentSettingsIndex equal to the
                // count, for example 3 with three tests, gives null, and no test is clicked.
                if (!checkedStatus && currentSettingsIndex <= i)
                {
                    testButton = GetTestButtons().ElementAtOrDefault(currentSettingsIndex);
                }
                else
                {
                    testButton = GetTestButtons().FirstOrDefault();
                }

                if (testButton != null)
                {
                    OnTestClick(testButton, null);
                }
            }
        }

        private void RemoveLeakMeterEvents()
        {
            // Only manual view with loaded settings registers leak meter handlers to remove.
            if (logicManager.ViewState == TitanViewState.Manual && logicManager.CurrentSettings != null)
            {
                for (int i = 0; i < logicManager.CurrentSettings.TestsList.Count; i++)
                {
                    if (supportLeakMeter.Contains(logicManager.CurrentSettings.TestsList[i].Testtype))
                    {
                        // For each test whose type supports the leak meter, a "Remove" request
                        // carrying the leak meter's current start and new levels is sent under
                        // that test's index.
                        var pressureInfo = new PressureTestInfo
                        {
                            TaskDescription = "Remove",
                            NewLevelDe = LeakMeterControl.NewLevelDe,
                            StartLevelDe = LeakMeterControl.StartLevelDe
                        };

                        LogicManager.Instance().SetTestInfo(i, pressureInfo);
                    }
                }
            }
        }


        private void CheckForEmptyControl(TableLayoutPanel tlp, TestType type)
        {
            var colIndex = new List<int>();
            var rowIndex = new List<int>();
            var colSpan = new List<int>();
            var rowSpan = new List<int>();
            var controls = new List<UserControl>();
            var needReload = false;
            // Children that already implement ISessionObserver are live controls and are only
            // subscribed and initialized. Any other child is treated as a placeholder from the
            // saved layout.
            foreach (UserControl control in tlp.Controls)
            {
                var observer = control as ISessionObserver;
                if (observer != null)
                {
                    Subscribe(control);
                    observer.InitializeUsercontrol();
                    continue;
                }
                needReload = true;
                // The placeholder's cell and spans are recorded so the replacement can take the
                // same place in the grid.
                var pos = tlp.GetCellPosition(control);
                colIndex.Add(pos.Column);
                rowIndex.Add(pos.Row);
                colSpan.Add(tlp.GetColumnSpan(control));
                rowSpan.Add(tlp.GetRowSpan(control));

                var name = control.Name;
                UserControl realControl = null;
                // The placeholder's Name picks which control type replaces it. For the Tymp name,
                // the test type chooses between the swept tone and standard Tymp variants.
                if (ImpConstants.TympControlName == name)
                {
                    realControl = type == TestType.SweptTone
                        ? new TympControl(TestType.SweptTone)
                        : new TympControl(TestType.Tymp);
                }
                else if (ImpConstants.ETF1ControlName == name)
                {
                    realControl = new ETF1Control();
                }
                else if (ImpConstants.ETF2ControlName == name)
                {
                    realControl = new ETF2Control();
                }
                else if (ImpConstants.ETF3ControlName == name)
                {
                    realControl = new ETF3Control();
                }
                else if (ImpConstants.ReflexDecayControlName == name)
                {
                    realControl = new ReflexDecayControl();
                }
                else if (ImpConstants.ReflexLatencyControlName == name)
                {
                    realControl = new ReflexLatencyControl();
                }
                else if (ImpConstants.ReflexControlName == name)
                {
                    realControl = new ReflexMatrixControlFinal();
                }
                else if (ImpConstants.SweptProbeToneControlName == name)
                {
                    realControl = new SweptProbeControl();
                }
                else if (ImpConstants.CommentControlName == name)
                {
                    realControl = new CommentControl();
                }
                else if (ImpConstants.EntertainmentControlName == name)
                {
                    realControl = new EntertainmentControl();
                }
                else if (ImpConstants.WideBandAbsorbanceControlName == name)
                {
                    realControl = new WideBandAbsorbanceControl();
                }
                else if (ImpConstants.WideBandTympanometryControlName == name)
                {
                    realControl = new WideBandTympanometryControl();
                }
                else if (ImpConstants.WideBandTymp3DControlName == name)
                {
                    realControl = new WideBandTymp3DGraphControl();
                }
                else if (ImpConstants.WideBandTympTripleTympControlName == name)
                {
                    realControl = new WideBandTympTripleTympControl();
                }
                else if (ImpConstants.WideBandTympDualAbsorbanceControlName == name)
                {
                    realControl = new WideBandTympDualAbsorbanceControl();
                }
                else if (ImpConstants.WideBandGeneralTympControlName == name)
                {
                    realControl = new WideBandGenerelTympControl();
                }
                else if (ImpConstants.ESRTControlName == name)
                {
                    realControl = new ESRTControl();
                }

                ((ControlTransferInterface)realControl).SetControlSettings((ControlSettings)((UIControlSettings)control).xmlControl);
                controls.Add(realControl);
            }

            // If every child was already live, the layout is left untouched.
            if (!needReload)
            {
                return;
            }

            // The positions were recorded before the placeholders are removed, so the four lists
            // and controls share one index per replaced child.
            foreach (var placeholder in tlp.Controls.Cast<Control>().Where(c => !(c is ISessionObserver)).ToList())
            {
                tlp.Controls.Remove(placeholder);
            }
            // Each replacement is subscribed and initialized only after it is placed and docked.
            for (var index = 0; index < controls.Count; index++)
            {
                tlp.Controls.Add(controls[index], colIndex[index], rowIndex[index]);
                tlp.SetRowSpan(controls[index], rowSpan[index]);
                tlp.SetColumnSpan(controls[index], colSpan[index]);
                controls[index].Dock = DockStyle.Fill;
                var observer = (ISessionObserver)controls[index];
                Subscribe(controls[index]);
                observer.InitializeUsercontrol();
            }
        }

        private void LoadTestButtons(bool checkedStatus)
        {
            scrollPanelTests.Clear();
            // With no settings or no test list, the list panel is simply left empty.
            var tests = logicManager.CurrentSettings?.TestsList;

            if (tests == null)
            {
                return;
            }

            for (var index = 0; index < tests.Count; index++)
            {
                // Each button's Checked is set from checkedStatus after creation, so the autorun
                // value given to AddTestEntry does not last.
                AddTestEntry(tests[index].TestName, tests[index].AutoRun, index).Checked = checkedStatus;
            }

            UpdateTestButtons();
        }

        private TestButton AddTestEntry(string testName, bool autorun, int index)
        {
            // testIndex counts the entries created since Reset. The button's own index travels in
            // Tag as a string.
            testIndex++;
            var testButton = new TestButton
            {
                Text = testName,
                Tag = index.ToString(),
                TextAlign = ContentAlignment.MiddleCenter,
                Checked = autorun,
                Width = 176
            };

            testButton.Click += OnTestClick;

            testButton.CheckedStateChanged += OnCheckBoxAutoRun;


            // Buttons stack vertically with a 3 pixel gap. For example, with a height of 30, index
            // 2 lands at y = 66.
            testButton.Location = (index == 0) ? new Point(0, 0) : new Point(0, index * (testButton.Height + 3));

            scrollPanelTests.Controls.Add(testButton);
            scrollPanelTests.TabIndex = 0;

            return testButton;
        }

        private void UpdateTestButtons()
        {
            var dataManager = TestDataManager.Instance();
            var testButtons = GetTestButtons().ToList();
            foreach (var button in testButtons)
            {
                var index = 0;
                // An empty Tag is read as index 0.
                if (button.Tag.ToString() != "")
                {
                    index = Convert.ToInt32(button.Tag.ToString());
                }

                var data = dataManager.GetTestData(index);
                // The data mark reflects stored results for the current ear only. Missing data
                // counts as none.
                button.HasDataChecked = data?.HasData(logicManager.Earside) ?? false;
                button.BackColor = logicManager.Earside.ToColor();

                var hasLicense = licenseHolder.HasLicense(logicManager.GetTestSettings(index).Testtype);

                // The checkbox is shown only for the current session and a licensed test type.
                button.CheckboxVisible = (IsCurrentSessionSelected() && hasLicense);
                button.Active = index == currentSettingsIndex;
                // Unlicensed tests are unchecked, disabled and given a license indicator, so they
                // cannot be run.
                if (!hasLicense)
                {
                    button.Checked = false;
                    button.Enabled = false;
                    UiTools.AddLicenseIndicator(button, scrollPanelTests);
                }
            }
            UpdateStartbutton();
        }

        private void LoadManualControl(UserControl control)
        {
            // A null entry, such as an AirPulse slot, gets a plain ManualUserControl.
            if (control == null)
            {
                control = new ManualUserControl();
            }

            var manualControl = (ManualUserControl)control;
            manualControl.ClearControlList();

            var testSetting = logicManager.GetTestSettings(currentSettingsIndex);
            manualControl.CurrentIndex = currentSettingsIndex;
            // The child at position 4 is removed before the new manual control is added at column
            // 0, row 2.
            if (manualTableLayoutPanel.Controls.Count > 4)
            {
                manualTableLayoutPanel.Controls.RemoveAt(4);
            }

            LoadLeakMeterControlInManualMode(testSetting.Testtype);
            manualTableLayoutPanel.Controls.Add(control, 0, 2);
            manualTableLayoutPanel.SetColumnSpan(control, 3);
            control.Dock = DockStyle.Fill;
            // The left layout's second row is sized to the manual control's reported height.
            leftTableLayoutPanel.RowStyles[1].Height = manualControl.GetHeight();

            // Every control in the current test's panel is handed to the manual control. Each must
            // be a TitanUserControl, or the cast throws.
            foreach (var uiControl in testSetting.testView.Panel.Controls)
            {
                manualControl.AddControl((TitanUserControl)uiControl);
            }
        }

        private void LoadLeakMeterControlInManualMode(TestType type)
        {
            // The leak meter row gets a height of 33 for TDH, Ipsilateral and WideBandAbsorbance
            // tests, and height 0 collapses it for all other types.
            if(type == TestType.TDH ||
                type == TestType.Ipsilateral ||
                type == TestType.WideBandAbsorbance)
            {
                manualTableLayoutPanel.RowStyles[1].Height = 33;
            }
            else
            {
                manualTableLayoutPanel.RowStyles[1].Height = 0;
            }
        }

        public void OnCheckBoxAutoRun(object sender, EventArgs e)
        {
            var testButton = (TestButton)sender;

            // A button without a Tag has no test index to report.
            if (testButton.Tag == null)
            {
                return;
            }

            // Tag holds the test index written as a string by AddTestEntry.
            var currentTestIndex = Convert.ToInt32(testButton.Tag);

            logicManager.AutoRunCheckBoxChanged(currentTestIndex, testButton.Checked);
        }

        private void LoadPanel(TableLayoutPanel tlp, int testindex)
        {
            // With no panel, for example no combined view, the current view stays.
            if (tlp == null)
            {
                return;
            }

            // For a negative index, the panel is replaced by the first test view listing that
            // index, if one exists.
            if (testindex < 0)
            {
                foreach (var testView in testViews)
                {
                    if (testView.AssociatedTests.IndexOf(testindex) >= 0)
                    {
                        tlp = testView.Panel;
                        break;
                    }
                }
            }

            tlp.Dock = DockStyle.Fill;

            // The panel is sized to mainPanel's display area before it is added.
            tlp.Size = mainPanel.DisplayRectangle.Size;
            mainPanel.Controls.Add(tlp);
            // After Add, the new panel is index 1, so the old panel at index 0 is what gets
            // removed. The old panel is deactivated before it is removed.
            if (mainPanel.Controls.Count > 1)
            {
                foreach (var control in ((TableLayoutPanel)mainPanel.Controls[0]).Controls)
                {
                    ((ISessionObserver)control).Deactivate();
                }

                mainPanel.Controls.RemoveAt(0);
            }
            var panel = (TableLayoutPanel)mainPanel.Controls[0];
            panel.Focus();
            // Every control is activated for the current test. Reflex matrix, decay and latency
            // controls are re-initialized first whenever the combined view is active or exists.
            foreach (var control in panel.Controls)
            {
                var observer = (ISessionObserver)control;
                if (isCombinedView)
                {
                    if (control is ReflexMatrixControlFinal || control is ReflexDecayControl || control is ReflexLatencyControl)
                    {
                        observer.InitializeUsercontrol();
                    }
                }
                else if (combinedPanel != null)
                {
                    if (control is ReflexMatrixControlFinal || control is ReflexDecayControl || control is ReflexLatencyControl)
                    {
                        observer.InitializeUsercontrol();
                    }
                }

                observer.Activate(currentSettingsIndex);
                var tymp = control as TympControl;
                // Tymp controls are also redrawn after activation.
                tymp?.Refresh();
            }

            // If a second child is still present, its controls are deactivated before it is
            // removed, so mainPanel ends with a single panel.
            if (mainPanel.Controls.Count > 1)
            {
                if (mainPanel.Controls[1] is TableLayoutPanel)
                {
                    foreach (var panelControl in ((TableLayoutPanel)mainPanel.Controls[1]).Controls)
                    {
                        ((ISessionObserver)panelControl).Deactivate();
                    }
                }
                mainPanel.Controls.RemoveAt(1);
            }
        }

        private void SetManualTestButton()
        {
            // Only the button whose Tag index equals currentSettingsIndex stays checked. Buttons
            // with an empty Tag are skipped.
            foreach (var button in GetTestButtons())
            {
                if (button.Tag.ToString() != "")
                {
                    var index = Convert.ToInt32(button.Tag.ToString());
                    button.Checked = index == currentSettingsIndex;
                }
            }
        }
    }
}
