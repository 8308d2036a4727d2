/*
 * Hosts the service screen: a mode selector switches a content frame between three content
 * elements (quick transfer, patient transfer and database sync), and a drop-down menu edits suite
 * settings and hardware options. Nothing is wired until mainLogic raises SuiteLoaded, which builds
 * the content and shows element 0. The Hardware setter stores the device and refreshes
 * license-driven visibility, child controls, the instrument image and the quick-transfer panel.
 * Activate and RequestDeactivate bracket the time the module is shown, and the canBeDeactivated
 * flag blocks leaving while a modal dialog or a transfer is running. Progress from syncing or
 * quick transfer goes to one shared spinner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Bluetooth;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.EasyProt;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.Utilities;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteUi;
using GeneralHardware = ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using IACommonControls.ControlsExtensions;
using Label = ZALNERO.Common.UI.Label;
using Panel = ZALNERO.Common.UI.Panel;
using Timer = System.Threading.Timer;

namespace ZALNERO.Titan.Suite.UI
{
    public partial class ServiceControl : GradientUserControl, IModuleLogic, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly MainLogic mainLogic;

        private readonly TransferPatientsControl transferPatientsControl;
        private readonly SynchronizeControl synchronizeControl;
        /// <summary>
        /// Index order matters: 0 is quick transfer, 1 is patient transfer, 2 is sync; mainButtons
        /// and the label Tag values "0", "1", "2" use the same indices.
        /// </summary>
        private readonly IContentElement[] contentElements;
        /// <summary>
        /// Parallel to contentElements, so Array.IndexOf on a clicked button gives the element
        /// index to show.
        /// </summary>
        private readonly RoundButton[] mainButtons;
        /// <summary>
        /// Last client found by FindQuickTransferClient; the quick-transfer button does nothing
        /// while this is null.
        /// </summary>
        private ClientHolder quickTransferClient;
        private IPasswordProtection passwordProtection;
        /// <summary>
        /// True when a suite password is set and not unlocked; while true, the forced-saving menu
        /// item stays disabled.
        /// </summary>
        private bool passwordLocked;
        private bool runWithCombinedProtocols;
        /// <summary>
        /// Set by Activate and cleared by RequestDeactivate; SetHardware refreshes element 0 and
        /// the quick-transfer panel only while this is true.
        /// </summary>
        private bool isActive;

        public event ProtocolEndedDelegate ProtocolEnded;

        private IGeneralHardware hardware = null;
        /// <summary>
        /// False until the suite has loaded and while a modal dialog or quick transfer is running,
        /// so the host cannot switch away mid-operation.
        /// </summary>
        private bool canBeDeactivated;
        /// <summary>
        /// Index into contentElements of the shown element, or -1 when none is active.
        /// </summary>
        private int currentContentIndex = -1;
        /// <summary>
        /// Session count captured at the start of a quick transfer, used as the denominator of the
        /// progress text.
        /// </summary>
        private int totalSessionsToTransfer;

        public void StartProtocol(EarSide side, string protocolName)
        {
            // This module does not run protocols; any caller gets NotSupportedException.
            throw new NotSupportedException();
        }

        public bool CanBeDeactivated
        {
            get
            {
                // Both this control and the sync control must agree before the host may switch
                // away.
                return canBeDeactivated && synchronizeControl.CanBeDeactivated;
            }
        }

        public ServiceControl()
        {
            InitializeComponent();
            UpdateResources();
            DoubleBuffered = true;

            // Without combined protocols the mode selector is shrunk to 140 pixels and the lower
            // flow panel is moved up to y=197 so it sits directly beneath it.
            if (!runWithCombinedProtocols)
            {
                menuGroupBoxModeSelector.Height = 140;
                flowPanel1.Location = new Point(0, 197);
            }
        }

        /// <summary>
        /// Overwrites the designer resource texts with strings from the suite resources, so these
        /// captions follow the suite language.
        /// </summary>
        private void UpdateResources()
        {
            labelQuickStart.Text = Resources.Main;
            labelClientUpload.Text = Resources.ClientUpload;
            labelSessionDownload.Text = Resources.SessionDownload;
            label1.Text = Resources.QuickTransfer;

            toolStripMenuItemSetup.Text = Resources.MenuItemSetup;
            toolStripMenuItemHardwareProtocols.Text = Resources.MenuItemHardwareProtocols;
            setTimeOnHardwareToolStripMenuItem.Text = Resources.MenuItemSetTimeOnHardware;
            startupScreenToolStripMenuItem.Text = Resources.MenuItemStartupScreen;
            forcedSavingToolStripMenuItem.Text = Resources.String_EnableForcedSaving;
            languageToolStripMenuItem.Text = Resources.MenuItemLanguage;
            rememberWindowPositionToolStripMenuItem.Text = Resources.MenuItemRememberWindowPosition;

            toolStripMenuItemHelp.Text = Resources.MenuItemHelp;
            toolStripMenuItemAbout.Text = Resources.MenuItemAbout;
            instructionsForUseToolStripMenuItem1.Text = Resources.MenuItemDocuments;

            enableBluetoothToolStripMenuItem.Text = Resources.MenuItemEnableBlueTooth;
            resetStandaloneDatabaseToolStripMenuItem.Text = Resources.MenuItemResetDatabase;
            enableQuickTransferToolStripMenuItem.Text = Resources.StringMainMenuEnableQuickTransfer;
            menuToolStripMenuItemMain.Text = Resources.MenuItemMenu;
            saveDatabaseReportToolStripMenuItem.Text = Resources.MenuItemDatabaseReport;
        }

        public ServiceControl(MainLogic mainLogic)
            : this()
        {
            this.mainLogic = mainLogic;
            this.Tag = this;
            // Same order as contentElements; the first button is checked for element 0.
            mainButtons = new[] { roundButtonQuickStart, roundButtonTransferPatients, roundButtonSync };
            // The quick-transfer element starts from the stored EnableQuickTransfer setting and is
            // given the group box it controls.
            QuickTransferControl quickTransferControl = new QuickTransferControl(mainLogic.SuiteSetting.EnableQuickTransfer,
                new Control[] { menuGroupBoxQuickTransfer });
            transferPatientsControl = new TransferPatientsControl();
            synchronizeControl = new SynchronizeControl();
            contentElements = new IContentElement[]
            {
                quickTransferControl,
                transferPatientsControl,
                synchronizeControl
            };

            // The rest of the setup waits for SuiteLoaded, because Initialize needs the loaded
            // settings and language data.
            mainLogic.SuiteLoaded += mainLogic_SuiteLoaded;
            // Sync progress is routed to the shared spinner below.
            synchronizeControl.OnDownload += SynchronizeControl_OnDownload;

            labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(hardware).HardwareImage();
            labelInstrument.Text = Tools.GetHardwareId(hardware).HardwareText();
        }

        /// <summary>
        /// Runs once from SuiteLoaded; it builds the language menu, docks every content control to
        /// fill the frame, initializes the two transfer controls and seeds the menu check marks
        /// from the saved settings.
        /// </summary>
        private void Initialize()
        {
            UiTools.GenerateLanguageSetup(this, mainLogic, new ResourceManager(typeof(Resources)), languageToolStripMenuItem);
            foreach (IContentElement element in contentElements)
            {
                // ReSharper disable PossibleNullReferenceException
                // ReSharper disable once UseNullPropagation
                if (element != null)
                // ReSharper restore PossibleNullReferenceException
                {
                    Control controlToAdd = element.ContentControl;
                    controlToAdd.Dock = DockStyle.Fill;
                    controlToAdd.BackColor = Color.Transparent;
                }
            }

            transferPatientsControl.Initialize(mainLogic);
            synchronizeControl.Initialize(mainLogic);

            // Each round button gets its checked image first and its unchecked image second.
            roundButtonQuickStart.Initialize(Resources.Home_Checked_32x32, Resources.Home_32x32);
            roundButtonTransferPatients.Initialize(Resources.TransferPatients_Checked_32x32, Resources.TransferPatients_32x32);
            roundButtonSync.Initialize(Resources.TransferDatabase_Checked_32x32, Resources.TransferDatabase_32x32);
            // Setting Checked here raises the CheckStateChanged handler, which compares against
            // the setting and skips a needless save.
            setTimeOnHardwareToolStripMenuItem.Checked = mainLogic.SuiteSetting.SetTimeOnHardware;
            rememberWindowPositionToolStripMenuItem.Checked = mainLogic.SuiteSetting.RememberWindowPosition;
            saveDatabaseReportToolStripMenuItem.Checked = mainLogic.SuiteSetting.SaveDatabaseReport;
        }

        /// <summary>
        /// Shows or hides the modes by license; a null or disconnected device returns at once and
        /// leaves the current visibility as it is.
        /// </summary>
        public void LicenseUpdated(IGeneralHardware hw)
        {
            if (hw == null || !hw.Connected)
            {
                return;
            }

            // The license is read from the hardware field, which the Hardware setter assigns
            // before SetHardware leads here.
            ILicense license = hardware.GetInterface<ILicense>();

            bool syncAllowed = license.IsLicensedGeneral(GeneralTypes.MainUi, GeneralTypes.Sync);
            bool quickAllowed = license.IsLicensedGeneral(GeneralTypes.MainUi, GeneralTypes.QuickStart);

            // With sync licensed the current element stays and is re-activated; with only quick
            // start the view moves to element 0; with neither it falls back to -1, where element
            // 0's control is shown but nothing is active.
            if (syncAllowed)
            {
                if (currentContentIndex != -1)
                {
                    contentElements[currentContentIndex].Active();
                }
            }
            else if (quickAllowed)
            {
                SetContentControl(0);
            }
            else
            {
                SetContentControl(-1);
            }

            roundButtonQuickStart.Visible = quickAllowed;
            roundButtonSync.Visible = syncAllowed;
            roundButtonTransferPatients.Visible = syncAllowed;

            labelQuickStart.Visible = quickAllowed;
            labelClientUpload.Visible = syncAllowed;
            labelSessionDownload.Visible = syncAllowed;

            bool allowHardwareProtocols = license.IsLicensedGeneral(GeneralTypes.None, GeneralTypes.HardwareProtocols);
            toolStripMenuItemHardwareProtocols.Visible = allowHardwareProtocols;

            // The whole mode selector is hidden when neither mode is licensed.
            menuGroupBoxModeSelector.Visible = quickAllowed | syncAllowed;
        }

        /// <summary>
        /// May be raised off the UI thread, so it re-posts itself through BeginInvoke before
        /// touching controls.
        /// </summary>
        public void mainLogic_SuiteLoaded(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => mainLogic_SuiteLoaded(sender, e)));
                return;
            }

            Initialize();
            SetContentControl(0);

            // Deactivation is allowed only once setup has finished.
            canBeDeactivated = true;
        }

        public override string ToString()
        {
            return Resources.MainTabName;
        }

        public void Close()
        {
            // Do nothing
        }

        /// <summary>
        /// Only left clicks switch the mode; a click from a control that is not in mainButtons
        /// gives index -1 and clears the selection.
        /// </summary>
        private void OnMainButtonsClick(object sender, EventArgs e)
        {
            // ReSharper disable once PossibleInvalidCastExceptionInExplicitlyCheckedAsLibraryCode
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            // The instrument panel is hidden during the switch and shown again afterwards, with
            // layout suspended so the frame is rebuilt in one pass.
            labelInstrumentImage.Visible = false;
            SuspendLayout();
            try
            {
                // A TimeoutException from an element's Deactivate or Active is swallowed, so
                // layout is still resumed and the panel shown again.
                SetContentControl(Array.IndexOf(mainButtons, sender as RoundButton));
            }
            catch (TimeoutException)
            {
            }
            ResumeLayout();

            labelInstrumentImage.Visible = true;
        }

        /// <summary>
        /// Switches the content frame; the old element may refuse Deactivate, in which case nothing
        /// changes, not even the button check marks.
        /// </summary>
        private void SetContentControl(int index)
        {
            if (currentContentIndex == index)
            {
                return;
            }

            if (currentContentIndex != -1)
            {
                if (!contentElements[currentContentIndex].Deactivate())
                {
                    return;
                }
            }

            for (int i = 0; i < mainButtons.Length; i++)
            {
                // Checks only the button whose index matches; with index -1 every button is
                // cleared.
                mainButtons[i].Checked = i == index;
            }

            contentFrame.Controls.Clear();

            currentContentIndex = index;

            // Index -1 still puts element 0's control in the frame so the area is not empty, but
            // Active is not called on it.
            if (index == -1)
            {
                contentFrame.Controls.Add(contentElements[0].ContentControl);
            }
            else
            {
                contentFrame.Controls.Add(contentElements[index].ContentControl);
                contentElements[index].Active();
            }
        }

        /// <summary>
        /// Copies the PC clock to the device when it exposes a real-time clock; devices without one
        /// are skipped.
        /// </summary>
        private static void SetTimeOnHardware(IGeneralHardware hardware)
        {
            IRealTimeClock clock = hardware.GetInterface<IRealTimeClock>();

            if (clock == null)
            {
                return;
            }

            clock.DateTime = DateTime.Now;
        }

        /// <summary>
        /// Deactivation is blocked while the modal protocol manager is open.
        /// </summary>
        private void toolStripMenuItemHardwareProtocols_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            HardwareProtocolManagerForm hardwareProtocolManagerForm = new HardwareProtocolManagerForm(mainLogic);
            hardwareProtocolManagerForm.ShowDialog();
            canBeDeactivated = true;
        }

        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            ShowAboutDialog();
            canBeDeactivated = true;
        }

        private void ShowAboutDialog()
        {
            // The callback passed here lets the about box report a license change back to
            // mainLogic.
            SuiteAboutBox aboutBox = new SuiteAboutBox(new List<IGeneralHardware>() { mainLogic.Hardware }, mainLogic.Configuration, () => { mainLogic.ReportLicenseChanged(); }, false);
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Tag strings "0", "1" and "2" give the content index directly, so a click on a label acts
        /// like one on its button, without the mouse-button check.
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            SetContentControl(Convert.ToInt32(((Control)sender).Tag));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only key-down messages are handled here.
            if (msg.Msg == WindowsMessages.WM_KEYDOWN || msg.Msg == WindowsMessages.WM_SYSKEYDOWN)
            {
                // Tab is swallowed on key down so focus does not move among this control's
                // children.
                if (keyData == Keys.Tab)
                {
                    return true;
                }
                // Other keys go to the active element first; only keys it does not handle reach
                // the base class.
                if (KeyHandle(keyData))
                {
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool KeyHandle(Keys keyData)
        {
            // With no active element no key is handled here.
            return currentContentIndex != -1 && contentElements[currentContentIndex].KeyPressed(keyData);
        }

        public void SetRegionCode(RegionCode regionCode)
        {
            // Do nothing
        }

        public SELDAVEX.Common.DatabaseInterface.ModuleId ModuleId
        {
            get
            {

                // Reports the Service module id to the host.
                return SELDAVEX.Common.DatabaseInterface.ModuleId.Service;
            }
        }


        public string ModuleName
        {
            // Any read of the name throws.
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IGeneralHardware Hardware
        {
            get
            {
                return hardware;
            }
            // Stores the device before SetHardware, which LicenseUpdated relies on.
            set
            {
                hardware = value;
                SetHardware(value);
            }
        }

        /// <summary>
        /// Called by the suite host; it subscribes to password events and then seeds passwordLocked
        /// from the saved password.
        /// </summary>
        public void Initialize(ISuiteLogic suiteControl)
        {
            passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            passwordProtection.PasswordChanged += passwordProtection_PasswordChanged;
            passwordProtection.LockedChanged += passwordProtection_LockedChanged;
            // The handler ignores its argument and reads the password from the settings, so the
            // value passed only triggers that read.
            passwordProtection_PasswordChanged(mainLogic.SuiteSetting.Password);
        }

        /// <summary>
        /// Marshals to the UI thread, then applies licensing, passes the device to the child
        /// controls and the signal meter, and updates the instrument image and name.
        /// </summary>
        private void SetHardware(IGeneralHardware hw)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SetHardware(hw)));
                return;
            }

            LicenseUpdated(hw);

            transferPatientsControl.SetHardware(hw);
            synchronizeControl.SetHardware(hw);

            signalStrength1.SetHardware(hw);

            labelInstrumentImage.BackgroundImage = Tools.GetHardwareId(hw).HardwareImage();
            labelInstrument.Text = Tools.GetHardwareId(hw).HardwareText();
            // The device clock is set only when the setting is on and a device is present.
            if (mainLogic.SuiteSetting.SetTimeOnHardware && hw != null)
            {
                SetTimeOnHardware(hw);
            }

            if (!isActive)
            {
                return;
            }

            // While active, element 0 is re-activated so it reflects the new device, and the
            // quick-transfer panel is searched again.
            contentElements[0].Active();

            UpdateQuickTransferClient();
        }

        /// <summary>
        /// Marshals to the UI thread; re-enables the main menu that OnDeactivate disabled and wakes
        /// the current element.
        /// </summary>
        public void Activate()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(Activate));
                return;
            }

            isActive = true;

            menuToolStripMenuItemMain.Enabled = true;

            if (currentContentIndex != -1)
            {
                contentElements[currentContentIndex].Active();
            }

            UpdateQuickTransferClient();
        }

        /// <summary>
        /// OnDeactivate may be posted to the UI thread, so the settings save and menu disabling can
        /// happen after this returns; isActive stays true when the element refuses to deactivate.
        /// </summary>
        public bool RequestDeactivate()
        {
            OnDeactivate();

            // With no element shown, deactivation is always allowed.
            bool allowDeactivation = currentContentIndex == -1 || contentElements[currentContentIndex].Deactivate();
            isActive = !allowDeactivation;
            return allowDeactivation;
        }

        private void OnDeactivate()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(OnDeactivate));
                return;
            }

            // Settings are saved whenever the host asks to leave, whether or not leaving is then
            // allowed.
            mainLogic.SuiteSetting.Save(false);

            menuToolStripMenuItemMain.Enabled = false;
        }

        public void SaveToDatabase()
        {
            // Do nothing
        }

        public void ClearActualSession()
        {
            // Do nothing
        }

        public bool HasUnsavedData
        {
            get
            {
                // Nothing is edited here, so there is never data to save.
                return false;
            }
        }

        public IList<SELDAVEX.Common.DatabaseInterface.ISession> Sessions
        {
            get
            {
                // Returns a new empty array on every read.
                return new SELDAVEX.Common.DatabaseInterface.ISession[0];
            }
        }

        public IModuleSync ModuleSync
        {
            get
            {
                return null;
            }
        }


        public Version ModuleVersion
        {
            get
            {
                // Version of the assembly this control is in.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public IList<string> ProtocolList
        {
            get
            {
                // This module does not run protocols; any caller gets NotSupportedException.
                throw new NotSupportedException();
            }
        }

        public T GetInterface<T>()
        where T : class
        {
            // No extra interfaces are offered; every T gives null.
            return default(T);
        }

        private void setTimeOnHardwareToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            // Skips the save when the check mark already matches the setting, as when Initialize
            // sets it from that setting.
            if (mainLogic.SuiteSetting.SetTimeOnHardware == setTimeOnHardwareToolStripMenuItem.Checked)
            {
                return;
            }

            mainLogic.SuiteSetting.SetTimeOnHardware = setTimeOnHardwareToolStripMenuItem.Checked;
            mainLogic.SuiteSetting.Save(false);
        }

        /// <summary>
        /// Moves every session of the found client in one go, asking first whether the sessions
        /// should be deleted after the transfer.
        /// </summary>
        private void roundButtonQuickTransfer_Click(object sender, EventArgs e)
        {
            // ReSharper disable once PossibleInvalidCastExceptionInExplicitlyCheckedAsLibraryCode
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return; 
            }

            if (quickTransferClient == null)
            {
                return;
            }

            canBeDeactivated = false;

            // Progress events are subscribed only for this transfer and removed again below.
            mainLogic.TransferLogic.OnDownload += TransferLogicOnOnDownload;
            // The transfer counter is reset and the session total captured before the transfer so
            // the spinner text starts correctly.
            mainLogic.TransferLogic.SessionTransferCount = 0;
            totalSessionsToTransfer = quickTransferClient.Sessions.Count();

            bool deleteSessionsAfterTransfer = SuiteMessage.Show(this, mainLogic.Configuration,
                Resources.DeleteSessionsAfterTransferStr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
                                               DialogResult.Yes;

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The transfer runs on the UI thread under a wait cursor; afterwards the sync
                // control gets the same hardware and database clients and the panel is refreshed.
                mainLogic.TransferLogic.DoTransfer(quickTransferClient, deleteSessionsAfterTransfer);
                synchronizeControl.SetDataBaseClient(quickTransferClient.HardwareClient, quickTransferClient.DatabaseClient);
                UpdateQuickTransferClient();
            }
            catch (TimeoutException ex)
            {
                // A timeout is shown to the user; the cleanup after the try still runs.
                SuiteMessage.Show(this, mainLogic.Configuration,
                    ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            mainLogic.TransferLogic.OnDownload -= TransferLogicOnOnDownload;
            // current 2 with total 1 makes current exceed total, which hides and stops the
            // spinner.
            SynchronizeControl_OnDownload(current: 2, total: 1);

            // Notifies the suite that module data changed, then deactivation is allowed again.
            mainLogic.InvokeOnChangingModule();
            canBeDeactivated = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Progress indices arrive zero-based; the increment makes them one-based, so index 0 of 3
        /// shows "1 / 3" and index 2 shows "3 / 3".
        /// </summary>
        private void TransferLogicOnOnDownload(int current)
        {
            SynchronizeControl_OnDownload(current: ++current, total: totalSessionsToTransfer);
        }

        /// <summary>
        /// Rebuilds the quick-transfer text and shows the group only when sessions are waiting.
        /// </summary>
        private void UpdateQuickTransferClient()
        {
            if (FindQuickTransferClient())
            {
                string[] sessionNames = quickTransferClient.Sessions.Select(Session_Download.PatientWrapper.ToString).ToArray();
                // One session uses the singular prefix; for two sessions the text is the plural
                // prefix followed by both names joined by a newline.
                string prefix = (sessionNames.Length == 1) ? Resources.TransferSession : Resources.TransferSessions;
                labelQuick.Text = prefix + string.Join("\n", sessionNames);

                menuGroupBoxQuickTransfer.Visible = true;
            }
            else
            {
                labelQuick.Text = Resources.NothingToTransfer;
                menuGroupBoxQuickTransfer.Visible = false;
            }
        }

        /// <summary>
        /// Returns true only when quick transfer is enabled, a connected device exists, a client is
        /// found and it holds at least one session.
        /// </summary>
        private bool FindQuickTransferClient()
        {
            // This early return leaves quickTransferClient as it was; the later paths clear it
            // first.
            if (hardware == null || !hardware.Connected || !mainLogic.SuiteSetting.EnableQuickTransfer)
            {
                return false;
            }

            quickTransferClient = null;

            if (mainLogic.TransferLogic == null)
            {
                return false;
            }

            // The lookup may block, so a wait cursor is shown while it runs.
            Cursor = Cursors.WaitCursor;
            quickTransferClient = mainLogic.TransferLogic.FindQuickTransferClient();
            Cursor = Cursors.Arrow;

            if (quickTransferClient == null)
            {
                return false;
            }

            return quickTransferClient.Sessions.Any();
        }

        private void instructionsForUseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mainLogic.ShowView(InfoType.Documents);
        }

        private void startupScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            canBeDeactivated = false;
            StartupScreenSelector startupScreenSelector = new StartupScreenSelector{StartupModuleId = mainLogic.SuiteSetting.StartupModule};
            // The chosen startup module is stored only when the dialog ends with OK.
            if (startupScreenSelector.ShowDialog() == DialogResult.OK)
            {
                mainLogic.SuiteSetting.StartupModule = startupScreenSelector.StartupModuleId;
            }
            canBeDeactivated = true;
        }

        /// <summary>
        /// Toggles forced saving on the device; switching it on needs the disclaimer to be
        /// accepted, and switching it off needs no confirmation.
        /// </summary>
        private void forcedSavingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IForcedSaving forcedSaving = mainLogic.Hardware.GetInterface<IForcedSaving>();
            if (forcedSaving == null)
            {
                return;
            }
            canBeDeactivated = false;
            bool forcedSavingOn = forcedSaving.ForceSavings;
            if (!forcedSavingOn)
            {
                Disclaimer disclaimer = new Disclaimer(Resources.String_ForcedSavingDisclaimer);
                // Declining the disclaimer writes false so the device ends up off.
                bool result = disclaimer.ShowDialog() == DialogResult.OK;
                if (result)
                {
                    forcedSaving.ForceSavings = true;
                }
                else
                {
                    forcedSaving.ForceSavings = false;
                }
            }
            else
            {
                forcedSaving.ForceSavings = false;
            }
            canBeDeactivated = true;
        }

        /// <summary>
        /// Recomputes the menu each time it opens, since device, password and database state can
        /// change between openings.
        /// </summary>
        private void menuToolStripMenuItemMain_DropDownOpening(object sender, EventArgs e)
        {
            // Device-related items are shown only when a device with a connection type is present.
            bool showPrefMenu = mainLogic.Hardware != null && mainLogic.Hardware.ConnectionType != ConnectionType.None;
            toolStripMenuItemHardwareProtocols.Visible = setTimeOnHardwareToolStripMenuItem.Visible =
                forcedSavingToolStripMenuItem.Visible = showPrefMenu;

            // Forced saving is enabled only for a connected device whose product name contains the
            // literal checked here, and only when no password is set or it is unlocked.
            if (showPrefMenu && mainLogic.Hardware.ProductName.Contains(@"Titan")
                && (string.IsNullOrEmpty(mainLogic.SuiteSetting.Password) || !passwordLocked))
            {
                IForcedSaving forcedSaving = mainLogic.Hardware.GetInterface<IForcedSaving>();
                if (forcedSaving == null)
                {
                    // This early return also skips the Bluetooth, quick-transfer and database item
                    // updates below for this opening.
                    return;
                }
                // The caption shows the action the next click performs.
                forcedSavingToolStripMenuItem.Text = forcedSaving.ForceSavings ? Resources.String_DisableForcedSaving : Resources.String_EnableForcedSaving;
                forcedSavingToolStripMenuItem.Enabled = true;
            }
            else
            {
                forcedSavingToolStripMenuItem.Enabled = false;
            }

            enableBluetoothToolStripMenuItem.Checked = mainLogic.SuiteSetting.EnableBluetooth;
            enableQuickTransferToolStripMenuItem.Checked = mainLogic.SuiteSetting.EnableQuickTransfer;
            // Reset is offered only for the embedded database and the database report only for the
            // other type checked here, so at most one shows.
            resetStandaloneDatabaseToolStripMenuItem.Visible = mainLogic.Database.DatabaseType == SELDAVEX.Common.DatabaseInterface.DatabaseType.Embedded;
            saveDatabaseReportToolStripMenuItem.Visible = mainLogic.Database.DatabaseType == SELDAVEX.Common.DatabaseInterface.DatabaseType.Titan;
        }

        private void passwordProtection_LockedChanged(bool locked)
        {
            passwordLocked = locked;
        }

        /// <summary>
        /// Locked whenever a password is stored, regardless of the argument; LockedChanged can
        /// later unlock it.
        /// </summary>
        private void passwordProtection_PasswordChanged(string password)
        {
            passwordLocked = !string.IsNullOrEmpty(mainLogic.SuiteSetting.Password);
        }

        public bool ApplyRegionCode { set { } }

        private void jumptoActual_Click(object sender, EventArgs e)
        {
            // Needs at least one item in the historical list; otherwise setting SelectedIndex to 0
            // throws ArgumentOutOfRangeException.
            comboBoxHistorical.SelectedIndex = 0;
        }

        private void rememberWindowPositionToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            // Saved at once, unlike the Bluetooth and database-report settings, which only change
            // the setting object here.
            mainLogic.SuiteSetting.RememberWindowPosition = rememberWindowPositionToolStripMenuItem.Checked;
            mainLogic.SuiteSetting.Save(false);
        }

        private void enableBluetoothToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            mainLogic.SuiteSetting.EnableBluetooth = enableBluetoothToolStripMenuItem.Checked;
        }

        private void enableQuickTransferToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            mainLogic.SuiteSetting.EnableQuickTransfer = enableQuickTransferToolStripMenuItem.Checked;
            // Refreshes the panel at once so enabling or disabling takes effect without
            // reconnecting.
            UpdateQuickTransferClient();
        }

        private void resetStandaloneDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SuiteMessage.Show(this, mainLogic.Configuration,
                Resources.String_ResetDatabaseWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // After confirmation, deletes every file directly in the suite's Data folder under
                // the common application data folder; subfolders are not touched.
                foreach (string filePath in Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"/Evrovex/" + mainLogic.Configuration.SuiteName + "/Data/"))
                {
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>
        /// Shared progress sink for sync and quick transfer; any call makes the spinner visible,
        /// and current greater than total ends progress, so 3 of 5 shows "3 / 5" while 6 of 5 hides
        /// it.
        /// </summary>
        private void SynchronizeControl_OnDownload(int current, int total)
        {
            if (!progressIndicatorTest.Visible)
            {
                progressIndicatorTest.Visible = true;
            }

            if (current > total)
            {
                progressIndicatorTest.Visible = false;
                progressIndicatorTest.Active = false;
                return;
            }
            progressIndicatorTest.Active = true;
            progressIndicatorTest.Text = string.Format("{0} / {1}", current, total);
            // Refresh repaints at once, because during a transfer on the UI thread no normal paint
            // message would be handled.
            progressIndicatorTest.Refresh();
        }

        void IModuleLogic.DisconnectFromDB()
        {
        }

        void IModuleLogic.ConnectToDB()
        {
        }

        void IModuleLogic.PatientChanged()
        {
        }

        private void saveDatabaseReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With CheckOnClick the check mark has already toggled when Click fires, so the new
            // state is stored.
            mainLogic.SuiteSetting.SaveDatabaseReport = saveDatabaseReportToolStripMenuItem.Checked;
        }
    }
}
