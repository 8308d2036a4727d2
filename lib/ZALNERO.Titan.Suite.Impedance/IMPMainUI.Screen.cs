using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpCommon;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// The screen's own handling: its test buttons and the selected test, the ear, auto or
    /// manual control, the protocol and view choice, the session and age lists, and the
    /// instrument's interfaces it holds.
    /// </summary>
    public partial class IMPMainUI
    {
        #region tests

        /// <summary>The test buttons, in the protocol's order.</summary>
        private IEnumerable<TestButton> GetTestButtons()
        {
            return scrollPanelTests.Controls.OfType<TestButton>()
                .OrderBy(button => string.IsNullOrEmpty(button.Tag?.ToString()) ? 0 : Convert.ToInt32(button.Tag.ToString()));
        }

        /// <summary>
        /// Selects the test of the button: it becomes the current test (of the logic and the
        /// views), its button the active one, and the screen shows its views and (in manual mode)
        /// its manual panel.
        /// </summary>
        private void OnTestClick(object sender, EventArgs e)
        {
            if (!(sender is TestButton button) || string.IsNullOrEmpty(button.Tag?.ToString()))
            {
                return;
            }

            // While a protocol runs, the tester's clicks do not change the test shown; the run
            // selects each test as it starts.
            if (e != null && logicManager.TestState == TitanTestState.Running)
            {
                return;
            }

            int index = Convert.ToInt32(button.Tag.ToString());
            // The test under manual control announces its start (OnStartDelegate selects it): it
            // is selected, not started again.
            bool startedManually = index == currentSettingsIndex && logicManager.TestState == TitanTestState.ManualControl;
            foreach (TestButton other in GetTestButtons())
            {
                other.Active = other == button;
            }

            ShowTest(default(ZALNERO.Common.GeneralHardware.DeviceSync.Side), Guid.Empty, index);
            if (isManualSelected && !startedManually)
            {
                SetManualTestButton();
                logicManager.StopManualTest();
                logicManager.RunManualTest(checkBoxForcedStart.Checked);
            }

            UpdateTestButtons();
            UpdateStartbutton();
        }

        /// <summary>
        /// Loads the named protocol for the ear and runs it (its tests chosen to run), as the
        /// suite's combined screens start a module.
        /// </summary>
        public void StartProtocol(EarSide side, string protocolName)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => StartProtocol(side, protocolName)));
                return;
            }

            if (!radioAuto.Checked)
            {
                radioAuto.Checked = true;
            }

            if (side == EarSide.Left || side == EarSide.Right)
            {
                logicManager.Earside = side;
                ChangeEarSideUpdateUIElements(null);
            }

            if (!string.IsNullOrEmpty(protocolName) && protocolName != logicManager.CurrentProtocolName)
            {
                logicManager.LoadSelectedProtocol(protocolName, true);
            }

            if (!logicManager.IsRunnig())
            {
                ButtonStartClick();
            }
        }

        /// <summary>
        /// Shows or hides the auto/manual choice (with forced start) and the leak meter row.
        /// </summary>
        private void ShowAutoManualControls(bool showModeChoice, bool showLeakMeter)
        {
            radioAuto.Visible = radioManual.Visible = checkBoxForcedStart.Visible = showModeChoice;
            LeakMeterControl.Visible = showLeakMeter;
        }

        /// <summary>
        /// Rebuilds the screen from the loaded protocol (after the instrument came back).
        /// </summary>
        private void UpdateUIAfterLoadedSettings()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateUIAfterLoadedSettingsDelegate(UpdateUIAfterLoadedSettings));
                return;
            }

            LoadSettings();
            UpdateEarSelectionButton();
            UpdateControlsByState();
        }

        #endregion

        #region sessions and age

        /// <summary>
        /// Lists the current session and the client's saved ones; outside the database view the
        /// current session is the one shown, and before any protocol is loaded (the first
        /// activation) choosing it loads the current session or the last protocol.
        /// </summary>
        private void UpdateSessionsComboBox()
        {
            UpdateSessionsComboBox2();
            if (logicManager.ViewState != TitanViewState.Database && sessionComboBox.Items.Count > 0)
            {
                sessionComboBox.SelectedIndex = 0;
                if (protocolComboBox.Items.Count == 0)
                {
                    sessionComboBox_SelectionChangeCommitted(sessionComboBox, null);
                }
            }
        }

        /// <summary>Shows the client's age group in the age list.</summary>
        private void UpdateAgeSelection()
        {
            discardAgeChange = false;
            LogicManager_ageCategoryChanged(logicManager.GetClientAgeCategory());
        }

        #endregion

        #region ear

        /// <summary>The tester changes the ear: the other one of left and right.</summary>
        private void earSelectionButton_Click(object sender, EventArgs e)
        {
            if (e is MouseEventArgs mouse && mouse.Button != MouseButtons.Left)
            {
                return;
            }

            if (logicManager.IsRunnig())
            {
                return;
            }

            EarSide other = logicManager.Earside == EarSide.Left ? EarSide.Right : EarSide.Left;
            if (earSettings != null)
            {
                // The suite tells every module; its event brings the change back here.
                earSettings.CurrentEarSide = other;
            }
            else
            {
                earSettings_CurrentEarSideChanged(other);
            }
        }

        /// <summary>
        /// Shows the ear now tested: the ear button, the test buttons' colour and data marks, the
        /// views (told through the test observer), the instrument's ear and the start button.
        /// </summary>
        private void ChangeEarSideUpdateUIElements(object sender)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => ChangeEarSideUpdateUIElements(sender)));
                return;
            }

            UpdateEarSelectionButton();
            UpdateTestButtons();
            testObs.ChangeSelectedEar(logicManager.Earside);
            OnSetTestEarOnHW();
            UpdateStartbutton();
            if (isManualSelected && manualControlList.ElementAtOrDefault(currentSettingsIndex) is ManualUserControl manual)
            {
                manual.ChanceSelectedEar(logicManager.Earside);
            }
        }

        /// <summary>Tells the instrument the ear now tested (left or right).</summary>
        private void OnSetTestEarOnHW()
        {
            if (setTestEarOnHW == null)
            {
                return;
            }

            if (logicManager.Earside == EarSide.Left)
            {
                setTestEarOnHW.SetTestEarSide(Ear.Left);
            }
            else if (logicManager.Earside == EarSide.Right)
            {
                setTestEarOnHW.SetTestEarSide(Ear.Right);
            }
        }

        #endregion

        #region auto and manual control

        private void radioManual_CheckedChanged(object sender, EventArgs e)
        {
            if (radioManual.Checked && !isManualSelected)
            {
                EnterManualMode();
            }
        }

        private void radioAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioAuto.Checked || !isManualSelected)
            {
                return;
            }

            // A tester's switch back is refused while a protocol runs or the ear-canal volume is
            // measured; the test under manual control (whose measurement runs as long as manual
            // control lasts) is stopped on leaving. Switches the screen makes itself
            // (autoRadioValideState cleared) always go through.
            if (autoRadioValideState && (logicManager.TestState == TitanTestState.Running || logicManager.IsManualVolumeMeasurementTestRunning()))
            {
                radioManual.Checked = true;
                return;
            }

            LeaveManualMode();
            autoRadioValideState = true;
        }

        /// <summary>
        /// Manual control of the selected test: the protocol run stops, the test's manual panel
        /// shows and its manual measurement starts.
        /// </summary>
        private void EnterManualMode()
        {
            if (ignoreManualMode || currentSettingsIndex < 0)
            {
                radioAuto.Checked = true;
                return;
            }

            logicManager.StopAllTests();
            isManualSelected = true;
            autoRadioValideState = true;
            logicManager.ManualMode = true;
            if (logicManager.Earside == EarSide.Left)
            {
                hasBeenInLeftSideManual = true;
            }
            else
            {
                hasBeenInRightSideManual = true;
            }

            ShowTest(default(ZALNERO.Common.GeneralHardware.DeviceSync.Side), Guid.Empty, currentSettingsIndex);
            SetManualTestButton();
            logicManager.CurrentSettingsIndex = currentSettingsIndex;
            logicManager.RunManualTest(checkBoxForcedStart.Checked);
            UpdateStartbutton();
            UpdateControlsByState();
        }

        /// <summary>Back to the protocol: the manual measurement stops and the panel goes.</summary>
        private void LeaveManualMode()
        {
            logicManager.StopManualTest();
            if (logicManager.IsManualVolumeMeasurementTestRunning())
            {
                logicManager.ManualVolumeTest.Stop();
            }

            isManualSelected = false;
            logicManager.ManualMode = false;
            if (manualTableLayoutPanel.Controls.Count > 4)
            {
                manualTableLayoutPanel.Controls.RemoveAt(4);
            }

            if (0 <= currentSettingsIndex)
            {
                ShowTest(default(ZALNERO.Common.GeneralHardware.DeviceSync.Side), Guid.Empty, currentSettingsIndex);
            }

            LoadTestButtons(true);
            // The new buttons come ticked; the logic runs what they tick again (manual control
            // left only its own test ticked).
            foreach (TestButton button in GetTestButtons())
            {
                OnCheckBoxAutoRun(button, EventArgs.Empty);
            }

            UpdateStartbutton();
            UpdateControlsByState();
        }

        /// <summary>Forgets that the session was under manual control.</summary>
        private void ClearHasBeenInManualMode()
        {
            logicManager.HasBeenInManualMode = false;
            hasBeenInLeftSideManual = false;
            hasBeenInRightSideManual = false;
        }

        #endregion

        #region protocol and view

        /// <summary>
        /// The tester chooses a protocol: it is loaded for a new session (the loaded protocol's
        /// settings observer then rebuilds the screen).
        /// </summary>
        private void protocolComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string name = protocolComboBox.SelectedItem?.ToString().TrimEnd('*');
            if (string.IsNullOrEmpty(name) || name == logicManager.CurrentProtocolName)
            {
                return;
            }

            if (TestDataManager.Instance().HasData() && !logicManager.IsSimulatiomHardware()
                && ImpConstants.IMPMessageBox(this, global::ImpCommon.Properties.Resources.str_SaveBeforeProtocolChange, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Save();
            }

            logicManager.LoadSelectedProtocol(name, true);
            CheckForLicense();
        }

        /// <summary>Switches between the selected test's views and the combined view.</summary>
        private void viewButton_Click(object sender, EventArgs e)
        {
            if (!hasCombinedView || currentSettingsIndex < 0)
            {
                return;
            }

            SetCombinedViewButton(!isCombinedView);
        }

        #endregion

        #region instrument

        /// <summary>
        /// Lets go of the instrument's interfaces the screen holds (probe status, shoulder box
        /// and hand-held buttons, test ear, maximal levels), so the next activation takes them
        /// again.
        /// </summary>
        private void ReleaseAllHardwareConnections()
        {
            if (probeStatusMonitor != null)
            {
                probeStatusMonitor.ProbeStatusEvent -= IMPMainUI_ProbeStatusEvent;
                probeStatusMonitor = null;
            }

            if (shoulderBoxButton != null)
            {
                shoulderBoxButton.ShoulderBoxButtonPushed -= shoulderBoxButton_ShoulderBoxButtonPushed;
                shoulderBoxButton = null;
            }

            if (titanHHUButtons != null)
            {
                titanHHUButtons.TitanButtonEarChanged -= TitanHhuButtonsTitanHhuButtonEarChanged;
                titanHHUButtons.TitanF3ButtonPushed -= TitanHhuButtonsTitanHhuStartButtonPushed;
                titanHHUButtons = null;
            }

            if (maximalReader != null)
            {
                maximalReader.NewMaximalsAvailable -= maximalReader_NewMaximalsAvailebel;
                maximalReader = null;
            }

            setTestEarOnHW = null;
        }

        /// <summary>
        /// Takes the instrument's maximal stimulus levels into the stimulus table when it
        /// reported new ones.
        /// </summary>
        private void CheckNewHWMaximalAvailable()
        {
            if (HWMaximalConvert.NewHWMaximalAvailable && maximalReader != null)
            {
                HWMaximalConvert.Convert();
            }
        }

        #endregion
    }
}
