/*
 * IMPMainUI is the impedance module's main screen and the object the suite talks to through
 * several module interfaces. Initialize must run first: it stores the suite interface, loads
 * protocol settings from XML, hides other regions' factory protocols, and hooks password and
 * ear-side events. The control's Load handler then wires license, long-press and logic-manager
 * events. Test selection and running go through the logic manager: ShowTest sets the test index
 * and resizes layout rows by test type, and StartTest/StopTest route into the same start-button
 * handler. The save methods reload the actual session before saving through SafeSave.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.DisplayWizard;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.Enums;
using ZALNERO.Common.ExtensionMethods;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.Multicenter;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.SuiteCommon.SuiteResources.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.StartUpChecks.StartUpChecksExceptions;
using ZALNERO.SuiteCommon.SuiteResources.StartUpChecks;
using ZALNERO.SuiteCommon.SuiteResources.Version;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.XmlUtils;
using ZALNERO.Common.GeneralHardware.XmlUtils.HandlerUi;
using ZALNERO.SuiteCommon.SuiteLogic.SuiteDialogs;
using ZALNERO.Titan.Suite.Impedance.Calculations;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsUI;
using SELDAVEX.Common.DatabaseInterface.QueryObjectsLevel2;
using ZALNERO.Common.DisplayWizard.XmlUtils;
using ZALNERO.Titan.Suite.Impedance.DbManager;
using ZALNERO.Titan.Suite.Impedance.DbManager.Objects;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Exceptions;
using ZALNERO.Titan.Suite.Impedance.Exceptions.DbExceptions.Logik;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpTestUI;
using ZALNERO.Titan.Suite.Impedance.Main;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.Strings;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using ZALNERO.Titan.Suite.Impedance.WBT;
using CommonDb;
using CommonDbCompatibility;
using CommonDbCompatibility.Database.Sessions.Objects;
using DeviceSync = ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Suite.Impedance {
    using System;
    using System.Linq;
	using ZALNERO.Common.Enums;
	using ZALNERO.SuiteCommon.SuiteResources;
	using ZALNERO.SuiteCommon.SuiteResources.Interfaces;
	using ZALNERO.SuiteCommon.SuiteResources.StartUpChecks;
	using ZALNERO.SuiteCommon.SuiteResources.StartUpChecks.StartUpChecksExceptions;
	using ZALNERO.SuiteCommon.SuiteResources.Version;
	using ZALNERO.SuiteCommon.SuiteUi;
    
    public partial class IMPMainUI : ZALNERO.Common.UI.GradientUserControl, ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IModuleLogic, System.ComponentModel.INotifyPropertyChanged, ISettingObserver, ISessionObserver, ZALNERO.Common.ModuleControlInterface.IModuleSync , ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP.IPressureData, ZALNERO.Common.ModuleControlInterface.IModuleCombined, ZALNERO.Common.ModuleControlInterface.IModuleUi, ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.ISessionAutoSave {

        /// <summary>
        /// Height of row 1 of leftTableLayoutPanel for tests that show the auto/manual radios but
        /// no extra manual row; ShowTest also uses it when auto mode is selected outside the
        /// combined view.
        /// </summary>
        private const int ManualGroupBoxHeight = 30;

        #region IMP custom some field added

        private readonly ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration configuration;

        /// <summary>
        /// Central test logic: ShowTest and StartTest give it the current test index, ear side and
        /// protocol, and StopModule and CanBeDeactivated ask it about running tests.
        /// </summary>
        private readonly ImpTestLogic.LogicManager logicManager;


        /// <summary>
        /// List of UserControls that could be loaded in the ManualGroupbox.
        /// For each test one UserControl.
        /// </summary>
        private readonly List<System.Windows.Forms.UserControl> manualControlList;

        /// <summary>
        /// Source of all protocols: ProtocolEnumerable, GetProtocolName, GetTestList and StartTest
        /// look protocols up here by GUID, and Initialize fills it from XML and updates its hidden
        /// list.
        /// </summary>
        private readonly ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ProtocolSettingsHolder settingsHolder;

        string strStart = "";
        string strStop = "";

        /// <summary>
        /// Handed out unchanged by GetInterface when IEchoLicenseChecker is requested.
        /// </summary>
        private readonly IEchoLicenseChecker echoLicenseChecker;

        private readonly object lockObject = new object();

        /// <summary>
        /// When true, LogicManager_ageCategoryChanged returns at once and leaves the age combo box
        /// selection alone.
        /// </summary>
        bool discardAgeChange;

        private readonly TestObserver testObs;

        /// <summary>
        /// Contains all the views for the currently loaded protocole
        /// </summary>
        readonly List<ZALNERO.Titan.Suite.Impedance.TestsSettings.TestView> testViews;

        private readonly List<TestType> typeList = new List<TestType>();

        private bool autoRadioValideState;

        /// <summary>
        /// Set by the PanelExports setter to the panel of a CombinedDisplay export, or null when
        /// there is none; ShowTest only switches to the combined view while this is non-null.
        /// </summary>
        private ZALNERO.Common.UI.TableLayoutPanel combinedPanel;

        /// <summary>Flag to check if the connection to the HW is lost.</summary>
        private bool connectionLost;

        private IPatient currentClient;

        private ProtocolSettings currentSettings;

        /// <summary>
        /// Index into the logic manager's test settings and into manualControlList; ShowTest copies
        /// it to TestObserver and the logic manager, and EnableManualRadio skips its license check
        /// while it is negative.
        /// </summary>
        private int currentSettingsIndex;

        /// <summary>
        /// Set by SaveToDatabase when the save came from save-and-exit, or when no tests are
        /// active.
        /// </summary>
        private bool dataHasBeenSavedFromSaveAndExit;

        /// <summary>
        /// Obtained from the suite in Initialize; its current ear side seeds logicManager.Earside
        /// and its change event is subscribed there.
        /// </summary>
        private IEarSettings earSettings;

        /// <summary>
        /// Flag to identify if the current view is supposed to end
        /// with the combined view
        /// </summary>
        private bool endWithCombinedView;

        /// <summary>
        /// This flag identifies the first start of the combined view 
        /// </summary>
        private bool firstCombinedStart;

        /// <summary>
        /// flag is set to false after the first Load Session at the OnAcive Event. Is been used for
        /// checking the currently coming data (protocol-ComboBox) from the last session
        /// </summary>
        private bool firstUpdate;

        /// <summary>
        /// One-shot flag: SaveToDatabase reads it, turns it into dataHasBeenSavedFromSaveAndExit,
        /// then resets it to false.
        /// </summary>
        private bool fromSaveAndExitClickEvent;

        /// <summary>
        /// Representation of the Titan hardware.
        /// </summary>
        private IGeneralHardware hardware;

        private bool hasbeencalledFromEarChange;

        private bool hasBeenInLeftSideManual;

        private bool hasBeenInRightSideManual;

        /// <summary>
        /// True only when the last PanelExports assignment held at least one CombinedDisplay
        /// export.
        /// </summary>
        private bool hasCombinedView;

        /// <summary>
        /// Holds the pause dialog only while ShowTest shows it modally, and is null again once
        /// ShowDialog returns.
        /// </summary>
        IClose icloseDialog;

        /// <summary>
        /// Assigning a list rescans it for the combined display: both combinedPanel and
        /// hasCombinedView are reset first, so a list without a CombinedDisplay clears them. If
        /// several exports are CombinedDisplay, the last one in the list wins. A null value is
        /// ignored and keeps the previous list and state.
        /// </summary>
        public List<PanelExport> PanelExports
        {
            set
            {
                if (value == null) return;
                panelexports = value;
                combinedPanel = null;
                hasCombinedView = false;
                foreach (PanelExport exp in panelexports)
                {
                    if (exp.Type == DisplayType.CombinedDisplay)
                    {
                        combinedPanel = exp.panel;
                        hasCombinedView = true;
                    }
                }
            }

            get { return panelexports; }
        }

        /// <summary>flag to indicate wether the tests are active or not</summary>
        private bool isActive;

        /// <summary>
        /// Used by EnableManualRadio for the manual-tympanometry license. Load subscribes
        /// CheckForLicense to its change event, and LicenseUpdated refreshes it from the hardware.
        /// </summary>
        private readonly LicenseHolder licenseHolder;

        /// <summary>
        /// Flag to indicate if the module has been initiated
        /// </summary>
        private bool initiated;

        private bool isActualSessionSaved;

        /// <summary>
        /// flag to determine if the combined menu or the sections are displayed
        /// </summary>
        private bool isCombinedView;

        private bool isErrorStatusMonitored;

        /// <summary>
        /// flag to indicate whether the manual mode is currently selected
        /// </summary>
        private bool isManualSelected;

        private bool isTemporaryDialogBox;

        private bool loadingSessionDone;

        private bool longpressdetected;

        private bool isSelectAllHotkeys;
        /// <summary>
        /// Extra gate for CanBeDeactivated; even when no test runs and manual control is off, the
        /// module cannot be closed while this is false.
        /// </summary>
        private bool canBeDeactivated;
        private bool ignoreManualMode;
        /// <summary>
        /// Created in the Load handler; it is null before the control has loaded.
        /// </summary>
        private LongPressButtonLogic longpressLogic;

        private IMaximalReader maximalReader;

        /// <summary>
        /// since the data modified event arrives multiple
        /// times we need this flag
        /// </summary>
        private bool onTestDone;

        /// <summary>
        /// Backing field for PanelExports; only the setter writes it.
        /// </summary>
        private List<PanelExport> panelexports;

        /// <summary>
        /// Obtained from the suite in Initialize, which subscribes to its password and lock events.
        /// </summary>
        private IPasswordProtection passwordProtection;

        /// <summary>Last received probe status</summary>
        private ProbeStatus probeStatus;

        private readonly List<System.Windows.Forms.UserControl> observerList;

        private IProbeStatusMonitor probeStatusMonitor;

        private bool runInCombinedView;

        private ISetTestEar setTestEarOnHW;

        private IShoulderBoxButton shoulderBoxButton;

        private ShoulderBoxStatus shoulderBoxStatus;

        /// <summary>
        /// This is the Interface representing the Suite. It can be used by
        /// the module to ask the Suite for information about general data.
        /// </summary>
        private ISuiteLogic suiteControl;

        private readonly TestType[] supportForcedStart = { TestType.Ipsi, TestType.Contra, TestType.LRN, TestType.WBT };

        private readonly TestType[] supportLeakMeter = { TestType.Tym, TestType.Rtym, TestType.Eto, TestType.Caloric, TestType.TrigI, TestType.TrigC, TestType.TrigL, TestType.Eust };

        private readonly TestType[] supportManualMode = { TestType.Contra, TestType.Ipsi, TestType.LRN, TestType.ART };

        /// <summary>
        /// Index of the current test in tests mediator
        /// </summary>
        private int testIndex;

        private bool testManagerTestStart;

        /// <summary>Interface of the shoulder box. Needed to set the shoulder box inputs according to the active singlecheck.</summary>
        private ITitanButtons titanHHUButtons;
        private readonly TestType[] widebandTest=new[] { TestType.WBT, TestType.WBTL, TestType.WBTC};
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        protected ZALNERO.Common.UI.TableLayoutPanel mainTableLayoutPanel;
        protected ZALNERO.Common.UI.TableLayoutPanel leftTableLayoutPanel;
        protected ZALNERO.Common.UI.ToolTip toolTip1;
        protected ZALNERO.Common.UI.RoundButton roundButton1;
        protected ZALNERO.Common.UI.StartButton startButton;
        protected ZALNERO.Common.UI.Panel panel2;
        protected ZALNERO.Common.UI.RoundButton viewButton;
        protected ZALNERO.Common.UI.RoundButton earSelectionButton;
        protected ZALNERO.Common.UI.MenuGroupBox grouper1;
        protected ZALNERO.Common.UI.ComboBox protocolComboBox;
        protected ZALNERO.Common.UI.MenuGroupBox groupbox1;
        protected ZALNERO.Common.UI.IconButton iconButtonSetup;
        protected ZALNERO.Common.UI.IconButton saveButton;
        protected ZALNERO.Common.UI.IconButton printButton;
        protected ZALNERO.Common.UI.MenuGroupBox menuGroupBox1;
        protected ZALNERO.Common.UI.ComboBox sessionComboBox;
        private ZALNERO.Common.UI.Label labelWBTCombobox;
        protected ZALNERO.Common.UI.MenuGroupBox manuelMenuGroupBox;
        protected System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem1;
        protected System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        protected System.Windows.Forms.ToolStripMenuItem temporarySetupToolStripMenuItem1;
        protected System.Windows.Forms.ToolStripMenuItem testSetupToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        protected ZALNERO.Common.UI.IconButton jumptoActual;
        protected System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        protected System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem3;
        protected System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem2;
        protected System.Windows.Forms.ToolStripMenuItem printlayoutToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem showHideProtocolsMenuItem1;
        protected ZALNERO.Common.UI.IconButton saveAndExitButton;
        protected ZALNERO.Common.UI.IconButton ReportButton;
        protected ZALNERO.Common.UI.RadioButton radioManual;
        protected ZALNERO.Common.UI.RadioButton radioAuto;
        protected ZALNERO.Common.UI.ContentFrame mainPanel;
        protected ZALNERO.Common.UI.MenuGroupBox menuGroupBox3;
        protected ZALNERO.Common.UI.StatusLED statusLED1;
        protected ZALNERO.Common.UI.Label labelProbeStatus;
        protected ZALNERO.Common.UI.Panel panel3;
        protected System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
        protected System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem1;
        protected System.Windows.Forms.ToolStripMenuItem operationManualToolStripMenuItem;
        protected ZALNERO.Titan.Suite.Impedance.Main.LeakMeterControl LeakMeterControl;
        protected ZALNERO.Common.UI.MenuGroupBox testPanelGroupBox;
        protected ZALNERO.Common.UI.ScrollPanel scrollPanelTests;
        protected System.Windows.Forms.ToolStripMenuItem changePasswordToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem unlockProtectionToolStripMenuItem;
        protected ZALNERO.Common.UI.MenuStripExtender menuStripExtender1;
        protected ZALNERO.Common.UI.Panel picturePanel;
        protected ZALNERO.Common.UI.ProgressIndicator progressIndicator1;
        protected ZALNERO.Common.UI.MenuGroupBox menuGroupBox2;
        protected ZALNERO.Common.UI.ComboBox comboBoxAgeSelection;
        protected ZALNERO.Common.UI.IconButton iconButtonAbsorbanceExamples;
        private System.Windows.Forms.ToolStripMenuItem generalSetupToolStripMenuItem1;
        protected ZALNERO.Common.UI.TableLayoutPanel manualTableLayoutPanel;
        private ZALNERO.Common.UI.MenuGroupBox menuGroupBox4;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private ZALNERO.Common.UI.CheckBox checkBoxForcedStart;
        private ZALNERO.SuiteCommon.SuiteUi.SignalStrength signalStrength1;
        private System.Windows.Forms.ToolStripMenuItem simulationModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem absorbanceNormDataToolStripMenuItem;

        /// <summary>
        /// False when the current test is tympanometry and there is no manual-tympanometry license,
        /// or when no hardware is set; otherwise true. Example: index 2 pointing at a Tym test
        /// without the license gives false even with hardware present. The license check comes
        /// first and only runs for a non-negative index.
        /// </summary>
        private bool EnableManualRadio
        {
            get
            {
                if (currentSettingsIndex >= 0 && !licenseHolder.HasLicenseToManualTympanometry && logicManager.GetTestSettings(currentSettingsIndex).Testtype == TestType.Tym)
                {
                    return false;
                }

                if (hardware == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Runs when the control loads: it refreshes the ear button, subscribes CheckForLicense to
        /// license changes, sets tooltips and the forced-start icon, then creates the long-press
        /// logic and hooks the logic manager's lost-connection and protocol-ended events.
        /// </summary>
        private void IMPMainUI_Load(object sender, EventArgs e)
        {
            this.UpdateEarSelectionButton();
            this.licenseHolder.LicenseChangeEvent += this.CheckForLicense;
            this.InitializeToolTips();

            checkBoxForcedStart.Image = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.ForcedStart_White_24x24;


            longpressLogic = new LongPressButtonLogic();
            longpressLogic.OnLongPressActivate += LongpressLogicOnOnLongPressActivate;
            longpressLogic.OnTogglePETubes += LongpressLogic_onTogglePETubes;

            logicManager.HwLostConnection += this.logicManager_hwLostConnection;
            logicManager.ProtocolEndedEvent += this.logicManager_protocolEndedEvent;
        }

        /// <summary>
        /// Each combo item is a display string; it is mapped back to an AgeCategory and the first
        /// match is selected. If no item maps to the given age, the selection stays as it was.
        /// </summary>
        private void LogicManager_ageCategoryChanged(AgeCategory age)
        {
            if (discardAgeChange) return;
            
            foreach (string ageString in comboBoxAgeSelection.Items)
            {
                AgeCategory ageEnum = WBTAgeGroupDictionary.GetAgeCategoryEnum(ageString);
                if (age == ageEnum)
                {
                    comboBoxAgeSelection.SelectedItem = ageString;
                    break;
                }
            }
        }

        /// <summary>
        /// Update all Resources
        /// </summary>
        private void UpdateResources()
        {
            // Re-reads every menu, radio and start-button text from resources so a language change
            // shows up. Most strings come from the suite resources; the absorbance norm-data menu
            // and the auto/manual radios use the module's own resources.
            menuToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemMenu;

            setupToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemSetup;
            testSetupToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemProtocolSetup;
            showHideProtocolsMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemShowOrHideProtocols;
            generalSetupToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemGeneralSetup;
            changePasswordToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemPasswordProtection;
            unlockProtectionToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemUnlockProtection;
            languageToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemLanguage;
            printToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemPrint;
            printToolStripMenuItem3.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemPrint;
            printPreviewToolStripMenuItem2.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemPrintPreview;
            printlayoutToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemPrintWizard;
            editToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemEdit;
            exportToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemExport;
            helpToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemHelp;
            aboutToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemAbout;
            operationManualToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemDocuments;
            absorbanceNormDataToolStripMenuItem.Text = global::ImpCommon.Properties.Resources.String_IMPMainMenuAbsNormData;
            simulationModeToolStripMenuItem.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemSimulationMode;

            temporarySetupToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemTemporarySetup;
            helpToolStripMenuItem1.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MenuItemHelp;

            radioAuto.Text = global::ImpCommon.Properties.Resources.String_IMPMainAutoRadio;
            radioManual.Text = global::ImpCommon.Properties.Resources.String_IMPManualTestControl;

            startButton.Text = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.MeasurementButtonStart;
        }

        /// <summary>
        /// Initializes the Tooltips for IMP
        /// </summary>
        private void InitializeToolTips()
        {
            // Called once from the Load handler. Most tooltips use the module's own resources; the
            // forced-start checkbox and status LED use suite resources.
            this.toolTip1.SetToolTip(this.saveButton, global::ImpCommon.Properties.Resources.str_SaveAndNewSession);
            this.toolTip1.SetToolTip(this.printButton, global::ImpCommon.Properties.Resources.str_Print);
            this.toolTip1.SetToolTip(this.iconButtonSetup, global::ImpCommon.Properties.Resources.str_TemporarySetup);
            this.toolTip1.SetToolTip(this.jumptoActual, global::ImpCommon.Properties.Resources.str_GotoCurrentsession);
            this.toolTip1.SetToolTip(this.saveAndExitButton, global::ImpCommon.Properties.Resources.str_SaveAndExit);
            this.toolTip1.SetToolTip(this.protocolComboBox, global::ImpCommon.Properties.Resources.str_ToolTipProtocolList);
            this.toolTip1.SetToolTip(this.sessionComboBox, global::ImpCommon.Properties.Resources.str_HistoricalList);
            this.toolTip1.SetToolTip(this.earSelectionButton, global::ImpCommon.Properties.Resources.str_ChangeEar);
            this.toolTip1.SetToolTip(this.startButton, global::ImpCommon.Properties.Resources.str_StartTheMeasurement);
            this.toolTip1.SetToolTip(this.viewButton, global::ImpCommon.Properties.Resources.str_ToggleSingelCombiScreen);
            this.toolTip1.SetToolTip(this.ReportButton, global::ImpCommon.Properties.Resources.str_ReportEditor);
            this.toolTip1.SetToolTip(this.iconButtonAbsorbanceExamples, global::ImpCommon.Properties.Resources.str_ShowHideWBAExamples);
            this.toolTip1.SetToolTip(this.checkBoxForcedStart, ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.String_ButtonForcedStart);
            this.toolTip1.SetToolTip(this.statusLED1, ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.ProbeStatus);
        }

        #endregion

        /// <summary>
        /// Stop the Module
        /// </summary>
        public void StopModule()
        {
            // Use this method to stop all tests
            this.logicManager.StopAllTests();
            // Refreshes the controls after stopping so buttons and state displays match the
            // stopped logic manager.
            UpdateControlsByState();
        }

        public void ShowTest(DeviceSync.Side side, Guid protocolGuid, int testindex)
        {
            // The index is stored in the field, in the TestObserver singleton and in the logic
            // manager before the settings lookup, so all three agree even when the lookup below
            // finds nothing.
            currentSettingsIndex = testindex;
            TestObserver.Instance.SetTestIndex(currentSettingsIndex);
            this.logicManager.CurrentSettingsIndex = currentSettingsIndex;
            TestSettings testsetting = logicManager.GetTestSettings(currentSettingsIndex);

            // An unknown index ends the method here, but the index has already been stored above.
            if (testsetting == null)
            {
                return;
            }

            // The pause dialog appears only for a Pause test in auto mode while tests are active.
            // ShowDialog blocks until the user closes it, so the layout below is updated only
            // afterwards.
            if (testsetting.Testtype == TestType.Pause && isActive && !isManualSelected)
            {
                PauseSettings pauseSettings = testsetting as PauseSettings;
                PauseTestDialog pauseDialog = new PauseTestDialog(pauseSettings.MediaPath, pauseSettings.Comment);
                icloseDialog = pauseDialog;
                pauseDialog.ShowDialog();
                icloseDialog = null;
            }

            // The combined view is used only when it is selected, the test runs in it and a
            // combined panel was exported. Otherwise the single view is set up and the manual row
            // is prepared.
            if (isCombinedView && runInCombinedView && combinedPanel != null)
            {
                this.SetCombinedViewButton(true);
            }
            else
            {
                // Removes the control at index 3 when the group box holds more than three
                // controls, before a manual control is loaded or the row falls back to its default
                // height.
                if (manuelMenuGroupBox.Controls.Count > 3)
                {
                    manuelMenuGroupBox.Controls.RemoveAt(3);
                }

                if (isManualSelected)
                {
                    LoadManualControl(manualControlList[currentSettingsIndex]);
                }
                else
                {
                    leftTableLayoutPanel.RowStyles[1].Height = ManualGroupBoxHeight;
                }

                this.SetCombinedViewButton(false);
            }

            // In manual mode the method ends after loading the manual control for the current
            // index, so the auto-mode row heights below never apply.
            if (this.isManualSelected)
            {
                this.LoadManualControl(this.manualControlList[this.currentSettingsIndex]);
                return;
            }
            
            // Row heights by test type in auto mode: WBT, Tym and Rtym show both manual rows (28
            // and 40) inside a 70-high row; LRN hides the first row and uses 60.
            if (testsetting.Testtype == TestType.WBT || testsetting.Testtype == TestType.Tym || testsetting.Testtype == TestType.Rtym)
            {
                this.ShowAutoManualControls(true, true);

                this.manualTableLayoutPanel.RowStyles[0].Height = 28;
                this.manualTableLayoutPanel.RowStyles[1].Height = 40;

                this.leftTableLayoutPanel.RowStyles[1].Height = 70;
            }
            else if (testsetting.Testtype == TestType.LRN)
            {
                this.ShowAutoManualControls(false, true);

                this.manualTableLayoutPanel.RowStyles[0].Height = 0;
                this.manualTableLayoutPanel.RowStyles[1].Height = 60;

                this.leftTableLayoutPanel.RowStyles[1].Height = 60;
            }
            else
            {
                this.manualTableLayoutPanel.RowStyles[0].Height = 28;
                this.manualTableLayoutPanel.RowStyles[1].Height = 0;

                if (testsetting.Testtype == TestType.Caloric ||
                    testsetting.Testtype == TestType.TrigC || testsetting.Testtype == TestType.TrigI ||
                    testsetting.Testtype == TestType.TrigL || testsetting.Testtype == TestType.Pause)
                {
                    this.ShowAutoManualControls(false, false);
                    this.leftTableLayoutPanel.RowStyles[1].Height = 0;
                }
                else
                {
                    this.ShowAutoManualControls(true, true);
                    this.leftTableLayoutPanel.RowStyles[1].Height = ManualGroupBoxHeight;
                }
            }
        }
        #region IModuleCombined

        public event ZALNERO.Common.ModuleControlInterface.TestEndedDelegate TestEnded;

        /// <summary>
        /// Lazy iterator: the settings are read on each enumeration, not when the property is read.
        /// Only protocols that are visible and can run on the HHU are returned. Each GUID string is
        /// parsed with new Guid, which throws on a malformed string.
        /// </summary>
        public IEnumerable<Guid> ProtocolEnumerable
        {
            get
            {
                foreach (ProtocolSettings protocol in this.settingsHolder.AllProtocols)
                {
                    if (protocol.Visible && protocol.CanRunOnHHU)
                    {
                        yield return new Guid(protocol.GUID);
                    }

                }
            }
        }

        /// <summary>
        /// Unlike GetTestList, an unknown GUID here throws ArgumentException instead of giving an
        /// empty result.
        /// </summary>
        public string GetProtocolName(Guid guid)
        {
            ProtocolSettings settings = this.settingsHolder.FindProtocolByGuid(guid);
            if (settings == null)
            {
                throw new ArgumentException(guid + " not found");
            }
            
            return settings.Name;
        }

        /// <summary>
        /// Iterator, so the lookup runs only when the caller enumerates. An unknown GUID yields an
        /// empty sequence; otherwise test names come in TestsList order.
        /// </summary>
        public IEnumerable<string> GetTestList(Guid guid)
        {
            ProtocolSettings protocol = this.settingsHolder.FindProtocolByGuid(guid);
            if (protocol == null)
            {
                yield break;
            }

            foreach (TestSettings settings in protocol.TestsList)
            {
                yield return settings.TestName;
            }
        }
        #region IModuleCombined functions
        
        /// <summary>
        /// Starts the test of the given protocol on the given side.
        /// </summary>
        public void StartTest(DeviceSync.Side side, Guid protocolGuid, int testindex)
        {
            // Calls from another thread are queued to the UI thread with BeginInvoke and return at
            // once, so the test may start after this method has returned.
            if (this.InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => StartTest(side, protocolGuid, testindex)));
                return;
            }

            ProtocolSettings setting = this.settingsHolder.FindProtocolByGuid(protocolGuid);

            // Combined runs always use auto mode, so the auto radio is forced on if the manual one
            // was active.
            if (!this.radioAuto.Checked)
            {
                this.radioAuto.Checked = true;
            }

            // The ear side is converted and set on every call, so each combined start can run a
            // different side.
            logicManager.Earside = logicManager.ConvertSuiteEarSideToImpEarSide(side);
            
            // Only the first combined start sets up hardware connections, refreshes the ear UI and
            // loads the protocol found by GUID; the flag is then cleared, so later calls reuse
            // that protocol. testindex is used only when the call is re-queued to the UI thread.
            if (this.firstCombinedStart)
            {
                this.InitAllHardwareConnections();
                this.ChangeEarSideUpdateUIElements(null);
                this.logicManager.LoadSelectedProtocol(setting);
                this.logicManager.CombinedProtocol = true;
                this.firstCombinedStart = false;
            }

            // StopTest calls the same method, so whether this starts or stops depends on
            // ButtonStartClick and the current state, not on which interface method was called.
            this.ButtonStartClick();
        }

        /// <summary>
        /// Stops the running test.
        /// </summary>
        public void StopTest()
        {
            this.ButtonStartClick();
        }
        /// <summary>
        /// Checks if there exists test data for the protocol test at position of testindex
        /// </summary>
        public bool HasData(int testindex)
        {
            // ElementAtOrDefault gives null for an index outside the button list, so an
            // out-of-range index returns false instead of throwing.
            TestButton button = GetTestButtons().ElementAtOrDefault(testindex);
            return button != null && button.HasDataChecked;
        }

        #endregion
        #endregion

       #region INotifyPropertyChanged Members - needed to bind UI elements

        /// <summary>
        /// Event for updating the UI elements that has been attached to
        /// the Impedance module
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 

        #region IModuleSync Members

        public event ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.ProtocolEndedDelegate ProtocolEnded;

        #endregion

        #region IModuleLogic Members

        /// <summary>
        /// Query property; is it possible to close this module. True if it is not running.
        /// </summary>
        public bool CanBeDeactivated
        {
            // True only when no test is running, manual control is not active and canBeDeactivated
            // is set; any one of these failing keeps the module open.
            get
            {
                return !logicManager.IsRunnig() && logicManager.TestState != TitanTestState.ManualControl && canBeDeactivated;
            }
        }

        /// <summary>
        /// For applying the region code
        /// </summary>
        public bool ApplyRegionCode { get; set; }

        /// <summary>
        /// Sets the curent region code, only allows to view factory protocols corresponding to that region
        /// </summary>
        /// <param name="regionCode"></param>
        public void SetRegionCode(RegionCode regionCode)
        {
            // Only stores the region. Initialize filters protocols by it when ApplyRegionCode is
            // set, so the region must be set before Initialize to affect which protocols are
            // hidden.
            this.settingsHolder.SelectedRegionCode = regionCode;
        }

        /// <summary>
        /// returns the specific moduleid of the own module, must return the
        /// correct enum
        /// </summary>
        public ModuleId ModuleId
        {
            get { return ModuleId.Impedance; }
        }

        /// <summary>
        /// Query the name of the module
        /// </summary>
        public string ModuleName
        {
            get { return "Impedance"; }
        }

        /// <summary>
        /// Function for requesting interface of the module.
        /// </summary>
        /// <typeparam name="T">The interface that is asked for. Return null if it isn't supported.</typeparam>
        /// <returns>The interface or null</returns>
        public T GetInterface<T>() where T : class
        {
            // Matching uses the exact requested type, so asking for a base or related interface
            // returns null. IPressureData and IModuleCombined return this control;
            // IEchoLicenseChecker returns the separate checker field.
            Type interfaceType = typeof (T);
            if (interfaceType == typeof (IPressureData))
            {
                return this as T;
            }
            if(interfaceType == typeof(IModuleCombined))
            {
                return this as T;
            }
            if (interfaceType == typeof(IEchoLicenseChecker))
            {
                return this.echoLicenseChecker as T;
            }
            return null;
        }

        /// <summary>
        /// Initializing the module, it is only called once.
        /// </summary>
        /// <param name="suitecontrol">Object to use when getting interfaces to other parts of the suite.</param>
        public void Initialize(ISuiteLogic suitecontrol)
        {
            // The suite interface is stored first because language setup and the logic manager
            // both use it, and settings are loaded from XML before the region filter reads
            // AllProtocols.
            this.suiteControl = suitecontrol;
            UiTools.GenerateLanguageSetup(this, suitecontrol, new System.Resources.ResourceManager(typeof(global::ImpCommon.Properties.Resources)), this.languageToolStripMenuItem);
            this.logicManager.SetSuiteControl(suiteControl);
            // Loads the settings for the different tests.  
            this.settingsHolder.LoadFromXML();

            if (this.ApplyRegionCode)
            {
                // Only factory protocols of another region are hidden; user protocols stay visible
                // whatever their region. Example: with region A selected, a factory protocol for
                // region B is hidden, while a user protocol marked B is kept.
                IEnumerable<string> bannedProtocols =
                    from x in this.settingsHolder.AllProtocols
                    where x.FactoryProtocol && (x.Region != this.settingsHolder.SelectedRegionCode)
                    select x.Name;
                this.settingsHolder.UpdateHiddenProtocolList(bannedProtocols.ToList());
            }
            this.suiteControl.SuiteLoaded += suiteControl_SuiteLoaded;

            this.passwordProtection = this.suiteControl.GetInterface<IPasswordProtection>();
            this.passwordProtection.PasswordChanged += this.passwordProtection_PasswordChanged;
            this.passwordProtection.LockedChanged += this.passwordProtection_LockedChanged;
            // Protection is applied only after the password and lock handlers are attached.
            this.PasswordProtect(true);

            this.earSettings = this.suiteControl.GetInterface<IEarSettings>();
            this.earSettings.CurrentEarSideChanged += this.earSettings_CurrentEarSideChanged;
            // The current ear side is copied once here; later changes reach the module through the
            // CurrentEarSideChanged handler subscribed just above.
            logicManager.Earside = (this.earSettings.CurrentEarSide);
        }
        #endregion

        /// <summary>
        /// Setting the flag also copies it to the TestDataManager singleton, so both stay equal
        /// when it is written through this property.
        /// </summary>
        public bool IsAutoSaved
        {
            get { return isAutoSaved; }
            set { isAutoSaved = value;
                TestDataManager.Instance().IsAutoSaved = IsAutoSaved;
            }
        }
        private bool isAutoSaved = false;
        #region IPressureData Members

        /// <summary>
        /// The field is assigned before SetHardware runs, so Hardware and EnableManualRadio already
        /// see the new value during that call.
        /// </summary>
        public IGeneralHardware Hardware
        {
            get
            {
                return this.hardware;
            }
            set
            {
                this.hardware = value;
                this.SetHardware(value);
            }
        }

        #endregion

        #region IModuleCombined Members

        /// <summary>
        /// Refreshes the license holder from the given hardware, then reruns the license check so
        /// the UI follows the new license state.
        /// </summary>
        public void LicenseUpdated(IGeneralHardware hw)
        {
            this.licenseHolder.UpdateLicenseManager(hw);
            this.CheckForLicense();
        }

        #endregion



        public virtual void SaveToDatabase()
        {
            // When the current session is on screen it is reloaded from the logic manager first,
            // so the save works on its latest state.
            if (this.logicManager.ViewState == TitanViewState.CurrentSession)
            {
                this.logicManager.LoadActualSession();
            }

            this.CheckForAutoSavedSession();
            this.SafeSave(GetCurrentSessionAsISession());
            // A full save clears the auto-save flag, unlike SaveToDatabaseNoClear.
            IsAutoSaved = false;

            // Save-and-exit consumes its one-shot flag; otherwise the saved flag is set only when
            // no tests are active, and an active run leaves it unchanged.
            if (this.fromSaveAndExitClickEvent)
            {
                this.dataHasBeenSavedFromSaveAndExit = true;
                this.fromSaveAndExitClickEvent = false;
            }
            else if (!this.isActive)
            {
                this.dataHasBeenSavedFromSaveAndExit = true;
            }

            // The last used protocol is reloaded only when the protocol combo box has entries.
            if (0 < this.protocolComboBox.Items.Count)
            {
                this.logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName(), true);
            }


            // The report held by TestDataManager is reset after the save, so it does not carry
            // over to the next session.
            TestDataManager.Instance().Report = "";
        }

        /// <summary>
        /// Auto-save variant: it reloads and saves the current session like SaveToDatabase but
        /// leaves the saved flags, the loaded protocol and the report alone. IsAutoSaved is set to
        /// true before SafeSave, so TestDataManager already sees the auto-save state during the
        /// save.
        /// </summary>
        public virtual void SaveToDatabaseNoClear()
        {
            if (this.logicManager.ViewState == TitanViewState.CurrentSession)
            {
                this.logicManager.LoadActualSession();
            }

            this.CheckForAutoSavedSession();
            IsAutoSaved = true;
            this.SafeSave(GetCurrentSessionAsISession());
        }
    }
}
