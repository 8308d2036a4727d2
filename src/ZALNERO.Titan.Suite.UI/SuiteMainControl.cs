/*
 * Hosts the suite's module tabs: the constructor builds a service control and one module per
 * configured id, then a load thread places their controls in panelMain and hands them to the main
 * logic. Tab clicks and logic-side module changes are kept in step, and only the selected module's
 * control stays visible. After loading, a background worker searches for hardware (a Bluetooth
 * device from the dialog, then USB, otherwise the Bluetooth dialog, or simulated hardware) and
 * passes a found device to ConnectHardware. ConnectHardware checks firmware, boots the device and
 * filters the tabs by licence, and any failure restarts the search. A lost device starts the
 * search again, and a lost database covers the control with a deactivate form until it reconnects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.Components;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteData;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.DeActivate;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using Tools = ZALNERO.SuiteCommon.SuiteLogic.Tools;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// This is the main control of a suite.
    /// The main control shows a tab control.
    /// The selection of the right module belongs to the logic at first and then to the UI.
    /// The logic has a property SelectedModule.
    /// </summary>
    
    public sealed partial class SuiteMainControl : UserControl, IDisposable, ISessionAutoSave
    {
        /// <summary>
        /// TryRecconectDb and DeactivateControlOnReconnect raise this and only then read
        /// Database.IsConnected, so subscribers run synchronously and their outcome decides whether
        /// the overlay is shown or removed.
        /// </summary>
        public event Action ReconnectDB;
        /// <summary>
        /// LoadModule and LoadModulesFinished compare the current thread's name with this to tell
        /// whether they are running on the load thread.
        /// </summary>
        private const string LoadThreadName = "Titan main load thread";
        /// <summary>
        /// Filled in configuration order by the constructor. LoadModules walks it in that order and
        /// GetModule searches it.
        /// </summary>
        private readonly List<IModuleLogic> modules = new List<IModuleLogic>();
        /// <summary>
        /// Maps each module logic to its tab wrapper. The constructor reads the first value as the
        /// service control's wrapper, so that entry has to be added before any module.
        /// </summary>
        private readonly Dictionary<IModuleLogic, ModuleWrapper> wrapperDictionary = new Dictionary<IModuleLogic, ModuleWrapper>();
        /// <summary>
        /// Id returned by AutoDispose.Add and handed back to AutoDispose.Remove in
        /// IDisposable.Dispose.
        /// </summary>
        private readonly int autoDisposeId;
        /// <summary>
        /// The tab selected when MainLogic reports a null module.
        /// </summary>
        private readonly ModuleWrapper mainControlWrapper;
        private readonly MainLogic mainLogic;
        private readonly ServiceControl serviceControl;
        private readonly IConfiguration suiteConfiguration;
        private readonly SuiteSetting suiteSettings;
        private readonly BluetoothHardwareDialog bluetoothDlg;

        /// <summary>
        /// Set while HandleErrorInfo shows its modal box, so error reports that arrive in the
        /// meantime are dropped rather than stacked.
        /// </summary>
        private bool isDialogOpen;
        /// <summary>
        /// Set by CheckInstallArguments. LoadModule passes it to each module only when it is not
        /// UNKNOWN.
        /// </summary>
        private RegionCode selectedRegionCode = RegionCode.UNKNOWN;
        private bool regionSettingChanged;
        /// <summary>
        /// Becomes true once the error monitor is started, so later reconnects do not register it
        /// again.
        /// </summary>
        private bool isErrorStatusMonitored;
        /// <summary>
        /// Whether the worker may open the Bluetooth dialog. Closing the dialog clears it, and a
        /// settings change or a lost connection resets it from EnableBluetooth.
        /// </summary>
        bool bluetoothSearchEnabled; 
        /// <summary>
        /// Device taken from the Bluetooth dialog. The worker tries it before searching USB, and
        /// Hardware_ConnectionLost clears it.
        /// </summary>
        private IGeneralHardware bluetoothHardware;
        /// <summary>
        /// Set by Deactivate and by an accepted form close. It ends the worker's search loop.
        /// </summary>
        private bool closing;
        /// <summary>
        /// While true, the worker only sleeps, so it does not probe USB during a Bluetooth connect
        /// attempt.
        /// </summary>
        private bool bluetoothConnecting;
        /// <summary>
        /// The search that ConnectHardware restarts after it dropped a device.
        /// </summary>
        private Thread searchThread;
        /// <summary>
        /// Non-null while the database overlay is shown. ParentForm_FormClosing then lets the form
        /// close without the save prompt.
        /// </summary>
        private DeActivateForm deactivateForm;
        
        public SELDAVEX.Common.DatabaseInterface.IDatabase Database
        {
            set
            {
                // Each assignment subscribes again. The selected patient must be non-null here
                // because its PropertyChanged is hooked at once.
                this.mainLogic.Database = value;
                this.mainLogic.Database.PatientChanged += DatabaseOnPatientChanged;
                this.mainLogic.Database.PrepareSwitchPatient += DatabaseOnPrepareSwitchPatient;
                this.mainLogic.Database.SelectedPatient.PropertyChanged += SelectedPatientOnPropertyChanged;
            }
        }

        /// <summary>
        /// Cleared after ParentForm_FormClosing saves the modules' unsaved data.
        /// </summary>
        public bool IsAutoSaved { get; set; } = false;

        /// <summary>
        /// Stays true until LoadModulesFinished has run on the UI thread.
        /// </summary>
        public bool IsLoading { get; set; } = true;

        /// <summary>
        /// True from the moment a deactivate overlay is shown until it closes or the database
        /// reconnects.
        /// </summary>
        public bool IsDBDeactivated { get; private set; }

        public ISuiteLogic Suite => this.mainLogic;

        /// <summary>
        /// Only builds the designer controls. mainLogic and the other readonly fields stay null, so
        /// most members fail on an instance built this way.
        /// </summary>
        public SuiteMainControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// True while a search loop in connectionBackgroundWorker_DoWork is running, on either the
        /// worker or the restart thread.
        /// </summary>
        public bool ConnectionThreadRunning { get; private set; }

        #region Constructor / Destructor

        public SuiteMainControl(IConfiguration configuration, IModuleCreator modulecreator, IHardwareCreator hardwarecreator, ITestActionLogger logger)
        {
            this.IsDBDeactivated = false;
            this.suiteConfiguration = configuration;
            this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;

            // Settings come first because the Bluetooth flag, the password protection and
            // MainLogic are all built from them.
            this.suiteSettings = new SuiteSetting(this.suiteConfiguration);
            this.suiteSettings.PropertyChanged += SuiteSettings_PropertyChanged;
            this.bluetoothSearchEnabled = this.suiteSettings.EnableBluetooth;
            PasswordProtection passwordProtection = new PasswordProtection(this.suiteSettings.Password);
            this.mainLogic = new MainLogic(hardwarecreator, this.suiteConfiguration.GetAvailebelHardwareIds(ModuleId.NONE), this.suiteConfiguration, this.suiteSettings, passwordProtection);
            this.mainLogic.OnDisconnectFromDB += MainLogicOnOnDisconnectFromDb;
            this.mainLogic.OnReconnectToDB += MainLogicOnOnReconnectToDb;

            // Needs mainLogic to exist, since the regional check is given it. The file is deleted
            // afterwards, so the arguments are applied only on the first start after they are
            // written.
            this.CheckInstallArguments();
            // Set before the service control and modules are created below, so they are built
            // under the configured language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.mainLogic.SuiteSetting.Language);

            // Application_Idle only unsubscribes itself, so this handler runs at most once.
            Application.Idle += this.Application_Idle;
            this.mainLogic.ShowAboutSuiteBox += ShowAboutDialog;
            this.mainLogic.DatabaseConnectionLost += MainLogic_DatabaseConnectionLost;
            // Add Control Module
            this.serviceControl = new ServiceControl(this.mainLogic);
            // Added before any module, so the service control becomes the first tab and its
            // wrapper is the first dictionary value.
            this.mainControlWrapper = this.AddControlModule(this.serviceControl);
            ServiceControl serviceUI = (ServiceControl)this.wrapperDictionary.Values.First().Ui;

            // Calls the service control's suite-loaded handler directly with null arguments before
            // its control is shown.
            serviceUI.mainLogic_SuiteLoaded(null, null);
            panelMain.Controls.Add(serviceUI);

            // Add Modules
            foreach (ModuleId id in this.suiteConfiguration.AvailableModuleIds.SkipFakeModules())
            {
                // The factory result is cast to Control and its Tag is read as the module logic,
                // so every created module must meet both.
                IModuleLogic module = modulecreator.CreateModule(id, this.suiteConfiguration, logger);
                this.modules.Add(module);
                // Every wrapper is added here before the load thread starts below, so LoadModules
                // sees the complete wrapperDictionary.
                AddModule((Control)module);
            }

            // Load Modules
            new Thread(this.LoadModules) { Name = LoadThreadName }.Start();
            this.autoDisposeId = AutoDispose.Add(this);

            // The dialog's events track a Bluetooth connect attempt through bluetoothConnecting
            // and bluetoothHardware, which the worker reads.
            this.bluetoothDlg = new BluetoothHardwareDialog(this.mainLogic);
            
            bluetoothDlg.Closing += BluetoothDlgClosing;
            bluetoothDlg.OnConnectAttempt += BluetoothDlgOnConnectAttempt;
            bluetoothDlg.OnConnectFail += BluetoothDlgOnConnectFail;

            // Lets the logic move the tab selection, for example when a module is selected from
            // code.
            this.mainLogic.ModuleChanged += MainLogic_ModuleChanged;
            
            this.mainLogic.SimulationModeControl.SimulationModeChanged += MainLogicOnSimulationModeChanged;
        }

        private void LoadModule(IModuleLogic module)
        {
            // Runs on the load thread while the handle may not exist yet. BeginInvoke needs a
            // handle, so this polls every 50 ms until one exists and then re-enters itself on the
            // UI thread. Under Mono the handle exists a moment before InvokeRequired holds, so the
            // load thread is also known by its name.
            if (InvokeRequired || !IsHandleCreated || Thread.CurrentThread.Name == LoadThreadName)
            {
                while (!IsHandleCreated)
                {
                    if (!Thread.CurrentThread.IsAlive) return;
                    Thread.Sleep(50);
                }

                BeginInvoke(new MethodInvoker(() => LoadModule(module)));
                return;
            }

            // Adds the module's control to panelMain. Its tab wrapper already exists from
            // AddModule.
            panelMain.Controls.Add((Control)module);

            // For example, when install arguments yielded a region, every module gets that code,
            // and ApplyRegionCode carries whether the regional setting changed.
            if (this.selectedRegionCode != RegionCode.UNKNOWN)
            {
                module.SetRegionCode(this.selectedRegionCode);
                module.ApplyRegionCode = this.regionSettingChanged;
            }

            Refresh();
        }

        /// <summary>
        /// The load thread calls this after all its LoadModule calls, so its BeginInvoke is queued
        /// behind theirs and runs only after every module control has been added.
        /// </summary>
        private void LoadModulesFinished()
        {
            if (InvokeRequired || Thread.CurrentThread.Name == LoadThreadName)
            {
                BeginInvoke(new MethodInvoker(LoadModulesFinished));
            }
            else
            {
                // The logic is initialized before the worker starts, so the hardware search never
                // runs against modules that are not set up.
                this.mainLogic.Initialize();
                this.connectionBackgroundWorker.RunWorkerAsync();
                base.Refresh();
                IsLoading = false;
            }
        }

        /// <summary>
        /// Runs on the load thread. Each LoadModule call may wait for the handle and then queue its
        /// work on the UI thread.
        /// </summary>
        private void LoadModules()
        {
            foreach (IModuleLogic module in this.modules)
            {
                LoadModule(module);
            }

            // Built from the wrappers rather than from modules, so the service control's logic is
            // included whenever its Tag held one.
            IModuleLogic[] wrappedModules = new IModuleLogic[this.wrapperDictionary.Count];
            int i = 0;
            foreach (ModuleWrapper wrapper in this.wrapperDictionary.Values)
            {
                wrappedModules[i] = wrapper.Module;
                ++i;
            }

            this.mainLogic.SetModules(wrappedModules);
            LoadModulesFinished();
        }

        private void MainLogic_DatabaseConnectionLost()
        {
        }

        private void BluetoothDlgOnConnectFail()
        {
            this.bluetoothConnecting = false;
        }

        private void BluetoothDlgOnConnectAttempt()
        {
            this.bluetoothConnecting = true;
        }

        /// <summary>
        /// Closing the dialog stops the worker from opening it again. If a connect attempt was in
        /// progress, the dialog's device is kept so the worker tries it first.
        /// </summary>
        private void BluetoothDlgClosing(object sender, CancelEventArgs e)
        {
            this.bluetoothSearchEnabled = false;
            if(this.bluetoothConnecting)
                this.bluetoothHardware = this.bluetoothDlg.Hardware;
            this.bluetoothConnecting = false;

        }

        /// <summary>
        /// Keeps the worker's Bluetooth flag in step when EnableBluetooth changes at runtime.
        /// </summary>
        private void SuiteSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EnableBluetooth")
                this.bluetoothSearchEnabled = this.suiteSettings.EnableBluetooth;
        }


        private void MainLogicOnSimulationModeChanged(bool simulationmode)
        {
            // Leaving simulation mode is handled as a lost connection, which restarts the search,
            // and every module's current session is cleared.
            if (simulationmode == false)
            {
                Hardware_ConnectionLost();

                foreach (IModuleLogic module in this.mainLogic.Modules)
                {
                    module.ClearActualSession();
                }
            }
            else if (this.mainLogic.Hardware != null)
            {
                // Entering simulation mode switches at once only when hardware is set. Otherwise a
                // running search loop sees the mode and switches itself.
                this.SetSimulationhardware();
            }

        }

        private void ShowAboutDialog()
        {
            // Shows the current hardware and configuration. The callback lets the about box report
            // a licence change to the logic.
            SuiteAboutBox aboutBox = new SuiteAboutBox(new List<IGeneralHardware>() { this.mainLogic.Hardware }, this.mainLogic.Configuration, () => mainLogic.ReportLicenseChanged(), false);
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Removes the control from AutoDispose and then runs Deinitialize, which saves settings
        /// and drops the hardware.
        /// </summary>
        void IDisposable.Dispose()
        {
            AutoDispose.Remove(this.autoDisposeId);
            Deinitialize();
        }

        /// <summary>
        /// Linear search over the created modules. Returns null when no module has the id.
        /// </summary>
        private IModuleLogic GetModule(ModuleId id)
        {
            foreach (IModuleLogic module in this.modules)
            {
                if (module.ModuleId == id)
                {
                    return module;
                }
            }

            return null;
        }

        #endregion

        #region Other Event Handlers

        /// <summary>
        /// Subscribers are added to and removed from the logic's own CloseRequest event.
        /// </summary>
        public event CloseRequestDelegate CloseRequest
        {
            add { this.mainLogic.CloseRequest += value; }
            remove { this.mainLogic.CloseRequest -= value; }
        }

        /// <summary>
        /// Starts another hardware search. RunWorkerAsync throws if the worker is still busy, so
        /// callers must make sure it is idle.
        /// </summary>
        public void ForceApplicationIdle()
        {
            this.connectionBackgroundWorker.RunWorkerAsync();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unsubscribes on the first call, whether it comes from the Idle event or from Activate.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            Application.Idle -= this.Application_Idle;
        }

        /// <summary>
        /// Reads the regional settings from InstallArguments.xml in the settings folder, stores the
        /// chosen region and the changed flag, and then deletes the file.
        /// </summary>
        private void CheckInstallArguments()
        {
            string installargumentsfile = Path.Combine(this.suiteConfiguration.SettingsPath, "InstallArguments.xml");
            ResourceManager resources = new ResourceManager(typeof(ZALNERO.SuiteCommon.SuiteResources.Properties.Resources));
            LanguageSupport languagesupport = LanguageSupport.Instance(this.suiteConfiguration.InstallPath, resources);
            this.selectedRegionCode = RegionalSettingsDialog.CheckRegionalSettings(installargumentsfile, this.mainLogic, languagesupport, ref this.regionSettingChanged);
            File.Delete(installargumentsfile);
        }

        /// <summary>
        /// checks the list of available modules against the licensed products and decides which tab buttons should be available
        /// </summary>
        private void CheckLicenses()
        {
            // The tab list may only be changed on the UI thread, so calls from other threads are
            // queued there.
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(CheckLicenses));
                return;
            }

            // Demo hardware leaves the tab list as it is. With no hardware at all, neither branch
            // below runs either.
            if (this.mainLogic.Hardware != null && this.mainLogic.Hardware.ConnectionType == ConnectionType.DEMO)
            {
                return;
            }

            // hardware connected -> show licensed modules
            if (this.mainLogic.Hardware != null && this.mainLogic.Hardware.ConnectionType != ConnectionType.Serial)
            {
                // The service tab first, then the licensed modules in configuration order. A
                // licensed id with no created module would make the dictionary lookup throw.
                this.tabPanelModules.Items.Clear();
                this.tabPanelModules.Items.Add(this.wrapperDictionary[this.serviceControl]);
                foreach (ModuleId id in this.suiteConfiguration.AvailableModuleIds.SkipFakeModules().Where(x => this.mainLogic.IsLicensed(x)))
                {
                    this.tabPanelModules.Items.Add(this.wrapperDictionary[this.GetModule(id)]);
                }

                this.tabPanelModules.Invalidate(true);
            }
            // no hardware connected -> show all modules
            else if (this.mainLogic.Hardware != null && this.mainLogic.Hardware.ConnectionType == ConnectionType.Serial)
            {
                // With a Serial connection, which SetFormTitle treats as simulation, every wrapper
                // is shown, the service control included.
                this.tabPanelModules.Items.Clear();
                foreach (KeyValuePair<IModuleLogic,ModuleWrapper> entry in wrapperDictionary)
                {
                    this.tabPanelModules.Items.Add(entry.Value);
                }

                this.tabPanelModules.Invalidate(true);
            }
        }

        /// <summary>
        /// Wraps the service control under the label "MAIN". It is stored in the dictionary only
        /// when its Tag holds a module logic, but the wrapper is always returned.
        /// </summary>
        private ModuleWrapper AddControlModule(Control control)
        {
            IModuleLogic module = (IModuleLogic)control.Tag;

            ModuleWrapper wrapper = new ModuleWrapper(control, module, "MAIN");

            control.Dock = DockStyle.Fill;
            this.tabPanelModules.Items.Add(wrapper);

            if (module != null)
            {
                this.wrapperDictionary.Add(module, wrapper);
            }

            return wrapper;
        }

        /// <summary>
        /// Wraps a module control and labels its tab with the ModuleId name. Adding the same module
        /// twice throws from Dictionary.Add.
        /// </summary>
        private void AddModule(Control control)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => AddModule(control)));
                return;
            }

            IModuleLogic module = (IModuleLogic)control.Tag;

            ModuleWrapper wrapper = new ModuleWrapper(control, module, module.ModuleId.ToString());

            control.Dock = DockStyle.Fill;
            this.tabPanelModules.Items.Add(wrapper);
            this.wrapperDictionary.Add(module, wrapper);
        }

        /// <summary>
        /// Tries each real device in order with Connect(-1) and returns the first that connects.
        /// Exceptions propagate to the worker's catch.
        /// </summary>
        private IGeneralHardware TryConnectUSB()
        {
            foreach (IGeneralHardware hardware in this.mainLogic.RealHardware)
            {
                if (hardware.Connect(-1))
                {
                    return hardware; // connection found
                }
            }

            return null; // no connection
        }

        /// <summary>
        /// Runs on the UI thread. BeginInvoke returns at once, so the worker keeps looping while
        /// the modal dialog is open.
        /// </summary>
        private void TryConnectBluetooth()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(TryConnectBluetooth));
                return;
            }

            if (!this.bluetoothDlg.Visible && this.bluetoothSearchEnabled)
            {
                this.bluetoothDlg.ShowDialog();
            }
        }

        /// <summary>
        /// Marshals to the UI thread. The flag drops reports that arrive while the modal box is
        /// open, since queued calls can run inside its message loop.
        /// </summary>
        private void HandleErrorInfo(DspErrorInfo errorInfo)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => HandleErrorInfo(errorInfo)));
                return;
            }

            if (this.isDialogOpen)
            {
                return;
            }

            this.isDialogOpen = true;

            string msg = ZALNERO.SuiteCommon.SuiteData.Tools.GetErrorMessage(errorInfo);
            SuiteMessage.Show(this, this.suiteConfiguration, msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.isDialogOpen = false;
        }

        private void SuiteMainControl_BatteryStatusChanged(BatteryStatus batteryStatus)
        {
            // The same warning is shown for every status change, whatever the status value.
            SuiteMessage.Show(this, this.suiteConfiguration, Resources.String_ReplaceBattery, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void Hardware_ConnectionLost()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Hardware_ConnectionLost));
                return;
            }
            if (this.mainLogic.Hardware != null)
            {
                // Detached before Disconnect so this handler stays off the dropped device.
                this.mainLogic.Hardware.ConnectionLost -= Hardware_ConnectionLost;

                this.mainLogic.Hardware.Disconnect();
            }

            this.mainLogic.ConnectionLost();
            // Re-enables Bluetooth search according to the setting and forgets the dialog's
            // device, so the next search starts fresh.
            this.bluetoothSearchEnabled = this.suiteSettings.EnableBluetooth;
            this.bluetoothHardware = null;
            // RunWorkerAsync is only called when the worker and the search thread are idle, because
            // a lost connection can arrive while the search is still running.
            if (!this.connectionBackgroundWorker.IsBusy && this.searchThread?.IsAlive != true)
            {
                this.connectionBackgroundWorker.RunWorkerAsync();
            }
        }

        private void MainLogic_ModuleChanged(IModuleLogic module)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => MainLogic_ModuleChanged(module)));
                return;
            }

            // A null module means the logic selected the service control.
            ModuleWrapper wrapper = module == null ? this.mainControlWrapper : this.wrapperDictionary[module];

            if (!ReferenceEquals(this.tabPanelModules.SelectedItem, wrapper))
            {
                this.tabPanelModules.SelectedItem = wrapper;
                // Calls the changed handler directly so that the panel matching the new tab is
                // shown.
                this.tabPanelModules_SelectedItemChanged(null, null);
            }
        }

        /// <summary>
        /// The sender is the wrapper about to be selected. The change is cancelled when its module
        /// is already selected or its control is already visible.
        /// </summary>
        private void tabPanelModules_SelectedItemChanging(object sender, CancelEventArgs e)
        {
            ModuleWrapper wrapper = (ModuleWrapper)sender;

            Control ui = wrapper.Ui;
            IModuleLogic wrapperModule = wrapper.Module;
            IModuleLogic selectedModule = this.mainLogic.SelectedModule;

            if (ReferenceEquals(wrapperModule, selectedModule) || ui.Visible)
            {
                e.Cancel = true;
                return;
            }

            // The logic may refuse the change. For example, if A is selected and the user clicks B
            // but SelectedModule is still A after the assignment, the tab change is cancelled.
            this.mainLogic.SelectedModule = wrapperModule;
            if (ReferenceEquals(selectedModule, this.mainLogic.SelectedModule))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows and focuses only the selected wrapper's control among panelMain's children and
        /// hides all the others.
        /// </summary>
        private void tabPanelModules_SelectedItemChanged(object sender, EventArgs e)
        {
            Control uiControl = ((ModuleWrapper)this.tabPanelModules.SelectedItem).Ui;
            foreach (Control control in this.panelMain.Controls)
            {
                if (control.Equals(uiControl))
                {
                    control.Visible = true;
                    control.Focus();
                    this.tabPanelModules.TriggerTabButtonsChanged();
                }
                else
                {
                    control.Visible = false;
                }
            }
        }

        /// <summary>
        /// A null lease gives the object an unlimited remoting lifetime.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Initialize()
        {
            this.serviceControl.Initialize(this.mainLogic);
        }

        public void Deinitialize()
        {
            // Deactivate runs first, so settings are saved, the hardware is dropped and the search
            // loop is told to stop before the logic deinitializes.
            Deactivate();
            this.mainLogic.Deinitialize();
        }

        public void SessionStartUpModule()
        {
            this.mainLogic.OpenSelectedSession();
            Refresh();
        }

        #endregion

        #region External methods

        /// <summary>
        /// Only detaches the one-shot Idle handler.
        /// </summary>
        internal void Activate()
        {
            this.Application_Idle(null, null);
        }

        internal void Deactivate()
        {
            this.mainLogic.SuiteSetting.Save(false);

            if (this.mainLogic.Hardware != null)
            {
                this.mainLogic.Hardware.ConnectionLost -= Hardware_ConnectionLost;
                this.mainLogic.Hardware.Disconnect();
            }
            if (this.bluetoothDlg != null && this.bluetoothDlg.Visible)
            {
                this.bluetoothDlg.Close();
            }

            // Set before the logic closes so the worker's loop stops on its next check.
            this.closing = true;
            this.mainLogic.Close();
        }

        #endregion

        #region Eventhandlers
        private void SuiteMainForm_Load(object sender, EventArgs e)
        {
            // Tab events are attached at load rather than in the constructor.
            this.tabPanelModules.SelectedItemChanged += tabPanelModules_SelectedItemChanged;
            this.tabPanelModules.SelectedItemChanging += tabPanelModules_SelectedItemChanging;
            this.Dock = DockStyle.Fill;
            SetFormTitle();
        }

        /// <summary>
        /// The selected module can veto the close. An open database overlay lets the form close
        /// without the save prompt. Otherwise, unsaved data asks Yes to save and close, No to close
        /// and Cancel to stay, and staying reactivates the selected module.
        /// </summary>
        public void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            IModuleLogic selectedModule = this.mainLogic.SelectedModule;
            if (selectedModule != null && !selectedModule.RequestDeactivate())
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = true;
            if (this.deactivateForm != null)
            {
                e.Cancel = false;
                return;
            }

            // Materialized once, so the same modules that made the prompt appear are the ones
            // saved on Yes.
            IEnumerable<IModuleLogic> unsavedModules = this.mainLogic.Modules.Where(module => module.HasUnsavedData).ToArray();

            if (unsavedModules.Any())
            {
                DialogResult result = SuiteMessage.Show(this, this.suiteConfiguration, Resources.DoYouWantToSaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    foreach (IModuleLogic module in unsavedModules)
                    {
                        module.SaveToDatabase();
                    }
                    this.IsAutoSaved = false;
                    e.Cancel = false;
                }
                else if (result == DialogResult.No)
                {
                    e.Cancel = false;
                }
            }
            else
            {
                e.Cancel = false;
            }

            if (e.Cancel)
            {
                if (selectedModule != null)
                {
                    selectedModule.Activate();
                }
            }
            else
            {
                // An accepted close stops the hardware search loop.
                this.closing = true;
            }
        }
        #endregion

        #region Hardware
        /// <summary>
        /// Disconnects any connected device, clears the logic's hardware, then connects the
        /// simulated device with 0 and sets it. The worker calls this off the UI thread, and
        /// SetFormTitle marshals itself.
        /// </summary>
        private void SetSimulationhardware()
        {
            if (this.mainLogic.Hardware != null && this.mainLogic.Hardware.Connected)
                this.mainLogic.Hardware.Disconnect();
            this.mainLogic.SetHardware(null);
            this.mainLogic.SimulatedHardware.Connect(0);
            this.mainLogic.SetHardware(this.mainLogic.SimulatedHardware);
            SetFormTitle();
            return;
        }

        private bool ValidConnection(IGeneralHardware hw) => hw != null && hw.Connected;

        /// <summary>
        /// Loop on one pass: skip while a Bluetooth connect runs, switch to simulation if needed,
        /// try the dialog's device, then USB, then open the dialog, and wait 500 ms if nothing
        /// connected.
        /// </summary>
        private void connectionBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.ConnectionThreadRunning = true;
            IGeneralHardware hardware = null;
            while (!ValidConnection(hardware) && !this.closing)
            {
                if (this.bluetoothConnecting)
                {
                    Thread.Sleep(500);
                    continue;
                }

                if (this.mainLogic.SimulationModeControl.IsSimulationMode)
                {
                    SetSimulationhardware();
                    this.ConnectionThreadRunning = false;
                    return;
                }

                // A device from the Bluetooth dialog is tried before any USB probing.
                hardware = this.bluetoothHardware;

                if (!ValidConnection(hardware))
                { 
                    try
                    {
                        
                        hardware = TryConnectUSB();

                        // The Bluetooth dialog is offered only when no USB device connected.
                        if (hardware == null && this.bluetoothSearchEnabled)
                            TryConnectBluetooth();
                        
                    }
                    catch (Exception exc)
                    {
                        // A probe that throws drops any device it got, reports the error, closes
                        // the dialog and retries after 200 ms.
                        if (hardware != null) hardware.Disconnect();

                        string errorMsg = String.Format(Resources.HardwareException, exc.Message);
                        SuiteMessage.Show(this, this.suiteConfiguration, errorMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        bluetoothDlg?.Close();
                        
                        Thread.Sleep(200);
                        continue;
                    }
                }
                
                if (!ValidConnection(hardware))
                {
                    Thread.Sleep(500);
                }

            }

            // A loop that ended because of closing may leave hardware null, and ConnectHardware
            // then returns without doing anything.
            ConnectHardware(hardware);
            this.ConnectionThreadRunning = false;
        }


        /// <summary>
        /// Runs the search again from ConnectHardware, on an STA thread as the worker runs it. The
        /// worker may still count as busy there, so it cannot be restarted.
        /// </summary>
        private void RestartConnectionSearch()
        {
            // Hardware_ConnectionLost checks this thread as well as the worker, so a second search
            // is not started beside it.
            this.searchThread = new Thread(() => this.connectionBackgroundWorker_DoWork(null, null)) { IsBackground = true };
            this.searchThread.SetApartmentState(ApartmentState.STA);
            this.searchThread.Start();
        }

        /// <summary>
        /// Runs on the UI thread. It closes the Bluetooth dialog, checks firmware, boots the
        /// device, subscribes to its loss and sets it on the logic. A failure drops the device and
        /// searches again.
        /// </summary>
        private void ConnectHardware(IGeneralHardware hardware)
        {
            if (hardware == null)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ConnectHardware(hardware)));
                return;
            }

            try
            {
                if (this.bluetoothDlg != null && this.bluetoothDlg.Visible)
                {
                    this.bluetoothDlg.Close();
                }
                
                // When this returns true, the device is disconnected, the logic's hardware is
                // cleared and the search restarts.
                if (FirmwareUpdate.CheckFirmwareVersion(this, this.suiteConfiguration, hardware))
                {
                    hardware.Disconnect();
                    this.mainLogic.SetHardware(null);
                    RestartConnectionSearch();
                    return;
                }

                // Boots into the measurement group of the module selected at that moment. Any
                // exception in this block drops this hardware and the search runs again.
                hardware.GetInterface<IBoot>().Boot(this.mainLogic.SelectedModule.ModuleId.ToMeasurementGroup());

                // Subscribed only after a successful boot. The catch below detaches it again in
                // case a later step fails.
                hardware.ConnectionLost += Hardware_ConnectionLost;

                this.mainLogic.SetHardware(hardware);

                // The monitor is started once. If initialization returns false, a later connect
                // tries again.
                if (!this.isErrorStatusMonitored)
                {
                    this.isErrorStatusMonitored = Tools.InitErrorStatusMonitor(hardware, HandleErrorInfo);
                }
            }
            catch (Exception)
            {
                hardware.ConnectionLost -= Hardware_ConnectionLost;
                hardware.Disconnect();
                this.mainLogic.SetHardware(null);
                RestartConnectionSearch();
                return;
            }

            // Battery warnings are hooked only when the device offers that interface.
            IBatteryIndicator batteryIndicator = this.mainLogic.Hardware?.GetInterface<IBatteryIndicator>();
            if (batteryIndicator != null)
            {
                batteryIndicator.BatteryStatusChanged += SuiteMainControl_BatteryStatusChanged;
            }

            SetFormTitle();
            try
            {
                // Already on the UI thread here. A failure while filling the tabs drops the device
                // and searches again.
                CheckLicenses();

            }
            catch
            {
                this.mainLogic.Hardware?.Disconnect();
                this.mainLogic.SetHardware(null);
                RestartConnectionSearch();
            }
        }
        #endregion

        /// <summary>
        /// Sets the title only while a patient is selected. For example, a Beta build with patient
        /// Ann Lee gives SuiteName + " - Ann Lee" + "(BETA) " + the build date.
        /// </summary>
        private void SetFormTitle()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SetFormTitle));
                return;
            }
            // A Serial connection shows the simulation text in place of the patient name.
            bool simulating = this.mainLogic.Hardware != null && this.mainLogic.Hardware.ConnectionType == ConnectionType.Serial;
            if (this.mainLogic.Database?.SelectedPatient != null)
            {
                IPatient patient = this.mainLogic.Database.SelectedPatient;
                string nameOrSimulation = simulating ? Resources.String_SimulationMode : " - " + patient.FirstName + " " + patient.LastName;
                DateTime buildtimestamp = Tools.RetrieveLinkerTimestamp();
                string betaState = this.mainLogic.Configuration.DevelopmentState == DevelopmentState.Beta ? "(BETA) " + buildtimestamp.ToShortDateString() : string.Empty;
                string releaseCandidateState = this.mainLogic.Configuration.DevelopmentState == DevelopmentState.ReleaseCandidate ? "(RC) " + buildtimestamp.ToShortDateString() : string.Empty;
                if (this.ParentForm != null) this.ParentForm.Text = this.mainLogic.Configuration.SuiteName + nameOrSimulation + betaState + releaseCandidateState;
                
            }

        }

        /// <summary>
        /// Runs before the patient switches and detaches from the outgoing patient.
        /// DatabaseOnPatientChanged then attaches to the new one.
        /// </summary>
        private void DatabaseOnPrepareSwitchPatient()
        {
            this.mainLogic.Database.SelectedPatient.PropertyChanged -= this.SelectedPatientOnPropertyChanged;
        }

        private void DatabaseOnPatientChanged(int oldIndex, int newIndex)
        {
            SetFormTitle();
            this.mainLogic.Database.SelectedPatient.PropertyChanged += this.SelectedPatientOnPropertyChanged;
        }

        private void SelectedPatientOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Public retry: raises ReconnectDB and shows the overlay if the database is still
        /// disconnected.
        /// </summary>
        public void TryRecconectDb()
        {
            this.ReconnectDB?.Invoke();
            if(!this.mainLogic.Database.IsConnected)
                UnableToReconnect();
        }

        /// <summary>
        /// Runs when the overlay closes. It retries the connection and then either treats it as
        /// reconnected or shows the overlay again.
        /// </summary>
        private void DeactivateControlOnReconnect()
        {
            this.ReconnectDB?.Invoke();
            if (this.mainLogic.Database.IsConnected)
                MainLogicOnOnReconnectToDb();
            else
                UnableToReconnect();
        }

        /// <summary>
        /// Toggling TopMost brings the parent form forward before the overlay is laid over the
        /// client area. The overlay disables the tabs until it closes.
        /// </summary>
        private void UnableToReconnect()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UnableToReconnect));
                return;
            }

            if (this.ParentForm != null)
            {
                this.ParentForm.TopMost = true;
                this.ParentForm.TopMost = false;
                this.Focus();
                this.BringToFront();
            }

            this.tabPanelModules.Enabled = false;
            this.deactivateForm = new DeActivateForm(this.ParentForm, this.suiteConfiguration.SuiteName, true)
            {
                WindowState = FormWindowState.Normal,
                StartPosition = FormStartPosition.Manual
            };

            this.deactivateForm.BringToFront();
            this.deactivateForm.Size = this.Size;
            Rectangle rect = this.RectangleToScreen(this.ClientRectangle);
            this.deactivateForm.Location = rect.Location;
            this.deactivateForm.Show(this);
            this.deactivateForm.Closing += DeactivateFormOnClosing;
            this.IsDBDeactivated = true;
        }

        /// <summary>
        /// Same overlay as UnableToReconnect, but built with the configured language's culture in
        /// place of the boolean argument.
        /// </summary>
        private void MainLogicOnOnDisconnectFromDb()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(MainLogicOnOnDisconnectFromDb));
                return;
            }

            if (this.ParentForm != null)
            {
                this.ParentForm.TopMost = true;
                this.ParentForm.TopMost = false;
                this.Focus();
                this.BringToFront();
            }

            this.tabPanelModules.Enabled = false;
            this.deactivateForm = new DeActivateForm(this.ParentForm, this.suiteConfiguration.SuiteName, new CultureInfo(this.mainLogic.SuiteSetting.Language))
            {
                WindowState = FormWindowState.Normal,
                StartPosition = FormStartPosition.Manual
            };

            this.deactivateForm.BringToFront();
            this.deactivateForm.Size = this.Size;
            Rectangle rect = this.RectangleToScreen(this.ClientRectangle);
            this.deactivateForm.Location = rect.Location;
            this.deactivateForm.Show(this);
            this.deactivateForm.Closing += DeactivateFormOnClosing;
            this.IsDBDeactivated = true;
        }

        private void DeactivateFormOnClosing(object sender, EventArgs e)
        {
            // Closing through MainLogicOnOnReconnectToDb clears the flag first, so this returns
            // early there and no further reconnect attempt follows.
            if (!IsDBDeactivated) return;
            IsDBDeactivated = false;
            this.tabPanelModules.Enabled = true;
            this.ParentForm?.BringToFront();
            DeactivateControlOnReconnect();
        }

        private void MainLogicOnOnReconnectToDb()
        {
            // Cleared before marshalling, so the overlay's Closing handler sees false when Close
            // runs below.
            this.IsDBDeactivated = false;
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(MainLogicOnOnReconnectToDb));
                return;
            }

            this.deactivateForm?.Close();
            this.deactivateForm = null;
            this.tabPanelModules.Enabled = true;
            this.SetFormTitle();
            this.ParentForm?.BringToFront();
        }

        /// <summary>
        /// Keeps an open overlay sized to the control and positioned over its client area on
        /// screen.
        /// </summary>
        public void SuiteMainControl_Resize(object sender, EventArgs e)
        {
            if (this.deactivateForm != null)
            {
                this.deactivateForm.Size = this.Size;
                Rectangle rect = this.RectangleToScreen(this.ClientRectangle);
                this.deactivateForm.Location = rect.Location;
            }
        }
    }
}
