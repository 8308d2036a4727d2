/*
 * Keeps the impedance module's main screen in step with the test and view state held by
 * logicManager. UpdateStartbutton and UpdateControlsByState set which buttons, radios, combos and
 * menu items are enabled, visible or labelled. They base this on the test state, view state,
 * license, hardware, manual mode and whether test data exists. Subscribe and Unsubscribe connect
 * each session observer control to the TestObserver singleton's events and record it in
 * observerList, and AddDefaultView rebuilds a test's panel with new observer controls.
 * CheckForInternalPauseDialogs shows the pause or reflex-intensity dialog for a paused test and
 * passes a chosen level back to logicManager. Save stores the current session, reloads the last
 * protocol and resets the cached report.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataStructures;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ETH.IEEE1451.Recievers;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance.TpanBoards;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using IACommonControls;
using ImpCommon;
using ImpCommon.Properties;
using ImpTestData;
using ImpTestLogic;
using ImpTestUI;
using ImpUIControlSettings;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Native;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.Titan.Suite.Impedance.Date;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Defines;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Main;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData.Comparers;

namespace ZALNERO.Titan.Suite.Impedance
{
    public partial class IMPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined, IModuleUi, ISessionAutoSave
    {
        #region Functions

        /// <summary>
        /// Sets the start button, the auto/manual radios and the forced-start checkbox. The checks
        /// run in order, and the first one that fails disables the start button and returns at
        /// once. For example, with no active test button the start button stays disabled even if a
        /// PC-control license is present.
        /// </summary>
        private void UpdateStartbutton()
        {
            // With no active test button, nothing else is examined, so the radios and checkbox
            // keep whatever state they had before.
            if (!GetTestButtons().Any(x => { return x.Active; }))
            {
                startButton.Enabled = false;
                return;
            }
            if (!licenseHolder.HasLicenseToPcControl)
            {
                startButton.Enabled = false;
                return;
            }

            // An empty protocol list also empties the test scroll panel and the main panel and
            // drops all observer subscriptions. UnSubscribe re-subscribes this control itself, so
            // the main UI keeps receiving TestObserver events.
            if (protocolComboBox.Items.Count == 0)
            {
                scrollPanelTests.Clear();
                mainPanel.Controls.Clear();
                UnSubscribe();
                startButton.Enabled = false;
                return;
            }

            // With a negative test index, the report view, or no hardware object, the radios and
            // forced-start checkbox are disabled along with the start button.
            if (testIndex < 0 || logicManager.ViewState == TitanViewState.Report || hardware == null)
            {
                startButton.Enabled = radioAuto.Enabled = radioManual.Enabled = checkBoxForcedStart.Enabled = false;
                return;
            }

            startButton.Enabled = true;

            // Both radios share one flag, so they are always enabled or disabled together.
            radioAuto.Enabled = radioManual.Enabled = EnableManualRadio;

            // Forced start can only be chosen in the Start view.
            checkBoxForcedStart.Enabled = logicManager.ViewState == TitanViewState.Start && hardware != null;

            // In manual mode, visibility depends on the type of the selected test. PureTone,
            // Stapedius, ESRT and Tympanometry hide the button, and every other type shows it. If
            // currentSettingsIndex is outside typeList, Visible keeps its previous value.
            if (isManualSelected)
            {
                // The start button is hidden for some tests
                if (0 <= currentSettingsIndex && currentSettingsIndex < typeList.Count)
                {
                    switch (typeList[currentSettingsIndex])
                    {
                        case TestType.PureTone:
                            startButton.Visible = false; 
                            break;
                        case TestType.Stapedius:
                            startButton.Visible = false; 
                            break;
                        case TestType.ESRT:
                            startButton.Visible = false; 
                            break;
                        case TestType.Tympanometry:
                            startButton.Visible = false; 
                            break;

                        // This is only for the ear canal volume
                        case TestType.VolumeAndCompensation:
                            startButton.Visible = true; 
                            break;
                        case TestType.ETF1:
                            startButton.Visible = true; 
                            break;
                        case TestType.ETF2:
                            startButton.Visible = true; 
                            break;
                        case TestType.ETF3:
                            startButton.Visible = true;
                            break;
                        case TestType.ReflexDecay:
                            startButton.Visible = true;
                            break;
                        case TestType.ReflexLatency:
                            startButton.Visible = true;
                            break;


                        default:
                            startButton.Visible = true;
                            break;
                    }    
                }

                // In manual mode the handheld F3 label is cleared in both states, so only the
                // on-screen button switches between start and stop text.
                if (logicManager.TestState == TitanTestState.Running)
                {
                    startButton.Text = strStop;
                    if (titanHHUButtons != null)
                    {
                        titanHHUButtons.F3Text = TitanF3Text.Empty;
                    }
                }
                else
                {
                    startButton.Text = strStart;
                    if (titanHHUButtons != null)
                    {
                        titanHHUButtons.F3Text = TitanF3Text.Empty;
                    }
                }
            
            }
            else
            {
                // In automatic mode the button is always visible. Its enabled state is recomputed
                // here and replaces the earlier enable: it is true only with simulator hardware or
                // a live connection through logicManager.
                startButton.Visible = true;

                startButton.Enabled = ((hardware != null && hardware.ConnectionType == ConnectionType.Simulator) || logicManager.IsConnected());

                // The F3 label on the handheld buttons mirrors the on-screen button: Stop while
                // running, Start otherwise.
                if (logicManager.TestState == TitanTestState.Running)
                {
                    startButton.Text = strStop;
                    if (titanHHUButtons != null)
                    {
                        titanHHUButtons.F3Text = TitanF3Text.Stop;
                    }
                        
                }
                else
                {
                    startButton.Text = strStart;
                    if (titanHHUButtons != null)
                    {
                        titanHHUButtons.F3Text = TitanF3Text.Start;
                    }
                }
            }

            // Invalidate followed by Update repaints the button immediately instead of waiting for
            // the next paint message.
            startButton.Invalidate();
            startButton.Update();
        }
        #endregion

        #region ISessionObserver Member

        /// <summary>
        /// Each observer is recorded in observerList so UnSubscribe can later detach exactly these
        /// handlers. Any handler added here has to be removed in Unsubscribe, or the singleton
        /// keeps the control alive.
        /// </summary>
        private void Subscribe(ISessionObserver sesObs)
        {
            // The cast throws InvalidCastException for an observer that is not a UserControl.
            // Subscribing the same observer twice adds it to the list twice and attaches every
            // handler twice.
            observerList.Add((UserControl)sesObs);

            // These twenty handlers match one for one the handlers removed in
            // Unsubscribe(UserControl). Both lists must change together.
            var obs = TestObserver.Instance;
            obs.OnStartTest += sesObs.OnStartTest;
            obs.OnStartSubTest += sesObs.OnSubTestStart;
            obs.OnDataReady += sesObs.OnDataReady;
            obs.OnTestDone += sesObs.OnTestDone;
            obs.OnSubTestDone += sesObs.OnSubTestDone;
            obs.OnTestChange += sesObs.OnTestChange;
            obs.OnInitializeUsercontrol += sesObs.InitializeUsercontrol;
            obs.OnPause += sesObs.DoPause;
            obs.OnClose += sesObs.OnClose;
            obs.OnSettingsChanged += sesObs.OnSettingsChanged;
            obs.OnEarChange += sesObs.OnChangeSelectedEar;
            obs.OnActivate += sesObs.Activate;
            obs.OnDeactivate += sesObs.Deactivate;
            obs.OnSetManualMode += sesObs.SetManualMode;
            obs.OnSetTestIndex += sesObs.SetTestIndex;
            obs.OnSendMessageToControl += sesObs.SendMessageToControls;
            obs.OnShowWarning += sesObs.ShowWarning;
            obs.OnClearControl  += sesObs.ClearControl;
            obs.OnPressureMeasurementReady += sesObs.OnPressureMeasurementReady;
            obs.OnResetSettings  += sesObs.ResetSettings;
        }

        /// <summary>
        /// Convenience overload for controls. The cast throws if the control does not implement
        /// ISessionObserver.
        /// </summary>
        private void Subscribe(UserControl uc)
        {
            Subscribe((ISessionObserver)uc);
        }

        /// <summary>
        /// Only detaches handlers and leaves observerList untouched. Callers either remove the
        /// entry themselves, as AddDefaultView does, or clear the whole list, as UnSubscribe does.
        /// </summary>
        private void Unsubscribe(UserControl uc)
        {
            var obs = TestObserver.Instance;
            var sesObs = (ISessionObserver)uc;
            obs.OnStartTest -= sesObs.OnStartTest;
            obs.OnStartSubTest -= sesObs.OnSubTestStart;
            obs.OnDataReady -= sesObs.OnDataReady;
            obs.OnTestDone -= sesObs.OnTestDone;
            obs.OnSubTestDone -= sesObs.OnSubTestDone;
            obs.OnTestChange -= sesObs.OnTestChange;
            obs.OnInitializeUsercontrol -= sesObs.InitializeUsercontrol;
            obs.OnPause -= sesObs.DoPause;
            obs.OnClose -= sesObs.OnClose;
            obs.OnSettingsChanged -= sesObs.OnSettingsChanged;
            obs.OnEarChange -= sesObs.OnChangeSelectedEar;
            obs.OnActivate -= sesObs.Activate;
            obs.OnDeactivate -= sesObs.Deactivate;
            obs.OnSetManualMode -= sesObs.SetManualMode;
            obs.OnSetTestIndex -= sesObs.SetTestIndex;
            obs.OnSendMessageToControl -= sesObs.SendMessageToControls;
            obs.OnShowWarning -= sesObs.ShowWarning;
            obs.OnClearControl -= sesObs.ClearControl;
            obs.OnPressureMeasurementReady -= sesObs.OnPressureMeasurementReady;
            obs.OnResetSettings  -= sesObs.ResetSettings;
        }

        /// <summary>
        /// This control is itself in observerList, so it is detached with the others and then
        /// attached again. After the call, observerList holds only this control.
        /// </summary>
        private void UnSubscribe()
        {
            // Unsubscribe does not modify observerList, so the list is not changed during this
            // enumeration. It is cleared only after the loop.
            foreach (UserControl uc in observerList)
            {
                if (uc is ISessionObserver)
                {
                    Unsubscribe(uc);
                }
            }

            observerList.Clear();
            Subscribe((ISessionObserver)this);
        }
        #endregion

        #region IModuleCombined Member

        /// <summary>
        /// Stores the flag and sets the tooltip and icon to offer the other view. It then loads
        /// either the combined panel, with index -1, or the panel of the current test.
        /// </summary>
        private void SetCombinedViewButton(bool iscombined)
        {
            isCombinedView = iscombined;
            if (iscombined)
            {
                toolTip1.SetToolTip(viewButton, global::ImpCommon.Properties.Resources.str_Single_view);
                viewButton.BackgroundImage = ZALNERO.Common.UI.Properties.Resources.single_view_32x32;
                LoadPanel(combinedPanel, -1);
            }
            else
            {
                toolTip1.SetToolTip(viewButton, global::ImpCommon.Properties.Resources.str_Combined_view);
                viewButton.BackgroundImage = ZALNERO.Common.UI.Properties.Resources.combined_view_32x32;
                // The single view needs a valid currentSettingsIndex, because the panel is taken
                // from that test's settings.
                var ts = logicManager.GetTestSettings(currentSettingsIndex);
                LoadPanel(ts.testView.Panel, currentSettingsIndex);
            }

            // The Tag records the view now shown as the string "Combined" or "Single".
            viewButton.Tag = iscombined ? "Combined" : "Single";
        }

        #endregion

        /// <summary>
        /// Decides which dialog, if any, to show when a test pauses, and returns its result.
        /// DialogResult.None means no dialog was shown. ETF tests use their pause settings. Reflex
        /// decay and latency instead ask for a new stimulus intensity and send an accepted value to
        /// logicManager.
        /// </summary>
        private DialogResult CheckForInternalPauseDialogs(int index, int subindex, int value)
        {
            PauseSettings pauseSettings = null;
            TestSettings ts = logicManager.GetTestSettings(index);

            // ETF1 tests are split into two parts
            if (ts.Testtype == TestType.ETF1)
            {
                // The casts rely on Testtype matching the runtime settings class, and a mismatch
                // throws InvalidCastException. For ETF1, a subindex other than 0 or 1 leaves
                // pauseSettings null, so no pause dialog appears.
                var etf1Settings = (ETF1Settings) ts;
                if (subindex == 0)
                    pauseSettings = etf1Settings.PauseSettingsInstruction1;
                if (subindex == 1)
                    pauseSettings = etf1Settings.PauseSettingsInstruction2;
            }

            if (ts.Testtype == TestType.ETF2)
            {
                pauseSettings = ((ETF2Settings) ts).PauseSettings;
            }
            if (ts.Testtype == TestType.ETF3)
            {
                pauseSettings = ((ETF3Settings) ts).PauseSettings;
            }



            // Pause settings take precedence over the reflex branches. The dialog is stored in
            // icloseDialog before ShowDialog blocks, so the field refers to the open modal dialog
            // while it is shown.
            if (pauseSettings != null)
            {
                var dlg = new PauseTestDialog(pauseSettings.MediaPath, pauseSettings.Comment);
                icloseDialog = dlg;
                return dlg.ShowDialog();
            }
            else if (ts.Testtype == TestType.ReflexDecay)
            {
                ImpSettingsData.ReflexDecaySettings rds = (ReflexDecaySettings) ts;
                int reflex = -1;
                // The detected reflex for this ear, output and stimulus is looked up only for a
                // real sub-test. For subindex -1 the next check returns None without showing a
                // dialog.
                if (subindex != -1)
                   reflex = ImpTestLogic.LogicManager.Instance().GetDetectedReflex(logicManager.Earside, rds.SubReflexSettingsList[subindex].Output, rds.SubReflexSettingsList[subindex].Stimulus, TestStopCriteria.Manual, 5, 80);
                if (subindex == -1)
                    return DialogResult.None;
                string stimText = StimulusDictionary.GetStimulusText(rds.SubReflexSettingsList[subindex].Stimulus);
                // The dialog opens at the detected reflex level, or -1 if the lookup was skipped,
                // and is capped by the maximum level for this output and stimulus.
                ReflexIntensitySelectionDialog dlg = new ReflexIntensitySelectionDialog(reflex,
                    StimulusDictionary.GetMaxLevel(rds.SubReflexSettingsList[subindex].Output, rds.SubReflexSettingsList[subindex].Stimulus),
                    TestType.ReflexDecay, stimText);
                icloseDialog = dlg;
                string description;
                // value carries a PauseReason code. Any code other than these two leaves the
                // dialog's default description.
                if (value == (int)PauseReason.REFLEX_LEVEL_NOT_FOUND)
                {
                    description = global::ImpCommon.Properties.Resources.str_ReflexNotFound;
                    dlg.SetDescription(description);
                }
                else if (value == (int)PauseReason.REFLEX_LEVEL_TOO_HIGH)
                {
                    description = global::ImpCommon.Properties.Resources.str_ReflexLevelTooHigh;
                    dlg.SetDescription(description);
                    
                }
                DialogResult dialogResult = dlg.ShowDialog();
                // Only OK sends the chosen level, as manual test info, to the test at index. Any
                // other result is returned without changing the test.
                if (dialogResult == DialogResult.OK)
                {
                    ManualReflexDecayTestInfo mrdti = new ManualReflexDecayTestInfo() { ReflexValue = dlg.GetIntensityLevel(), Description = "SetNewIntensity" };
                    logicManager.SetManualTestInfo(index, mrdti);
                }
                return dialogResult;
            }
            else if (ts.Testtype == TestType.ReflexLatency)
            {
                // Follows the same steps as the reflex decay branch, using latency settings and
                // the ReflexLatency dialog type. The same info type and description string are
                // sent to logicManager.
                ImpSettingsData.ReflexLatencySettings rls = (ReflexLatencySettings)ts;
                int reflex = -1;
                if (subindex != -1)
                    reflex = ImpTestLogic.LogicManager.Instance().GetDetectedReflex(logicManager.Earside, rls.SubReflexSettingsList[subindex].Output, rls.SubReflexSettingsList[subindex].Stimulus, TestStopCriteria.Manual, 5, 80);
                if (subindex == -1)
                    return DialogResult.None;
                string stimText = StimulusDictionary.GetStimulusText(rls.SubReflexSettingsList[subindex].Stimulus);
                ReflexIntensitySelectionDialog dlg = new ReflexIntensitySelectionDialog(reflex,
                    StimulusDictionary.GetMaxLevel(rls.SubReflexSettingsList[subindex].Output, rls.SubReflexSettingsList[subindex].Stimulus),
                    TestType.ReflexLatency, stimText);
                icloseDialog = dlg;
                string description;
                if (value == (int)PauseReason.REFLEX_LEVEL_NOT_FOUND)
                {
                    description = global::ImpCommon.Properties.Resources.str_ReflexNotFound;
                    dlg.SetDescription(description);
                }
                else if (value == (int)PauseReason.REFLEX_LEVEL_TOO_HIGH)
                {
                    description = global::ImpCommon.Properties.Resources.str_ReflexLevelTooHigh;
                    dlg.SetDescription(description);

                }
                DialogResult dialogResult = dlg.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    ManualReflexDecayTestInfo mrdti = new ManualReflexDecayTestInfo() { ReflexValue = dlg.GetIntensityLevel(), Description = "SetNewIntensity" };
                    logicManager.SetManualTestInfo(index, mrdti);
                }
                return dialogResult;
            }

            return DialogResult.None;
        }

        #region About
        /// <summary>
        /// The icon and the Tag both follow logicManager.Earside. The probe status display is
        /// refreshed from the stored probeStatus at the same time.
        /// </summary>
        private void UpdateEarSelectionButton()
        {
            earSelectionButton.BackgroundImage = logicManager.Earside.ToImage();
            earSelectionButton.Tag = logicManager.Earside.ToString();
            UpdateProbeStatusUIElements(probeStatus);
        }

        /// <summary>
        /// Rebuilds the view panel of one test from scratch. Tympanometry gets one control per ear
        /// in two 50 percent columns. The other supported types get a single control that fills the
        /// panel. The new controls are tied to associatedTest and subscribed to TestObserver.
        /// </summary>
        private void AddDefaultView(System.Collections.Generic.IList<TestSettings> testSettingsList, int associatedTest)
        {
            // Observer children are detached and removed from observerList before the panel is
            // cleared, so the discarded controls stop receiving TestObserver events.
            foreach (Control c in testSettingsList[associatedTest].testView.Panel.Controls)
            {
                // For a child that is not a UserControl, `as` yields null and the `is` test fails,
                // so that child is skipped.
                var uc = c as UserControl;
                if (uc is ISessionObserver)
                {
                    Unsubscribe(uc);
                    observerList.Remove(uc);
                }
            }
            testSettingsList[associatedTest].testView.Panel.Controls.Clear();
            testSettingsList[associatedTest].testView.Panel.ColumnStyles.Clear();
            testSettingsList[associatedTest].testView.Panel.RowStyles.Clear();
            UserControl leftEar = null;
            UserControl rightEar = null;
            switch (testSettingsList[associatedTest].Testtype)
            {
                case TestType.Tympanometry:
                    leftEar = new TympControl(TestType.Tympanometry, EarSide.Left);
                    rightEar = new TympControl(TestType.Tympanometry, EarSide.Right);

                    leftEar.Dock = DockStyle.Fill;
                    rightEar.Dock = DockStyle.Fill;

                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    // Add(control, column, row) puts the right ear in column 1, row 0. The left
                    // ear, added without a cell, takes the first free cell.
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(rightEar, 1, 0);
                    testSettingsList[associatedTest].testView.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    testSettingsList[associatedTest].testView.Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                    testSettingsList[associatedTest].testView.Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
                    break;
                case TestType.PureTone:
                case TestType.Stapedius:
                    leftEar = new ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                case TestType.ReflexDecay:
                    leftEar = new ReflexDecayControl();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                case TestType.ReflexLatency:
                    leftEar = new ReflexLatencyControl();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                case TestType.ETF1:
                    leftEar = new ETF1Control();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                case TestType.ETF2:
                    leftEar = new ETF2Control();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                case TestType.ETF3:
                    leftEar = new ETF3Control();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                // The CE test type is shown with ESRTControl.
                case TestType.CE:
                    leftEar = new ESRTControl();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                // VolumeAndCompensation has no default view. The exception is thrown after the
                // panel has already been cleared and its observers detached.
                case TestType.VolumeAndCompensation:
                    throw new NotSupportedException();
                case TestType.WBA:
                    leftEar = new WideBandAbsorbanceControl();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    break;
                case TestType.WBT:
                    leftEar = new ImpTestUI.WBT.WideBandTympanometryControl();
                    leftEar.Dock = DockStyle.Fill;
                    testSettingsList[associatedTest].testView.Panel.Controls.Add(leftEar);
                    // A test type not listed here leaves both controls null. The panel then stays
                    // empty and nothing is subscribed.
                    break;
            }

            // The controls must be TitanUserControl and ISessionObserver, or the casts throw. Only
            // the left control gets a direct InitializeUsercontrol call here. Both controls
            // receive later OnInitializeUsercontrol events once subscribed.
            if (leftEar != null)
            {
                TitanUserControl tuc = (TitanUserControl) leftEar;
                tuc.AssociateWithTest(associatedTest);
                var sesobs = (ISessionObserver) tuc;
                sesobs.InitializeUsercontrol();
                Subscribe(sesobs);
            }

            if (rightEar != null)
            {
                ((TitanUserControl) rightEar).AssociateWithTest(associatedTest);
                Subscribe((ISessionObserver)rightEar);
            }
        }

        /// <summary>
        /// Uses three branches. While running, almost everything is locked. In the report view with
        /// the test ready, or whenever the test is idle, reviewing controls are enabled but
        /// protocol selection, radios and start are disabled. In any other state, enabling depends
        /// on the view and on whether data exists. Example: Start view with a ready test falls into
        /// the last branch.
        /// </summary>
        private void UpdateControlsByState()
        {
            // when the test is running we allow to show the combined view because we have influence on it
            if (logicManager.TestState == TitanTestState.Running)
            {
                printButton.Enabled = false;
                saveButton.Enabled = false;
                // The view toggle stays usable during a run whenever a combined view exists.
                viewButton.Enabled = hasCombinedView;
                menuStrip1.Enabled = false;
                earSelectionButton.Enabled = false;
                iconButtonSetup.Enabled = false;
                radioAuto.Enabled = false;
                radioManual.Enabled = false;
                ReportButton.Enabled = false;
                jumptoActual.Enabled = false;
                saveAndExitButton.Enabled = false;
                sessionComboBox.Enabled = false;
                protocolComboBox.Enabled = false;
                comboBoxAgeSelection.Enabled = false;
                if (logicManager.TestState == TitanTestState.Running)
                    progressIndicator1.Active = true;
            }
            else if ((logicManager.ViewState == TitanViewState.Report && logicManager.TestState == TitanTestState.Ready) || logicManager.TestState == TitanTestState.Idle)
            {
                progressIndicator1.Active = false;
                earSelectionButton.Enabled = true;
                EnabledSaveButton(false);
                printButton.Enabled = true;
                iconButtonSetup.Enabled = true;
                radioAuto.Enabled = false;
                radioManual.Enabled = false;
                ReportButton.Enabled = true;
                // Jumping back to the current view is only offered from the report view.
                jumptoActual.Enabled = logicManager.ViewState == TitanViewState.Report;
                saveAndExitButton.Enabled = true;
                sessionComboBox.Enabled = true;
                protocolComboBox.Enabled = false;
                comboBoxAgeSelection.Enabled = true;
                startButton.Enabled = false;
                menuStrip1.Enabled = false;
                viewButton.Enabled = hasCombinedView;

                // In this branch the menu and its print entries are enabled only in the report
                // view, without checking for data.
                if (logicManager.ViewState == TitanViewState.Report)
                {
                    menuStrip1.Enabled = true;
                    printToolStripMenuItem3.Enabled = true;
                    printPreviewToolStripMenuItem2.Enabled = true;
                }
            }
            else
            {
                progressIndicator1.Active = false;
                earSelectionButton.Enabled = true;
                EnabledSaveButton(true);
                printButton.Enabled = true;
                iconButtonSetup.Enabled = true;
                ReportButton.Enabled = true;
                jumptoActual.Enabled = false;
                saveAndExitButton.Enabled = true;
                sessionComboBox.Enabled = true;
                protocolComboBox.Enabled = true;
                comboBoxAgeSelection.Enabled = true;

                
                // Protocol and age selection can be changed only in the Start view. In every other
                // view they are switched off again after the general enable above.
                if (logicManager.ViewState != TitanViewState.Start)
                {
                    protocolComboBox.Enabled = false;
                    comboBoxAgeSelection.Enabled = false;
                }
                
                sessionComboBox.Enabled = true;
                if (logicManager.ViewState == TitanViewState.Start)
                {
                    radioAuto.Enabled = radioManual.Enabled = EnableManualRadio;
                    progressIndicator1.Active = logicManager.TestState == TitanTestState.Running;
                }
                else
                {
                    radioAuto.Enabled = false;
                    progressIndicator1.Active = false;
                }

                // The data check drives the print button, the save button and the two print menu
                // entries in this branch.
                bool hasData = TestDataManager.Instance().HasData();

                printButton.Enabled = hasData;
                
                // In the report view, saving depends on the test state. Outside it, saving depends
                // only on whether data exists.
                if(logicManager.ViewState == TitanViewState.Report)
                {
                    if (logicManager.TestState == TitanTestState.Idle)
                        EnabledSaveButton(hasData);
                    else
                        saveButton.Enabled = false;
                }
                else
                {
                    EnabledSaveButton(hasData);
                }
                
                viewButton.Enabled = hasCombinedView;
                
                menuStrip1.Enabled = true;
                if (menuStrip1.Enabled)
                {
                    printToolStripMenuItem3.Enabled = hasData;
                    printPreviewToolStripMenuItem2.Enabled = hasData;
                }
            }
        }

        /// <summary>
        /// With simulator hardware, saving stays disabled unless ImpConstants.CanSaveSimulationData
        /// allows it. Otherwise the requested state is applied.
        /// </summary>
        private void EnabledSaveButton(bool enabled)
        {
            if(logicManager.IsSimulatiomHardware() && ! ImpConstants.CanSaveSimulationData)
                saveButton.Enabled = false;
            else
                saveButton.Enabled = enabled;

        }

        /// <summary>
        /// When called from a non-UI thread, it queues itself with BeginInvoke and returns at once,
        /// so the combo is refilled later on the UI thread. Names are added in the order
        /// settingsHolder returns them. An empty result leaves the combo empty, which
        /// UpdateStartbutton treats as a reason to clear the test panels.
        /// </summary>
        private void ReadProtocolCombo()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateProtocolCombo(ReadProtocolCombo));
                return;
            }

            protocolComboBox.Items.Clear();

            foreach (string name in settingsHolder.GetNamesOfProtocols())
            {
                protocolComboBox.Items.Add(name);
            }

        }

        void logicManager_protocolEndedEvent()
        {
        }

        /// <summary>
        /// Checks for an auto-saved session first, then saves a session built from the selected
        /// patient, then clears isAutoSaved. The protocol reload afterwards depends on the combo
        /// containing at least one protocol.
        /// </summary>
        private void Save()
        {
            CheckForAutoSavedSession();
            SafeSave(GetCurrentSessionAsISession());
            isAutoSaved = false;

            // load the last protocol while the manual mode is ignored
            if (0 < protocolComboBox.Items.Count)
            {
                // ignoreManualMode is set only for the duration of the protocol load and cleared
                // right after it.
                ignoreManualMode = true;
                logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
                ignoreManualMode = false;
            }

            // am Ende des Speicherns setzen wir den Report zurueck, damit ein neuer Report generiert wird
            TestDataManager.Instance().Report = "";
            // After the report is reset, the session combo is refreshed and SetPECheck is called
            // with false.
            UpdateSessionsComboBox2();
            SetPECheck(false);
        }

        private SELDAVEX.Common.DatabaseInterface.ISession GetCurrentSessionAsISession()
        {
            // Builds the session for the patient currently selected in the suite database.
            return GetCurrentSessionAsISession(suiteControl.Database.SelectedPatient);
        }

        private SELDAVEX.Common.DatabaseInterface.ISession GetCurrentSessionAsISession(IPatient patient)
        {
            // Creates a new session object from the patient and has logicManager write the current
            // test data and configuration into it. The session is returned for the caller to
            // store.
            var session = patient.GetInstance<SELDAVEX.Common.DatabaseInterface.ISession>();
            logicManager.Save(session, configuration, false);

            return session;
        }

        #endregion
    }
}
