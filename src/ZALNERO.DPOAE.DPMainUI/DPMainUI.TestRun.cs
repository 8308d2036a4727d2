/*
 * Drives the test-run side of the DPOAE main control. It edits a temporary copy of the protocol
 * through a settings dialog and rebuilds the protocol combo and the per-test buttons. It swaps the
 * simple view and the graph view, and reacts to test-manager events (started, stopped, done, probe
 * lost) by updating buttons, graphs and the progress indicator. Handlers that may be raised off
 * the UI thread re-post themselves with BeginInvoke before touching controls. The methods share
 * state through fields such as canBeDeactivated, loadProtocolActive, localCommonSetting and the
 * added-points and extended-tests flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.ExperimentalSuiteInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.PrintCommon;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPSettings.Language;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPCommon.Properties;
using ZALNERO.DPOAE.DPSettingsUI;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPTestLogic.Logs;
using ZALNERO.DPOAE.DPTestLogic.TestTools;
using ZALNERO.DPOAE.UI.DPTestUI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using static ZALNERO.SuiteCommon.SuiteData.Tools;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.SuiteLogs;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using XmlTools;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using Settings = ZALNERO.DPOAE.DPMainUI.Properties.Settings;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.DPOAE.DPMainUI
{
	public partial class DPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave
	{
		/// <summary>
		/// Opens the protocol settings dialog. For a stored session it only shows a read-only
		/// clone. For the current session it may first offer to save existing data, then edits a
		/// temporary "*" copy of the protocol. On OK that copy is loaded into both ears and the
		/// rejection, forced-start and pressure controls are synced from it.
		/// </summary>
		private void EnterTemporarySetup()
		{
			// Cleared while a modal settings dialog may be open; every exit path below sets it
			// back to true.
			canBeDeactivated = false;

			if (logicManager.CurrentProtocol == null)
			{
				throw new Exception("Current protocol not set");
			}

			var protocol = logicManager.CurrentProtocol;
			var current = logicManager.GetTestManager.CurrentTest.GetTestSettings();
			var index = 0;
			// Keeps the last matching position, and index stays 0 when nothing matches. For
			// example, tests [A, B, A] with the current test equal to A give index 2.
			for (var i = 0; i < protocol.Tests.Count; i++)
			{
				if (current.Equals(protocol.Tests[i]))
				{
					index = i;
				}
			}

			if (!dpSessionManager.IsSelectedCurrent())
			{
				// The clone keeps the ReadOnly flag off the live protocol that the test manager
				// still uses.
				protocol = (ProtocolSettings)protocol.Clone();
				protocol.ReadOnly = true;
				var settingsdlg = new SettingsDialog(protocol, index, true, configuration.HasPressure);
				settingsdlg.ShowDialog();
				canBeDeactivated = true;
				return;
			}

			// Yes saves, No rebuilds the test records from the protocol collection, and Cancel
			// leaves without opening the dialog.
			if (dpSessionManager.AnyTestHasData())
			{
				var vr = MessageBox.Show(this,
					Resources.SaveAllDataMessage,
					DPStatic.MessageCaption,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Information);
				if (vr == DialogResult.Yes)
				{
					Save();
				}
				else if (vr == DialogResult.No)
				{
					dpSessionManager.CreateTestRecords(protocolSettingsCollection);
				}
				else
				{
					canBeDeactivated = true;
					return;
				}
			}

			// Set only when still null, so repeated temporary edits keep the protocol that was in
			// use before the first edit.
			if (logicManager.OriginalProtocol == null)
			{
				logicManager.OriginalProtocol = logicManager.CurrentProtocol;
			}

			// A protocol that is already temporary is edited in place. Otherwise a clone is marked
			// temporary and renamed, for example "Standard" becomes "Standard*".
			if (!protocol.Temporary)
			{
				protocol = (ProtocolSettings)logicManager.CurrentProtocol.Clone();
				protocol.Name += "*";
				protocol.Temporary = true;
			}

			TestSettings testSettings = null;
			if (logicManager.GetTestManager.CurrentTest != null)
			{
				testSettings = logicManager.GetTestManager.CurrentTest.GetTestSettings();
			}

			// Writes the current rejection checkbox and slider values into the current test's
			// common settings before the dialog opens.
			if (testSettings != null)
			{
				testSettings.CommonSettings.RejectionLevelOff = checkBoxRLOff.Checked;
				testSettings.CommonSettings.RejectionLevel = vuSliderRejectionLevel.Value;
			}

			var settingsDlg2 = new SettingsDialog(protocol, index, false, configuration.HasPressure);
			var dialogResult = settingsDlg2.ShowDialog();
			if (dialogResult == DialogResult.OK)
			{
				// Clearing the cached common settings makes CurrentTestOnDataReady copy them again
				// from the newly loaded test.
				localCommonSetting = null;
				logicManager.LoadProtocolForSpecificEar(protocolSettingsCollection,
				                                        protocol,
				                                        EarSide.Left);
				// The right ear gets its own clone so the two ears do not share one settings
				// object.
				logicManager.LoadProtocolForSpecificEar(protocolSettingsCollection,
				                                        (ProtocolSettings)protocol.Clone(),
				                                        EarSide.Right);
				dpSessionManager.SelectedSession.Settings[0].Settings.Temporary = true;
				dpSessionManager.CreateTestRecords(protocolSettingsCollection);

				checkBoxRLOff.Checked = protocol.Tests[index].CommonSettings.RejectionLevelOff;
				SetForcedStart(protocol.Tests[index].CommonSettings.ForcedStart, EarSide.Both);
				vuSliderRejectionLevel.Value = protocol.Tests[index].CommonSettings.RejectionLevel;
			}

			// The graphs are cleared whatever the dialog returned, Cancel included.
			Graphs.ClearTest();
			if (dialogResult == DialogResult.Cancel)
			{
				canBeDeactivated = true;
				return;
			}

			// Any result other than Cancel continues here, OK or not.
			radioButtonPeak.Checked = TestManager.Instance().CurrentTest.TestSettings.CommonSettings.DpPressureType == EarPressureType.Peak;
			radioButtonAmbient.Checked = !radioButtonPeak.Checked;

			LoadCurrentProtocolToComboBox();
			// Response and probe-check visibility follow the first test of the protocol, not the
			// test at index.
			dpGraphs1.ShowResponse = protocol.Tests[0].CommonSettings.ResponseVisible;
			dpGraphs1.ShowProbeCheck = protocol.Tests[0].CommonSettings.ProbeCheckVisible;
			UpdateTestButtonsForHasDataChecked();
			canBeDeactivated = true;
		}

		private void LoadCurrentProtocolToComboBox()
		{
			// The flag stays true while the data source and selection are replaced. The finally
			// block clears it even if loading throws.
			loadProtocolActive = true;
			try
			{
				comboBoxProtocols.DataSource = new BindingList<ProtocolSettings>(protocolSettingsCollection.GetAllProtocols(logicManager.EarSide));
				// IndexOf gives -1 when the current protocol is not in the list, which leaves the
				// combo with no selection.
				comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(logicManager.CurrentProtocol);
				LoadTestButtons();
			}
			finally
			{
				loadProtocolActive = false;
			}
		}

		/// <summary>
		/// Rebuilds the scroll panel with one TestButton per test in the test manager, stacked top
		/// to bottom, then activates a button and refreshes the start button.
		/// </summary>
		private void LoadTestButtons()
		{
			var top = 0;

			scrollPanelTests.Clear();
			foreach (Test test in logicManager.GetTestManager)
			{
				// Unfinished tests take AutoRun back from their settings, except while a measure
				// point is being added. Tests that are done keep their current flag.
				if (!addingMeasurePoint && !test.IsDone)
				{
					test.AutoRun = test.TestSettings.CommonSettings.AutoRun;
				}

				// In simulation the license check is skipped. An unlicensed test gets a disabled,
				// unchecked button with no checkbox, plus a license indicator.
				bool hasLicense = logicManager.ViewState == LibraViewState.Simulation || licenseHolder.HasLicense(test, true);
				bool isChecked = test.AutoRun;
				if (!hasLicense)
				{
					isChecked = false;
				}

				// The checkbox is shown only for the current session. The button color marks the
				// ear: blue for left, red otherwise.
				var btestButton = new TestButton
				{
					Text = test.GetTestSettings().TestName,
					Tag = test,
					Location = new Point(0, top),
					Enabled = hasLicense,
					Checked = isChecked,
					CheckboxVisible = hasLicense && dpSessionManager.IsSelectedCurrent(),
					HasDataChecked = dpSessionManager.HasData(test.GetTestSettings().TestName, logicManager.EarSide),
					BackColor = logicManager.EarSide == EarSide.Left ? Colors.Blue : Colors.Red
				};
				btestButton.Activated += OnTestButtonActivated;
				btestButton.Click += OnTestButtonClick;
				btestButton.MouseHover += (sender, args) =>
				                          {
					                          var testSettings = ((Test)((Control)sender).Tag).GetTestSettings();
					                          testInfo.SetSettings(testSettings);
					                          hoverTimer.Enabled = true;
				                          };
				btestButton.MouseLeave += (d, i) =>
				                          {
					                          hoverTimer.Enabled = false;
					                          testInfo.Hide();
				                          };
				btestButton.CheckedStateChanged += OnCheckBoxAutoRun;

				scrollPanelTests.Controls.Add(btestButton);

				if (!hasLicense)
				{
					UiTools.AddLicenseIndicator(btestButton, scrollPanelTests);
				}

				// Each next button goes below the previous one with a 3-pixel gap. Buttons 40 high
				// land at 0, 43 and 86.
				top += btestButton.Height + 3;
			}
			SelectLastSelectedOrDefaultTest();

			UpdateStartButton();
		}

		/// <summary>
		/// Activates the button at the test manager's index when it exists and is enabled.
		/// Otherwise it activates the first enabled button, and it activates nothing when every
		/// button is disabled.
		/// </summary>
		private void SelectLastSelectedOrDefaultTest()
		{
			TestButton selectedTestButton = GetTestButtons().ElementAtOrDefault(logicManager.GetTestManager.Index);
			if (selectedTestButton?.Enabled == true)
			{
				selectedTestButton.Active = true;
			}
			else
			{
				TestButton anyAvailableTest = GetTestButtons().FirstOrDefault(x => x.Enabled);
				if (anyAvailableTest == null)
				{
					return;
				}

				anyAvailableTest.Active = true;
			}
		}

		/// <summary>
		/// Puts either the simple view or the graph view into the content frame and makes it the
		/// Graphs target, carrying the ear side over from the previous view.
		/// </summary>
		private void UpdateLayout()
		{
			contentFrame1.SuspendLayout();

			// On the first call Graphs is null, so the ear side starts as Both with dual view on,
			// else Left.
			EarSide oldEarSide = Graphs?.EarSide ?? (Settings.Default.ShowDualView ? EarSide.Both : EarSide.Left);

			if (Settings.Default.ShowSimpleView)
			{
				contentFrame1.Controls.Clear();
				contentFrame1.Controls.Add(simpleView);
				Graphs = simpleView;
			}
			else
			{
				contentFrame1.Controls.Clear();
				contentFrame1.Controls.Add(dpGraphs1);
				Graphs = dpGraphs1;
			}

			Graphs.EarSide = oldEarSide;

			if (TestManager.Instance().CurrentTest != null)
			{
				// Tests with added points are set with the current ear and the extra flag, so the
				// view keeps the added points.
				if (TestManager.Instance().CurrentTest.GetTestSettings().CommonSettings.PointsAdded)
				{
					Graphs.SetTest(TestManager.Instance().CurrentTest, logicManager.EarSide, true);
				}
				else
				{
					Graphs.SetTest(TestManager.Instance().CurrentTest);
				}
				// Unsubscribing first means repeated layout updates attach the DataReady handler
				// only once.
				TestManager.Instance().CurrentTest.DataReady -= CurrentTestOnDataReady;
				TestManager.Instance().CurrentTest.DataReady += CurrentTestOnDataReady;
			}

			contentFrame1.ResumeLayout();
		}

		/// <summary>
		/// Feeds the leak meter from each data packet. In Peak mode it shows raw pressure minus the
		/// int-cast peak pressure; otherwise it shows raw pressure. A raw 120 with a peak of 80
		/// shows 40, and Ambient mode shows 120.
		/// </summary>
		private void CurrentTestOnDataReady(TestData data, int totalPassedCount)
		{
			var currentTest = TestManager.Instance().CurrentTest;
			if (currentTest == null)
			{
				return;
			}

			// A copy is cached on the first packet and reused until EnterTemporarySetup clears it.
			// Later edits to the test's settings do not change the pressure type used here until
			// then.
			if (localCommonSetting == null)
			{
				localCommonSetting = currentTest.TestSettings.CommonSettings.Copy;
			}

			var pressureRaw = data.Pressure;
			var peakPressure = localCommonSetting.DpPressureType == EarPressureType.Peak ? (int)logicManager.PeakPressure : 0;
			leakMeter1.Value = pressureRaw - peakPressure;
		}

		/// <summary>
		/// Refreshes ear-dependent visuals: ear image, button colors, graph ear sides, probe LED,
		/// and the save and print buttons.
		/// </summary>
		private void DisplayLogic()
		{
			roundButtonEar.Image = logicManager.EarSide.ToImage();
			roundButtonEar.Tag = earSettings.CurrentEarSide.ToString();
			foreach (TestButton btn in GetTestButtons())
			{
				btn.BackColor = logicManager.EarSide == EarSide.Left ? Colors.Blue : Colors.Red;
			}

			Graphs.SelectedEarSide = logicManager.EarSide;
			Graphs.ShowSummaryView = Settings.Default.ShowSummaryView;
			Graphs.EarSide = checkBoxDualView.Checked ? EarSide.Both : logicManager.EarSide;

			// With the probe status unknown or undefined, the LED is orange for the left ear and
			// red otherwise, and the label reads probe open.
			if (probeStatus == ProbeStatus.Unknown || probeStatus == ProbeStatus.NotDefined)
			{
				statusLED1.StatusColor = logicManager.EarSide == EarSide.Left ? StatusLED.StatusColors.Orange : StatusLED.StatusColors.Red;
				labelProbeStatus.Text = Resources.ProbeOpen;
			}

			UpdateTestButtonsForHasDataChecked();
			// Save needs the current session, unsaved data and no running test. Print is also
			// allowed whenever a stored session is selected.
			iconButtonSave.Enabled = dpSessionManager.IsSelectedCurrent() && HasUnsavedData && !logicManager.GetTestManager.IsRunning;
			iconButtonPrint.Enabled = !dpSessionManager.IsSelectedCurrent() || dpSessionManager.IsSelectedCurrent() && HasUnsavedData && !logicManager.GetTestManager.IsRunning;
			dpGraphs1.UpdateLayout();
		}

		/// <summary>
		/// Cleanup shared by stop and done. It stops the progress indicator, clears the
		/// added-points flags, unchecks the button tagged with this test, turns the response graph
		/// back on and shows its probe correlation.
		/// </summary>
		private void TestStopped(Test test)
		{
			progressIndicatorTest.Active = false;
			hasAddedPointsLeft = hasAddedPointsRight = false;

			foreach (TestButton btn in GetTestButtons())
			{
				if (btn.Tag == test)
				{
					btn.Checked = false;
				}
			}

			UpdateTestButtonsForHasDataChecked();
			dpGraphs1.TurnResponseGraphOn();
			dpGraphs1.SetProbeResult(logicManager.EarSide, test.ProbeCorrelation, null);
		}

		private void TestManagerTestStopped(Test test)
		{
			// The event may arrive on another thread. The call re-posts itself to the UI thread
			// and returns at once.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) (() => TestManagerTestStopped(test)));
				return;
			}

			TestStopped(test);
			UpdateButtonState(true);
			UpdateTestButtonState(true);
			UpdateSessionListCheckboxes(true);
		}

		/// <summary>
		/// Ignored while the control is inactive. After cleanup it calls Start with false to move
		/// on to the next test. Only when no test is left does it restore the buttons and show the
		/// recorded duration for this ear.
		/// </summary>
		private void TestManagerTestDone(Test test)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) (() => TestManagerTestDone(test)));
				return;
			}

			if (!isActive)
			{
				return;
			}

			HideExceededDialog();
			TestStopped(test);
			// The record is looked up by the finished test's name before the next test is started.
			var selectedTestRecord = dpSessionManager.GetTestRecordByName(test.GetTestSettings().TestName);
			var testsLeft = logicManager.GetTestManager.Start(dpSessionManager.SelectedSession, false);
			if (!testsLeft)
			{
				UpdateButtonState(true);
				UpdateTestButtonState(true);
				UpdateSessionListCheckboxes(true);

				if (selectedTestRecord != null && selectedTestRecord.HasData(logicManager.EarSide))
				{
					var selectedSessionRecord = selectedTestRecord.Data.Where(d => d.Measured.Earside == logicManager.EarSide).FirstOrDefault();
					// Seconds are truncated to int, so 62.8 s is shown as 62 s.
					progressIndicatorTest.Text = selectedSessionRecord != null ? Tools.SecondsToTestTimeString((int) selectedSessionRecord.Measured.Duration.TotalSeconds) : string.Empty;
				}
			}
			else
			{
				// While a following test runs, save and print stay off.
				iconButtonSave.Enabled = false;
				iconButtonPrint.Enabled = false;
			}

			UpdateTestButtonsForHasDataChecked();
		}

		/// <summary>
		/// Shows the recorded duration for this ear after a manual test, without starting another
		/// test.
		/// </summary>
		private void ManualTestDone(Test test)
		{
			var selectedTestRecord = dpSessionManager.GetTestRecordByName(test.GetTestSettings().TestName);
			if (selectedTestRecord != null && selectedTestRecord.HasData(logicManager.EarSide))
			{
				var selectedSessionRecord = selectedTestRecord.Data.Where(d => d.Measured.Earside == logicManager.EarSide).FirstOrDefault();
				progressIndicatorTest.Text = selectedSessionRecord != null ? Tools.SecondsToTestTimeString((int) selectedSessionRecord.Measured.Duration.TotalSeconds) : string.Empty;
			}
		}

		private void OnNoProbe()
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) OnNoProbe);
				return;
			}
			// A missing probe matters only during a run. When idle, nothing is stopped and no
			// message is shown.
			if (!logicManager.GetTestManager.IsRunning)
			{
				return;
			}

			StopButtonAction();
			UpdateButtonState(true);
			progressIndicatorTest.Active = false;
			UpdateTestButtonsForHasDataChecked();
			MessageBox.Show(this, Resources.ProbeDisconnectedDuringTest, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void TestManagerTestStarted(Test test)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) (() => TestManagerTestStarted(test)));
				return;
			}

			UpdatePressureControls(null);
			progressIndicatorTest.Active = true;
			dpGraphs1.UpdateLayout();
			dpGraphs1.SetProbeResult(logicManager.EarSide, 0, null);
		}

		/// <summary>
		/// When active, the elapsed time resumes from the stored duration for this ear, or zero
		/// when the test has no result for it. Markers are cleared before the logic continues.
		/// </summary>
		private void ContinueTest()
		{
			var testma = TestManager.Instance();
			if (isActive)
			{
				var testName = testma.CurrentTest.TestSettings.TestName;
				TestRecord selectedTestRecord = dpSessionManager.GetTestRecordByName(testName);
				if (selectedTestRecord != null)
				{
					var earResult = selectedTestRecord.Data.Where(d => d.Measured.Earside == logicManager.EarSide).FirstOrDefault();
					CurrentTimeSpan = earResult?.Measured.Duration ?? TimeSpan.Zero;
				}
			}

			dpGraphs1.ClearMarkers();
			logicManager.Continue();
		}

		private void UpdatePauseButtonState()
		{
			// A null test manager counts as not paused and not running. Pause is enabled only when
			// hardware is connected and a test runs.
			pauseButton1.Text = logicManager.GetTestManager?.IsPaused ?? false ? SuiteResources.MeasurementButtonResume : SuiteResources.MeasurementButtonPause;
			pauseButton1.Enabled = (hardware?.Connected ?? false) && (logicManager.GetTestManager?.IsRunning ?? false);
		}

		/// <summary>
		/// Resets the elapsed time and extended-test flags, restores the max test time, then
		/// starts. If the start fails it restores the buttons and warns about exceeded levels.
		/// </summary>
		private void StartTest()
		{
			CurrentTimeSpan = TimeSpan.Zero;
			hasExtendedTestsRight = hasExtendedTestsLeft = false;
			var testma = TestManager.Instance();
			var currentTest = testma.CurrentTest;

			// A positive PreviousMaxTestTime replaces MaxTestTime and is then zeroed. For example,
			// Previous 60 and Max 90 become Max 60 and Previous 0.
			if (currentTest.TestSettings.CommonSettings.PreviousMaxTestTime > 0)
			{
				currentTest.TestSettings.CommonSettings.MaxTestTime = currentTest.TestSettings.CommonSettings.PreviousMaxTestTime;
				currentTest.TestSettings.CommonSettings.PreviousMaxTestTime = 0;
			}

			if (logicManager.Start())
			{
				UpdateStartButton();
				UpdatePauseButtonState();
			}
			else
			{
				UpdateTestButtonState(true);
				UpdateButtonState(true);
				// The start error is kept in a field. Only the Levels cause produces a warning,
				// and that warning names the frequency.
				e = TestManager.Instance().GetStartError();

				if (e?.Cause == StartErrorCause.Levels)
				{
					var msg = string.Format(Resources.String_MaximalsEceeded, e.Frequency) + " " + Resources.EquipmentIntensityWarningChangeProtocolSettings;
					MessageBox.Show(this, msg, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				dpGraphs1.TurnResponseGraphOn();
			}
		}

		/// <summary>
		/// Rebuilds the session list labels while the list is hidden. The label is the literal
		/// current-session text, else the database creation date, else the session's own Created
		/// date.
		/// </summary>
		private void UpdateSessionCombo(bool checkForPreselected)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker) (() => UpdateSessionCombo(checkForPreselected)));
				return;
			}
			sessionListControl1.Visible = false;

			var preSelectedIndex = 0;

			// The old selection is kept only when the session count is unchanged; otherwise
			// selection falls back to index 0.
			if (sessionListControl1.GetItemCount() == dpSessionManager.SessionList.Count)
			{
				preSelectedIndex = sessionListControl1.SelectedIndex;
			}

			var sessions = new List<string>();
			if (dpSessionManager.SessionList.Count > 0)
			{
				foreach (Session s in dpSessionManager.SessionList)
				{
					if (s.IsCurrent)
					{
						sessions.Add("Current session");
					}
					else if (s.ISession != null)
					{
						sessions.Add(Tools.SessionDate(s.ISession.CreateDate));
					}
					else
					{
						sessions.Add(Tools.SessionDate(s.Created));
					}
				}
			}

			sessionListControl1.SetSessions(sessions, preSelectedIndex);
			if (checkForPreselected)
			{
				CheckForPreSelectedSession();
			}

			sessionListControl1.Visible = true;
		}

		/// <summary>
		/// Selects the session whose Created equals the database session's creation date. It picks
		/// nothing (-1) when no date matches or when the database session's module id differs,
		/// because that check does not depend on the loop item.
		/// </summary>
		private void CheckForPreSelectedSession()
		{
			var sessionFromDatabase = suiteControl.Database.SelectedPatient.SelectedSession;
			var i = -1;
			if (sessionFromDatabase == null)
			{
				return;
			}

			var found = false;
			foreach (Session s in dpSessionManager.SessionList)
			{
				++i;
				if (s.Created != sessionFromDatabase.CreateDate || sessionFromDatabase.ModuleId != ModuleId.DiagnosticPeripheralModule.ToGuid())
				{
					continue;
				}

				found = true;
				break;
			}

			if (!found)
			{
				i = -1;
			}

			sessionListControl1.SelectedIndex = i;
		}

		/// <summary>
		/// Picks the norm set. Age under 30 days means neonates whatever the gender, so 29 days
		/// gives Neonates and 30 days goes by gender. Any gender other than male or female uses
		/// both genders.
		/// </summary>
		private void SetNormDataSetOnAgeGender(TimeSpan age, Gender gender)
		{
			if (age.TotalDays < 30)
			{
				dpGraphs1.SelectedNormCategory = NormCategory.Neonates;
				return;
			}

			if (gender == Gender.Male)
			{
				dpGraphs1.SelectedNormCategory = NormCategory.Male;
			}
			else if (gender == Gender.Female)
			{
				dpGraphs1.SelectedNormCategory = NormCategory.Female;
			}
			else
			{
				dpGraphs1.SelectedNormCategory = NormCategory.BothGenders;
			}
		}

		private void UpdateLicensedPermissions()
		{
			LoadTestButtons();
			UpdateStartButton();
			UpdatePressureRadioButtons();
		}

		/// <summary>
		/// The caption is Stop while running, Continue when points were added, and Start otherwise.
		/// </summary>
		private void UpdateStartButton()
		{
			startButton1.Enabled = true;
			var activeCaption = logicManager.GetTestManager?.IsRunning ?? false;
			startButton1.Text = activeCaption ? SuiteResources.MeasurementButtonStop : HasAddedPoints ? SuiteResources.MeasurementButtonContinue : SuiteResources.MeasurementButtonStart;
			// Disabled when a stored session is shown with a probe connected, when there is no
			// hardware, or when the connection type is undefined. It is also disabled when there
			// are no protocols or no enabled test button.
			if ((!dpSessionManager.IsSelectedCurrent() && probeConnectedStatus) || hardware == null || hardware.ConnectionType == ConnectionType.NotDefined)
			{
				startButton1.Enabled = false;
			}

			if (comboBoxProtocols.Items.Count == 0)
			{
				startButton1.Enabled = false;
			}

			if (!GetTestButtons().Any(x => x.Enabled ))
			{
				startButton1.Enabled = false;
			}
		}

		public void ResetLevelExceeded()
		{
			logicManager.ResetLevelExceeded();
		}

		private void ProtocolChangedRegularModeNoData()
		{
			ProtocolChangedCommonPart(null);
		}

		/// <summary>
		/// In simulation no prompt is shown and result stays No, so the graphs are cleared. When
		/// switching to simulation only Yes or No is offered.
		/// </summary>
		private void ProtocolChangedRegularModeWithData()
		{
			var result = DialogResult.No;

			if (!logicManager.IsSimulated)
			{
				result = changingToSimulation
					         ? MessageBox.Show(this,
					                           Resources.SaveBeforeSimulation,
					                           DPStatic.MessageCaption,
					                           MessageBoxButtons.YesNo,
					                           MessageBoxIcon.Information)
					         : MessageBox.Show(this,
					                           Resources.SaveAllDataMessage,
					                           DPStatic.MessageCaption,
					                           MessageBoxButtons.YesNoCancel,
					                           MessageBoxIcon.Information);
			}

			switch (result)
			{
				case DialogResult.Yes:
					Save();
					break;
				case DialogResult.No:
					Graphs.ClearTest();
					break;
				// Cancel restores the combo to the current protocol and returns without applying
				// the change.
				default:
					if (logicManager.CurrentProtocol != null)
					{
						comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(logicManager.CurrentProtocol);
					}
					return;
			}

			ProtocolChangedCommonPart(null);
		}
	}
}
