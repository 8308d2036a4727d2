/*
 * Builds and drives the main TEOAE test screen, linking the MemoryManager (_mmTest), the
 * GlobalTestInfo it shares and the suite's selected session and protocol to the test list, graphs,
 * status controls and buttons. The constructor builds the controls, creates the MemoryManager and
 * subscribes to its changes; the first Load sizes the test list and calls updateView. updateView
 * is the central refresh: it moves itself onto the UI thread, then either enables the screen for
 * the selected protocol or clears and disables it. showView then picks, through ContentFrame
 * transitions, which panel is displayed. Results flow from the MemoryManager into the
 * TestListTEOAE rows, while completion, cancellation and ear status are written back into the
 * MemoryManager and GlobalTestInfo.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.TEOAE.Test;
using ZALNERO.Common.TEOAE.TestData;
using ZALNERO.Common.TEOAE.TestUI;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.TEOAE.Logic;
using ZALNERO.TEOAE.Logic.TEOAESuiteLogic;
using ZALNERO.TEOAE.Logic.TESettingsUI;
using ZALNERO.TEOAE.Logic.TESettingsUI.BackUpData;
using ZALNERO.TEOAE.Settings;
using ZALNERO.TEOAE.UI.TEMainUI.XML;
using ZALNERO.TEOAE.UI.TestData;
using ZALNERO.TEOAE.UI.TETestUI;
using ZALNERO.TEOAE.UI.TETestUI.ControlCarpaDataGrid;
using ZALNERO.TEOAE.UI.TETestUI.ControlEchoGraphAndBars;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

namespace ZALNERO.TEOAE.TEMainUI
{
	public partial class TEMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, ISessionAutoSave, IModuleSync, IModuleCombined, IModuleUi, IMessageFilter
	{
		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelAll;

		private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelGraphs;

		private TestSummaryTable testSummaryTable1;

		private BandSummaryTable bandSummaryTable1;

		private IconButton iconButtonReport;

		private ZALNERO.Common.UI.CheckBox checkBoxDualView;

		private ZALNERO.Common.UI.RadioButton radioButtonPeak;

		private ZALNERO.Common.UI.RadioButton radioButtonAmbient;

		private ZALNERO.Common.UI.ToolTip toolTip1;

		private MenuStrip menuStrip1;

		private ToolStripMenuItem menuToolStripMenuItem;

		private ToolStripMenuItem setupToolStripMenuItem;

		private ToolStripMenuItem protocolSetupToolStripMenuItem;

		private ToolStripMenuItem temporarySetupToolStripMenuItem;

		private ToolStripMenuItem generalSetupToolStripMenuItem;

		private ToolStripMenuItem changePasswordToolStripMenuItem;

		private ToolStripMenuItem unlockProtectionToolStripMenuItem;

		private ToolStripMenuItem languageToolStripMenuItem;

		private ToolStripMenuItem simulationModeToolStripMenuItem;

		private ToolStripMenuItem printToolStripMenuItem;

		private ToolStripMenuItem printToolStripMenuItem1;

		private ToolStripMenuItem printPreviewToolStripMenuItem;

		private ToolStripMenuItem printTemplateToolStripMenuItem;

		private ToolStripMenuItem editToolStripMenuItem;

		private ToolStripMenuItem exportToolStripMenuItem;

		private ToolStripMenuItem helpToolStripMenuItem;

		private ToolStripMenuItem aboutToolStripMenuItem;

		private ToolStripMenuItem operationToolStripMenuItem;

		private ScrollPanel scrollPanelTests;

		private ZALNERO.Common.UI.ComboBox comboBoxProtocols;

		private IconButton iconButtonSetup;

		private RoundButton roundButtonEar;

		private PauseButton pauseButton1;

		private StartButton startButton1;

		private ZALNERO.Common.UI.Panel labelInstrumentImage;

		private ToolStripMenuItem userGuideSetupToolStripMenuItem;

		private ErrorProvider errorProviderLicense;

		private MenuStripExtender menuStripExtender1;

		private IconButton iconButtonSave;

		private ZALNERO.Common.UI.Label labelRejectionLevel;

		private VUSlider vuSliderRejectionLevel;

		private IconButton iconButtonExit;

		private IconButton iconButtonPrint;

		private MenuPanel menuPanel1;

		private MenuGroupBox menuGroupBox6;

		private MenuGroupBox menuGroupBox4;

		private MenuGroupBox menuGroupBox3;

		private MenuGroupBox menuGroupBox1;

		private System.ComponentModel.IContainer components;

		private ProgressIndicator progressIndicatorTest;

		private ProbeView probeView1;

		private EchoView echoView1;

		private SignalStrength signalStrength1;

		private ZALNERO.Common.UI.Label labelProbeStatus;

		private StatusLED statusLED1;

		private IconButton iconButtonGuide;

		/// <summary>
		/// Created in the constructor and handed to the MemoryManager, so both read and write the
		/// same per-ear status, side and results.
		/// </summary>
		private GlobalTestInfo _globalTestInfo;

		/// <summary>
		/// Last ear reported by btnMuteEar while the ear button was checked; reset to NONE whenever
		/// the button is unchecked.
		/// </summary>
		private MMBtnEarSide _earLastSignal = MMBtnEarSide.NONE;

		private bool _bMute;

		/// <summary>
		/// Set on the first Load so the one-time setup in TEMainUI_Load runs once, and so
		/// updateView skips the grid reload and button enabling until then.
		/// </summary>
		private bool _bInitialized;

		private bool _bModifiedMode;

		private bool _bDirty;

		private int? _idSessionToLoad;

		private MemoryManager _mmTest;

		private ZALNERO.Common.UI.CheckBox checkBoxForcedStart;

		private ZALNERO.Common.UI.CheckBox checkBoxSummary;

		private ToolStripMenuItem showHideProtocolsToolStripMenuItem;

		private MenuGroupBox menuGroupBox5;

		private ZALNERO.Common.UI.Panel panel1;

		private ToolStripMenuItem templateSetupToolStripMenuItem;

		private ToolStripMenuItem saveDatabaseReportToolStripMenuItem;

		private ZALNERO.Common.UI.Panel panel2;

		private ContentFrame contentFrame1;

		private LeakMeter leakMeter1;

		private SessionListControl sessionListControl1;

		private MenuGroupBox menuGroupBox7;

		public MemoryManager TEMemoryManager => _mmTest;

		/// <summary>
		/// Sticky dirty flag: once the getter or the setter makes it true, it stays true until
		/// false is assigned. The getter also raises it when the selected session either holds more
		/// than the MemoryManager's current session keys or is in STANDBY, and the current probe's
		/// test is DONE or ABORTED.
		/// </summary>
		public bool DirtyFlag
		{
			get
			{
				if (_bDirty)
				{
					return true;
				}
				if (Program.SuiteLogic != null && Program.SuiteLogic.Globals.Sessions.Count > 0 && _mmTest != null && _mmTest.CurrentCarpaProbe != null)
				{
					Session session = Program.SuiteLogic.Globals.Sessions[Program.SuiteLogic.SelectedSessionIndex];
					// onlyKeysSetted is true only when the MemoryManager's current session uses
					// this session's key and CompareTest matches, so a session that only carries
					// its keys never counts as dirty unless its DbStatus is STANDBY.
					if (!onlyKeysSetted(session.Session as IKeyable) || session.Session.DbStatus == DbStatus.STANDBY)
					{
						TestStatus testStatus = _mmTest.CurrentCarpaProbe.TestStatus;
						if (testStatus == TestStatus.DONE || testStatus == TestStatus.ABORTED)
						{
							_bDirty = true;
						}
					}
				}
				return _bDirty;
			}
			set
			{
				_bDirty = value;
			}
		}

		/// <summary>
		/// Asks the selected TESession whether a test is running for the selected protocol's UI
		/// name and its Verification flag; false for any other session type. SelectedProtocolSetup
		/// must be set, since Verification is read without a null check.
		/// </summary>
		private bool IsAnyTestInProgress
		{
			get
			{
				Session session = Program.SuiteLogic.Globals.Sessions[Program.SuiteLogic.SelectedSessionIndex];
				if (session.Session is TESession)
				{
					TESession tESession = session.Session as TESession;
					bool verification = Program.SuiteLogic.SelectedProtocolSetup.Verification;
					string selectedProtocolNameUI = Program.SuiteLogic.SelectedProtocolNameUI;
					return tESession.IsAnyTestInProgress(selectedProtocolNameUI, verification);
				}
				return false;
			}
		}

		/// <summary>
		/// True only when the MemoryManager exists and grants the Start permission.
		/// </summary>
		private bool _bStart
		{
			get
			{
				if (_mmTest == null)
				{
					return false;
				}
				return _mmTest.PermissionType == TEMMPermission.PermissionType.Start;
			}
		}

		/// <summary>
		/// InitializeComponent must run first so the controls exist before anything touches them.
		/// Program.SuiteLogic must already exist, because the MemoryManager is built over its
		/// database and the error-reset callback is registered with its globals.
		/// </summary>
		public TEMainUI()
		{
			InitializeComponent();
			_globalTestInfo = new GlobalTestInfo();
			Application.AddMessageFilter(this);
			_mmTest = new MemoryManager(Program.SuiteLogic.Globals.DB, _globalTestInfo);
			_mmTest.PropertyChanged += _mmTest_PropertyChanged;
			CultureResources.registerLanguageSwitchEvent(this);
			Program.SuiteLogic.Globals.RegisterResetErrLogic(clearErrorCtrls);
		}

		public void TempManager_DeviceRegister()
		{
			_mmTest.TempManager_DeviceRegister();
		}

		public void TempManager_DeviceUnRegister()
		{
			_mmTest.TempManager_DeviceUnRegister();
		}

		/// <summary>
		/// The _bInitialized guard makes a repeated Load a no-op. The flag is set before updateView
		/// runs, so that call takes its full, initialized path.
		/// </summary>
		private void TEMainUI_Load(object sender, EventArgs e)
		{
			if (!_bInitialized)
			{
				_bInitialized = true;
				Program.SuiteLogic.Globals.License.RegisterCheckLicense(licenseChanged);
				scrollPanelTests.Reset();
				SetTestUISize();
				// The dual-view checkbox is shown only when the MemoryManager reports TestedEar
				// equal to 2.
				bool flag = _globalTestInfo != null && _mmTest != null && 2 == _mmTest.TestedEar;
				checkBoxDualView.Visible = flag;
				if (NoEarVisible)
				{
					checkBoxDualView.Checked = true;
				}
				setupToolStripMenuItem.Enabled = Program.SuiteLogic.Globals.License.Setups;
				// Show/hide protocols needs both the Setups and the ShowHide license flags.
				showHideProtocolsToolStripMenuItem.Enabled = (Program.SuiteLogic.Globals.License.Setups && Program.SuiteLogic.Globals.License.ShowHide);
				operationToolStripMenuItem.Enabled = true;
				updateView(refresh: false, newObj: false);
			}
		}

		/// <summary>
		/// Returns the first control of the test panel as a TestListTEOAE. It returns null before
		/// Load, when the panel is empty, or when that control is another type.
		/// </summary>
		public TestListTEOAE GetTestListTEOAE()
		{
			if (_bInitialized && scrollPanelTests.Panel != null && scrollPanelTests.Panel.Controls.Count > 0)
			{
				return scrollPanelTests.Panel.Controls[0] as TestListTEOAE;
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the scroll panel with one TestListTEOAE per current test, skipping tests that
		/// are also in CurrentSharedTests; a null shared list means every test gets a row. For
		/// example, 4 tests with 1 shared give 3 rows.
		/// </summary>
		private void SetTestUISize()
		{
			IList currentTests = _mmTest.CurrentTests;
			scrollPanelTests.Items.Clear();
			if (currentTests != null)
			{
				foreach (ITestTEOAE item in currentTests)
				{
					if (_mmTest.CurrentSharedTests == null || !_mmTest.CurrentSharedTests.Contains(item))
					{
						scrollPanelTests.Items.Add(new TestListTEOAE(_mmTest.CurrentTestType));
					}
				}
			}
			scrollPanelTests.FillItemsPanel();
		}

		/// <summary>
		/// Can be called from any thread. Off the UI thread it reposts itself with BeginInvoke and
		/// returns, and any exception from posting is swallowed, so that update is dropped.
		/// </summary>
		private void updateView(bool refresh, bool newObj)
		{
			if (InvokeRequired)
			{
				try
				{
					BeginInvoke((MethodInvoker)delegate
					{
						updateView(refresh, newObj);
					});
				}
				catch (Exception)
				{
				}
				return;
			}
			show_protocolAndSession(Program.SuiteLogic);
			if (Program.SuiteLogic.SelectedProtocolSetup != null)
			{
				// Passing bInitialized true routes to clearErrorCtrls, which resets the LED and
				// shows the new-session status text.
				UpdateTestResultState(IAResult.OK, bInitialized: true);
				// The flag from isProbeViewInsteadOfEchoView is passed as showView's isEchoView
				// argument.
				showView(refresh, isProbeViewInsteadOfEchoView(), existData(), showProbeHelp: true);
				if (!_bInitialized)
				{
					return;
				}
				if (scrollPanelTests.Panel != null && scrollPanelTests.Panel.Controls != null)
				{
					foreach (Control control3 in scrollPanelTests.Panel.Controls)
					{
						if (control3 is TestListTEOAE)
						{
							TestListTEOAE testListTEOAE = control3 as TestListTEOAE;
							if (testListTEOAE != null && testListTEOAE.ResultsGrids != null)
							{
								foreach (Control control4 in testListTEOAE.ResultsGrids.Controls)
								{
									if (control4 is TestResultsGridTE)
									{
										((TestResultsGridTE)control4).reLoadData();
									}
								}
							}
						}
					}
				}
				foreach (Control control5 in contentFrame1.Controls)
				{
					if (control5 is LocalizedUserControl)
					{
						((LocalizedUserControl)control5).localizeThis();
					}
				}
				iconButtonReport.Enabled = true;
				iconButtonPrint.Enabled = true;
				iconButtonSave.Enabled = true;
				comboBoxProtocols.Enabled = true;
				roundButtonEar.Enabled = false;
				// The selected protocol's test rows are rebuilt only on a refresh that does not
				// concern a new object, and the session's tests are kept (cleanConfig false).
				if (!newObj && refresh)
				{
					setSelectedProtocol(cleanConfig: false);
				}
				return;
			}
			// No protocol is selected: output buttons and the protocol combo are disabled, the
			// test list is emptied and the content frame leaves the echo view, and an alert, when
			// one is current, points the user to protocol setup.
			iconButtonReport.Enabled = false;
			iconButtonPrint.Enabled = false;
			iconButtonSave.Enabled = false;
			comboBoxProtocols.Text = string.Empty;
			comboBoxProtocols.SelectedIndex = -1;
			comboBoxProtocols.Enabled = false;
			roundButtonEar.Enabled = false;
			scrollPanelTests.Items.Clear();
			foreach (TestListTEOAE item in scrollPanelTests.Items)
			{
				item.ResultCtrl.clear();
			}
			scrollPanelTests.FillItemsPanel();
			showView(refresh, isEchoView: false, existData: false, showProbeHelp: false);
			TestAlert current = TestAlert.Current;
			if (current != null)
			{
				current.ShowAlert(Localizer.GetString("TESuiteLocalizedStrings", "TEOAE_351_ANY_PROTOCOL_DEFINED_CHANGE_IT_IN_PROTOCOL_SETUP_MENU"), alert: false);
			}
		}

		/// <summary>
		/// enabled shows the start button and hides the pause button, or the reverse. printButton
		/// drives report, save and print together, and pauseButton drives the ear button. Each
		/// property is written only when it differs from the wanted value.
		/// </summary>
		private void setControlsState(bool enabled, bool printButton, bool pauseButton, bool ceroTimeButton)
		{
			if (startButton1.Visible != enabled)
			{
				startButton1.Visible = enabled;
			}
			if (pauseButton1.Visible == enabled)
			{
				pauseButton1.Visible = !enabled;
			}
			_globalTestInfo.EnableCeroTimeButton = ceroTimeButton;
			if (iconButtonReport.Enabled != printButton)
			{
				iconButtonReport.Enabled = printButton;
			}
			if (iconButtonSave.Enabled != printButton)
			{
				iconButtonSave.Enabled = printButton;
			}
			if (iconButtonPrint.Enabled != printButton)
			{
				iconButtonPrint.Enabled = printButton;
			}
			if (comboBoxProtocols.Enabled != enabled)
			{
				comboBoxProtocols.Enabled = enabled;
			}
			if (roundButtonEar.Enabled != pauseButton)
			{
				roundButtonEar.Enabled = pauseButton;
			}
		}

		/// <summary>
		/// Refreshes the probe from the MemoryManager, then rebuilds the test rows like
		/// SetTestUISize. With cleanConfig it also clears every row's results, removes all tests
		/// from the selected TESession and stores the current probe's remark into it.
		/// </summary>
		private void setSelectedProtocol(bool cleanConfig)
		{
			if (_mmTest != null)
			{
				// GetCarpaProbe runs before CurrentTests is read, so the rebuilt rows follow the
				// refreshed probe.
				_mmTest.GetCarpaProbe();
			}
			IList currentTests = _mmTest.CurrentTests;
			if (currentTests == null)
			{
				return;
			}
			scrollPanelTests.Items.Clear();
			foreach (ITestTEOAE item in currentTests)
			{
				if (_mmTest.CurrentSharedTests == null || !_mmTest.CurrentSharedTests.Contains(item))
				{
					TestListTEOAE item2 = new TestListTEOAE(_mmTest.CurrentTestType);
					scrollPanelTests.Items.Add(item2);
				}
			}
			scrollPanelTests.FillItemsPanel();
			if (!cleanConfig)
			{
				return;
			}
			foreach (TestListTEOAE item3 in scrollPanelTests.Items)
			{
				item3.ResultCtrl.clear();
			}
			Session session = Program.SuiteLogic.Globals.Sessions[Program.SuiteLogic.SelectedSessionIndex];
			if (session.Session is TESession)
			{
				TESession tESession = session.Session as TESession;
				tESession.RemoveAllTests();
				if (_mmTest.CurrentCarpaProbe != null)
				{
					tESession.DbAddRemark(_mmTest.CurrentCarpaProbe.Remark, save: true);
				}
			}
		}

		/// <summary>
		/// Defaults to true when there is no current probe. Only when TestedEar is 3, an ear is
		/// visible and GlobalTestInfo exists does the selected ear decide: true when that ear's
		/// test status is not Normal.
		/// </summary>
		private bool isProbeViewInsteadOfEchoView()
		{
			bool flag = _mmTest.CurrentCarpaProbe == null;
			if (_mmTest.TestedEar == 3 && !NoEarVisible && _globalTestInfo != null)
			{
				switch (_globalTestInfo.EarSide)
				{
				case EarSide.ES_LEFT:
					return _globalTestInfo.LeftEarTestStatus != TEMMPermission.TestStatus.Normal;
				case EarSide.ES_RIGHT:
					return _globalTestInfo.RightEarTestStatus != TEMMPermission.TestStatus.Normal;
				default:
					return flag;
				}
			}
			return flag;
		}

		/// <summary>
		/// True when a probe exists and either its last command was STOP_TEST or it already has at
		/// least one response stage.
		/// </summary>
		private bool existData()
		{
			if (_mmTest.CurrentCarpaProbe != null)
			{
				if (_mmTest.CurrentCarpaProbe.LastCommand != CarpaCommands.STOP_TEST)
				{
					return _mmTest.CurrentCarpaProbe.ResponseStagesCount > 0;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Two transitions can run: first, when something is displayed and either isEchoView is
		/// false or the test panel is not the displayed control, the frame switches to the test
		/// panel. Then a second transition selects the final view: the all-in-one table in summary
		/// mode, otherwise the echo view or the probe graphs.
		/// </summary>
		private void showView(bool refresh, bool isEchoView, bool existData, bool showProbeHelp)
		{
			if (contentFrame1.ControlDisplayed == null)
			{
				// Transition style and speed are set only while nothing is displayed yet, so they
				// are set once.
				contentFrame1.TransitionType = TransitionType.EaseInEaseOut;
				contentFrame1.TransitionSpeed = 400;
			}
			if (contentFrame1.ControlDisplayed != null && (!isEchoView || scrollPanelTests.Panel != contentFrame1.ControlDisplayed))
			{
				InterpolatorChanger.ChangeAll(Interpolator.EaseInOut);
				contentFrame1.InitTransition();
				contentFrame1.ControlDisplayed = scrollPanelTests.Panel;
				contentFrame1.CommitTransition();
			}
			InterpolatorChanger.ChangeAll(Interpolator.EaseInOut);
			contentFrame1.InitTransition();
			// Summary mode applies only when isEchoView is false; RefreashProbeObjs fills the
			// graph and tables before the combined layout is shown.
			if (!isEchoView && checkBoxSummary.Checked)
			{
				RefreashProbeObjs();
				if (contentFrame1.ControlDisplayed != tableLayoutPanelAll)
				{
					contentFrame1.ControlDisplayed = tableLayoutPanelAll;
				}
			}
			else
			{
				if (refresh && contentFrame1.ControlDisplayed != null)
				{
					contentFrame1.ControlDisplayed.Visible = false;
				}
				if (isEchoView)
				{
					if (existData)
					{
						echoView1.Carpa = _mmTest.CurrentCarpaProbe;
					}
					else
					{
						echoView1.Carpa = null;
					}
					echoView1.ShowBlockedTestMessage = !Licence.Current.TestIsAllowed;
					if (contentFrame1.ControlDisplayed != echoView1)
					{
						contentFrame1.ControlDisplayed = echoView1;
					}
				}
				else
				{
					if (!existData || _mmTest.CurrentCarpaProbe == null)
					{
						probeView1.Carpa = null;
						testSummaryTable1.Carpa = null;
						bandSummaryTable1.Carpa = null;
					}
					else
					{
						// The graph and both summary tables follow the right-ear probe when the
						// right ear is selected, and the main probe otherwise.
						probeView1.Carpa = ((_globalTestInfo.EarSide != EarSide.ES_RIGHT) ? _mmTest.CurrentCarpaProbe : _mmTest.CurrentCarpaProbeRight);
						testSummaryTable1.Carpa = probeView1.Carpa;
						bandSummaryTable1.Carpa = probeView1.Carpa;
					}
					if (contentFrame1.ControlDisplayed != tableLayoutPanelGraphs)
					{
						if (showProbeHelp && contentFrame1.ControlDisplayed != null)
						{
							contentFrame1.ControlDisplayed.Visible = false;
						}
						contentFrame1.ControlDisplayed = tableLayoutPanelGraphs;
					}
				}
			}
			contentFrame1.CommitTransition();
		}

		/// <summary>
		/// Both branches leave the LED white; the initialized branch also resets the status label
		/// through clearErrorCtrls.
		/// </summary>
		private void UpdateTestResultState(IAResult result, bool bInitialized)
		{
			if (bInitialized)
			{
				clearErrorCtrls(null, IAResult.OK);
			}
			else
			{
				statusLED1.StatusColor = StatusLED.StatusColors.WhiteLight;
			}
		}

		/// <summary>
		/// True only when the MemoryManager has a current session that uses cKey's session key and
		/// CompareTest reports that cKey matches it.
		/// </summary>
		private bool onlyKeysSetted(IKeyable cKey)
		{
			IKeyable currentSessionKeyable = _mmTest.CurrentSessionKeyable;
			if (currentSessionKeyable != null && currentSessionKeyable.UsesKey(cKey.SessionKey))
			{
				return cKey.CompareTest(currentSessionKeyable);
			}
			return false;
		}

		private bool onlyKeysSetted(Session cSession)
		{
			return onlyKeysSetted(cSession.Session as IKeyable);
		}

		private void clearErrorCtrls(object sender, IAResult result)
		{
			statusLED1.StatusColor = StatusLED.StatusColors.WhiteLight;
			labelProbeStatus.Text = Localizer.GetString("TESuiteLocalizedStrings", "AS_014_NEW_SESSION");
			labelProbeStatus.ForeColor = Color.Black;
		}

		/// <summary>
		/// Updates only the first TestListTEOAE in the panel. The row background is recoloured at
		/// the test's index in the probe's test list only when a time period is set. For the ear
		/// button: pauseButton mutes the probe's ear, and ceroTime then unchecks it, both only
		/// while the button is checked.
		/// </summary>
		private void showResult(ITestTEOAE test, TimePeriod tp, bool ceroTime, bool pauseButton, bool live)
		{
			if (test == null || scrollPanelTests.Panel == null || scrollPanelTests.Panel.Controls == null)
			{
				return;
			}
			int index = _mmTest.CurrentCarpaProbe.CarpaTests.IndexOf(test);
			foreach (Control control in scrollPanelTests.Panel.Controls)
			{
				if (control is TestListTEOAE)
				{
					TestListTEOAE testListTEOAE = control as TestListTEOAE;
					testListTEOAE.ResultCtrl.showResult(test, live);
					if (tp != TimePeriod.NOT_SET)
					{
						testListTEOAE.ResultCtrl.updateBackGround(index, tp);
					}
					break;
				}
			}
			if (pauseButton && roundButtonEar.Checked)
			{
				btnMuteEar(_mmTest.CurrentCarpaProbe.EarSide);
			}
			if (ceroTime && roundButtonEar.Checked)
			{
				btnMuteEar(MMBtnEarSide.NONE);
			}
		}

		/// <summary>
		/// Paint-time overload that forces a fixed colour scheme onto a RoundButton sender, writing
		/// each colour only when it differs; any other sender is ignored.
		/// </summary>
		private void TEMainUI_Load(object sender, PaintEventArgs e)
		{
			RoundButton roundButton = sender as RoundButton;
			if (roundButton != null)
			{
				if (roundButton.BackColor != Color.FromArgb(26, 157, 198))
				{
					roundButton.BackColor = Color.FromArgb(26, 157, 198);
				}
				if (roundButton.GradientStartColor != Color.FromArgb(217, 59, 56))
				{
					roundButton.GradientStartColor = Color.FromArgb(217, 59, 56);
				}
				if (roundButton.GradientEndColor != Color.FromArgb(126, 6, 0))
				{
					roundButton.GradientEndColor = Color.FromArgb(126, 6, 0);
				}
				if (roundButton.CheckedGradientStartColor != Color.FromArgb(143, 170, 60))
				{
					roundButton.CheckedGradientStartColor = Color.FromArgb(143, 170, 60);
				}
				if (roundButton.CheckedGradientEndColor != Color.FromArgb(71, 97, 6))
				{
					roundButton.CheckedGradientEndColor = Color.FromArgb(71, 97, 6);
				}
				if (roundButton.DisabledTextMaskColor != Color.FromArgb(26, 157, 198))
				{
					roundButton.DisabledTextMaskColor = Color.FromArgb(26, 157, 198);
				}
			}
		}

		/// <summary>
		/// Reapplies license-dependent state. The Test license drives session checkboxes, dual
		/// view, the content panel and an error marker on the dual-view checkbox; the Print license
		/// drives the report button. updateView then refreshes the screen.
		/// </summary>
		public void licenseChanged()
		{
			if (Program.SuiteLogic != null && Program.SuiteLogic.Globals != null && Program.SuiteLogic.Globals.License != null)
			{
				bool test = Program.SuiteLogic.Globals.License.Test;
				sessionListControl1.EnableCheckboxes = test;
				// The error is cleared first so that a granted license removes a marker set
				// earlier.
				errorProviderLicense.Clear();
				if (!test)
				{
					errorProviderLicense.SetError(checkBoxDualView, "No license for Test module");
				}
				checkBoxDualView.Enabled = test;
				panel1.Enabled = test;
				iconButtonReport.Enabled = Program.SuiteLogic.Globals.License.Print;
				updateView(refresh: false, newObj: false);
			}
		}

		/// <summary>
		/// Opens the path with the suite's external process only when the file exists; other paths
		/// are ignored.
		/// </summary>
		private void openDocument(string document)
		{
			if (File.Exists(document))
			{
				Program.SuiteLogic.ExternalProcess.Open(document);
			}
		}

		/// <summary>
		/// The graph always takes the current probe, but the summary tables take it only while the
		/// test summary table is still empty.
		/// </summary>
		private void RefreashProbeObjs()
		{
			probeView1.Carpa = _mmTest.CurrentCarpaProbe;
			if (testSummaryTable1.Carpa == null)
			{
				testSummaryTable1.Carpa = probeView1.Carpa;
				bandSummaryTable1.Carpa = probeView1.Carpa;
			}
		}

		/// <summary>
		/// Calls the base first, then sets localized tooltips for the toolbar and test buttons.
		/// </summary>
		protected override void setToolTips()
		{
			base.setToolTips();
			base.toolTip.SetToolTip(iconButtonReport, Localizer.GetString("TESuiteLocalizedStrings", "GM_MAIN_MENU_PRINT_REPORT"));
			base.toolTip.SetToolTip(iconButtonSetup, Localizer.GetString("TESuiteLocalizedStrings", "GM_MAIN_MENU_SHOW_HIDE_PROTOCOLS"));
			base.toolTip.SetToolTip(roundButtonEar, Localizer.GetString("TESuiteLocalizedStrings", "TEOAE_100_EAR_MUTE"));
			base.toolTip.SetToolTip(iconButtonSave, Localizer.GetString("TESuiteLocalizedStrings", "AS_060_SAVE_RESULTS"));
			base.toolTip.SetToolTip(iconButtonExit, Localizer.GetString("TESuiteLocalizedStrings", "SUITE_015_BACK_TO_MENU"));
			base.toolTip.SetToolTip(iconButtonGuide, Localizer.GetString("MANUAL", "SUITE_002_QUICK_MANUAL"));
			base.toolTip.SetToolTip(startButton1, Localizer.GetString("TESuiteLocalizedStrings", "GM_MAIN_MENU_START_TEST"));
			base.toolTip.SetToolTip(pauseButton1, Localizer.GetString("TESuiteLocalizedStrings", "TEOAE_401_STOP"));
			base.toolTip.SetToolTip(checkBoxDualView, Localizer.GetString("TESuiteLocalizedStrings", "GM_MAIN_MENU_TEST_BOTH_EARS"));
		}

		private string getSelectedProrocolNameUI()
		{
			return Program.SuiteLogic.SelectedProtocolNameUI;
		}

		/// <summary>
		/// For each listed tone module, OK stays OK, any other result becomes WARN, and the status
		/// becomes DONE. TEOAE also keeps CONTINUE, and when License.Search is 2 it is always OK.
		/// Module types not listed leave the MemoryManager unchanged.
		/// </summary>
		private void completeTestMemoryManager(IAResult testResult, ModuleType mtModuleType)
		{
			switch (mtModuleType)
			{
			case ModuleType.ToneDpoae:
				_mmTest.TestResult = ((testResult == IAResult.OK) ? IAResult.OK : IAResult.WARN);
				_mmTest.TestStatus = TestStatus.DONE;
				break;
			case ModuleType.ToneTransientAbr:
				_mmTest.TestResult = ((testResult == IAResult.OK) ? IAResult.OK : IAResult.WARN);
				_mmTest.TestStatus = TestStatus.DONE;
				break;
			case ModuleType.TonePureToneAudiometry:
				_mmTest.TestResult = ((testResult == IAResult.OK) ? IAResult.OK : IAResult.WARN);
				_mmTest.TestStatus = TestStatus.DONE;
				break;
			case ModuleType.ToneTympanometer:
				_mmTest.TestResult = ((testResult == IAResult.OK) ? IAResult.OK : IAResult.WARN);
				_mmTest.TestStatus = TestStatus.DONE;
				break;
			case ModuleType.ToneAcousticReflexes:
				_mmTest.TestResult = ((testResult == IAResult.OK) ? IAResult.OK : IAResult.WARN);
				_mmTest.TestStatus = TestStatus.DONE;
				break;
			case ModuleType.ToneTeoae:
				if (Program.SuiteLogic.Globals.License.Search == 2)
				{
					_mmTest.TestResult = IAResult.OK;
					_mmTest.TestStatus = TestStatus.DONE;
					break;
				}
				_mmTest.TestResult = ((testResult == IAResult.OK) ? IAResult.OK : ((testResult == IAResult.CONTINUE) ? IAResult.CONTINUE : IAResult.WARN));
				_mmTest.TestStatus = TestStatus.DONE;
				break;
			}
		}

		/// <summary>
		/// NONE unchecks the ear button and clears the remembered ear. Any other side checks it and
		/// is remembered.
		/// </summary>
		private void btnMuteEar(MMBtnEarSide earSide)
		{
			if (earSide != MMBtnEarSide.NONE)
			{
				_earLastSignal = earSide;
			}
			roundButtonEar.Checked = (earSide != MMBtnEarSide.NONE);
			if (!roundButtonEar.Checked)
			{
				_earLastSignal = MMBtnEarSide.NONE;
			}
		}

		/// <summary>
		/// Copies the MemoryManager's test status, ear status and result into the left slot when
		/// TestEarSide is left and into the right slot otherwise. Both mark the selection
		/// PENDING_STOPPED.
		/// </summary>
		private void update_globalTestInfo()
		{
			if (_mmTest != null)
			{
				if (TestEarSide == EarSide.ES_LEFT)
				{
					_globalTestInfo.LeftEarTestStatus = _mmTest.TestStatus;
					_globalTestInfo.LeftEarSelectionStatus = StatusSelection.PENDING_STOPPED;
					_globalTestInfo.LeftEarStatus = _mmTest.EarStatus;
					_globalTestInfo.LeftResult = _mmTest.TestResult;
				}
				else
				{
					_globalTestInfo.RightEarTestStatus = _mmTest.TestStatus;
					_globalTestInfo.RightEarSelectionStatus = StatusSelection.PENDING_STOPPED;
					_globalTestInfo.RightEarStatus = _mmTest.EarStatus;
					_globalTestInfo.RightResult = _mmTest.TestResult;
				}
			}
		}

		private void bAbortTest_Click(CustomEvent param)
		{
			TECancellationTestParameters tECancellationTestParameters = new TECancellationTestParameters();
			tECancellationTestParameters.AbortTest = true;
			eventTestCancellationPerformed(tECancellationTestParameters);
		}

		/// <summary>
		/// Cancels only current tests whose TestEarSide matches the screen's ear, so every item
		/// must be a TestTEOAE. The MemoryManager then goes to STOPPED and normal ear mode.
		/// </summary>
		private void eventTestCancellationPerformed(TECancellationTestParameters cancelParameters)
		{
			IList currentTests = _mmTest.CurrentTests;
			if (currentTests != null)
			{
				foreach (ITestTEOAE item in currentTests)
				{
					if (((TestTEOAE)item).TestEarSide == (TestEar)TestEarSide)
					{
						item.CancelTest(cancelParameters, MeasureType.AUTOMATED_MEASURE, TEMainSuiteMode, null);
					}
				}
			}
			if (_mmTest != null)
			{
				_mmTest.TestStatus = TestStatus.STOPPED;
				_mmTest.EarStatus = TEMMPermission.EarStatus.NormalMode;
			}
		}

		/// <summary>
		/// Rebuilds the TESession's report lines from each TestListTEOAE with results. Without the
		/// Test license only rows containing "CE-Cert" count. The side comes from the row text's
		/// first character, 'L' for left and anything else for right.
		/// </summary>
		private void setDocumentedReportData()
		{
			Session session = Program.SuiteLogic.Globals.Sessions[Program.SuiteLogic.SelectedSessionIndex];
			if (session.Session is TESession)
			{
				TESession tESession = session.Session as TESession;
				tESession.ResetDocInfo();
				foreach (Control control in scrollPanelTests.Panel.Controls)
				{
					if (!(control is TestListTEOAE))
					{
						continue;
					}
					TestListTEOAE testListTEOAE = control as TestListTEOAE;
					if (testListTEOAE.Results.Length <= 0 || (!Program.SuiteLogic.Globals.License.Test && !testListTEOAE.Results.Contains("CE-Cert")))
					{
						continue;
					}
					EarSide testEarSide = EarSide.ES_LEFT;
					// A pass needs SNR above 6 and a non-faulty grid, and the figure shown is SNR
					// minus 3: SNR 10 gives 7 in the pass text. SNR 6 or a faulty grid writes the
					// refer text.
					if ((float)testListTEOAE.SNR > 6f && !testListTEOAE.TestGrid.IsFaulty)
					{
						int num = testListTEOAE.SNR - 3;
						string format = Localizer.GetString("TESuiteLocalizedStrings", "AS_098_PASS_hxx_3dB");
						testEarSide = ((testListTEOAE.Text[0] != 'L') ? EarSide.ES_RIGHT : EarSide.ES_LEFT);
						tESession.DbAddDocInfo(testEarSide, string.Format(format, num));
					}
					else
					{
						testEarSide = ((testListTEOAE.Text[0] != 'L') ? EarSide.ES_RIGHT : EarSide.ES_LEFT);
						tESession.DbAddDocInfo(testEarSide, Localizer.GetString("TESuiteLocalizedStrings", "AS_096_REFER"));
					}
				}
			}
		}

		/// <summary>
		/// Builds the control tree. The content frame holds a panel with tableLayoutPanelAll, where
		/// the graph table spans two rows beside the test and band summary tables. The rejection
		/// slider runs from 30 to 60, starting at 50. The Load event binds to the EventArgs
		/// overload of TEMainUI_Load.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TEMainUI));
			progressIndicatorTest = new ProgressIndicator();
			probeView1 = new ProbeView();
			echoView1 = new EchoView();
			menuGroupBox6 = new MenuGroupBox();
			scrollPanelTests = new ScrollPanel();
			labelInstrumentImage = new ZALNERO.Common.UI.Panel();
			signalStrength1 = new SignalStrength();
			roundButtonEar = new RoundButton();
			menuGroupBox4 = new MenuGroupBox();
			labelRejectionLevel = new ZALNERO.Common.UI.Label();
			vuSliderRejectionLevel = new VUSlider();
			menuGroupBox3 = new MenuGroupBox();
			labelProbeStatus = new ZALNERO.Common.UI.Label();
			statusLED1 = new StatusLED();
			iconButtonReport = new IconButton();
			checkBoxDualView = new ZALNERO.Common.UI.CheckBox();
			menuGroupBox1 = new MenuGroupBox();
			comboBoxProtocols = new ZALNERO.Common.UI.ComboBox();
			iconButtonSetup = new IconButton();
			menuPanel1 = new MenuPanel();
			iconButtonGuide = new IconButton();
			iconButtonExit = new IconButton();
			iconButtonSave = new IconButton();
			iconButtonPrint = new IconButton();
			menuStrip1 = new MenuStrip();
			menuToolStripMenuItem = new ToolStripMenuItem();
			setupToolStripMenuItem = new ToolStripMenuItem();
			protocolSetupToolStripMenuItem = new ToolStripMenuItem();
			temporarySetupToolStripMenuItem = new ToolStripMenuItem();
			showHideProtocolsToolStripMenuItem = new ToolStripMenuItem();
			generalSetupToolStripMenuItem = new ToolStripMenuItem();
			userGuideSetupToolStripMenuItem = new ToolStripMenuItem();
			templateSetupToolStripMenuItem = new ToolStripMenuItem();
			changePasswordToolStripMenuItem = new ToolStripMenuItem();
			unlockProtectionToolStripMenuItem = new ToolStripMenuItem();
			languageToolStripMenuItem = new ToolStripMenuItem();
			simulationModeToolStripMenuItem = new ToolStripMenuItem();
			saveDatabaseReportToolStripMenuItem = new ToolStripMenuItem();
			printToolStripMenuItem = new ToolStripMenuItem();
			printToolStripMenuItem1 = new ToolStripMenuItem();
			printPreviewToolStripMenuItem = new ToolStripMenuItem();
			printTemplateToolStripMenuItem = new ToolStripMenuItem();
			editToolStripMenuItem = new ToolStripMenuItem();
			exportToolStripMenuItem = new ToolStripMenuItem();
			helpToolStripMenuItem = new ToolStripMenuItem();
			aboutToolStripMenuItem = new ToolStripMenuItem();
			operationToolStripMenuItem = new ToolStripMenuItem();
			checkBoxForcedStart = new ZALNERO.Common.UI.CheckBox();
			startButton1 = new StartButton();
			toolTip1 = new ZALNERO.Common.UI.ToolTip();
			checkBoxSummary = new ZALNERO.Common.UI.CheckBox();
			menuGroupBox5 = new MenuGroupBox();
			panel1 = new ZALNERO.Common.UI.Panel();
			sessionListControl1 = new SessionListControl();
			contentFrame1 = new ContentFrame();
			panel2 = new ZALNERO.Common.UI.Panel();
			tableLayoutPanelAll = new ZALNERO.Common.UI.TableLayoutPanel();
			tableLayoutPanelGraphs = new ZALNERO.Common.UI.TableLayoutPanel();
			testSummaryTable1 = new TestSummaryTable();
			bandSummaryTable1 = new BandSummaryTable();
			menuGroupBox7 = new MenuGroupBox();
			leakMeter1 = new LeakMeter();
			radioButtonAmbient = new ZALNERO.Common.UI.RadioButton();
			radioButtonPeak = new ZALNERO.Common.UI.RadioButton();
			pauseButton1 = new PauseButton();
			errorProviderLicense = new ErrorProvider(components);
			menuStripExtender1 = new MenuStripExtender(components);
			menuGroupBox6.SuspendLayout();
			labelInstrumentImage.SuspendLayout();
			menuGroupBox4.SuspendLayout();
			menuGroupBox3.SuspendLayout();
			menuGroupBox1.SuspendLayout();
			menuPanel1.SuspendLayout();
			menuStrip1.SuspendLayout();
			menuGroupBox5.SuspendLayout();
			panel1.SuspendLayout();
			contentFrame1.SuspendLayout();
			panel2.SuspendLayout();
			tableLayoutPanelAll.SuspendLayout();
			tableLayoutPanelGraphs.SuspendLayout();
			menuGroupBox7.SuspendLayout();
			((ISupportInitialize)errorProviderLicense).BeginInit();
			SuspendLayout();
			// progressIndicatorTest
			progressIndicatorTest.Active = false;
			resources.ApplyResources(progressIndicatorTest, "progressIndicatorTest");
			progressIndicatorTest.ForeColor = Color.White;
			progressIndicatorTest.InnerCircleRadius = 30;
			progressIndicatorTest.Name = "progressIndicatorTest";
			progressIndicatorTest.NumberSpoke = 30;
			progressIndicatorTest.OuterCircleRadius = 35;
			progressIndicatorTest.ShowText = true;
			progressIndicatorTest.MouseClick += progressIndicatorTest_MouseClick;
			progressIndicatorTest.MouseEnter += progressIndicatorTest_MouseEnter;
			progressIndicatorTest.MouseLeave += progressIndicatorTest_MouseLeave;
			// probeView1
			probeView1.BackColor = Color.Transparent;
			resources.ApplyResources(probeView1, "probeView1");
			probeView1.Name = "probeView1";
			// echoView1
			echoView1.BackColor = Color.Transparent;
			resources.ApplyResources(echoView1, "echoView1");
			echoView1.DualView = true;
			echoView1.EarSide = EarSide.ES_RIGHT;
			echoView1.ForcedStart = false;
			echoView1.Name = "echoView1";
			// menuGroupBox6
			resources.ApplyResources(menuGroupBox6, "menuGroupBox6");
			menuGroupBox6.CanToggle = false;
			menuGroupBox6.CaptionAlignment = StringAlignment.Center;
			menuGroupBox6.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
			menuGroupBox6.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
			menuGroupBox6.CaptionTextAlign = HorizontalAlignment.Left;
			menuGroupBox6.Controls.Add(scrollPanelTests);
			menuGroupBox6.ForeColor = Color.White;
			menuGroupBox6.HideControlsInCaption = false;
			menuGroupBox6.Name = "menuGroupBox6";
			// scrollPanelTests
			resources.ApplyResources(scrollPanelTests, "scrollPanelTests");
			scrollPanelTests.Name = "scrollPanelTests";
			scrollPanelTests.ScrollPaintType = HScrollBar.PaintTypes.Default;
			// labelInstrumentImage
			resources.ApplyResources(labelInstrumentImage, "labelInstrumentImage");
			labelInstrumentImage.Controls.Add(signalStrength1);
			labelInstrumentImage.Controls.Add(progressIndicatorTest);
			labelInstrumentImage.Name = "labelInstrumentImage";
			// signalStrength1
			signalStrength1.BackColor = Color.Transparent;
			resources.ApplyResources(signalStrength1, "signalStrength1");
			signalStrength1.Name = "signalStrength1";
			// roundButtonEar
			roundButtonEar.Checked = false;
			resources.ApplyResources(roundButtonEar, "roundButtonEar");
			roundButtonEar.ImageTransparentColor = Color.Empty;
			roundButtonEar.Name = "roundButtonEar";
			toolTip1.SetToolTip(roundButtonEar, resources.GetString("roundButtonEar.ToolTip"));
			roundButtonEar.UseVisualStyleBackColor = true;
			roundButtonEar.Click += roundButtonEar_Click;
			// menuGroupBox4
			menuGroupBox4.CanToggle = false;
			menuGroupBox4.CaptionAlignment = StringAlignment.Center;
			menuGroupBox4.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
			menuGroupBox4.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
			menuGroupBox4.CaptionTextAlign = HorizontalAlignment.Left;
			menuGroupBox4.Controls.Add(labelRejectionLevel);
			menuGroupBox4.Controls.Add(vuSliderRejectionLevel);
			menuGroupBox4.ForeColor = Color.White;
			menuGroupBox4.HideControlsInCaption = false;
			resources.ApplyResources(menuGroupBox4, "menuGroupBox4");
			menuGroupBox4.Name = "menuGroupBox4";
			// labelRejectionLevel
			resources.ApplyResources(labelRejectionLevel, "labelRejectionLevel");
			labelRejectionLevel.BorderColor = Color.FromArgb(60, 0, 0, 0);
			labelRejectionLevel.BorderWidth = 1f;
			labelRejectionLevel.Name = "labelRejectionLevel";
			labelRejectionLevel.RequiredIndicatorAlign = ContentAlignment.TopRight;
			labelRejectionLevel.SubIndicatorItem01 = true;
			labelRejectionLevel.SubText = "";
			labelRejectionLevel.SubTextColor = Color.DarkGray;
			// vuSliderRejectionLevel
			resources.ApplyResources(vuSliderRejectionLevel, "vuSliderRejectionLevel");
			vuSliderRejectionLevel.ForeColor = Color.White;
			vuSliderRejectionLevel.Maximum = 60;
			vuSliderRejectionLevel.Minimum = 30;
			vuSliderRejectionLevel.Name = "vuSliderRejectionLevel";
			vuSliderRejectionLevel.Off = false;
			vuSliderRejectionLevel.TabStop = true;
			vuSliderRejectionLevel.Value = 50;
			vuSliderRejectionLevel.ValueOutput = 30;
			vuSliderRejectionLevel.ValueChanged += vuSliderRejectionLevel_ValueChanged;
			vuSliderRejectionLevel.PreviewKeyDown += vuSliderRejectionLevel_PreviewKeyDown;
			// menuGroupBox3
			menuGroupBox3.CanToggle = false;
			menuGroupBox3.CaptionAlignment = StringAlignment.Center;
			menuGroupBox3.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
			menuGroupBox3.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
			menuGroupBox3.CaptionTextAlign = HorizontalAlignment.Left;
			menuGroupBox3.Controls.Add(labelProbeStatus);
			menuGroupBox3.Controls.Add(statusLED1);
			menuGroupBox3.ForeColor = Color.White;
			menuGroupBox3.HideControlsInCaption = false;
			resources.ApplyResources(menuGroupBox3, "menuGroupBox3");
			menuGroupBox3.Name = "menuGroupBox3";
			menuGroupBox3.RoundedCorners = Corners.TopLeft;
			// labelProbeStatus
			labelProbeStatus.BorderColor = Color.FromArgb(60, 0, 0, 0);
			labelProbeStatus.BorderWidth = 1f;
			resources.ApplyResources(labelProbeStatus, "labelProbeStatus");
			labelProbeStatus.Name = "labelProbeStatus";
			labelProbeStatus.RequiredIndicatorAlign = ContentAlignment.TopRight;
			labelProbeStatus.SubIndicatorItem01 = true;
			labelProbeStatus.SubText = "";
			labelProbeStatus.SubTextColor = Color.DarkGray;
			// statusLED1
			resources.ApplyResources(statusLED1, "statusLED1");
			statusLED1.Name = "statusLED1";
			statusLED1.StatusColor = StatusLED.StatusColors.WhiteLight;
			// iconButtonReport
			iconButtonReport.Hotkey = HotkeyPrefix.None;
			resources.ApplyResources(iconButtonReport, "iconButtonReport");
			iconButtonReport.ImageTransparentColor = Color.Empty;
			iconButtonReport.Name = "iconButtonReport";
			toolTip1.SetToolTip(iconButtonReport, resources.GetString("iconButtonReport.ToolTip"));
			iconButtonReport.Click += ReportButton_Click;
			// checkBoxDualView
			resources.ApplyResources(checkBoxDualView, "checkBoxDualView");
			checkBoxDualView.ForeColor = Color.White;
			checkBoxDualView.Name = "checkBoxDualView";
			toolTip1.SetToolTip(checkBoxDualView, resources.GetString("checkBoxDualView.ToolTip"));
			checkBoxDualView.UseVisualStyleBackColor = true;
			checkBoxDualView.CheckStateChanged += checkBoxDualView_CheckStateChanged;
			// menuGroupBox1
			menuGroupBox1.CanToggle = false;
			menuGroupBox1.CaptionAlignment = StringAlignment.Center;
			menuGroupBox1.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
			menuGroupBox1.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
			menuGroupBox1.CaptionTextAlign = HorizontalAlignment.Left;
			menuGroupBox1.Controls.Add(comboBoxProtocols);
			menuGroupBox1.Controls.Add(iconButtonSetup);
			menuGroupBox1.ForeColor = Color.White;
			menuGroupBox1.HideControlsInCaption = false;
			resources.ApplyResources(menuGroupBox1, "menuGroupBox1");
			menuGroupBox1.Name = "menuGroupBox1";
			// comboBoxProtocols
			comboBoxProtocols.BackColor = SystemColors.Control;
			comboBoxProtocols.DrawMode = DrawMode.OwnerDrawFixed;
			resources.ApplyResources(comboBoxProtocols, "comboBoxProtocols");
			comboBoxProtocols.FormattingEnabled = true;
			comboBoxProtocols.Name = "comboBoxProtocols";
			comboBoxProtocols.SelectedIndexChanged += comboBoxProtocols_SelectedIndexChanged;
			comboBoxProtocols.KeyDown += comboBoxProtocols_KeyDown;
			// iconButtonSetup
			iconButtonSetup.Hotkey = HotkeyPrefix.None;
			resources.ApplyResources(iconButtonSetup, "iconButtonSetup");
			iconButtonSetup.ImageTransparentColor = Color.Empty;
			iconButtonSetup.Name = "iconButtonSetup";
			toolTip1.SetToolTip(iconButtonSetup, resources.GetString("iconButtonSetup.ToolTip"));
			iconButtonSetup.Click += iconButtonTempSetup_Click;
			// menuPanel1
			menuPanel1.BackColor = Color.FromArgb(60, 255, 255, 255);
			menuPanel1.Controls.Add(iconButtonGuide);
			menuPanel1.Controls.Add(iconButtonExit);
			menuPanel1.Controls.Add(iconButtonSave);
			menuPanel1.Controls.Add(iconButtonPrint);
			menuPanel1.Controls.Add(menuStrip1);
			resources.ApplyResources(menuPanel1, "menuPanel1");
			menuPanel1.Name = "menuPanel1";
			menuPanel1.RoundCorners = Corners.BottomLeft | Corners.BottomRight;
			// iconButtonGuide
			iconButtonGuide.Hotkey = HotkeyPrefix.None;
			resources.ApplyResources(iconButtonGuide, "iconButtonGuide");
			iconButtonGuide.ImageTransparentColor = Color.Empty;
			iconButtonGuide.Name = "iconButtonGuide";
			toolTip1.SetToolTip(iconButtonGuide, resources.GetString("iconButtonGuide.ToolTip"));
			iconButtonGuide.Click += iconButtonGuide_Click;
			// iconButtonExit
			iconButtonExit.Hotkey = HotkeyPrefix.None;
			resources.ApplyResources(iconButtonExit, "iconButtonExit");
			iconButtonExit.ImageTransparentColor = Color.Empty;
			iconButtonExit.Name = "iconButtonExit";
			toolTip1.SetToolTip(iconButtonExit, resources.GetString("iconButtonExit.ToolTip"));
			iconButtonExit.Click += iconButtonExit_Click;
			// iconButtonSave
			iconButtonSave.Hotkey = HotkeyPrefix.None;
			resources.ApplyResources(iconButtonSave, "iconButtonSave");
			iconButtonSave.ImageTransparentColor = Color.Empty;
			iconButtonSave.Name = "iconButtonSave";
			toolTip1.SetToolTip(iconButtonSave, resources.GetString("iconButtonSave.ToolTip"));
			iconButtonSave.Click += iconButtonSave_Click;
			// iconButtonPrint
			resources.ApplyResources(iconButtonPrint, "iconButtonPrint");
			iconButtonPrint.Hotkey = HotkeyPrefix.None;
			iconButtonPrint.ImageTransparentColor = Color.Transparent;
			iconButtonPrint.Name = "iconButtonPrint";
			toolTip1.SetToolTip(iconButtonPrint, resources.GetString("iconButtonPrint.ToolTip"));
			iconButtonPrint.Click += iconButtonPrint_Click;
			// menuStrip1
			menuStrip1.BackColor = Color.Transparent;
			menuStrip1.ImageScalingSize = new Size(20, 20);
			menuStrip1.Items.AddRange(new ToolStripItem[] { menuToolStripMenuItem });
			resources.ApplyResources(menuStrip1, "menuStrip1");
			menuStrip1.Name = "menuStrip1";
			menuStrip1.RenderMode = ToolStripRenderMode.Professional;
			// menuToolStripMenuItem
			menuToolStripMenuItem.BackColor = Color.Transparent;
			menuToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { setupToolStripMenuItem, printToolStripMenuItem, editToolStripMenuItem, helpToolStripMenuItem });
			resources.ApplyResources(menuToolStripMenuItem, "menuToolStripMenuItem");
			menuToolStripMenuItem.ForeColor = Color.White;
			menuToolStripMenuItem.Name = "menuToolStripMenuItem";
			menuStripExtender1.SetReference(menuToolStripMenuItem, menuToolStripMenuItem);
			menuToolStripMenuItem.DropDownOpening += menuToolStripMenuItem_DropDownOpening;
			// setupToolStripMenuItem
			setupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			setupToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { protocolSetupToolStripMenuItem, temporarySetupToolStripMenuItem, showHideProtocolsToolStripMenuItem, generalSetupToolStripMenuItem, userGuideSetupToolStripMenuItem, templateSetupToolStripMenuItem, changePasswordToolStripMenuItem, unlockProtectionToolStripMenuItem, languageToolStripMenuItem, simulationModeToolStripMenuItem, saveDatabaseReportToolStripMenuItem });
			resources.ApplyResources(setupToolStripMenuItem, "setupToolStripMenuItem");
			setupToolStripMenuItem.ForeColor = Color.Black;
			setupToolStripMenuItem.Name = "setupToolStripMenuItem";
			menuStripExtender1.SetReference(setupToolStripMenuItem, setupToolStripMenuItem);
			// protocolSetupToolStripMenuItem
			protocolSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(protocolSetupToolStripMenuItem, "protocolSetupToolStripMenuItem");
			protocolSetupToolStripMenuItem.ForeColor = Color.Black;
			protocolSetupToolStripMenuItem.Name = "protocolSetupToolStripMenuItem";
			menuStripExtender1.SetReference(protocolSetupToolStripMenuItem, protocolSetupToolStripMenuItem);
			protocolSetupToolStripMenuItem.Click += protocolSetupToolStripMenuItem_Click;
			// temporarySetupToolStripMenuItem
			temporarySetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(temporarySetupToolStripMenuItem, "temporarySetupToolStripMenuItem");
			temporarySetupToolStripMenuItem.ForeColor = Color.Black;
			temporarySetupToolStripMenuItem.Name = "temporarySetupToolStripMenuItem";
			menuStripExtender1.SetReference(temporarySetupToolStripMenuItem, temporarySetupToolStripMenuItem);
			temporarySetupToolStripMenuItem.Click += temporarySetupToolStripMenuItem_Click;
			// showHideProtocolsToolStripMenuItem
			showHideProtocolsToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(showHideProtocolsToolStripMenuItem, "showHideProtocolsToolStripMenuItem");
			showHideProtocolsToolStripMenuItem.ForeColor = Color.Black;
			showHideProtocolsToolStripMenuItem.Name = "showHideProtocolsToolStripMenuItem";
			menuStripExtender1.SetReference(showHideProtocolsToolStripMenuItem, showHideProtocolsToolStripMenuItem);
			showHideProtocolsToolStripMenuItem.Click += showHideProtocolsToolStripMenuItem_Click;
			// generalSetupToolStripMenuItem
			generalSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(generalSetupToolStripMenuItem, "generalSetupToolStripMenuItem");
			generalSetupToolStripMenuItem.ForeColor = Color.Black;
			generalSetupToolStripMenuItem.Name = "generalSetupToolStripMenuItem";
			menuStripExtender1.SetReference(generalSetupToolStripMenuItem, generalSetupToolStripMenuItem);
			generalSetupToolStripMenuItem.Click += generalSetupToolStripMenuItem_Click;
			// userGuideSetupToolStripMenuItem
			userGuideSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(userGuideSetupToolStripMenuItem, "userGuideSetupToolStripMenuItem");
			userGuideSetupToolStripMenuItem.ForeColor = Color.Black;
			userGuideSetupToolStripMenuItem.Name = "userGuideSetupToolStripMenuItem";
			menuStripExtender1.SetReference(userGuideSetupToolStripMenuItem, userGuideSetupToolStripMenuItem);
			userGuideSetupToolStripMenuItem.Click += userGuideSetupToolStripMenuItem_Click;
			// templateSetupToolStripMenuItem
			templateSetupToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(templateSetupToolStripMenuItem, "templateSetupToolStripMenuItem");
			templateSetupToolStripMenuItem.ForeColor = Color.Black;
			templateSetupToolStripMenuItem.Name = "templateSetupToolStripMenuItem";
			menuStripExtender1.SetReference(templateSetupToolStripMenuItem, templateSetupToolStripMenuItem);
			templateSetupToolStripMenuItem.Click += normDataSetupToolStripMenuItem_Click;
			// changePasswordToolStripMenuItem
			changePasswordToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(changePasswordToolStripMenuItem, "changePasswordToolStripMenuItem");
			changePasswordToolStripMenuItem.ForeColor = Color.Black;
			changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
			menuStripExtender1.SetReference(changePasswordToolStripMenuItem, changePasswordToolStripMenuItem);
			changePasswordToolStripMenuItem.Click += changePasswordToolStripMenuItem_Click;
			// unlockProtectionToolStripMenuItem
			unlockProtectionToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(unlockProtectionToolStripMenuItem, "unlockProtectionToolStripMenuItem");
			unlockProtectionToolStripMenuItem.ForeColor = Color.Black;
			unlockProtectionToolStripMenuItem.Name = "unlockProtectionToolStripMenuItem";
			menuStripExtender1.SetReference(unlockProtectionToolStripMenuItem, unlockProtectionToolStripMenuItem);
			unlockProtectionToolStripMenuItem.Click += unlockProtectionToolStripMenuItem_Click;
			// languageToolStripMenuItem
			languageToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(languageToolStripMenuItem, "languageToolStripMenuItem");
			languageToolStripMenuItem.ForeColor = Color.Black;
			languageToolStripMenuItem.Name = "languageToolStripMenuItem";
			menuStripExtender1.SetReference(languageToolStripMenuItem, languageToolStripMenuItem);
			// simulationModeToolStripMenuItem
			simulationModeToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			simulationModeToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(simulationModeToolStripMenuItem, "simulationModeToolStripMenuItem");
			simulationModeToolStripMenuItem.ForeColor = Color.Black;
			simulationModeToolStripMenuItem.Name = "simulationModeToolStripMenuItem";
			menuStripExtender1.SetReference(simulationModeToolStripMenuItem, simulationModeToolStripMenuItem);
			simulationModeToolStripMenuItem.Click += simulationModeToolStripMenuItem_Click;
			// saveDatabaseReportToolStripMenuItem
			saveDatabaseReportToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			saveDatabaseReportToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(saveDatabaseReportToolStripMenuItem, "saveDatabaseReportToolStripMenuItem");
			saveDatabaseReportToolStripMenuItem.ForeColor = Color.Black;
			saveDatabaseReportToolStripMenuItem.Name = "saveDatabaseReportToolStripMenuItem";
			menuStripExtender1.SetReference(saveDatabaseReportToolStripMenuItem, saveDatabaseReportToolStripMenuItem);
			saveDatabaseReportToolStripMenuItem.Click += saveDatabaseReportToolStripMenuItem_Click;
			// printToolStripMenuItem
			printToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			printToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { printToolStripMenuItem1, printPreviewToolStripMenuItem, printTemplateToolStripMenuItem });
			resources.ApplyResources(printToolStripMenuItem, "printToolStripMenuItem");
			printToolStripMenuItem.ForeColor = Color.Black;
			printToolStripMenuItem.Name = "printToolStripMenuItem";
			menuStripExtender1.SetReference(printToolStripMenuItem, printToolStripMenuItem);
			// printToolStripMenuItem1
			printToolStripMenuItem1.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(printToolStripMenuItem1, "printToolStripMenuItem1");
			printToolStripMenuItem1.ForeColor = Color.Black;
			printToolStripMenuItem1.Name = "printToolStripMenuItem1";
			menuStripExtender1.SetReference(printToolStripMenuItem1, printToolStripMenuItem1);
			printToolStripMenuItem1.Click += printToolStripMenuItem_Click;
			// printPreviewToolStripMenuItem
			printPreviewToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
			printPreviewToolStripMenuItem.ForeColor = Color.Black;
			printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
			menuStripExtender1.SetReference(printPreviewToolStripMenuItem, printPreviewToolStripMenuItem);
			printPreviewToolStripMenuItem.Click += printPreviewToolStripMenuItem_Click;
			// printTemplateToolStripMenuItem
			printTemplateToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(printTemplateToolStripMenuItem, "printTemplateToolStripMenuItem");
			printTemplateToolStripMenuItem.ForeColor = Color.Black;
			printTemplateToolStripMenuItem.Name = "printTemplateToolStripMenuItem";
			menuStripExtender1.SetReference(printTemplateToolStripMenuItem, printTemplateToolStripMenuItem);
			printTemplateToolStripMenuItem.Click += printTemplateToolStripMenuItem_Click;
			// editToolStripMenuItem
			editToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { exportToolStripMenuItem });
			resources.ApplyResources(editToolStripMenuItem, "editToolStripMenuItem");
			editToolStripMenuItem.ForeColor = Color.Black;
			editToolStripMenuItem.Name = "editToolStripMenuItem";
			menuStripExtender1.SetReference(editToolStripMenuItem, editToolStripMenuItem);
			// exportToolStripMenuItem
			exportToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(exportToolStripMenuItem, "exportToolStripMenuItem");
			exportToolStripMenuItem.ForeColor = Color.Black;
			exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			menuStripExtender1.SetReference(exportToolStripMenuItem, exportToolStripMenuItem);
			exportToolStripMenuItem.Click += exportToolStripMenuItem_Click;
			// helpToolStripMenuItem
			helpToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutToolStripMenuItem, operationToolStripMenuItem });
			resources.ApplyResources(helpToolStripMenuItem, "helpToolStripMenuItem");
			helpToolStripMenuItem.ForeColor = Color.Black;
			helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			menuStripExtender1.SetReference(helpToolStripMenuItem, helpToolStripMenuItem);
			// aboutToolStripMenuItem
			aboutToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(aboutToolStripMenuItem, "aboutToolStripMenuItem");
			aboutToolStripMenuItem.ForeColor = Color.Black;
			aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			menuStripExtender1.SetReference(aboutToolStripMenuItem, aboutToolStripMenuItem);
			aboutToolStripMenuItem.Click += aboutToolStripMenuItem_Click;
			// operationToolStripMenuItem
			operationToolStripMenuItem.BackColor = Color.FromArgb(230, 241, 244);
			resources.ApplyResources(operationToolStripMenuItem, "operationToolStripMenuItem");
			operationToolStripMenuItem.ForeColor = Color.Black;
			operationToolStripMenuItem.Name = "operationToolStripMenuItem";
			menuStripExtender1.SetReference(operationToolStripMenuItem, operationToolStripMenuItem);
			operationToolStripMenuItem.Click += operationToolStripMenuItem_Click;
			// checkBoxForcedStart
			resources.ApplyResources(checkBoxForcedStart, "checkBoxForcedStart");
			checkBoxForcedStart.ForeColor = Color.White;
			checkBoxForcedStart.Name = "checkBoxForcedStart";
			checkBoxForcedStart.UseVisualStyleBackColor = true;
			checkBoxForcedStart.Click += checkBoxPETube_Click;
			// startButton1
			resources.ApplyResources(startButton1, "startButton1");
			startButton1.BackColor = Color.Transparent;
			startButton1.ForeColor = Color.Black;
			startButton1.Name = "startButton1";
			toolTip1.SetToolTip(startButton1, resources.GetString("startButton1.ToolTip"));
			startButton1.UseVisualStyleBackColor = true;
			startButton1.MouseDown += startButton1_MouseDown;
			startButton1.MouseUp += startButton1_MouseUp;
			// toolTip1
			toolTip1.BackColor = Color.Transparent;
			toolTip1.OwnerDraw = true;
			// checkBoxSummary
			resources.ApplyResources(checkBoxSummary, "checkBoxSummary");
			checkBoxSummary.ForeColor = Color.White;
			checkBoxSummary.Name = "checkBoxSummary";
			toolTip1.SetToolTip(checkBoxSummary, resources.GetString("checkBoxSummary.ToolTip"));
			checkBoxSummary.UseVisualStyleBackColor = true;
			checkBoxSummary.CheckedChanged += checkBoxSummary_CheckedChanged;
			// menuGroupBox5
			menuGroupBox5.CanToggle = false;
			menuGroupBox5.CaptionAlignment = StringAlignment.Center;
			menuGroupBox5.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
			menuGroupBox5.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
			menuGroupBox5.CaptionTextAlign = HorizontalAlignment.Left;
			menuGroupBox5.Controls.Add(checkBoxForcedStart);
			menuGroupBox5.Controls.Add(checkBoxSummary);
			menuGroupBox5.Controls.Add(iconButtonReport);
			menuGroupBox5.Controls.Add(checkBoxDualView);
			menuGroupBox5.ForeColor = Color.White;
			menuGroupBox5.HideControlsInCaption = false;
			resources.ApplyResources(menuGroupBox5, "menuGroupBox5");
			menuGroupBox5.Name = "menuGroupBox5";
			menuGroupBox5.RoundedCorners = Corners.BottomLeft;
			// panel1
			panel1.Controls.Add(sessionListControl1);
			panel1.Controls.Add(contentFrame1);
			resources.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			// sessionListControl1
			sessionListControl1.BackColor = Color.Transparent;
			sessionListControl1.EnableCheckboxes = true;
			sessionListControl1.EnableMultiCheck = false;
			sessionListControl1.EnableResize = true;
			sessionListControl1.ExpandedHeight = 100;
			resources.ApplyResources(sessionListControl1, "sessionListControl1");
			sessionListControl1.Name = "sessionListControl1";
			sessionListControl1.SelectedIndex = -1;
			sessionListControl1.SelectedIndexChanged += sessionListControl1_SelectedIndexChanged;
			sessionListControl1.CheckedChanged += sessionListControl1_CheckedChanged;
			sessionListControl1.DragMouseDown += sessionListControl1_DragMouseDown;
			sessionListControl1.DragMouseUp += sessionListControl1_DragMouseUp;
			sessionListControl1.DragMouseMove += sessionListControl1_DragMouseMove;
			sessionListControl1.Collapsed += sessionListControl1_Collapsed;
			sessionListControl1.Expanded += sessionListControl1_Expanded;
			// contentFrame1
			contentFrame1.BackColor = Color.Empty;
			contentFrame1.Controls.Add(panel2);
			resources.ApplyResources(contentFrame1, "contentFrame1");
			contentFrame1.Name = "contentFrame1";
			// panel2
			panel2.Controls.Add(tableLayoutPanelAll);
			panel2.CornerRadius = 1;
			resources.ApplyResources(panel2, "panel2");
			panel2.Name = "panel2";
			// tableLayoutPanelAll
			resources.ApplyResources(tableLayoutPanelAll, "tableLayoutPanelAll");
			tableLayoutPanelAll.Controls.Add(tableLayoutPanelGraphs, 0, 0);
			tableLayoutPanelAll.Controls.Add(testSummaryTable1, 1, 0);
			tableLayoutPanelAll.Controls.Add(bandSummaryTable1, 1, 1);
			tableLayoutPanelAll.Name = "tableLayoutPanelAll";
			// tableLayoutPanelGraphs
			resources.ApplyResources(tableLayoutPanelGraphs, "tableLayoutPanelGraphs");
			tableLayoutPanelGraphs.Controls.Add(probeView1, 0, 0);
			tableLayoutPanelGraphs.Controls.Add(echoView1, 0, 1);
			tableLayoutPanelGraphs.Name = "tableLayoutPanelGraphs";
			tableLayoutPanelAll.SetRowSpan(tableLayoutPanelGraphs, 2);
			// testSummaryTable1
			resources.ApplyResources(testSummaryTable1, "testSummaryTable1");
			testSummaryTable1.Name = "testSummaryTable1";
			testSummaryTable1.SupportPressure = true;
			testSummaryTable1.TargetPressure = 0;
			// bandSummaryTable1
			resources.ApplyResources(bandSummaryTable1, "bandSummaryTable1");
			bandSummaryTable1.Name = "bandSummaryTable1";
			// menuGroupBox7
			menuGroupBox7.CanToggle = false;
			menuGroupBox7.CaptionAlignment = StringAlignment.Center;
			menuGroupBox7.CaptionFormatFlag = MenuGroupBox.FormatFlag.None;
			menuGroupBox7.CaptionStyle = MenuGroupBox.CaptionStyleEnum.Flat;
			menuGroupBox7.CaptionTextAlign = HorizontalAlignment.Left;
			menuGroupBox7.Controls.Add(leakMeter1);
			menuGroupBox7.Controls.Add(radioButtonAmbient);
			menuGroupBox7.Controls.Add(radioButtonPeak);
			menuGroupBox7.ForeColor = Color.White;
			menuGroupBox7.HideControlsInCaption = false;
			resources.ApplyResources(menuGroupBox7, "menuGroupBox7");
			menuGroupBox7.Name = "menuGroupBox7";
			// leakMeter1
			resources.ApplyResources(leakMeter1, "leakMeter1");
			leakMeter1.ForeColor = Color.White;
			leakMeter1.Name = "leakMeter1";
			leakMeter1.TabStop = true;
			leakMeter1.Value = 0;
			// radioButtonAmbient
			resources.ApplyResources(radioButtonAmbient, "radioButtonAmbient");
			radioButtonAmbient.Checked = true;
			radioButtonAmbient.ForeColor = Color.White;
			radioButtonAmbient.Name = "radioButtonAmbient";
			radioButtonAmbient.TabStop = true;
			radioButtonAmbient.UseVisualStyleBackColor = true;
			radioButtonAmbient.Click += radioButtonAmbientPressure_Click;
			// radioButtonPeak
			resources.ApplyResources(radioButtonPeak, "radioButtonPeak");
			radioButtonPeak.ForeColor = Color.White;
			radioButtonPeak.Name = "radioButtonPeak";
			radioButtonPeak.UseVisualStyleBackColor = true;
			radioButtonPeak.Click += radioButtonPeakPressure_Click;
			// pauseButton1
			resources.ApplyResources(pauseButton1, "pauseButton1");
			pauseButton1.BackColor = Color.Transparent;
			pauseButton1.Name = "pauseButton1";
			pauseButton1.UseVisualStyleBackColor = true;
			pauseButton1.Click += pauseButton1_Click;
			// errorProviderLicense
			errorProviderLicense.ContainerControl = this;
			// TEMainUI
			AutoScaleMode = AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			BackColor = SystemColors.Window;
			Controls.Add(menuGroupBox4);
			Controls.Add(menuGroupBox7);
			Controls.Add(pauseButton1);
			Controls.Add(menuGroupBox5);
			Controls.Add(menuGroupBox6);
			Controls.Add(labelInstrumentImage);
			Controls.Add(roundButtonEar);
			Controls.Add(menuGroupBox3);
			Controls.Add(menuGroupBox1);
			Controls.Add(menuPanel1);
			Controls.Add(startButton1);
			Controls.Add(panel1);
			Name = "TEMainUI";
			Load += TEMainUI_Load;
			menuGroupBox6.ResumeLayout(false);
			labelInstrumentImage.ResumeLayout(false);
			menuGroupBox4.ResumeLayout(false);
			menuGroupBox4.PerformLayout();
			menuGroupBox3.ResumeLayout(false);
			menuGroupBox1.ResumeLayout(false);
			menuPanel1.ResumeLayout(false);
			menuPanel1.PerformLayout();
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			menuGroupBox5.ResumeLayout(false);
			menuGroupBox5.PerformLayout();
			panel1.ResumeLayout(false);
			contentFrame1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			tableLayoutPanelAll.ResumeLayout(false);
			tableLayoutPanelGraphs.ResumeLayout(false);
			menuGroupBox7.ResumeLayout(false);
			menuGroupBox7.PerformLayout();
			((ISupportInitialize)errorProviderLicense).EndInit();
			ResumeLayout(false);
		}
	}
}
