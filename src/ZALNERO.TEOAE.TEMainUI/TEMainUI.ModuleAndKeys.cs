/*
 * Implements the TEOAE module's main control as the suite host sees it: activation and
 * deactivation, unsaved-data and session export, saving to the database, device sync preparation,
 * and keyboard and shoulder-box input. Activate boots the hardware, makes sure a current session
 * exists, and builds the protocol combo and views once. It then subscribes to shoulder-box events,
 * which RequestDeactivate removes again. Saves go through SafeSave, which wraps
 * UiTools.SaveToDatabase and then reloads the session list and clears the actual session. For
 * keys, ProcessCmdKey records the key and suppresses repeats, KeyHandle maps keys to actions, and
 * PreFilterMessage clears that state on key-up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.PrintReport;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.TELogic;
using ZALNERO.Common.TestGui;
using ZALNERO.Common.TestGui.Measures;
using ZALNERO.Common.Tools;
using ZALNERO.Common.UI;
using IA.ReportEditor;
using IA.ReportEditor.ContextTables;
using IA.ReportEditor.Tools;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;
using ZALNERO.SuiteCommon.SuiteUi.Extensions;
using IA.Suite.SuiteControl;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommon.Properties;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TEMainUI.Properties;
using ZALNERO.TEOAE.TESettingsUI;
using ZALNERO.TEOAE.TestGui;
using ZALNERO.TEOAE.TestGui.Measures.TEOAE;
using ZALNERO.TEOAE.TETestData;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.TEOAE.TETestUI;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using IProtocol = ZALNERO.Common.GeneralHardware.DeviceSync.IProtocol;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using DeviceSync = ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.TEOAE.TEMainUI
{
	public partial class TEMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter, ISessionAutoSave
	{
		/// <summary>
		/// Called off the UI thread, this re-posts itself with BeginInvoke and returns before any
		/// activation work has run.
		/// </summary>
		public void Activate()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(Activate));
				return;
			}
			Cursor = Cursors.WaitCursor;
			// The null-conditionals skip booting when no hardware or no IBoot interface is
			// available.
			Hardware?.GetInterface<IBoot>()?.Boot(ModuleId.ToMeasurementGroup());
			isActive = true;
			// An existing current session is kept; a new TeSession is created only when none
			// exists, bound to the selected patient and the current protocol.
			testManager.DataManagerObj.CurrentSession = testManager.DataManagerObj.CurrentSession ?? new TeSession(hardware, configuration, suiteControl.Database.SelectedPatient, testManager.SettingHolderObj.CurrentProtocol);
			// One-time UI setup; initiated is set at the end of this block, so later activations
			// skip it.
			if (!initiated)
			{
				sessionListControl1.ExpandedHeight = testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition;
				sessionListControl1.Expand(testManager.SettingHolderObj.GeneralSettings.SidePanelPosition > 0, SessionListExpandSpace, true, true);
				UpdateProbeStatus(ZALNERO.Common.UI.StatusLED.StatusColors.Gray, "");

				comboBoxProtocols.Items.Clear();
				List<ProtocolSettings> availableProtocols = testManager.SettingHolderObj.GetVisibleProtocols();

				ReloadProtocolCombo(false);
				// The loop index n is used directly as the combo index, so this relies on
				// ReloadProtocolCombo filling the combo in GetVisibleProtocols order. If several
				// protocols match the last-loaded GUID, the last match wins.
				for (int n = 0; n < availableProtocols.Count; n++)
				{
					if (testManager.SettingHolderObj.GeneralSettings.LastLoadedProtocolGUID == availableProtocols[n].GuidString)
					{
						comboBoxProtocols.SelectedIndex = n;
						LastSelectedProtocol = n;
					}
				}

				// When no protocol matched and LastSelectedProtocol is still -1, the first
				// protocol is selected.
				if (LastSelectedProtocol == -1 && comboBoxProtocols.Items.Count > 0)
				{
					comboBoxProtocols.SelectedIndex = 0;
				}

				SetEarside(testManager.EarSide);
				SetTableLayout();
				echoView1.UpdateTest();
				echoView1.UpdateBarView();
				initiated = true;

			}

			// Historic mode is entered when the selected database session belongs to TEOAE and the
			// session list is not on item 0, the actual session.
			if (suiteControl.Database.SelectedPatient.SelectedSession is not null && suiteControl.Database.SelectedPatient.SelectedSession.ModuleId == ModuleId.TEOAE.ToGuid() && sessionListControl1.SelectedIndex != 0)
			{
				testManager.IsHistoric = true;
			}

			testManager.Activate();
			// Paired with the unsubscribe in RequestDeactivate, so the handler stays attached once
			// as long as the two calls alternate.
			testManager.OnShoulderBoxButtonPush += testManager_onShoulderBoxButtonPush;

			if (testManager.SettingHolderObj.GeneralSettings.ShowIntroductionDialog)
			{
				// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker
				// is still busy from an earlier activation.
				guidanceBackgroundWorker.RunWorkerAsync();
			}

			UpdatePressureControls(null);

			overlaySession = null;

			// The session list is loaded from the database only on the first activation.
			if (!sessionsLoaded)
			{
				sessionsLoaded = true;
				currentClient_SessionListUpdated();
			}

			SetEarside(testManager.EarSide);
			hasBeenTestedOnce = true;

			iconButtonPrint.Image = suiteControl.SuiteSetting.PrintToFileSettings.GetIcon();

			probeView1.Activate(1);

			LoadSuiteConfig();
			checkBoxForcedStart.Checked = false;
			// This overwrites the expanded height set during first-time setup, using
			// SidePanelPosition rather than SidePanelExpandPosition.
			sessionListControl1.ExpandedHeight = testManager.SettingHolderObj.GeneralSettings.SidePanelPosition;
			SetForcedStart(GetForcedStartSetting(0, EarSide.BE, true), EarSide.BE);

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns false and keeps focus while CanBeDeactivated is false, for example while the
		/// setup dialogs below are open.
		/// </summary>
		public bool RequestDeactivate()
		{
			if (!CanBeDeactivated)
			{
				Focus();
				return false;
			}
			hasBeenTestedOnce = false;
			testManager.DeActivate();
			testManager.OnShoulderBoxButtonPush -= testManager_onShoulderBoxButtonPush;
			isActive = false;
			return true;
		}

		#region Interfaces

		// Properties e.g. get
		#region

		public bool HasUnsavedData
		{
			// Simulated sessions count as unsaved only if simulation data may be saved. Historic
			// mode checks the historic copy; otherwise both ears of the current session are
			// checked, and a null session yields false through GetValueOrDefault.
			get
			{
				if (testManager.IsSimulated && !TeSession.CanSaveSimulationData)
				{
					return false;
				}
				else
				{
					if (testManager.IsHistoric)
					{
						return testManager.DataManagerObj.CurrentSessionHasDataInHistoric();
					}
					else
					{
						var result = testManager.DataManagerObj.CurrentSession?.HasData(EarSide.BE);
						return result.GetValueOrDefault();
					}
				}
			}
		}

		/// <summary>
		/// Returns an empty list when no session is selected. A selected session without tests is
		/// wrapped in a fresh ISession from the export helper. Otherwise the result holds the
		/// selected session plus the overlay session, when they exist, so zero to two items.
		/// </summary>
		public IList<ISession> Sessions
		{
			get
			{
				List<ISession> sessionCopies = new List<ISession>();
				TeSession ts = testManager.DataManagerObj.SelectedSession;
				if (ts == null)
				{
					return sessionCopies;
				}
				if (ts.Tests.Count == 0)
				{
					ISession iSession = Tools.GetExportHelper(configuration, suiteControl.Database.SelectedPatient, true).NewSession(ModuleId.TEOAE);
					return new List<ISession>() { TeSession.GetISession(iSession, ts, configuration) };
				}
				if (ts.Session is not null)
				{
					sessionCopies.Add(ts.Session);
				}

				if (overlaySession?.Session is not null)
				{
					sessionCopies.Add(overlaySession.Session);
				}
				return sessionCopies;
			}
		}

		#endregion

		// Setters, Methods 
		#region
		public void SetRegionCode(RegionCode regionCode)
		{
		}

		/// <summary>
		/// Returns early when there is nothing to save; saving stays true for the whole save and is
		/// reset in finally even if the save throws.
		/// </summary>
		public void SaveToDatabase()
		{
			if (testManager.IsHistoric)
			{
				if (!testManager.DataManagerObj.CurrentSessionHasDataInHistoric())
				{
					return;
				}
			}
			else
			{
				if (!testManager.DataManagerObj.CurrentSession.HasData(EarSide.BE))
				{
					return;
				}
			}

			saving = true;
			try
			{
				if (testManager.IsHistoric)
				{
					// In historic mode the current session is restored before saving, so the
					// actual session is written rather than the historic one.
					testManager.DataManagerObj.RestoreCurrentSession(false);
				}
				//Remove any previous autosaved sessions
				CheckForAutoSavedSession(suiteControl.Database.SelectedPatient);

				//Save to database
				SafeSave(suiteControl.Database.SelectedPatient, default(DateTime));

				// Register that after user has saved the session is no longer AutoSaved.
				IsAutoSaved = false;

				// After the save the view returns to the actual session, item 0, and Save stays
				// disabled until new data arrives.
				UpdateProtocolCombo(true);
				sessionListControl1.SelectedIndex = 0;
				UpdatePressureButtonsEnable();
				iconButtonSave.Enabled = false;
			}
			finally
			{
				saving = false;
			}
		}

		/// <summary>
		/// Host-facing overload with an explicit patient and creation date. With no data it breaks
		/// into an attached debugger and otherwise returns silently.
		/// </summary>
		public void SaveToDatabase(IPatient patient, DateTime createDate)
		{
			if(!testManager.DataManagerObj.CurrentSession.HasData(EarSide.BE))
			{
				if (System.Diagnostics.Debugger.IsAttached)
				{
					System.Diagnostics.Debugger.Break();
				}
				return;
			}
			//Needed because when in simulations it does not add analytics otherwise
			if (!isActive)
			{
				foreach (TETest ss in testManager.DataManagerObj.CurrentSession.Tests)
				{
					testManager.DoAnalyticLog(LogAction.ResultModify, ss, testManager.DataManagerObj.CurrentSession.ProtocolSettings.Name, EarSide.Left);
					testManager.DoAnalyticLog(LogAction.ResultModify, ss, testManager.DataManagerObj.CurrentSession.ProtocolSettings.Name, EarSide.Right);
				}
			}

			//Save to database
			SafeSave(patient, createDate);

			// Unlike the parameterless overload, this one leaves the Save button enabled.
			iconButtonSave.Enabled = true;

			//The current test is the one that must be regenerated.
			var nuggetStr = testManager.DataManagerObj.RestoreCurrentSession(true);

			//Protocol settings needs to be rebuilded, because the protocol references could have been lost
			foreach (var item in testManager.SettingHolderObj.ProtocolList)
			{
				if (item.GuidString == nuggetStr)
				{
					testManager.SettingHolderObj.LoadProtocol(item);
					break;
				}
			}
		}

		/// <summary>
		/// Saves like SafeSave but skips the session-list refresh and does not clear the actual
		/// session afterwards.
		/// </summary>
		public void SaveToDatabaseNoClear()
		{
			if (!testManager.DataManagerObj.CurrentSession.HasData(EarSide.BE))
			{
				return;
			}
			var patient = suiteControl.Database.SelectedPatient;
			DateTime createDate = default(DateTime);

			// Remove any Autosaved session
			CheckForAutoSavedSession(patient);

			// The instance is created before the save callback runs and replaced inside it by the
			// one SaveCurrentSession returns.
			var session = patient.GetInstance<ISession>();
			UiTools.SaveToDatabase(this, configuration, ModuleId, suiteControl.Database, () =>
			{
				if (createDate != default(DateTime))
				{
					session.CreateDate = createDate;
				}

				SaveSessionImages(session);
				session = testManager.SaveCurrentSession(session);
				session.Save(true);
			});
		}

		/// <summary>
		/// Deletes the earlier autosaved copy only when both the control flag and the selected
		/// session's flag are set. Matching uses module and creation time formatted to whole
		/// seconds, so 14:03:07.250 and 14:03:07.900 both match "…140307". Only the first match is
		/// removed.
		/// </summary>
		private void CheckForAutoSavedSession(IPatient patient)
		{
			TeSession ts = this.testManager.DataManagerObj.SelectedSession;

			// Remove any Autosaved session
			if (IsAutoSaved && ts.IsAutoSaved)
			{
				var sessionToRemove = patient.Sessions.FirstOrDefault(x => x.ModuleId.ToModuleIdEnum() == ModuleId && string.Format("{0:ddMMyyyyHHmmss}", x.CreateDate) == string.Format("{0:ddMMyyyyHHmmss}", ts.Created));
				sessionToRemove?.Delete();
			}
		}
		/// <summary>
		/// IsAutoSaved is cleared before writing. A default createDate keeps the date the new
		/// instance already has. After the callback runs, the manager gets the fresh session list
		/// and the actual session is cleared.
		/// </summary>
		private void SafeSave(IPatient patient, DateTime createDate)
		{
			// Save in database
			IsAutoSaved = false;
			UiTools.SaveToDatabase(this, configuration, ModuleId, suiteControl.Database, () =>
				{
					ISession iSession = patient.GetInstance<ISession>();
					if (createDate != default(DateTime))
					{
						iSession.CreateDate = createDate;
					}

					SaveSessionImages(iSession);
					iSession = testManager.SaveCurrentSession(iSession);
					iSession.Save(true);
				});
			testManager.DataManagerObj.SetSessions(this.GetSessionList());
			UpdateSessionCombo();
			ClearActualSession();
		}

		public bool ApplyRegionCode
		{
			set { applyRegionCode = value; }
		}

		public void GetProtocolSetup(string protocolName, IProtocol protocol)
		{
			testManager.GetProtocolSetup(protocolName, protocol);
		}

		/// <summary>
		/// Sessions of another module are ignored, while a null session is still processed. The
		/// current session is stored, then cleared on both ears, before the manager prepares the
		/// sync data.
		/// </summary>
		public void PrepareSyncData(DeviceSync.ISession session)
		{
			if (session != null && (int)session.ModuleId != (int)SELDAVEX.Common.DatabaseInterface.ModuleId.TEOAE)
			{
				return;
			}

			testManager.DataManagerObj.StoreCurrentSession(true);

			testManager.DataManagerObj.CurrentSession?.Clear(EarSide.BE);

			testManager.PrepareSyncData(session, suiteControl.Database.SelectedPatient);
		}

		public DeviceSync.Side CurrentSide
		{
			set
			{
				// Converts the suite's side value to the TE ear side before the manager switches
				// sides.
				EarSide dpSide = testManager.ConvertSuiteEarSideToTEEarSide(value);
				testManager.PrepareSyncDataChangeSide(dpSide);
			}
		}

		public void PrepareOnlineSession(DeviceSync.ISession session)
		{
		}

		public object GetControl()
		{
			return this;
		}

		/// <summary>
		/// Checks or sets whether this module is in its active state or not.
		/// </summary>
		public bool IsShown { get; set; }
        #endregion

		/// <summary>
		/// Called to show the LevelExceededDialog
		/// </summary> 
		private void ShowExceededDialog()
		{
			// Marshals to the UI thread. At most one dialog exists, and only while a test runs;
			// ShowDialog is modal, so this call blocks until the dialog closes.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(ShowExceededDialog));
				return;
			}
			if (levelExceededDialog == null && testManager.TestStatus == TestStatus.Running)
			{
				levelExceededDialog = new LevelExceededDialog(this);
				levelExceededDialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Called to remove the LevelExceededDialog
		/// </summary> 
		private void HideExceededDialog()
		{
			// Nothing to do when no dialog is shown. Clearing the field lets a later exceed open a
			// new dialog, and the test then resumes if it is still running.
			if (levelExceededDialog == null)
			{
				return;
			}
			levelExceededDialog.Close();
			levelExceededDialog = null;
			ResetLevelExceeded();
		}

		public void InterruptTest()
		{
			// An interrupt goes through the same path as a click on the start button.
			StartButtonClick();
		}

		/// <summary>
		/// If a level exceeded occured, reset it and continue the test
		/// </summary> 
		public void ResetLevelExceeded()
		{
			if (testManager.TestStatus == TestStatus.Running)
			{
				testManager.ResumeTest();
			}
		}

		/// <summary>
		/// Gets the time value of the indicator. Can be both countdown or normal.
		/// </summary> 
		private string GetTimeSweeps()
		{
			// The test is taken from the loaded session in historic mode and from the current
			// session otherwise.
			int testIndex = testManager.CurrentTestIndex;
			TETest t = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession.Tests[testIndex] : testManager.DataManagerObj.CurrentSession.Tests[testIndex];

			// Countdown is switched off for extended tests, for a non-positive duration, or after
			// the user clicked the progress indicator (timerClick).
			bool extended = testManager.IsExtended || t.Settings.TestDuration <= 0 || timerClick;

			if (durationAsSeconds)
			{
				// Right ear uses the right running data; every other side reads the left data.
				int seconds = testManager.EarSide == EarSide.Right ? (int)t.RightRunningData.time : (int)t.LeftRunningData.time;
				if (seconds == TEConstants.OFF) return "--:--";

				// Live countdown: with a 60-second duration and 45 seconds elapsed, 15 is shown.
				// If 70 seconds have elapsed, -10 is clamped to 0 below.
				if (!testManager.IsHistoric && (testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused) && !extended)
				{
					//Countdown seconds - Inverted timer
					seconds = t.Settings.TestDuration - seconds;
				}
				else if (!testManager.IsHistoric && !t.HasData(earSettings.CurrentEarSide))
				{
					// A live test with no data for the current ear shows the full duration.
					seconds = t.Settings.TestDuration;
				}

				if (seconds < 0) seconds = 0;
					
				return Tools.SecondsToTestTimeString(seconds);
			}
			else
			{
				//Countdown accepted sweeps

				int sweeps = testManager.EarSide == EarSide.Right ? t.RightRunningData.accepted : t.LeftRunningData.accepted;

				if (!(testManager.IsHistoric || extended))
				{
					if (t.HasData(testManager.EarSide))
					{
						sweeps = t.Settings.TestDuration - sweeps;
					}
					else
					{
						sweeps = t.Settings.TestDuration;
					}
				}

				// Invariant culture keeps the digits the same on every locale.
				return sweeps.ToString(CultureInfo.InvariantCulture);
			}
		}

		private void comboBoxProtocols_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Guards against re-entry when this handler itself resets the selection during Cancel.
			if (protocolChanging)
			{
				return;
			}

			int buttonIndex = comboBoxProtocols.SelectedIndex;

			// Asks only when the current session holds data and no session change is under way.
			// Yes saves, No discards, and Cancel restores the previous protocol and stops.
			if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.BE, false) && !sessionChanging)
			{
				DialogResult r = TEMessageBox.Show(this, ZALNERO.TEOAE.TECommon.Properties.Resources.Str_SaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (r == DialogResult.Yes)
				{
					SaveToDatabase();
				}
				else if (r == DialogResult.No)
				{
					// Delete actual session
					ClearActualSession();
				}
				else
				{
					//Reset comboBox to last selected protocol
					protocolChanging = true;
					comboBoxProtocols.SelectedIndex = LastSelectedProtocol;
					protocolChanging = false;
					return;
				}
			}

			// A negative index means nothing is selected, so no protocol is loaded.
			if (buttonIndex < 0)
			{
				return;
			}

			// Historic mode reapplies the current protocol to the session. Live mode loads the
			// visible protocol at the combo index, which assumes both lists share the same order.
			if (testManager.IsHistoric)
			{
				testManager.DataManagerObj.CurrentSession.SetProtocolSettings(testManager.SettingHolderObj.CurrentProtocol);
			}
			else
			{
				testManager.SettingHolderObj.LoadProtocol(testManager.SettingHolderObj.GetVisibleProtocols()[buttonIndex]);
				testManager.SettingHolderObj.UpdateLoadedProtocol();
				testManager.DataManagerObj.CurrentSession.SetForcedStartAll(testManager.ForcedStart);
			}

			// If actual session is selected refresh combo comboBoxProtocols
			if (!testManager.IsHistoric && lastSelectedSession == 0)
			{
				UpdateProtocolCombo(true);
				LastSelectedProtocol = this.comboBoxProtocols.SelectedIndex;
			}
		}

		private void comboBoxProtocols_KeyDown(object sender, KeyEventArgs e)
		{
			// Stop key moving selection in group
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Decides which session-list items can be checked for overlay with the current test. Item
		/// 0 is the actual session, and items 1..n follow SessionList order because index is
		/// incremented before use.
		/// </summary>
		private void UpdateSessionListCheckboxes()
		{
			if (InvokeRequired)
			{
				var d = new OnUpdateSessionListCheckboxesDelegate(UpdateSessionListCheckboxes);
				BeginInvoke(d);
				return;
			}

			TeSession sessionViewed;

			if (sessionListControl1.SelectedIndex > 0)
			{
				sessionViewed = testManager.DataManagerObj.LoadedSession;
			}
			else
			{
				sessionViewed = testManager.DataManagerObj.CurrentSession;
				// While the actual session is shown, item 0 is disabled since it cannot overlay
				// itself.
				sessionListControl1.SetItemEnable(0, false);
			}
			var test = sessionViewed.Tests[testManager.CurrentTestIndex];

			//Make sure the first session is added to the test list if no test in checked sessions is overlayable with the current test, or the test has not data.
			if (sessionListControl1.SelectedIndex > 0)
			{
				// When a historic session is shown, item 0 is enabled only if the actual session
				// has data and a test that overlays the shown one.
				sessionListControl1.SetItemEnable(0, (testManager.DataManagerObj.CurrentSession.HasData(EarSide.BE) && testManager.DataManagerObj.CurrentSessionHasOverlayableTestsInHistoric(test)));
			}

			int index = 0;
			foreach (var session in testManager.DataManagerObj.SessionList)
			{
				index++;
				// For example, with item 2 selected, item 2 is disabled; every item is disabled
				// when the shown test has no data.
				if (index == sessionListControl1.SelectedIndex || !test.HasData(EarSide.BE))
				{
					sessionListControl1.SetItemEnable(index, false);
					continue;
				}
				sessionListControl1.SetItemEnable(index, session.HasOverlayableTests(test));
			}
		}

		private void testManager_onShoulderBoxButtonPush(int buttonArg)
		{
			// The flag blocks nested handling while a release is processed; it is checked before
			// marshalling to the UI thread.
			if (shoulderBoxButtonPressed)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(delegate
				{
					testManager_onShoulderBoxButtonPush(buttonArg);
				}));
				return;
			}

			// buttonArg 1 starts a long press, and 2 is the release.
			if (buttonArg == 1)
			{
				LongPressButtonDown();
			}
			if (buttonArg == 2)
			{
				shoulderBoxButtonPressed = true;
				// With forced start, a release only ends the long press.
				if (testManager.ForcedStart)
				{
					LongPressButtonUp();
					shoulderBoxButtonPressed = false;
					return;
				}
				this.longpressLogic.LongpressButtonIsDown = false;
				// An empty or disconnected probe, or a running or paused test, turns the release
				// into a long-press end. A stopped or finished test acts as a click on the ear
				// button.
				if (lastProbeStatus == ProbeStatus.ProbeEmpty || lastProbeStatus == ProbeStatus.ProbeIsEmpty || lastProbeStatus == ProbeStatus.ProbeDisconnect || testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused)
				{
					LongPressButtonUp();
				}
				else if (testManager.TestStatus == TestStatus.Stopped || testManager.TestStatus == TestStatus.Finished)
				{
					roundButtonEar_Click(null, null);
				}
				shoulderBoxButtonPressed = false;
			}
		}

		private void ClearUI()
		{
			// Resets the overlay, views and tables, and disables save and print until new data
			// exists.
			overlaySession = null;
			echoView1.Clear(EarSide.BE);
			probeView1.Clear(EarSide.BE, true);

			testSummaryTable1.Clear();
			bandSummaryTable1.ClearData();

			iconButtonSave.Enabled = false;
			iconButtonPrint.Enabled = false;
			printPreviewToolStripMenuItem.Enabled = false;
		}

		private void pauseButton1_Click(object sender, EventArgs e)
		{
			try
			{
				// Mouse clicks other than the left button are ignored. A null e, as from code,
				// passes through.
				if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
				{
					return;
				}

				// Toggles between pause and resume; other statuses do nothing. A TimeoutException
				// from either is caught and ignored.
				if (testManager.TestStatus == TestStatus.Running)
				{
					PauseTest();
				}
				else if (testManager.TestStatus == TestStatus.Paused)
				{
					ResumeTest();
				}
			}
			catch (TimeoutException)
			{

			}

		}

		private void vuSliderRejectionLevel_ValueChanged(object sender, EventArgs e)
		{
			// Ignored during initialisation, with no current test, or in historic mode. The new
			// level is written to the test settings and then sent to the device.
			if (!initializing && testManager.CurrentTestIndex >= 0 && !testManager.IsHistoric)
			{
				try
				{
					testManager.DataManagerObj.CurrentSession.Tests[testManager.CurrentTestIndex].Settings.MaxNoiseLevel = vuSliderRejectionLevel.Value;
					testManager.SendRejectionLevel();
				}
				catch (Exception)
				{
				}
			}
		}
		private void vuSliderRejectionLevel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Arrow keys are passed to ProcessCmdKey so KeyHandle acts on them rather than the
			// slider; IsInputKey is set for every key.
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				// Make vuSliderRejectionLevel ignore keys
				Message m = new Message();
				ProcessCmdKey(ref m, e.KeyData);
			}
			e.IsInputKey = true;
		}

		private void normDataSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Deactivation is blocked while the dialog is open. On OK the GUID of the selected
			// norm data set, or empty if there is none, is saved and reloaded. Norm data and the
			// protocol combo are refreshed whatever the dialog result.
			canBeDeactivated = false;
			NormDataSetupDialog form = new NormDataSetupDialog(testManager, configuration);
			if (form.ShowDialog() == DialogResult.OK)
			{
				string guid = "";
				var normData = (TENormDataCollection)testManager.GetNormData("");
				if (normData != null)
				{
					guid = normData.Guid;
				}
				Properties.Settings.Default.SelectedNormDataSetGuid = guid;
				Properties.Settings.Default.Save();
				Properties.Settings.Default.Reload();
			}
			echoView1.SetNormData(testManager.GetNormData(""));
			ReloadProtocolCombo(true);
			canBeDeactivated = true;
		}
		private void progressIndicatorTest_MouseClick(object sender, MouseEventArgs e)
		{
			// Setting timerClick makes GetTimeSweeps stop counting down and show elapsed values.
			timerClick = true;
			testManager.DisableTimer();
		}

		private void progressIndicatorTest_MouseLeave(object sender, EventArgs e)
		{
			progressIndicatorTest.Cursor = Cursors.Arrow;
		}

		private void progressIndicatorTest_MouseEnter(object sender, EventArgs e)
		{
			// The hand cursor appears only while a click would have an effect, during a running or
			// paused test.
			if (testManager.TestStatus == TestStatus.Running || testManager.TestStatus == TestStatus.Paused)
			{
				progressIndicatorTest.Cursor = Cursors.Hand;
			}
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			// When the thread runs no message loop, PreProcessMessage is called by hand before the
			// key is handled.
			if (!Application.MessageLoop)
			{
				// Our MessageLoop doesn't fire the PreProcessMessage so we add it manually
				PreProcessMessage(ref m);
			}
			if (KeyHandle(Keys.None))
			{
				return true;
			}

			return base.ProcessKeyPreview(ref m);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// A repeated keydown of the same key returns false here, so holding Space does not
			// restart the long press.
			if ((keyData == keyPressed) && keydownRepeating)
			{
				return false;
			}

			if (msg.Msg == 0x0100 || msg.Msg == 0x0104) // WM_KEYDOWN or WM_SYSKEYDOWN
			{
				keyPressed = keyData;
				keydownRepeating = true;

				// Tab and an empty key are swallowed, which disables focus navigation with Tab.
				if (keyData == Keys.Tab || keyData == 0)
				{
					return true;
				}

				if (KeyHandle(keyData))
				{
					return true;
				}

				return base.ProcessCmdKey(ref msg, keyData);
			}
			else
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		public bool PreFilterMessage(ref Message m)
		{
			// On key-up the repeat state is cleared and a released Space ends the long press if
			// the database is connected. It always returns false, so the message keeps flowing.
			if ((keyPressed != Keys.None) && m.Msg == 0x0101) // WM_KEYUP
			{
				keydownRepeating = false;

				if (keyPressed == Keys.Space && suiteControl.Database.IsConnected)
				{
					LongPressButtonUp();
				}
				keyPressed = Keys.None;
				return false;
			}
			return false; // allow other activity to happen
		}

		private bool KeyHandle(Keys keyData)
		{
			// While a test runs only Space (and an empty key) are handled. No key is handled while
			// the database is disconnected.
			if ((testManager == null) || ((testManager.TestStatus == TestStatus.Running) && keyData != Keys.Space && keyData != 0))
			{
				return false;
			}
			if (!suiteControl.Database.IsConnected)
			{
				return false;
			}

			switch (keyData.ToString())
			{
				// A flags enum prints Control+X as "X, Control". The exception is thrown only with
				// a debugger attached or outside release builds.
				case "X, Control":
					if (System.Diagnostics.Debugger.IsAttached || configuration.DevelopmentState != DevelopmentState.Release)
					{
						throw new Exception("Forced exception");
					}
					break;
			}

			switch (keyData)
			{
				case Keys.Space:
					if (!startButton1.Enabled)
					{
						return false;
					}
					// The flag keeps repeated keydowns from starting the long press again; the
					// shoulder-box release clears it.
					if (!this.longpressLogic.LongpressButtonIsDown)
					{
						LongPressButtonDown();
						this.longpressLogic.LongpressButtonIsDown = true;
					}
					return true;
				case Keys.L:
					earSettings.CurrentEarSide = EarSide.Left;
					return true;
				case Keys.R:
					earSettings.CurrentEarSide = EarSide.Right;
					return true;
				case Keys.A:
					{
						// Toggles every enabled test button to the same checked state; not
						// available in historic mode.
						if (testManager.IsHistoric) return false;
						toggleTestsChecked = !toggleTestsChecked;
						var testButtons = GetTestButtons();
						foreach (var btn in testButtons)
						{
							if (btn.Enabled) btn.Checked = toggleTestsChecked;
						}
						return true;
					}
				case Keys.T:
					iconButtonTempSetup_Click(null, null);
					return true;
				case Keys.Control | Keys.S:
					// Save to database
					SaveToDatabase();
					return true;
				case Keys.Control | Keys.P:
					// Print report
					Print(PrintMode.Print);
					return true;
				case Keys.Control | Keys.N:
					// New session button
					ClearActualSession();
					// Setting -1 first forces a change event even when item 0 is already selected.
					sessionListControl1.SelectedIndex = -1;
					sessionListControl1.SelectedIndex = 0;
					iconButtonSave.Enabled = false;
					return true;
				// Lower indexes are newer sessions, so PageUp moves toward item 0 and PageDown
				// toward the oldest.
				case Keys.PageUp:
					// Load newer session
					if (sessionListControl1.SelectedIndex > 0)
					{
						sessionListControl1.SelectedIndex--;
					}
					return true;
				case Keys.PageDown:
					if (sessionListControl1.SelectedIndex < sessionListControl1.GetItemCount() - 1)
					{
						sessionListControl1.SelectedIndex++;
					}
					return true;
				case Keys.Down:
					{
						// Button Tag holds the test index. The button after the current one is
						// clicked, and on the last button false is returned.
						var testButtons = GetTestButtons();
						TestButton prevTestUnit = null;
						foreach (var btn in testButtons)
						{
							if (prevTestUnit != null)
							{
								OnTestButtonClick(btn, null);
								return true;
							}
							else if ((int)btn.Tag == this.testManager.CurrentTestIndex)
							{
								prevTestUnit = btn;
							}
						}
						return false;
					}

				case Keys.Up:
					{
						// Clicks the button before the current test; on the first button nothing
						// happens and false is returned.
						var testButtons = GetTestButtons();
						TestButton prevTestUnit = null;
						foreach (var btn in testButtons)
						{
							if ((int)btn.Tag == this.testManager.CurrentTestIndex && prevTestUnit != null)
							{
								OnTestButtonClick(prevTestUnit, null);
								return true;
							}
							prevTestUnit = btn;
						}
						return false;
					}

				case Keys.Home:
					{
						// Return to actual session
						this.sessionListControl1.SelectedIndex = 0;
						return true;
					}
				case Keys.End:
					{
						// Load oldest session available in database
						this.sessionListControl1.SelectedIndex = this.sessionListControl1.GetItemCount() - 1;
						return true;
					}

				default:
					return false;
			}
		}

		/// <summary>
		/// All setup items are first enabled and unlock disabled. Only with a non-empty password
		/// does active lock the setup items and enable unlock, so an empty password leaves setup
		/// always open.
		/// </summary>
		private void PasswordProtect(bool active)
		{
			this.unlockProtectionToolStripMenuItem.Enabled = false;
			this.protocolSetupToolStripMenuItem.Enabled = true;
			this.generalSetupToolStripMenuItem.Enabled = true;
			this.showHideProtocolsToolStripMenuItem.Enabled = true;
			this.userGuideSetupToolStripMenuItem.Enabled = true;
			this.templateSetupToolStripMenuItem.Enabled = true;
			if (!string.IsNullOrEmpty(this.suiteControl.SuiteSetting.Password))
			{
				this.unlockProtectionToolStripMenuItem.Enabled = active;
				this.protocolSetupToolStripMenuItem.Enabled = !active;
				this.generalSetupToolStripMenuItem.Enabled = !active;
				this.showHideProtocolsToolStripMenuItem.Enabled = !active;
				this.userGuideSetupToolStripMenuItem.Enabled = !active;
				this.templateSetupToolStripMenuItem.Enabled = !active;
			}
		}

		private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Blocks deactivation while the password dialog is open.
			canBeDeactivated = false;
			this.passwordProtection.ShowPasswordDialog();
			canBeDeactivated = true;
		}

		private void unlockProtectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			canBeDeactivated = false;
			this.passwordProtection.ShowUnlockDialog();
			canBeDeactivated = true;
		}
		#endregion
	}
}
