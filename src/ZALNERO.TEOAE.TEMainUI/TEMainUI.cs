/*
 * Hosts the TEOAE module's main screen inside the suite and serves as the module's logic, sync and
 * UI entry point through the interfaces it implements. The constructor sets process-wide constants
 * from the configuration, obtains the shared test manager and license manager, builds the designer
 * controls and then subscribes to test-manager events, so those handlers can touch fully created
 * controls. Initialize(suite) must follow construction: it supplies the suite, the password
 * protection and the ear settings that StartTest, HasData and the ear handlers use afterwards.
 * Protocol queries and remote start/stop work from the test manager's protocol list, matching
 * protocols by their GUID string.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using ZALNERO.Common.CommonTools;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Components;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.ExtensionMethods;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.SuiteCommon.SuiteLogic.Communication;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestData.Extensions;
using ZALNERO.TEOAE.TETestUI;
using ZALNERO.TEOAE.TETestData.SettingHolder2;
using SELDAVEX.Common.DatabaseInterface;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using ZALNERO.TEOAE.TETestUI.SummaryPrint;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.UserGuide;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.License;
using ZALNERO.SuiteCommon.SuiteLogic.Enums;
using ZALNERO.TEOAE.TECommon.Extensions;
using ZALNERO.TEOAE.TELogic.Protocol2;
using ZALNERO.TEOAE.TELogic.Protocol2.Commands;
using ZALNERO.TEOAE.TETestData.Settings.Filters.Validators;
using Device = ZALNERO.TEOAE.TECommon.Device;
using ZALNERO.TEOAE.UI.TETestUI;
using ZALNERO.TEOAE.UI.TETestUI.Summary;
using ZALNERO.TEOAE.TELogic.Protocol2.Parameters;
using ZALNERO.SuiteCommon.SuiteLogic.Enums.Extensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.Common.CommonTools.ExtensionMethods;
using TestManager = ZALNERO.TEOAE.TELogic.TestManager;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;
using ModuleResources = ZALNERO.TEOAE.TECommon.Properties.Resources;
using SELDAVEX.Common.DatabaseInterface.Enums;
using SELDAVEX.FileAndDatabaseHandling.Types.Patient;
using SELDAVEX.FileAndDatabaseHandling.Types.TeTest.Enums.TeSettings;
using ZALNERO.Common.UI.Enums;
using TEProtocolSettings = SELDAVEX.FileAndDatabaseHandling.Types.TeTest.TEProtocolSettings;
using ZALNERO.TEOAE.TETestData.System;
using System.Reflection;
using ZALNERO.TEOAE.TECommon.ExtesionMethods;

namespace ZALNERO.TEOAE.TEMainUI
{
    public partial class TEMainUI : GradientUserControl,
                                    IModuleLogic, 
                                    INotifyPropertyChanged, 
                                    IModuleSync, 
                                    IModuleCombined,
                                    IModuleUi, 
                                    IMessageFilter,
                                    ISessionAutoSave
    {
        #region Events

        public event TestEndedDelegate TestEnded;
        public event PropertyChangedEventHandler PropertyChanged;
        public event ProtocolEndedDelegate ProtocolEnded;

        #endregion Events

        #region IModuleSync

        /// <summary>
        /// Returns the control itself, because this class implements IModuleSync directly; callers
        /// get this same instance and no separate adapter.
        /// </summary>
        public IModuleSync ModuleSync
        {
            get { return this; }
        }

        public Version ModuleVersion 
        { 
            // Reads the version of the assembly that contains this code, so the module reports its
            // own version and not the host application's.
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; }
        }

        public object MainUi
        {
            get { return this; }
        }

        #endregion IModuleSync

        #region ISessionAutoSave

        public bool IsAutoSaved
        {
            // Returns only the local field; a flag changed directly on the session object is not
            // reflected here.
            get
            {
                return isAutoSaved;
            }
            set
            {
                // The field is stored first and then copied onto the data manager's selected
                // session, so the auto-save flag is kept with that session as well as on this
                // control.
                isAutoSaved = value;
                testManager.DataManagerObj.SelectedSession.IsAutoSaved = IsAutoSaved;
            }
        }

        #endregion

        #region LastSelectedProtocol

        public int LastSelectedProtocol
        {
            get { return lastSelectedProtocol; }
            // Any new selection discards the remembered pre-temporary selection by resetting it to
            // -1, the same "none" value both fields start with.
            set { lastSelectedProtocol = value; lastSelectedProtocolBeforeTemp = -1; }
        }

        ///<summary>
        ///The position of the sessionlistControl when it's expanded, relative to the labelInstrumentImage.
        ///</summary>
        private int SessionListExpandSpace
        {
            get
            {
                // Example: image top at Y=400 and group box at Y=300 with height 60 give 400 - 360
                // = 40 pixels; the result is negative if the group box reaches below the image
                // top.
                var labelInstrumentImageTop = labelInstrumentImage.Location.Y;
                var groupBoxBottom = menuGroupBox7.Location.Y + menuGroupBox7.Height;
                return labelInstrumentImageTop - groupBoxBottom;
            }
        }

        #endregion LastSelectedProtocol

        #region private vars

        private readonly IConfiguration configuration;

        private readonly STABackgroundWorker guidanceBackgroundWorker;

        /// <summary>
        /// Half-width of the leak meter scale; the constructor sets the meter to run from -50 to
        /// +50.
        /// </summary>
        private readonly int pressureOffset = 50;

        /// <summary>
        /// Obtained through TestManager.Instance rather than constructed here; all event wiring and
        /// session data go through this object.
        /// </summary>
        private readonly TestManager testManager;

        private bool applyRegionCode;

        private IPatient currentClient;
        
        private IEarSettings earSettings;

        /// <summary>
        /// Starts as disconnected, so the first probe status reported is compared against a
        /// disconnected probe.
        /// </summary>
        private ProbeStatus lastProbeStatus = ProbeStatus.ProbeStatusDisconnected;

        private IGeneralHardware hardware;

        private bool hasBeenTestedOnce;

        private bool initializing;

        private bool initiated;

        private bool keepUserViewSettings; 

        private int lastSelectedSession;

        private LevelExceededDialog levelExceededDialog;

        private TeSession overlaySession;

        private IPasswordProtection passwordProtection;

        private bool protocolChanging;

        /// <summary>
        /// Marked volatile so each read sees the latest write made on any thread.
        /// </summary>
        private volatile bool reConnectedProbeShallRunTest;

        private bool saving;

        private bool sessionChanging;

        private bool sessionlistChanging;

        private bool sessionlistDrag;

        private int sessionlistDragYPos;

        private bool shoulderBoxButtonPressed;

        private bool startTestInvoked;

        private ISuiteLogic suiteControl;

        private bool timerClick;

        private bool viewProtocolAdded;

        private readonly LicenseManager licenseManager;

        private readonly string userGuideDataPath;

        /// <summary>
        /// The view starts with both spectra hidden.
        /// </summary>
        private ViewType currentView = ViewType.BothSpectrasHidden;
        private bool isErrorStatusMonitored;

        private bool isActive;

        private readonly IEchoLicenseChecker echoLicenseChecker;
        private LongPressButtonLogic longpressLogic;

        private bool keydownRepeating;

        private Keys keyPressed;

        private bool canBeDeactivated;

        private bool sessionsLoaded;
    /// <summary>
    /// Backing field for IsAutoSaved.
    /// </summary>
    private bool isAutoSaved;

        private bool durationAsSeconds = true;

        private bool startup = true;

        private bool toggleTestsChecked = true;

        private double xFactor = 1d;

        private readonly object lockObject = new object();

        /// <summary>
        /// Written by the Hardware setter with the connection type of the hardware being replaced,
        /// or None if there was none or it was not connected.
        /// </summary>
        private ConnectionType previousConnectionType = ConnectionType.None;

        /// <summary>
        /// -1 stands for "no protocol selected"; the LastSelectedProtocol setter resets
        /// lastSelectedProtocolBeforeTemp to this value too.
        /// </summary>
        private int lastSelectedProtocol = -1;

        private int lastSelectedProtocolBeforeTemp = -1;

        #region UserGuide

        /// <summary>
        /// Built-in guide with four steps, each pairing a picture with its text from the module
        /// resources.
        /// </summary>
        private readonly UserGuide defaultUserGuide = new UserGuide()
        {
            Items = new List<UserGuideItem>()
            {
                new UserGuideItem()
                {
                    Picture = ModuleResources.UserGuide1,
                    Text = ModuleResources.UserGuideText1
                },

                new UserGuideItem()
                {
                    Picture = ModuleResources.UserGuide2,
                    Text = ModuleResources.UserGuideText2
                },

                new UserGuideItem()
                {
                    Picture = ModuleResources.UserGuide3,
                    Text = ModuleResources.UserGuideText3
                },

                new UserGuideItem()
                {
                    Picture = ModuleResources.UserGuide4,
                    Text = ModuleResources.UserGuideText4
                }
            }
        };

        #endregion UserGuide

        #endregion Private Variables

        #region Controls

        /// <summary>
        /// Container for designer-created components; it and the control fields below are assigned
        /// in InitializeComponent and are null until the constructor has called it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.StartButton startButton1;
        private ZALNERO.Common.UI.MenuPanel menuPanel1;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox1;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox3;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox4;
        private ZALNERO.Common.UI.RoundButton roundButtonEar;
        private ZALNERO.Common.UI.Panel labelInstrumentImage;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox6;
        private ZALNERO.Common.UI.ScrollPanel scrollPanelTests;
        private ZALNERO.Common.UI.ProgressIndicator progressIndicatorTest;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem protocolSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem temporarySetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideProtocolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generalSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printTemplateToolStripMenuItem;
        private ZALNERO.Common.UI.IconButton iconButtonExit;
        private ZALNERO.Common.UI.IconButton iconButtonSave;
        private ZALNERO.Common.UI.IconButton iconButtonPrint;
        private ZALNERO.Common.UI.ComboBox comboBoxProtocols;
        private ZALNERO.Common.UI.IconButton iconButtonSetup;
        private ZALNERO.Common.UI.Label labelProbeStatus;
        private ZALNERO.Common.UI.StatusLED statusLED1;
        private ZALNERO.Common.UI.VUSlider vuSliderRejectionLevel;
        private ZALNERO.Common.UI.CheckBox checkBoxDualView;
        private ZALNERO.Common.UI.Label labelRejectionLevel;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem operationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePasswordToolStripMenuItem;
        private ZALNERO.Common.UI.IconButton iconButtonReport;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private ZALNERO.Common.UI.IconButton iconButtonGuide;
        private System.Windows.Forms.ToolStripMenuItem unlockProtectionToolStripMenuItem;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox5;
        private System.Windows.Forms.ToolStripMenuItem userGuideSetupToolStripMenuItem;
        private ZALNERO.Common.UI.Panel panel1;
        private ZALNERO.Common.UI.ContentFrame contentFrame1;
        private ZALNERO.Common.UI.Panel panel2;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelGraphs;
        private ZALNERO.TEOAE.UI.TETestUI.ProbeView probeView1;
        private ZALNERO.TEOAE.UI.TETestUI.EchoView echoView1;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private ZALNERO.Common.UI.PauseButton pauseButton1;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox7;
        private ZALNERO.Common.UI.LeakMeter leakMeter1;
        private ZALNERO.Common.UI.RadioButton radioButtonAmbient;
        private ZALNERO.Common.UI.RadioButton radioButtonPeak;
        private System.Windows.Forms.ErrorProvider errorProviderLicense;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelAll;
        private ZALNERO.TEOAE.UI.TETestUI.TestSummaryTable testSummaryTable1;
        private ZALNERO.TEOAE.UI.TETestUI.BandSummaryTable bandSummaryTable1;
        private ZALNERO.Common.UI.CheckBox checkBoxSummary;
        private ZALNERO.Common.UI.MenuStripExtender menuStripExtender1;
        private ZALNERO.SuiteCommon.SuiteUi.SessionListControl sessionListControl1;
        private ZALNERO.Common.UI.CheckBox checkBoxForcedStart;
        private System.Windows.Forms.ToolStripMenuItem simulationModeToolStripMenuItem;
        private ZALNERO.SuiteCommon.SuiteUi.SignalStrength signalStrength1;
        private System.Windows.Forms.ToolStripMenuItem saveDatabaseReportToolStripMenuItem;

        #endregion Controls

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TEMainUI"/> class.
        /// </summary>
        public TEMainUI(IConfiguration configuration, ITestActionLogger logger)
        {
            this.configuration = configuration;
            // These static values are process-wide and are set before TestManager.Instance
            // receives the configuration, so a later instance overwrites them for all users.
            TEConstants.SuiteDataPath = configuration.SettingsPath;
            // The guide file path is ModuleDataPath, then a GuideData folder, then default.xml,
            // joined with the platform's path separator.
            userGuideDataPath =
                Path.Combine(Path.Combine(TEConstants.ModuleDataPath, "GuideData"), "default.xml");
            TEConstants.SuiteName = configuration.SuiteName;
            TEConstants.InitRessourceManager();
            testManager = TestManager.Instance(configuration);
            licenseManager = LicenseManager.Instance();
            // The lambda reads the license flag on every check, so the result follows a license
            // that LicenseUpdated rereads later.
            echoLicenseChecker = new EchoLicenseChecker(() => licenseManager.HasLicenseToExternalSync);
            // Marks the control as still starting up; initial setup runs while this flag is true.
            initializing = true;

            // Settings are loaded before the designer controls exist, so this step must not touch
            // any control field.
            InitializeSettings();

            InitializeComponent();
            // Registers this control as an application-wide message filter, so its IMessageFilter
            // code sees the thread's messages before they are dispatched to any control.
            Application.AddMessageFilter(this);
            // Both views need the test manager and can only be initialized after
            // InitializeComponent has created them.
            probeView1.Initialize(testManager);
            echoView1.Initialize(testManager);
            // The pressure group box, which holds the leak meter, is shown only for configurations
            // that have pressure.
            menuGroupBox7.Visible = configuration.HasPressure;

            testManager.ShowSummary = false;
            UpdateResources();
            // Uses whatever hardware is set at this point; the Hardware setter later replaces it
            // through SetHardware.
            labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(hardware).HardwareImage();
            labelInstrumentImage.Tag = "None";
            Tag = this;

            #region STA BackgroundWorker
            // The guidance worker runs its work on an STA thread; its work and completion handlers
            // are attached here, before any run can start.
            guidanceBackgroundWorker = new STABackgroundWorker();
            guidanceBackgroundWorker.DoWork += guidanceBackgroundWorker_DoWork;
            guidanceBackgroundWorker.RunWorkerCompleted += GuidanceBackgroundWorkerOnRunWorkerCompleted;
            #endregion STA

            InitializeNormData();

            // Test-manager events are subscribed only after the controls exist, so every handler
            // can update the UI.
            testManager.OnProtocolLoaded += testManager_ProtocolLoaded;
            testManager.OnTestIndexChange += testManager_TestIndexChange;
            testManager.OnStartTest += testManager_onStartTest;
            testManager.OnRunningData += testManager_onRunningData;
            testManager.OnBulkData += testManager_onBulkData;
            testManager.OnProbeStatus += testManager_onProbeStatus;
            testManager.OnEndTest += testManager_onEndTest;
            testManager.OnTmSessionLoaded += testManager_onSessionLoaded;

            // Registers the test manager with the action logger passed in.
            logger.AddLogger(testManager);

            // Together with the next line this centres the leak meter on zero with a range of plus
            // or minus pressureOffset.
            leakMeter1.Minimum = -pressureOffset;
            leakMeter1.Maximum = pressureOffset;
        }

        /// <summary>
        /// Reapplies every tooltip and menu or button caption from the resource files; shortcut
        /// keys are inserted into the formatted tooltip texts, e.g. "Ctrl+S" for save.
        /// </summary>
        private void UpdateResources()
        {
            toolTip1.SetToolTip(pauseButton1, SuiteResources.PauseResumeButtonTooltip);
            toolTip1.SetToolTip(checkBoxSummary, SuiteResources.ToolTipToggleSummaryView);
            toolTip1.SetToolTip(roundButtonEar, string.Format(SuiteResources.ToolTipToggleEarWithKeyboardShortcut, "R/L"));
            toolTip1.SetToolTip(iconButtonReport, SuiteResources.ReportEditor);
            toolTip1.SetToolTip(statusLED1, SuiteResources.ProbeStatus);
            toolTip1.SetToolTip(checkBoxDualView, SuiteResources.ToggleBinauralView);
            toolTip1.SetToolTip(comboBoxProtocols, SuiteResources.ToolTipProtocols);
            toolTip1.SetToolTip(iconButtonSetup, string.Format(SuiteResources.ToolTipEnterTemporarySetupWithKeyboardShortcut, "T"));
            toolTip1.SetToolTip(iconButtonGuide, SuiteResources.ToolTipShowUserGuide);
            toolTip1.SetToolTip(iconButtonExit, SuiteResources.ToolTipSaveAndExit);
            toolTip1.SetToolTip(iconButtonSave, string.Format(SuiteResources.ToolTipSaveAndNewSessionWithKeyboardShortcut, "Ctrl+S"));
            toolTip1.SetToolTip(iconButtonPrint, string.Format(SuiteResources.ToolTipPrintSessionWithKeyboardShortcut, "Ctrl+P"));
            toolTip1.SetToolTip(startButton1, string.Format(SuiteResources.ButtonStartStopTooltipWithKeyboardShortcut, SuiteResources.KeyboardKeySpacebar));

            menuToolStripMenuItem.Text = SuiteResources.MenuItemMenu;
            setupToolStripMenuItem.Text = SuiteResources.MenuItemSetup;
            protocolSetupToolStripMenuItem.Text = SuiteResources.MenuItemProtocolSetup;
            temporarySetupToolStripMenuItem.Text = SuiteResources.MenuItemTemporarySetup;
            showHideProtocolsToolStripMenuItem.Text = SuiteResources.MenuItemShowOrHideProtocols;
            generalSetupToolStripMenuItem.Text = SuiteResources.MenuItemGeneralSetup;
            userGuideSetupToolStripMenuItem.Text = SuiteResources.MenuItemUserGuideSetup;
            templateSetupToolStripMenuItem.Text = SuiteResources.MenuItemNormDataSetup;
            changePasswordToolStripMenuItem.Text = SuiteResources.MenuItemPasswordProtection;
            unlockProtectionToolStripMenuItem.Text = SuiteResources.MenuItemUnlockProtection;
            languageToolStripMenuItem.Text = SuiteResources.MenuItemLanguage;
            simulationModeToolStripMenuItem.Text = SuiteResources.MenuItemSimulationMode;
            printToolStripMenuItem.Text = SuiteResources.MenuItemPrint;
            printToolStripMenuItem1.Text = SuiteResources.MenuItemPrint;
            printPreviewToolStripMenuItem.Text = SuiteResources.MenuItemPrintPreview;
            printTemplateToolStripMenuItem.Text = SuiteResources.MenuItemPrintWizard;
            editToolStripMenuItem.Text = SuiteResources.MenuItemEdit;
            exportToolStripMenuItem.Text = SuiteResources.MenuItemExport;
            helpToolStripMenuItem.Text = SuiteResources.MenuItemHelp;
            aboutToolStripMenuItem.Text = SuiteResources.MenuItemAbout;
            operationToolStripMenuItem.Text = SuiteResources.MenuItemDocuments;
            radioButtonAmbient.Text = SuiteResources.RadioButtonAmbient;
            radioButtonPeak.Text = SuiteResources.RadioButtonPeak;
            labelRejectionLevel.Text = SuiteResources.AcceptableNoiseLevel;
            pauseButton1.Text = SuiteResources.MeasurementButtonPause;
            startButton1.Text = ModuleResources.Str_Start;
        }

        #endregion Constructors

        #region Public Methods

        #region IModuleSync

        public void ShowTest(Side side, Guid protocolGuid, int testIndex)
        {
        }

        public IEnumerable<Guid> ProtocolEnumerable 
        {
            // Only visible, HHU-compatible protocols are listed; each GUID is parsed from its
            // stored string, and the sequence is evaluated again on every enumeration, so it
            // follows the current protocol list.
            get { return testManager.SettingHolderObj.ProtocolList.Where(protocol => protocol.Visible && protocol.IsHHUCompatible).Select(protocol => new Guid(protocol.GuidString)); }
        }

        /// <summary>
        /// The scan does not stop at the first hit, so if two protocols share a GUID string the
        /// last one wins. Guid.ToString() gives the lowercase hyphenated form and the == comparison
        /// is case-sensitive, so a GUID string stored in another form never matches.
        /// </summary>
        public string GetProtocolName(Guid guid)
        {
            var protocols = testManager.SettingHolderObj.ProtocolList;
            ProtocolSettings protocol = null;
            foreach (var x in protocols)
            {
                if (x.GuidString == guid.ToString())
                {
                    protocol = x;
                }
            }

            // An unknown GUID is an error here, unlike GetTestList, which returns an empty
            // sequence for the same case.
            if (protocol == null)
            {
                throw new ArgumentException(guid + " not found");
            }
            
            return protocol.Name;
        }

        /// <summary>
        /// An iterator method: nothing runs until the result is enumerated, so the protocol lookup
        /// sees the list as it is at that time, not when the method was called.
        /// </summary>
        public IEnumerable<string> GetTestList(Guid guid)
        {
            var protocols = testManager.SettingHolderObj.ProtocolList;
            ProtocolSettings protocol = null;
            foreach (var x in protocols)
            {
                if (x.GuidString == guid.ToString())
                {
                    protocol = x;
                }
            }

            if (protocol == null)
            {
                // An unknown GUID ends the sequence with no items instead of throwing.
                yield break;
            }

            foreach (var test in protocol.Tests)
            {
                yield return test.Name;
            }
        }

        /// <summary>
        /// Selects the matching protocol in the combo box and then starts a test for the requested
        /// ear through the same path as the start button.
        /// </summary>
        public void StartTest(Side side, Guid protocolGuid, int testIndex)
        {
            foreach (var element in testManager.SettingHolderObj.ProtocolList)
            {
                if (protocolGuid.ToString() == element.GuidString)
                {
                    var protocol = element;
                    // IndexOf returns -1 when the protocol object is not among the combo box
                    // items, so the index is set to -1 in that case; if no protocol matches the
                    // GUID at all, the selection is left as it was.
                    comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(protocol);
                    break;
                }
            }

            // The shared ear setting is set to the requested side before the start is triggered.
            earSettings.CurrentEarSide = testManager.ConvertSuiteEarSideToTEEarSide(side);
            // StopTest calls this same handler, so it works as a start/stop toggle that acts on
            // the current test state.
            StartButtonClick();
        }

        public void StopTest()
        {
            StartButtonClick();
        }

        public bool HasData(int testIndex)
        {
            // ElementAtOrDefault returns null for an index outside the session's tests, negative
            // ones included, so such an index yields false; only the currently selected ear side
            // is checked.
            return testManager.DataManagerObj.CurrentSession.Tests.ElementAtOrDefault(testIndex)?.HasData(earSettings.CurrentEarSide) ?? false;
        }

        public bool CanBeDeactivated
        {
            get
            {
                // Both conditions must hold: the test manager reports an ended test and the
                // control's own canBeDeactivated flag is set.
                return testManager.TestStatus == TestStatus.Ended && canBeDeactivated;
            }
        }

        #endregion

        public void LicenseUpdated(IGeneralHardware hw)
        {
            // The license is reread from the hardware first, because the test buttons and start
            // button rebuilt next depend on the licensed features.
            licenseManager.ReadLicense(hw);
            LoadTestButtons();
            UpdateStartButton();
        }

        #region ModuleId

        public ModuleId ModuleId
        {
            get { return ModuleId.ModuleTeOae; }
        }

        /// <summary>
        /// Gets the name of the module that is visible to the customer.
        /// </summary>
        public string ModuleName
        {
            get { return ModuleResources.Str_TEOAE; }
        }

        /// <summary>
        /// Answers only for IModuleCombined, which is this control, and IEchoLicenseChecker, which
        /// is the checker built in the constructor; any other type, even an interface this class
        /// implements such as IModuleSync, gets null.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            var typeOfInterface = typeof(T);
            if (typeOfInterface == typeof(IModuleCombined))
            {
                return this as T;
            }

            if (typeOfInterface == typeof(IEchoLicenseChecker))
            {
                return echoLicenseChecker as T;
            }

            return null;
        }

        #endregion ModuleId

        #region Initialize

        /// <summary>
        /// Initializes the specified suite.
        /// </summary>
        /// <param name="suite">The suite.</param>
        public void Initialize(ISuiteLogic suite)
        {
            suiteControl = suite;
            // The suite is stored here and also handed to the test manager, so both work against
            // the same suite.
            testManager.SuiteControl = suite;
            UiTools.GenerateLanguageSetup(this, suite, new System.Resources.ResourceManager(typeof(ModuleResources)), languageToolStripMenuItem);

            // The region is applied only when applyRegionCode is set, using the region from the
            // suite settings.
            if (applyRegionCode)
            {
                testManager.SettingHolderObj.UpdateRegion(suiteControl.SuiteSetting.Region);
            }

            suiteControl.SuiteLoaded += suiteControl_SuiteLoaded;
            suiteControl.OnChangingModule += SessionTransferOnChangingModule;
            // The menu check mark mirrors the suite's save-database-report setting at the time of
            // initialization.
            saveDatabaseReportToolStripMenuItem.Checked = suiteControl.SuiteSetting.SaveDatabaseReport;

            #region PasswordProtection

            // The interface is used at once without a null check, so the suite must provide
            // IPasswordProtection.
            passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            passwordProtection.PasswordChanged += passwordProtection_PasswordChanged;
            passwordProtection.LockedChanged += passwordProtection_LockedChanged;
            // Protection is turned on when the suite settings hold a non-empty password.
            PasswordProtect(!string.IsNullOrEmpty(suiteControl.SuiteSetting.Password));

            #endregion PasswordProtection

            #region EarChange
            earSettings = suiteControl.GetInterface<IEarSettings>();
            earSettings.CurrentEarSideChanged += earSettings_CurrentEarSideChanged;
            // The test manager starts on the suite's current ear; later ear changes reach it
            // through the CurrentEarSideChanged subscription made on the line before.
            testManager.EarSide = earSettings.CurrentEarSide;
            #endregion EarChange
        }

        #endregion Initialize

        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set
            {
                // The old connection type is captured before the hardware is replaced. Example: a
                // connected device replaced by null leaves its connection type here, while
                // replacing a disconnected device leaves None.
                previousConnectionType = hardware != null && hardware.Connected ? hardware.ConnectionType : ConnectionType.None;
                hardware = value;
                SetHardware(value);
            }
        }

        #region close, print and cancel test

        public void Close()
        {
            testManager.Close();
        }

        #endregion close, print and cancel test

        #region Preview

        public void ClearActualSession()
        {
            // A fresh session is created from the current hardware, configuration, selected
            // patient and current protocol, replacing the current one; the UI and every test
            // button's data check mark are then cleared.
            testManager.DataManagerObj.CurrentSession = new TeSession(hardware, configuration, suiteControl.Database.SelectedPatient, testManager.SettingHolderObj.CurrentProtocol);
            ClearUI();

            scrollPanelTests.Controls.OfType<TestButton>()
                                        .ForEach(tb => tb.HasDataChecked = false);

            // Time and sweep text is shown only when a current protocol exists and has at least
            // one test.
            if (testManager.SettingHolderObj.CurrentProtocol != null &&
                testManager.SettingHolderObj.CurrentProtocol.Tests.Count > 0)
            {
                progressIndicatorTest.Text = GetTimeSweeps();
            }

            // Forced start is reset from the setting for test index 0 and applied to both ears.
            SetForcedStart(GetForcedStartSetting(0, EarSide.Both, true), EarSide.Both);
        }

        #endregion Preview

        #region Protocol Combo Box

        public IList<string> ProtocolList
        {
            get
            {
                // Returns a new list on every call, so callers get a snapshot of visible,
                // HHU-compatible protocol names that later protocol changes do not alter.
                return testManager.SettingHolderObj.GetVisibleProtocols()
                    .Where(x => x.IsHHUCompatible)
                    .Select(x => x.Name)
                    .ToList();
            }
        }

        #endregion Protocol Combo Box

        #endregion Public Methods
    }
}
