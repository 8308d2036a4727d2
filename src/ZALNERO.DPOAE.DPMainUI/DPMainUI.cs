/*
 * Hosts the DPOAE module's main screen as a user control and exposes it to the suite through the
 * module, sync, UI and auto-save interfaces. The constructor wires the control to its
 * collaborators in a fixed order. It resolves the settings paths, gets the shared protocol
 * collection, logic manager and session manager, subscribes to their events, loads user settings,
 * and only then builds the controls and applies localized text. State is kept per ear in paired
 * left/right fields, and accessors pick one of each pair from the current ear side. Calls from
 * outside, such as starting a test for a given side and protocol, are turned into the same combo
 * box selection and start-button path a user would take.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.Data.DPTestData.DBData;
using ZALNERO.DPOAE.DPMainUI.Properties;
using ZALNERO.DPOAE.UI.DPTestUI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Common;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Helper;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.License;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources.Database;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.UserGuide;
using IaGraph;
using Conversions = ZALNERO.SuiteCommon.SuiteLogic.Conversions;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources;
using DeviceSync = ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.DPOAE.DPMainUI
{
    [Guid("8D244355-31C9-4A02-B11E-917560580D95")]
    public partial class DPMainUI : GradientUserControl,
        IModuleLogic,
        INotifyPropertyChanged,
        IModuleSync,
        IModuleCombined,
        IModuleUi,
        IMessageFilter,
        ISessionAutoSave
    {
        /// <summary>
        ///     The pressure offset applied due to 0 limit on UI and possible negative values on the hardware.
        /// </summary>
        private const int PressureOffset = 50;

        /// <summary>
        /// Kept alongside buttonStatesIndex; starts empty in the constructor.
        /// </summary>
        private readonly List<bool> buttonStates;

        /// <summary>
        /// Obtained from DpSessionManager.Instance with the logic manager, so it shares that
        /// manager's state; the constructor also hands it to the graphs control.
        /// </summary>
        private readonly DpSessionManager dpSessionManager;
        /// <summary>
        /// One-second timer that is created disabled and calls OnHoverTimerTick when enabled.
        /// </summary>
        private readonly Timer hoverTimer;
        /// <summary>
        /// Shared instance built from the protocol settings collection; its test manager raises the
        /// start, stop, done, timing, noise and level events this control handles.
        /// </summary>
        private readonly LogicManager logicManager;
        private readonly TestInfo testInfo;
        private bool addingMeasurePoint;
        private int buttonStatesIndex;

        private bool cancellingSelectProtocol;
        private bool changingToSimulation;

        /// <summary>
        /// Set when the control has been closed.
        /// </summary>
        private bool closed;
        private IPatient currentClient;
        private IEarSettings earSettings;
        private IGeneralHardware hardware;
        /// <summary>
        /// Left and right flags for manually added measure points, read and written through
        /// HasAddedPoints according to the current ear.
        /// </summary>
        private bool hasAddedPointsLeft;
        private bool hasAddedPointsRight;
        /// <summary>
        /// Left and right flags for extended tests, read through HasExtendedTests.
        /// </summary>
        private bool hasExtendedTestsLeft;
        private bool hasExtendedTestsRight;

        private bool ignoreTestButtonClick;
        private bool ignoreUpdateCurrentClientList;
        private bool initializing;
        /// <summary>
        /// Per-ear elapsed test times behind CurrentTimeSpan.
        /// </summary>
        private TimeSpan lastLeftTestTime;
        private TimeSpan lastRightTestTime;
        private LevelExceededDialog levelExceededDialog;
        private bool loadProtocolActive;
        private IPasswordProtection passwordProtection;
        private bool probeCalibrationMissing;
        private bool probeConnectedStatus;
        private ProbeStatus probeStatus;
        private bool protocolChanged;

        private bool rejectionLevelHasChanged;
        private bool roundButtonEarClicked;
        private bool saveIsActive;
        private bool selectCheckBoxActive;
        private bool selectProtocolIsActive;

        private bool selectSessionIsActive;
        private bool sessionlistChanging;
        private bool sessionlistDrag;
        private int sessionlistDragYPos;
        private DPGraphsSimple simpleView;
        private ISuiteLogic suiteControl;
        private bool toggleTestsChecked;
        private bool updateTestButtonsIsActive;
        /// <summary>
        /// Supplied to the constructor; provides the settings path, suite name, suite id and
        /// whether pressure is available.
        /// </summary>
        private readonly IConfiguration configuration;
        /// <summary>
        /// Instance keyed by the configuration's suite id; used to list visible protocols and to
        /// resolve protocol GUIDs.
        /// </summary>
        private readonly ProtocolSettingsCollection protocolSettingsCollection;
        private LongPressButtonLogic longPressLogic;
        private bool keydownRepeating;
        private Keys keyPressed;
        private bool messageBoxActive;
        private bool autoCloseExceedDialog;

        private bool isErrorStatusMonitored;

        /// <summary>
        /// Shared object for lock statements.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// Built with a delegate, so the license holder's external-sync license is read each time
        /// the checker asks, not once at construction.
        /// </summary>
        private readonly IEchoLicenseChecker echoLicenseChecker;
        private readonly LicenseHolder licenseHolder;
        private TestManager.StartError e;
        /// <summary>
        /// Sessions held for overlay display; the list is created once and is never replaced.
        /// </summary>
        private readonly List<PrintSession> overlaySessions = new List<PrintSession>();
        /// <summary>
        /// Starts true, so the session list is treated as needing a refresh the first time it is
        /// checked.
        /// </summary>
        private bool sessionListDirty = true;

        /// <summary>
        /// Built-in user guide with four pages, each pairing a picture resource with the matching
        /// text resource; userGuideDataPath points to the module's own UserGuide.xml.
        /// </summary>
        private readonly UserGuide defaultUserGuide = new UserGuide
        {
            Items = new List<UserGuideItem>
            {
                new UserGuideItem
                {
                    Picture = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuide1,
                    Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuideText1
                },

                new UserGuideItem
                {
                    Picture = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuide2,
                    Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuideText2
                },

                new UserGuideItem
                {
                    Picture = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuide3,
                    Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuideText3
                },

                new UserGuideItem
                {
                    Picture = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuide4,
                    Text = ZALNERO.DPOAE.DPCommon.Properties.Resources.UserGuideText4
                }
            }
        };

        /// <summary>
        /// Combined with the test manager's running state in CanBeDeactivated.
        /// </summary>
        private bool canBeDeactivated;
        private bool isActive;
        private CommonSettings localCommonSetting;
        /// <summary>
        /// Fixed in the constructor as UserGuide.xml inside the module data path.
        /// </summary>
        private readonly string userGuideDataPath;
        /// <summary>
        /// Connection type of the previous hardware when it was replaced; stays NotSet until the
        /// Hardware setter runs.
        /// </summary>
        private ConnectionType previousConnectionType = ConnectionType.NotSet;
        private bool timerDisengaged;
        /// <summary>
        /// Holds a session captured before synchronizing.
        /// </summary>
        private Session currentSessionBeforeSync;

        private IContainer components;
        private ContentFrame contentFrame1;
        private StartButton startButton1;
        private MenuPanel menuPanel1;
        private MenuGroupBox menuGroupBox1;
        private MenuGroupBox menuGroupBox3;
        private MenuGroupBox menuGroupBox4;
        private RoundButton roundButtonEar;
        private Common.UI.Panel labelInstrumentImage;
        private MenuGroupBox menuGroupBox6;
        private ScrollPanel scrollPanelTests;
        private ProgressIndicator progressIndicatorTest;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem setupToolStripMenuItem;
        private ToolStripMenuItem protocolSetupToolStripMenuItem;
        private ToolStripMenuItem temporarySetupToolStripMenuItem;
        private ToolStripMenuItem templateSetupToolStripMenuItem;
        private ToolStripMenuItem showHideProtocolsToolStripMenuItem;
        private ToolStripMenuItem generalSetupToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem1;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripMenuItem printTemplateToolStripMenuItem;
        private IconButton iconButtonExit;
        private IconButton iconButtonSave;
        private IconButton iconButtonPrint;
        private Common.UI.ComboBox comboBoxProtocols;
        private IconButton iconButtonSetup;
        private Common.UI.Label labelProbeStatus;
        private StatusLED statusLED1;
        private Common.UI.CheckBox checkBoxRLOff;
        private VUSlider vuSliderRejectionLevel;
        private Common.UI.CheckBox checkBoxDualView;
        private Common.UI.Label labelRejectionLevel;
        private DPGraphs dpGraphs1;
        private ToolStripMenuItem operationToolStripMenuItem;
        private ToolStripMenuItem changePasswordToolStripMenuItem;
        private IconButton iconButtonReport;
        private Common.UI.ToolTip toolTip1;
        private ToolStripMenuItem languageToolStripMenuItem;
        private IconButton iconButtonGuide;
        private ToolStripMenuItem unlockProtectionToolStripMenuItem;
        private MenuGroupBox menuGroupBox5;
        private ToolStripMenuItem userGuideSetupToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private MenuStripExtender menuStripExtender1;
        private MenuGroupBox menuGroupBox7;
        private Common.UI.RadioButton radioButtonPeak;
        private Common.UI.RadioButton radioButtonAmbient;
        private PauseButton pauseButton1;
        private LeakMeter leakMeter1;
        private Common.UI.CheckBox checkBoxSummary;
        private ErrorProvider errorProvider1;
        private SessionListControl sessionListControl1;
        private ToolStripMenuItem simulationModeToolStripMenuItem;
        private SignalStrength signalStrength1;
        private Common.UI.CheckBox checkBoxForcedStart;
        private BackgroundWorker loadBackgroundWorker;
        private ToolStripMenuItem saveDatabaseReportToolStripMenuItem;

        #region IApperance

        /// <summary>
        /// Graph surface exposed to the suite.
        /// </summary>
        public IGraph Graphs { get; set; }

        private bool ProbeConnectedStatus
        {
            get => probeConnectedStatus;
            set => probeConnectedStatus = value;
        }

        /// <summary>
        /// Elapsed test time for the ear currently selected in earSettings; reads and writes go to
        /// lastLeftTestTime or lastRightTestTime, so switching ears swaps which value is seen.
        /// Requires earSettings to be set.
        /// </summary>
        private TimeSpan CurrentTimeSpan
        {
            get
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                    return lastLeftTestTime;

                return lastRightTestTime;
            }
            set
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                    lastLeftTestTime = value;
                else
                    lastRightTestTime = value;
            }
        }

        /// <summary>
        ///     Whether or not there are measure points added for the current ear.
        /// </summary>
        private bool HasAddedPoints
        {
            get
            {
                // The null-conditional means a missing earSettings is not Left, so the getter then
                // returns the right-ear flag.
                if (earSettings?.CurrentEarSide == EarSide.Left)
                    return hasAddedPointsLeft;
                return hasAddedPointsRight;
            }
           set
            {
                // Unlike the getter, the setter reads earSettings without a null check.
                if (earSettings.CurrentEarSide == EarSide.Left)
                    hasAddedPointsLeft = value;
                else
                    hasAddedPointsRight = value;
            }
        }

        /// <summary>
        ///     Whether or not there are extended tests for the current ear.
        /// </summary>
        private bool HasExtendedTests
        {
            get
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                    return hasExtendedTestsLeft;
                return hasExtendedTestsRight;
            }
        }

        #endregion

        #region IConfigurationMethods

        /// <summary>
        /// The manually added points.
        /// </summary>
        private bool ManuallyAddedPoints
        {
            get
            {
                // Looks up the position of the current test in the test manager and uses it as an
                // index into the current protocol's Tests list. This relies on both lists having
                // the same order.
                int testIndex = TestManager.Instance().IndexOf(TestManager.Instance().CurrentTest);
                // -1 means the current test is not in the manager's list, so no points are
                // reported.
                if (testIndex == -1)
                    return false;
                if (logicManager.CurrentProtocol == null)
                    return false;
                return logicManager.CurrentProtocol.Tests[testIndex].CommonSettings.PointsAdded;
            }
        }
        #endregion

        /// <summary>
        /// Vertical room in pixels between the bottom of the pressure group box and the top of the
        /// instrument image. For example, image top 500 and a group box at 300 with height 120 give
        /// 500 - 420 = 80. It is negative if the two overlap.
        /// </summary>
        private int SessionListExpandSpace
        {
            get
            {
                int imageTop = labelInstrumentImage.Location.Y;
                int pressureBottom = menuGroupBox7.Location.Y + menuGroupBox7.Height;
                return imageTop - pressureBottom;
            }
        }

        public bool IsAutoSaved { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DPMainUI" /> class.
        /// </summary>
        public DPMainUI(IConfiguration config, ITestActionLogger logger)
        {
            // Path and suite values are set first because the static defaults and the protocol
            // collection below depend on them.
            configuration = config;
            // Plain concatenation, so SettingsPath must already end with a separator for the DPOAE
            // folder to land inside it.
            DpSettingsDefaultValues.ModuleDataPath = config.SettingsPath + "DPOAE\\";
            userGuideDataPath = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "UserGuide.xml");

            DPStatic.SuiteName = config.SuiteName;
            protocolSettingsCollection = ProtocolSettingsCollection.Instance(config.SuiteId);
            licenseHolder = LicenseHolder.Instance();
            // The lambda defers the license lookup to each check.
            echoLicenseChecker = new EchoLicenseChecker(() => licenseHolder.HasLicenseToExternalSync);
            // Stays true through construction; layout is suspended until the controls are built
            // and sized.
            initializing = true;
            SuspendLayout();

            probeConnectedStatus = false;

            // Disabled until something starts hovering; each tick after one second goes to
            // OnHoverTimerTick.
            hoverTimer = new Timer {Interval = 1000, Enabled = false};
            hoverTimer.Tick += OnHoverTimerTick;

            // absolute defaults for not present settings
            InitializeSettings();

            logicManager = LogicManager.Instance(protocolSettingsCollection);

            dpSessionManager = DpSessionManager.Instance(logicManager);
            // A failed session save is reported to the user only as a message box over this
            // control.
            dpSessionManager.SaveError += (d, i) =>
            {
                Common.UI.MessageBox.Show(this, ZALNERO.DPOAE.DPCommon.Properties.Resources.ErrorSavingSession,
                    DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            };

            // Event handlers are attached before InitializeComponent, so they can run before the
            // child controls exist if the managers raise events that early.
            logicManager.GetTestManager.TestStopped += TestManagerTestStopped;
            logicManager.GetTestManager.TestStarted += TestManagerTestStarted;
            logicManager.GetTestManager.TestDone += TestManagerTestDone;
            logicManager.HardwareDisconnected += LogicManagerHardwareDisconnected;
            logicManager.ProtocolEnded += LogicManagerProtocolEnded;
            logicManager.ProbeStatusChanged += ProbeStatusChangedGeneral;
            logicManager.GetTestManager.UpdateTime += UpdateProgressIndicator;
            logicManager.GetTestManager.NoiseLevelChanged += UpdateNoiseLevel;
            logicManager.GetTestManager.LevelExceeded += ShowLevelExceeded;
            logicManager.GetTestManager.Configuration = config;

            // Registers the test manager with the suite's action logger.
            logger.AddLogger(logicManager.GetTestManager);

            // Every message from the shared handler is shown modally over this control, whatever
            // its priority.
            MessageHandler.Instance().MessageEvent += (content, message, priority, e) =>
            {
                Common.UI.MessageBox.Show(this, message, DPStatic.MessageCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            };

            // global defined user settings
            DpSettingsDefaultValues.ShowTimeoutIcons = Settings.Default.ShowTimeoutIcons;
            // Copies the persisted display options into the static defaults that the rest of the
            // module reads.
            DpSettingsDefaultValues.ShowAllSessions = Settings.Default.ShowAllSessions;
            DpSettingsDefaultValues.ShowResidualNoiseReachedIcons = Settings.Default.ShowResidualNoiseReachedIcons;
            DpSettingsDefaultValues.ShowNoiseStabilityIcons = Settings.Default.ShowNoiseStabilityIcons;
            DpSettingsDefaultValues.ShowDisclaimer = Settings.Default.ShowDisclaimer;
            DpSettingsDefaultValues.ShowDPCheckmarks = Settings.Default.ShowDPCheckmarks;

            // Only ShowDisclaimer is written back and saved when a default changes; the other five
            // values read above are not persisted by this handler.
            DpSettingsDefaultValues.SettingChanged += (d, i) =>
            {
                Settings.Default.ShowDisclaimer = DpSettingsDefaultValues.ShowDisclaimer;
                Settings.Default.Save();
            };

            // Restores the last chosen norm category and the percentile bounds into the logic
            // manager.
            logicManager.SelectedNormCategory = Settings.Default.SelectedNormCategory;
            logicManager.UpperPercentile = Settings.Default.SelectedUpperPercentile;
            logicManager.LowerPercentile = Settings.Default.SelectedLowerPercentile;
            
            // Creates the child controls, so every control access below must come after this call.
            InitializeComponent();

            // The graphs control gets the same session manager instance used here.
            dpGraphs1.DpSessionManager = dpSessionManager;
            // Uses whatever hardware is held at this point to choose the instrument picture; the
            // Tag marks that no specific instrument image has been set.
            labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(hardware).HardwareImage();
            labelInstrumentImage.Tag = "None";

            // The pressure group box is shown only when the configuration reports pressure
            // support.
            menuGroupBox7.Visible = configuration.HasPressure;

            // Registers this control as an application-wide message filter, so PreFilterMessage
            // sees messages on this thread's message loop before they are dispatched.
            Application.AddMessageFilter(this);

            InitializeNormData();

            // Tag refers to the control itself.
            Tag = this;

            InitializeSimpleView();

            buttonStates = new List<bool>();
            testInfo = new TestInfo();
            rejectionLevelHasChanged = false;

            // Ends the suspension begun at the top of the constructor; PerformLayout then lays out
            // once with all controls present.
            ResumeLayout(false);
            PerformLayout();

            cancellingSelectProtocol = false;
            loadProtocolActive = false;
            selectSessionIsActive = false;
            selectProtocolIsActive = false;
            roundButtonEarClicked = false;
            
            changingToSimulation = false;

            // Applies the localized tooltips and texts now that the controls exist.
            UpdateResources();

            // The meter spans -50 to PressureOffset (50), a range centred on zero.
            leakMeter1.Minimum = -50;
            leakMeter1.Maximum = PressureOffset;

            // Shows the probe as short-circuited until the logic manager reports a real status,
            // and stores the same value in probeStatus.
            ProbeStatusChangedGeneral(ProbeStatus.ShortCircuit);
            probeStatus = ProbeStatus.ShortCircuit;
        }

        /// <summary>
        /// Runs when the control loads, after the constructor. It sets the forced-start image,
        /// creates the long-press logic with its activation and tube-toggle handlers, and starts
        /// with forced start unchecked.
        /// </summary>
        private void DPMainUI_Load(object sender, EventArgs args)
        {
            checkBoxForcedStart.Image = SuiteResources.Properties.Resources.ForcedStart_White_24x24;
            longPressLogic = new LongPressButtonLogic();
            longPressLogic.OnLongPressActivate += LongPressLogicOnOnLongPressActivate;
            longPressLogic.OnTogglePETubes += LongPressLogicOnTogglePeTubes;
            checkBoxForcedStart.Checked = false;
        }

        /// <summary>
        /// Sets every localized caption from resource strings. Tooltips with keyboard shortcuts
        /// insert the key name into a format string, for example "Ctrl+S" for the save button and
        /// the localized spacebar name for the start button.
        /// </summary>
        private void UpdateResources()
        {
            toolTip1.SetToolTip(pauseButton1, SuiteResources.Properties.Resources.PauseResumeButtonTooltip);
            toolTip1.SetToolTip(checkBoxSummary, SuiteResources.Properties.Resources.ToolTipToggleSummaryView);
            toolTip1.SetToolTip(roundButtonEar, string.Format(SuiteResources.Properties.Resources.ToolTipToggleEarWithKeyboardShortcut, "R/L"));
            toolTip1.SetToolTip(iconButtonReport, SuiteResources.Properties.Resources.ReportEditor);
            toolTip1.SetToolTip(statusLED1, SuiteResources.Properties.Resources.ProbeStatus);
            toolTip1.SetToolTip(checkBoxDualView, SuiteResources.Properties.Resources.ToggleBinauralView);
            toolTip1.SetToolTip(comboBoxProtocols, SuiteResources.Properties.Resources.ToolTipProtocols);
            toolTip1.SetToolTip(iconButtonSetup, string.Format( SuiteResources.Properties.Resources.ToolTipEnterTemporarySetupWithKeyboardShortcut, "T"));
            toolTip1.SetToolTip(iconButtonGuide, SuiteResources.Properties.Resources.ToolTipShowUserGuide);
            toolTip1.SetToolTip(iconButtonExit, SuiteResources.Properties.Resources.ToolTipSaveAndExit);
            toolTip1.SetToolTip(iconButtonSave, string.Format(SuiteResources.Properties.Resources.ToolTipSaveAndNewSessionWithKeyboardShortcut, "Ctrl+S"));
            toolTip1.SetToolTip(iconButtonPrint, string.Format(SuiteResources.Properties.Resources.ToolTipPrintSessionWithKeyboardShortcut, "Ctrl+P"));
            toolTip1.SetToolTip(startButton1, string.Format(SuiteResources.Properties.Resources.ButtonStartStopTooltipWithKeyboardShortcut, SuiteResources.Properties.Resources.KeyboardKeySpacebar));
            toolTip1.SetToolTip(checkBoxForcedStart, SuiteResources.Properties.Resources.String_ButtonForcedStart);

            menuToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemMenu;
            setupToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemSetup;
            protocolSetupToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemProtocolSetup;
            temporarySetupToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemTemporarySetup;
            showHideProtocolsToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemShowOrHideProtocols;
            generalSetupToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemGeneralSetup;
            userGuideSetupToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemUserGuideSetup;
            templateSetupToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemNormDataSetup;
            changePasswordToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemPasswordProtection;
            unlockProtectionToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemUnlockProtection;
            languageToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemLanguage;
            simulationModeToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemSimulationMode;
            printToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemPrint;
            printToolStripMenuItem1.Text = SuiteResources.Properties.Resources.MenuItemPrint;
            printPreviewToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemPrintPreview;
            printTemplateToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemPrintWizard;
            editToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemEdit;
            exportToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemExport;
            helpToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemHelp;
            aboutToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemAbout;
            operationToolStripMenuItem.Text = SuiteResources.Properties.Resources.MenuItemDocuments;

            radioButtonAmbient.Text = SuiteResources.Properties.Resources.RadioButtonAmbient;
            radioButtonPeak.Text = SuiteResources.Properties.Resources.RadioButtonPeak;
            checkBoxRLOff.Text = SuiteResources.Properties.Resources.Off;
            labelRejectionLevel.Text = SuiteResources.Properties.Resources.AcceptableNoiseLevel;
            pauseButton1.Text = SuiteResources.Properties.Resources.MeasurementButtonPause;            
        }

        #region IModuleSync Implementation

        public void ShowTest(DeviceSync.Side side, Guid protocolGuid, int testIndex)
        {

        }

        /// <summary>
        /// Lazy sequence of the GUIDs of visible protocols; each enumeration filters the collection
        /// again, so later visibility changes are reflected.
        /// </summary>
        public IEnumerable<Guid> ProtocolEnumerable
        {
            get
            {
                foreach (ProtocolSettings protocolSettings in
                    protocolSettingsCollection.AllProtocols.Where(x => x.Visible))
                {
                    yield return protocolSettings.Guid;
                }
            }
        }

        /// <summary>
        /// Returns the protocol's name and throws ArgumentException for an unknown GUID.
        /// </summary>
        public string GetProtocolName(Guid guid)
        {
            ProtocolSettings protocolSettings = protocolSettingsCollection.FindProtocolByGuid(guid);
            if (protocolSettings == null)
            {
                throw new ArgumentException(guid + " not found");
            }
            return protocolSettings.Name;
        }

        /// <summary>
        /// Yields the test names of the protocol in order; an unknown GUID gives an empty sequence
        /// rather than an error.
        /// </summary>
        public IEnumerable<string> GetTestList(Guid guid)
        {
            ProtocolSettings protocolSettings = protocolSettingsCollection.FindProtocolByGuid(guid);
            if (protocolSettings != null)
            {
                foreach (TestSettings testSettings in protocolSettings.Tests)
                {
                    yield return testSettings.TestName;
                }
            }
        }

        /// <summary>
        /// Drives a test from outside the same way the UI would. It selects the protocol in the
        /// combo box, sets the logic manager's ear from the suite side, refreshes the display, and
        /// then goes through the start-button handler.
        /// </summary>
        public void StartTest(DeviceSync.Side side, Guid protocolGuid, int testIndex)
        {
            ProtocolSettings protocolSettings = protocolSettingsCollection.FindProtocolByGuid(protocolGuid);
            comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(protocolSettings);
            logicManager.EarSide = logicManager.ConvertSuiteEarSideToImpEarSide(side);
            DisplayLogic();
            StartButtonClick(); // Cross checking to make suite behave correctly.
        }

        /// <summary>
        /// Uses the same start-button handler as StartTest.
        /// </summary>
        public void StopTest()
        {
            StartButtonClick(); // Toggels to stop
        }

        public bool HasData(int testIndex)
        {
            return false;
        }


        /// <summary>
        /// Event of the sync interface for ended tests.
        /// </summary>
        public event TestEndedDelegate TestEnded;

        #endregion IModuleSync Implementation

        #region IModuleCombined implementation
        /// <summary>
        /// Property change notification for the suite.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised for the suite when a protocol ends.
        /// </summary>
        public event ProtocolEndedDelegate ProtocolEnded;

        #endregion IModuleCombined implementation

        #region IModuleLogic implementation

        /// <summary>
        /// Deactivation is refused while the test manager is running, and also whenever
        /// canBeDeactivated is false.
        /// </summary>
        public bool CanBeDeactivated => !logicManager.GetTestManager.IsRunning && canBeDeactivated;

        public bool ApplyRegionCode
        {
            set { }
        }

        public void SetRegionCode(RegionCode regionCode)
        {
            // currently unused
        }

        /// <summary>
        /// Identifies this control to the suite as the distortion product OAE module.
        /// </summary>
        public ModuleId ModuleId => ModuleId.DistortionProductOaeModule;

        public string ModuleName => "DPOAE";

        /// <summary>
        /// Records the old hardware's connection type before replacing it: its ConnectionType if it
        /// is present and connected, otherwise NotSet. Then it stores the new hardware and passes
        /// it to SetHardware.
        /// </summary>
        public IGeneralHardware Hardware
        {
            get => hardware;
            set
            {
                previousConnectionType = hardware != null && hardware.Connected ? hardware.ConnectionType : ConnectionType.NotSet;
                hardware = value;
                SetHardware(value);
            }
        }

        #endregion IModuleLogic implementation
    }
}
