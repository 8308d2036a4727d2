/*
 * Hosts the suite's main user control inside a parent form. It lays out a panel for the active
 * module's UI beside a fixed-width module selector strip on the right edge, and it answers
 * requests from the suite logic. The constructor hooks the logic's delegates and events to the
 * dialogs, busy-screen handling and module switching here: the logic decides when to ask or show
 * something, and this control shows it. Module UIs are created on first use and cached per module
 * id, and a module change swaps the panel's child control. Key messages go to key handlers set
 * from outside once a module UI is shown. Several handlers move onto the UI thread before touching
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.ModuleControlInterface.Auxiliary;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteUi.CustomLogoManager;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using ZALNERO.SuiteCommon.SuiteUi.Properties;
using ZALNERO.SuiteCommon.SuiteUi.Setup;
using ZALNERO.SuiteCommon.SuiteUi.Tester;
using ZALNERO.SuiteCommon.SuiteUi.WindowPositionManager;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.PrintElements;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.SuiteCommon.SuiteUi.AboutBox.ModuleAboutBox;
using ZALNERO.SuiteCommon.SuiteUi.AboutBox.SuiteAboutBox;
using ZALNERO.SuiteCommon.SuiteUi.Exstensions;
using ZALNERO.SuiteCommon.SuiteUi.M600ResultPage;
using Nuggets.CrashReport.Green;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using Panel = ZALNERO.Common.UI.Panel;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Summary description for SuiteUi.
    /// </summary>
    public sealed class SuiteUi : UserControl, ISuiteUi, IFormsKeyboardHelper, IBusyScreenController
    {
        /// <summary>
        /// Source of configuration, settings, database, modules and hardware interfaces, and the
        /// raiser of most events handled in this control.
        /// </summary>
        private readonly ISuiteLogic suiteLogic;
        private readonly IModuleUiCreator moduleUiCreator;

        private readonly Panel mainPanel;
        private readonly ModuleSelector moduleSelector;
        /// <summary>
        /// Cache of created module UIs keyed by module id. Entries are never removed here, so
        /// returning to a module reuses its existing control and state.
        /// </summary>
        private readonly Dictionary<ModuleId, IModuleUi> moduleUis = new Dictionary<ModuleId, IModuleUi>();
        /// <summary>
        /// Module UI now placed in the main panel. It is null until the first module change, and
        /// while it is null the key overrides fall through to base handling.
        /// </summary>
        private IModuleUi currentModuleUi;
        /// <summary>
        /// Width in pixels of the module selector strip on the right; the main panel gets the rest.
        /// With a 1000-pixel-wide control the panel is 986 wide and the selector starts at x = 986.
        /// </summary>
        private const int TabwidthConst = 14;

        private readonly IPasswordProtection passwordProtection;
        private readonly ICustomLogoManager customLogoManager;
        /// <summary>
        /// Set through HandleKeyDown and HandleKeyUp. Either may be null, and then keys for that
        /// direction are not intercepted.
        /// </summary>
        private HandleKeyboardEvent handleKeyDown;
        private HandleKeyboardEvent handleKeyUp;
        private readonly WindowPositionManager.WindowPositionManager windowPositionManager;
        private readonly Form parent;
        /// <summary>
        /// Kept to read per-module connection status for the hardware images and to take a device
        /// off the black list after its dialog prompt.
        /// </summary>
        private readonly IHardwareConnectionControl connectionControl;

        /// <summary>
        /// Builds the child controls, then registers callbacks with the suite logic. Width and
        /// Height still have their initial values here, and OnResize later fits both children to
        /// the real size.
        /// </summary>
        public SuiteUi(ISuiteLogic suiteLogic, IModuleUiCreator moduleUiCreator, Form parent)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    new SuiteUi(suiteLogic, moduleUiCreator, parent);
                }));
                return;
            }

            this.suiteLogic = suiteLogic;
            this.moduleUiCreator = moduleUiCreator;

            // Sets the thread's UI culture before any resource text is read, so later lookups on
            // this thread use the configured language. The CultureInfo constructor throws if the
            // language is not a recognised culture name.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(suiteLogic.SuiteSetting.Language);

            windowPositionManager = new WindowPositionManager.WindowPositionManager(suiteLogic.Configuration.SettingsPath);
            // Restores the parent form's last saved size and position from the settings path.
            // SaveWindowPositionAndSize writes them back.
            windowPositionManager.RequestLastSizeAndPosition(parent);

            // The crash reporter's caption is the suite name, a space and the version, then the
            // build version in parentheses with no space before it. The instance itself is not
            // kept.
            new CrashReport(suiteLogic.Configuration.SuiteName + " " + suiteLogic.Configuration.SuiteVersion +
                              "(" + suiteLogic.Configuration.BuildVersion + ")");

            customLogoManager = new CustomLogoManager.CustomLogoManager(suiteLogic.Configuration.InstallPath);

            BackColor = Color.Transparent;
            // The panel takes the control's full height and all of its width except the selector
            // strip.
            mainPanel = new Panel { Size = new Size(Width - TabwidthConst, Height), BackColor = Color.Transparent };

            Controls.Add(mainPanel);

            moduleSelector = new ModuleSelector(suiteLogic)
            {
                Size = new Size(TabwidthConst, Height),
                Location = new Point(Width - TabwidthConst, 0),
            };

            Controls.Add(moduleSelector);

            // A null stored password is passed on as an empty string. Later changes are persisted
            // by PasswordProtectionOnPasswordChanged.
            passwordProtection = new PasswordProtection.PasswordProtection(suiteLogic.SuiteSetting.Password ?? string.Empty);
            passwordProtection.PasswordChanged += PasswordProtectionOnPasswordChanged;

            // The logic calls these delegates when it needs a user decision, and each returns the
            // answer from a modal dialog.
            suiteLogic.SaveDataQuestionDelegate = SaveDataQuestion;
            suiteLogic.SaveDataOrNotQuestionDelegate = SaveDataOrNotQuestion;
            ITesterLogic tester = suiteLogic.GetInterface<ITesterLogic>();
            // The tester interface is optional. Without it, no tester selection dialog is hooked
            // up.
            if (tester != null) tester.SelectTesterDelegate = SelectTester;
            suiteLogic.OnDisconnecting += SuiteLogicOnDisconnecting;
            suiteLogic.BusyScreenEvent += suiteLogic_BusyScreenEvent;
            suiteLogic.OnChangingModule += SuiteLogicOnOnChangingModule;
            suiteLogic.UnsavedDataOverwriteConfirmation += SuiteLogicOnUnsavedDataOverwriteConfirmation;
            suiteLogic.ShowHideBusyScreenEvent += suiteLogic_ShowHideBusyScreenEvent;
            suiteLogic.NotifyUserEvent += suiteLogic_NotifyUserEvent;
            suiteLogic.ModuleChanged += SuiteLogicOnModuleChanged;
            suiteLogic.NewFolderNameDelegate = NewFolderName;
            // The hardware connection and activation interfaces are used without null checks, so
            // the logic must supply both.
            suiteLogic.GetInterface<IHardwareConnectionControl>().HardwareHasOpenDialog += SuiteLogicOnHardwareHasOpenDialog;

            suiteLogic.GetInterface<IActivationControl>().RequestClose += SuiteLogicOnRequestClose;
            connectionControl = suiteLogic.GetInterface<IHardwareConnectionControl>();

            this.parent = parent;
            // Moving or resizing the parent re-centres the splash so that busy screens appear over
            // the window.
            this.parent.Move += OnResizeOrMove;
            this.parent.Resize += OnResizeOrMove;
            SetSplashPosition();
        }

        /// <summary>
        /// Raised by the logic after a module switch; it swaps the UI shown in the main panel.
        /// </summary>
        private void SuiteLogicOnModuleChanged(IModuleLogic module)
        {
            ChangeModuleUi(module);
        }

        /// <summary>
        /// Closes any busy screen when the activation interface asks for a close.
        /// </summary>
        private void SuiteLogicOnRequestClose()
        {
            HideBusyScreen();
        }

        private void suiteLogic_NotifyUserEvent(string information)
        {
            MessageBox.Show(information);
        }

        /// <summary>
        /// Returns the chosen folder. If the user cancels, this is whatever SelectedPath held,
        /// which for a new dialog is an empty string.
        /// </summary>
        private string NewFolderName()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowDialog();
            return folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Goes through the all-suites variant, so this event shows the splash even for the suite
        /// ids that ShowHideBusyScreen skips.
        /// </summary>
        private void suiteLogic_ShowHideBusyScreenEvent(bool show, string text)
        {
            ShowHideBusyScreenAllSuites(show, 0, text);
        }

        /// <summary>
        /// Stores the parent form's centre in screen coordinates. For a parent at (100, 50) sized
        /// 800 by 600, the position is (500, 350).
        /// </summary>
        private void SetSplashPosition()
        {
            int centreX = parent.Location.X + (parent.Width / 2);
            int centreY = parent.Location.Y + (parent.Height / 2);
            Splash.Position = new Point(centreX, centreY);
        }

        private void OnResizeOrMove(object sender, EventArgs e)
        {
            SetSplashPosition();
        }

        /// <summary>
        /// Asks whether to go on without saving and runs overwriteAction only on OK. Invoke blocks
        /// the raising thread until the user answers.
        /// </summary>
        private void SuiteLogicOnUnsavedDataOverwriteConfirmation(string moduleName, Action overwriteAction)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate ()
                {
                    SuiteLogicOnUnsavedDataOverwriteConfirmation(moduleName, overwriteAction);
                }));
                return;
            }

            // Turning TopMost on and then off brings the parent form to the front without keeping
            // it above other windows, so the question appears over the suite.
            if (ParentForm != null)
            {
                ParentForm.TopMost = true;
                ParentForm.Focus();
                ParentForm.TopMost = false;
            }

            if (MessageBox.Show(Properties.Resources.str_RunWithoutSave, suiteLogic.Configuration.SuiteName + " - " + moduleName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                overwriteAction();
            }
        }

        /// <summary>
        /// Handles a device that reports a dialog open on the device itself. It closes any busy
        /// screen, brings the suite forward, asks the user to put the device on its test screen,
        /// and then removes the hardware id from the connection control's black list.
        /// </summary>
        private void SuiteLogicOnHardwareHasOpenDialog(HardwareId hardwareId)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate ()
                    {
                        SuiteLogicOnHardwareHasOpenDialog(hardwareId);
                    }));
                return;
            }

            HideBusyScreen();

            if (ParentForm != null)
            {
                ParentForm.TopMost = true;
                ParentForm.Focus();
                ParentForm.TopMost = false;
            }

            MessageBox.Show(Resources.textSetDeviceToTestScreen,
                suiteLogic.Configuration.SuiteName + " - " + hardwareId.EnumWrapperString(),
                MessageBoxButtons.OK, MessageBoxIcon.Question);

            // Runs only after the modal message box has closed, so the device leaves the black
            // list only once the user has acknowledged.
            connectionControl.RemoveFromBlackList(hardwareId);
        }

        /// <summary>
        /// Shows the module-change busy screen or closes any busy screen, depending on the flag.
        /// The suite-id filter in ShowHideBusyScreen applies to both.
        /// </summary>
        private void SuiteLogicOnOnChangingModule(bool showSplash)
        {
            if (showSplash)
                ShowHideBusyScreen(true, 0, Properties.Resources.str_ChangingModule);
            else
                HideBusyScreen();
        }

        private void SuiteLogicOnDisconnecting(bool showSplash)
        {
            if (showSplash)
                ShowHideBusyScreen(true, 0, Properties.Resources.str_ClosingProgram);
            else
                HideBusyScreen();
        }

        /// <summary>
        /// Re-enables this control and closes the splash before opening the modal dialog, so the
        /// dialog can be used. Afterwards the parent is brought forward again, and the dialog's
        /// SelectedTester is returned.
        /// </summary>
        private ITester SelectTester()
        {
            SelectTester testerDialog = new SelectTester(suiteLogic);
            Enabled = true;
            Splash.CloseSplash();
            testerDialog.ShowDialog();
            parent.TopMost = true;
            // Parent here is this control's container, not the parent form field used on the lines
            // around it.
            Parent.BringToFront();
            parent.TopMost = false;
            parent.Focus();
            
            return testerDialog.SelectedTester;
        }

        /// <summary>
        /// Three-way exit question whose dialog result ToResult converts into the logic's Result
        /// type. SaveDataOrNotQuestion uses the same text and caption but offers no Cancel.
        /// </summary>
        private Result SaveDataQuestion()
        {
            return MessageBox.Show(SuiteResources.Properties.Resources.SuiteUi_SaveDataQuestion_You_have_unsaved_data__Do_you_what_to_save_before_exit_, suiteLogic.Configuration.SuiteName + " - " + suiteLogic.SelectedModule.ModuleName, MessageBoxButtons.YesNoCancel).ToResult();
        }

        private Result SaveDataOrNotQuestion()
        {
            return MessageBox.Show(SuiteResources.Properties.Resources.SuiteUi_SaveDataQuestion_You_have_unsaved_data__Do_you_what_to_save_before_exit_, suiteLogic.Configuration.SuiteName + " - " + suiteLogic.SelectedModule.ModuleName, MessageBoxButtons.YesNo).ToResult();
        }

        /// <summary>
        /// Creates a module UI on first request, docks its control to fill the main panel, and
        /// caches it. This expects moduleId to be the logic's selected module, because the new
        /// entry is added under SelectedModule.ModuleId and then read back under moduleId.
        /// </summary>
        private IModuleUi GetModuleUi(ModuleId moduleId)
        {
            if (!moduleUis.ContainsKey(moduleId))
            {
                moduleUis.Add(suiteLogic.SelectedModule.ModuleId, moduleUiCreator.CreateModuleUi(moduleId, suiteLogic, this));
                ((Control)moduleUis[moduleId].GetControl()).Dock = DockStyle.Fill;
            }

            return moduleUis[moduleId];
        }

        /// <summary>
        /// Marks the old UI hidden, adds the new control, and only then removes the old one, so the
        /// panel never has no child during the switch.
        /// </summary>
        private void ChangeModuleUi(IModuleLogic module)
        {
            if (currentModuleUi != null)
            {
                currentModuleUi.IsShown = false;
            }

            currentModuleUi = GetModuleUi(module.ModuleId);

            // Store control, so it can be removed after adding new one.
            Control controlToRemove = null;
            if (mainPanel.Controls.Count > 0)
            {
                controlToRemove = mainPanel.Controls[0];
            }

            mainPanel.Controls.Add((Control)currentModuleUi.GetControl());

            // Remove old control to avoid dublication (and the black XY event issues).
            if (controlToRemove != null && currentModuleUi.GetControl() != controlToRemove)
            {
                mainPanel.Controls.Remove(controlToRemove);
            }
            // IsShown is set only once the new control is in the panel.
            currentModuleUi.IsShown = true;
        }

        /// <summary>
        /// Rejects an empty name and any path that contains one of the reserved settings or
        /// calibration file names. Contains is case-sensitive and matches anywhere in the full
        /// path, so a file named MySuiteSettings.xml in any folder is rejected too.
        /// </summary>
        private static bool IsLegalName(string fileName)
        {
            if (fileName == "")
            {
                return false;
            }

            if (fileName.Contains("SuiteSettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("ThorSettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("SuiteSettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("FactorySettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("AUDSettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("REMSettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("HITSettings.xml"))
            {
                return false;
            }

            if (fileName.Contains("LocalCalibration.xml"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the title from the suite name, a suffix for Alpha, Beta or RC (none for
        /// Production), and then patient details. A GDT database adds only the first name.
        /// Otherwise it adds last name, first name and birth date in the current culture's short
        /// date format, so a Beta build gives name + " BETA - " + last + ", " + first + ", " +
        /// date.
        /// </summary>
        public string WindowTitleText
        {
            get
            {
                string title = suiteLogic.Configuration.SuiteName;
                switch (suiteLogic.Configuration.DevelopmentState)
                {
                    case DevelopmentState.Alpha:
                        title += " ALPHA";
                        break;
                    case DevelopmentState.Beta:
                        title += " BETA";
                        break;
                    case DevelopmentState.Rc:
                        title += " RC";
                        break;
                    case DevelopmentState.Production:
                        break;
                }

                if (suiteLogic.Database.DatabaseType == DatabaseType.Gdt)
                {
                    return title + " - " + suiteLogic.Database.SelectedPatient.FirstName;
                }

                
                return title + " - " + suiteLogic.Database.SelectedPatient.LastName + ", " + suiteLogic.Database.SelectedPatient.FirstName + ", " + suiteLogic.Database.SelectedPatient.BirthDate.ToShortDateString();
            }
        }

        /// <summary>
        /// Write-only; shows or hides the whole parent form.
        /// </summary>
        public bool WindowVisible
        {
            set
            {
                if (value)
                {
                    parent.Show();
                }
                else
                {
                    parent.Hide();
                }
            }
        }

        /// <summary>
        /// Connection busy events use the two-argument overload, so the splash shows the connecting
        /// text.
        /// </summary>
        private void suiteLogic_BusyScreenEvent(bool show, int type)
        {
            ShowHideBusyScreen(show, type);
        }

        /// <summary>
        /// Writes the new password into the suite settings and saves them at once.
        /// </summary>
        private void PasswordProtectionOnPasswordChanged(string password)
        {
            suiteLogic.SuiteSetting.Password = password;
            suiteLogic.SuiteSetting.Save(false);
        }

        /// <summary>
        /// Keeps the layout fitted to the new size. At 1200 by 700, the panel becomes 1186 by 700
        /// and the selector 14 by 700 at (1186, 0). SuspendLayout and ResumeLayout group the size
        /// and location changes into a single layout pass.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SuspendLayout();

            // Fails during suite creation.
            if (mainPanel != null)
            {
                mainPanel.Size = new Size(Width - TabwidthConst, Height);
            }

            if (moduleSelector != null)
            {
                moduleSelector.Size = new Size(TabwidthConst, Height);
                moduleSelector.Location = new Point(Width - TabwidthConst, 0);
            }

            ResumeLayout();
        }

        /// <summary>
        /// HandleKeyDown() calls - take a look at the keyMsg code.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (currentModuleUi != null)
            {
                Keys keyMsg = msg.ExtractSystemKey();
                if (msg.IsKeyDownMessage() && handleKeyDown != null)
                {
                    return handleKeyDown((keyMsg == Keys.None) ? keyData : keyMsg);
                }
                if (msg.IsKeyUpMessage() && handleKeyUp != null)
                {
                    return handleKeyUp((keyMsg == Keys.None) ? keyData : keyMsg);
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// HandleKeyUp() calls - take a look at the keyMsgUp code.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Since we're not using the message loop, do the default key preview processing
            if (!Application.MessageLoop)
            {
                // If this is a keyboard message and one of our controls will process it, we're done
                if (PreProcessMessage(ref m))
                {
                    return true;
                }
            }

            // Only key-up messages from which ExtractSystemKey yields a key reach the up handler
            // here. Everything else goes on to the base preview.
            if (currentModuleUi != null)
            {
                Keys keyMsgUp = m.ExtractSystemKey();

                if (m.IsKeyUpMessage() && (keyMsgUp != Keys.None) && handleKeyUp != null)
                {
                    return handleKeyUp(keyMsgUp);
                }
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Shows the busy screen through the suite-id-filtered path. The subtext parameter is not
        /// used.
        /// </summary>
        public void ShowBusyScreen(string text, string subtext = "")
        {
            ShowHideBusyScreen(true, 0, text);
        }

        public void HideBusyScreen()
        {
            ShowHideBusyScreen(false, 0, "");
        }

        /// <summary>
        /// Variant without the suite-id filter. BeginInvoke is used, so callers off the UI thread
        /// return before the splash changes. A show request acts only when no splash is active and
        /// a hide only when one is, so repeated calls do nothing. The control stays disabled while
        /// the splash is up and is re-enabled, brought to front and focused when it closes.
        /// </summary>
        public void ShowHideBusyScreenAllSuites(bool show, int type, string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    ShowHideBusyScreenAllSuites(show, type, text);
                }));
                return;
            }

            if (show && !Splash.Active)
            {
                Enabled = false;
                Splash.ShowSplash(text, null, SplashSize.Small);
            }
            else if (!show && Splash.Active)
            {
                Enabled = true;
                Splash.CloseSplash();
                BringToFront();
                Focus();
            }
        }

        /// <summary>
        /// Same behaviour as ShowHideBusyScreenAllSuites, except that it returns at once, before
        /// any thread marshalling, for the three listed suite ids.
        /// </summary>
        private void ShowHideBusyScreen(bool show, int type, string text)
        {
            if (suiteLogic.Configuration.SuiteId == SuiteID.HomeTest ||
                suiteLogic.Configuration.SuiteId == SuiteID.ORLyzer ||
                suiteLogic.Configuration.SuiteId == SuiteID.AudioMetrix)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    ShowHideBusyScreen(show, type, text);
                }));
                return;
            }

            if (show && !Splash.Active)
            {
                Enabled = false;
                Splash.ShowSplash(text, null, SplashSize.Small);
            }
            else if (!show && Splash.Active)
            {
                Enabled = true;
                Splash.CloseSplash();
                BringToFront();
                Focus();
            }
        }

        /// <summary>
        /// Overload used by connection busy events; it supplies the connecting text.
        /// </summary>
        private void ShowHideBusyScreen(bool show, int type)
        {
            ShowHideBusyScreen(show, type, Resources.str_Connecting);
        }

        /// <summary>
        /// Picture for sync views: Sync and Hybrid states are drawn with the plain Connected
        /// overlay.
        /// </summary>
        public Image GetHardwareImageForSync(ModuleId moduleId)
        {
            return GetHardwareImage(moduleId, false);
        }

        public Image GetHardwareImage(ModuleId moduleId)
        {
           return GetHardwareImage(moduleId, true);
        }

        /// <summary>
        /// Returns the device picture with no status overlay, or null when the module has no
        /// hardware or runs in simulation.
        /// </summary>
        public Image GetHardwareCleanImage(ModuleId moduleId)
        {
            IGeneralHardware generalHardware = suiteLogic.GetModuleLogic(moduleId).Hardware;
            if (generalHardware == null || generalHardware.ConnectionType == Common.GeneralHardware.ConnectionType.Simulation)
            {
                return null;
            }
            return generalHardware.GetInterface<HardwareId>().HardwareImage();
        }

        /// <summary>
        /// Without hardware this returns the disconnected picture, and for simulation the
        /// simulation picture. Otherwise it takes the device picture and draws a status overlay at
        /// (0, 0). Disconnected and Failed return the picture with no overlay, Error uses the
        /// disconnected overlay, and an unknown status throws. A Sync status with
        /// allowSyncOrHybridSymbols false becomes Connected and gets the Connected overlay.
        /// </summary>
        public Image GetHardwareImage(ModuleId moduleId, bool allowSyncOrHybridSymbols)
        {
            IGeneralHardware generalHardware = suiteLogic.GetModuleLogic(moduleId).Hardware;
            if (generalHardware == null)
            {
                return SuiteCommonLibrary.Properties.HardwareImagesResource.Disconnected_200x100;
            }

            if (generalHardware.ConnectionType == Common.GeneralHardware.ConnectionType.Simulation)
            {
                return SuiteCommonLibrary.Properties.HardwareImagesResource.Disconnected_Simulation;
            }

            Image result = generalHardware.GetInterface<HardwareId>().HardwareImage();

            ConnectionStatus connectionStatus = connectionControl.GetConnectionStatus(moduleId);

            if (!allowSyncOrHybridSymbols)
            {
                if(connectionStatus == ConnectionStatus.Hybrid || connectionStatus == ConnectionStatus.Sync)
                {
                    connectionStatus = ConnectionStatus.Connected;
                }
            }

            Bitmap overlayImage;
            switch (connectionStatus)
            {
                case ConnectionStatus.Disconnected:
                    return result;
                case ConnectionStatus.Error:
                    overlayImage = SuiteCommonLibrary.Properties.HardwareImagesResource.Disconnected_200x100;
                    break;
                case ConnectionStatus.Connected:
                    overlayImage = SuiteCommonLibrary.Properties.HardwareImagesResource.Connected_200x100;
                    break;
                case ConnectionStatus.Sync:
                    overlayImage = SuiteCommonLibrary.Properties.HardwareImagesResource.Connected_sync_200x100;
                    break;
                case ConnectionStatus.Hybrid:
                    overlayImage = SuiteCommonLibrary.Properties.HardwareImagesResource.Connected_hybrid_200x100;
                    break;
                case ConnectionStatus.Failed:
                    return result;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The overlay is drawn into the image object that HardwareImage returned, and that
            // same object is returned.
            using (Graphics canvas = Graphics.FromImage(result))
            {
                canvas.DrawImage(overlayImage, 0, 0);
                canvas.Save();
            }

            return result;
        }

        /// <summary>
        /// Passes the distinct hardware objects of modules that have hardware. OnLicenseUpdated
        /// runs when the about box reports a license update.
        /// </summary>
        public void ShowSuiteAboutbox(Type viewType = null)
        {
            SuiteAboutBox suiteAboutBox = new SuiteAboutBox(suiteLogic.Modules.Where(mod => mod.Hardware != null).Select(mod => mod.Hardware).Distinct(), suiteLogic.Configuration, OnLicenseUpdated, true);
            suiteAboutBox.ShowDialog();
        }

        /// <summary>
        /// After a license update the user is told to restart, and the suite closes while asking
        /// whether to save data.
        /// </summary>
        private void OnLicenseUpdated()
        {
            MessageBox.Show(SuiteResources.Properties.Resources.textRestartDueToNewLicense);
            suiteLogic.CloseSuiteAndAskToSaveData();
        }

        public void ShowModuleAboutbox(Type viewType = null)
        {
            ModuleAboutBox moduleAboutBox = new ModuleAboutBox(suiteLogic.SelectedModule,null);
            moduleAboutBox.ShowDialog();
        }

        /// <summary>
        /// Clears the unsaved-settings flag before showing the dialog. If settings were saved, the
        /// user is told a restart is needed and the suite closes while asking whether to save data.
        /// </summary>
        public void ShowSuiteSetup(Type viewType = null)
        {
            SuiteSetup suiteSetup = new SuiteSetup(suiteLogic.Configuration, suiteLogic.SuiteSetting, suiteLogic.Database.DatabaseType)
            {
                TempSuiteSettings = {HasUnsavedSettings = false}
            };

            suiteSetup.ShowDialog();

            if (suiteSetup.SettingsWasSaved)
            {
                MessageBox.Show(Properties.Resources.textSuiteSettingsChangedNeedToRestart);
                suiteLogic.CloseSuiteAndAskToSaveData();
            }

        }


        /// <summary>
        /// Reads clinic details from the module's device, lets the user edit them, and writes them
        /// back on OK. It returns silently when there is no hardware or no clinic interface. The
        /// busy screen covers the read and is closed before the dialog opens, so the dialog can be
        /// used. Note the field pairs State and County, and Zip and Postcode.
        /// </summary>
        public void ShowClinicInformation(ModuleId moduleId)
        {
            IGeneralHardware hardware = suiteLogic.GetModuleLogic(moduleId).Hardware;

            if (hardware == null)
            {
                return;
            }

            IClinicInformation clinicInfo = hardware.GetInterface<IClinicInformation>();
            if (clinicInfo == null)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            ShowHideBusyScreen(true, 0, Resources.str_Connecting);
            try
            {
                clinicInfo.Read();
                ClinicInformationDialog dialog = new ClinicInformationDialog();
                dialog.Name = clinicInfo.Name;
                dialog.Address = clinicInfo.Address;
                dialog.Zip = clinicInfo.Postcode;
                dialog.State = clinicInfo.County;
                dialog.Fax = clinicInfo.Fax;
                dialog.Phone = clinicInfo.Phone;
                dialog.No = clinicInfo.No;
                dialog.City = clinicInfo.City;
                dialog.Country = clinicInfo.Country;
                dialog.Web = clinicInfo.Web;
                dialog.Email = clinicInfo.Email;
                dialog.HardwareID = hardware.ProductName;

                Cursor.Current = Cursors.Default;
                ShowHideBusyScreen(false, 0, "");

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    clinicInfo.Name = dialog.Name;
                    clinicInfo.Address = dialog.Address;
                    clinicInfo.Postcode = dialog.Zip;
                    clinicInfo.County = dialog.State;
                    clinicInfo.Fax = dialog.Fax;
                    clinicInfo.Phone = dialog.Phone;
                    clinicInfo.No = dialog.No;
                    clinicInfo.City = dialog.City;
                    clinicInfo.Country = dialog.Country;
                    clinicInfo.Web = dialog.Web;
                    clinicInfo.Email = dialog.Email;

                    clinicInfo.Write();

                    Cursor.Current = Cursors.Default;
                    ZALNERO.Common.UI.MessageBox.Show(Resources.String_ClinicTranferComplete, Resources.String_Caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch
            {
                // Any exception from the read, the dialog or the write lands here. The cursor and
                // busy screen are reset before the failure message so the window is not left
                // disabled.
                Cursor.Current = Cursors.Default;
                ShowHideBusyScreen(false, 0, "");
                ZALNERO.Common.UI.MessageBox.Show(Resources.String_UnableToTranferClinic, Resources.String_Caption,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Saves the parent's size and position so that the next construction restores them.
        /// </summary>
        public void SaveWindowPositionAndSize()
        {
            windowPositionManager.SaveCurrentSizeAndPosition(parent);
        }

        /// <summary>
        /// Reopens the save dialog until a legal name is chosen or the user cancels. FileName
        /// starts empty, so the loop always opens the dialog at least once. Picking a reserved name
        /// such as LocalCalibration.xml shows a message and opens the dialog again. Any result
        /// other than OK returns an empty string.
        /// </summary>
        public string ShowExportFileDialog()
        {
            SaveFileDialog saveDialog = new SaveFileDialog
            {
                Filter = Resources.textExportDialogExtensions,
                DefaultExt = "xml",
                Title = Resources.textExportTitle,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                OverwritePrompt = true,
                RestoreDirectory = true,
                CheckPathExists = true,
                CheckFileExists = false,
                AddExtension = true
            };

            DialogResult saveDialogResult = DialogResult.None;
            while (!IsLegalName(saveDialog.FileName) && saveDialogResult != DialogResult.Cancel)
            {
                saveDialogResult = saveDialog.ShowDialog();
                if (!IsLegalName(saveDialog.FileName) && saveDialogResult != DialogResult.Cancel)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.textIlligalFileName);
                }
            }

            if (saveDialogResult != DialogResult.OK)
            {
                return string.Empty;
            }

            return saveDialog.FileName;
        }

        /// <summary>
        /// Looks up by exact type. Password protection and logo manager return their fixed
        /// instances, the keyboard helper and busy-screen controller return this control, and
        /// IPdfFormDialog builds a new Form15 on every call. Any other type gets default(T), which
        /// is null for interfaces.
        /// </summary>
        public T GetInterface<T>()
        {
            if (typeof(T) == typeof(IPasswordProtection))
            {
                return (T)(object)passwordProtection;
            }

            if (typeof(T) == typeof(ICustomLogoManager))
            {
                return (T)(object)customLogoManager;
            }

            if (typeof(T) == typeof(IFormsKeyboardHelper))
            {
                return (T) (object) this;
            }

            if (typeof(T) == typeof(IBusyScreenController))
            {
                return (T)(object)this;
            }


            if (typeof(T) == typeof(IPdfFormDialog))
            {
                var form15 = new Form15(suiteLogic.Modules, suiteLogic.Configuration.SettingsPath, suiteLogic.Database.SelectedPatient)
                             { Icon = suiteLogic.Configuration.SuiteIcon };
                return (T) (object) form15;
            }

            

            return default(T);
        }

        /// <summary>
        /// Minimize and Maximize change the parent form's window state.
        /// </summary>
        public void Minimize()
        {
            parent.WindowState = FormWindowState.Minimized;
        }

        public void Maximize()
        {
            parent.WindowState = FormWindowState.Maximized;
        }


        /// <summary>
        /// Read by ProcessCmdKey and ProcessKeyPreview on every key message, so a new handler takes
        /// effect from the next key.
        /// </summary>
        public HandleKeyboardEvent HandleKeyDown
        {
            get { return handleKeyDown; }
            set { handleKeyDown = value; }
        }

        public HandleKeyboardEvent HandleKeyUp
        {
            get { return handleKeyUp; }
            set { handleKeyUp = value; }
        }
    }
}
