using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.License;
using ZALNERO.Common.License.Enumerators;
using ZALNERO.Common.PrintWizard;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection;
using ZALNERO.SuiteCommon.SuiteLogic.Exstensions;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    /// <summary>
    /// The suite's logic: its modules and which one is shown, the instrument they share, the
    /// database, settings and services, and the transfer of data from the instrument.
    /// </summary>
    public class MainLogic : ISuiteLogic
    {
        private readonly IHardwareCreator hardwareCreator;

        private readonly Dictionary<Type, object> interfaces = new Dictionary<Type, object>();

        private readonly SimulationModeControl simulationModeControl = new SimulationModeControl();

        private IModuleLogic[] modules = new IModuleLogic[0];

        private IModuleLogic selectedModule;

        private IDatabase database;

        private IGeneralHardware hardware;

        private IGeneralHardware simulatedHardware;

        private bool suppressMessageBoxes;

        public MainLogic(IHardwareCreator hardwareCreator, IEnumerable<HardwareId> hardwareIds, IConfiguration configuration, ISuiteSettings suiteSetting, IPasswordProtection passwordProtection)
        {
            this.hardwareCreator = hardwareCreator;
            Configuration = configuration;
            SuiteSetting = suiteSetting;
            CommandLineArgs = Environment.GetCommandLineArgs().Skip(1).ToList();
            RealHardware = hardwareIds.Where(id => !id.IsSimulated()).Select(hardwareCreator.CreateHardware).Where(created => created != null).ToArray();
            RegisterInterface(passwordProtection);
            // A new password is the suite's: it is kept in the settings before the modules, which
            // read it from there, hear of it.
            passwordProtection.PasswordChanged += password =>
            {
                suiteSetting.Password = password;
                suiteSetting.Save(false);
            };
            RegisterInterface<IEarSettings>(new EarSettings(suiteSetting));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event ModuleChangeFaildedDelegate ModuleChangeFailed;

        public event NotifyCollectionChangedEventHandler ModulesCollectionChanged;

        public event ChangingModule OnChangingModule;

        public event SessionsChangedDelegate SessionsChanged;

        public event SuiteLoadedDelegate SuiteLoaded;

        public event IsActiveChangedDelegate IsActiveChanged;

        public event DisconnectingDelegate OnDisconnecting;

        public event BusyScreenDelegate BusyScreenEvent;

        public event ConfirmationDelegate UnsavedDataOverwriteConfirmation;

        public event ShowHideBusyScreen ShowHideBusyScreenEvent;

        public event NotifyUserDelegate NotifyUserEvent;

        public event ModuleChangedDelegate ModuleChanged;

        /// <summary>Asks the suite to close (after data was saved or discarded).</summary>
        public event CloseRequestDelegate CloseRequest;

        /// <summary>Asks the suite to show its about box.</summary>
        public event AboutSuiteDelegate ShowAboutSuiteBox;

        /// <summary>Raised when the database can no longer be reached.</summary>
        public event DatabaseConnectionLostDelegate DatabaseConnectionLost;

        /// <summary>Raised when the modules must let go of the database.</summary>
        public event DisconnectFromDB OnDisconnectFromDB;

        /// <summary>Raised when the database can be used again.</summary>
        public event ReconnectToDB OnReconnectToDB;

        public List<string> CommandLineArgs { get; }

        public IConfiguration Configuration { get; }

        public ISuiteSettings SuiteSetting { get; }

        public ISimulationModeControl SimulationModeControl => simulationModeControl;

        /// <summary>The instruments that can be connected, simulated ones left out.</summary>
        public IGeneralHardware[] RealHardware { get; }

        /// <summary>The simulated instrument used in simulation mode; made on first use.</summary>
        public IGeneralHardware SimulatedHardware => simulatedHardware ?? (simulatedHardware = hardwareCreator.CreateHardware(HardwareId.SimulatedNeptune));

        /// <summary>The instrument the modules work with; null while none is connected.</summary>
        public IGeneralHardware Hardware => hardware;

        /// <summary>The instrument's client and session store; null without an instrument or when it has none.</summary>
        public ZALNERO.Common.GeneralHardware.DeviceSync.IDeviceSync DeviceSync => hardware?.GetInterface<ZALNERO.Common.GeneralHardware.DeviceSync.IDeviceSync>();

        /// <summary>Moves sessions from the instrument into the database; made when the suite is initialized.</summary>
        public TransferLogic TransferLogic { get; private set; }

        /// <summary>Searches the database's clients.</summary>
        public ClientSearch ClientSearch { get; private set; }

        public IDatabase Database
        {
            get => database;
            set
            {
                if (ReferenceEquals(database, value))
                {
                    return;
                }

                IDatabase old = database;
                if (old != null)
                {
                    old.PatientChanged -= DatabaseOnPatientChanged;
                    foreach (IModuleLogic module in modules)
                    {
                        module.DisconnectFromDB();
                    }

                    OnDisconnectFromDB?.Invoke();
                }

                database = value;
                ClientSearch = new ClientSearch(database);
                ClientSearch.LoadList();
                // The print wizard prints the sessions of this database with the templates kept
                // under the settings path.
                RegisterInterface<IPrintWizard>(new PrintWizard(Path.Combine(Configuration.SettingsPath, "PrintTemplates"), database));
                if (database != null)
                {
                    database.PatientChanged += DatabaseOnPatientChanged;
                }

                if (old != null)
                {
                    CreateTransferLogic();
                    foreach (IModuleLogic module in modules)
                    {
                        module.ConnectToDB();
                    }

                    OnReconnectToDB?.Invoke();
                }

                OnPropertyChanged(nameof(Database));
            }
        }

        public IEnumerable<IModuleLogic> Modules => modules;

        /// <summary>
        /// The module shown. Setting another module asks the shown one to let go first; when it
        /// refuses, the shown module stays and ModuleChangeFailed is raised.
        /// </summary>
        public IModuleLogic SelectedModule
        {
            get => selectedModule;
            set
            {
                if (ReferenceEquals(selectedModule, value))
                {
                    return;
                }

                if (selectedModule != null && (!selectedModule.CanBeDeactivated || !selectedModule.RequestDeactivate()))
                {
                    ModuleChangeFailed?.Invoke();
                    return;
                }

                OnChangingModule?.Invoke(true);
                selectedModule = value;
                selectedModule?.Activate();
                ModuleChanged?.Invoke(selectedModule);
                OnPropertyChanged(nameof(SelectedModule));
            }
        }

        public bool SuppressMessageBoxes
        {
            get => suppressMessageBoxes;
            set
            {
                if (suppressMessageBoxes == value)
                {
                    return;
                }

                suppressMessageBoxes = value;
                OnPropertyChanged(nameof(SuppressMessageBoxes));
            }
        }

        /// <summary>The suite is active from its start on.</summary>
        public bool IsActive { get; } = true;

        public bool IsRunningImc => ArgumentParser.IsRunningNoahImc(CommandLineArgs.ToArray());

        public QuestionDelegate SaveDataQuestionDelegate { private get; set; }

        public QuestionDelegate SaveDataOrNotQuestionDelegate { private get; set; }

        public StringQuestionDelegate NewFolderNameDelegate { private get; set; }

        public T GetInterface<T>() where T : class
        {
            return interfaces.TryGetValue(typeof(T), out object found) ? found as T : null;
        }

        public void RegisterInterface<T>(T obj)
        {
            interfaces[typeof(T)] = obj;
        }

        /// <summary>Takes the modules the suite shows, the suite's own page included.</summary>
        public void SetModules(IModuleLogic[] moduleLogics)
        {
            modules = moduleLogics ?? new IModuleLogic[0];
            ModulesCollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Hands the suite to the test modules (the suite's own page is set up by its owner),
        /// shows the start module and announces that the suite is loaded.
        /// </summary>
        public void Initialize()
        {
            foreach (IModuleLogic module in modules.Where(module => module.ModuleId != ModuleId.None))
            {
                module.Initialize(this);
            }

            CreateTransferLogic();
            SelectedModule = StartModule();
            SuiteLoaded?.Invoke(this, EventArgs.Empty);
        }

        public IModuleLogic GetModuleLogic(ModuleId moduleId)
        {
            return modules.FirstOrDefault(module => module.ModuleId == moduleId);
        }

        public void ChangeModule(ModuleId moduleId)
        {
            IModuleLogic module = GetModuleLogic(moduleId);
            if (module == null)
            {
                ModuleChangeFailed?.Invoke();
                return;
            }

            SelectedModule = module;
        }

        /// <summary>Shows the module of the session the database has selected.</summary>
        public void OpenSelectedSession()
        {
            IModuleLogic module = new DatabaseModuleSelectorAction().Execute(this);
            if (module != null && modules.Contains(module))
            {
                SelectedModule = module;
            }
        }

        /// <summary>Tells the modules that other modules' data changed (after a transfer from the instrument).</summary>
        public void InvokeOnChangingModule()
        {
            OnChangingModule?.Invoke(false);
        }

        /// <summary>Gives every module the instrument (null when it is gone) with its licence.</summary>
        public void SetHardware(IGeneralHardware newHardware)
        {
            hardware = newHardware;
            foreach (IModuleLogic module in modules)
            {
                module.Hardware = newHardware;
                if (newHardware == null)
                {
                    continue;
                }

                // A module's screen takes its licence on its own thread (the instrument is found
                // on the suite's connection thread), after the instrument it was just given.
                IModuleLogic licensed = module;
                if (module is System.Windows.Forms.Control screen && screen.InvokeRequired)
                {
                    screen.BeginInvoke(new Action(() => licensed.LicenseUpdated(newHardware)));
                }
                else
                {
                    module.LicenseUpdated(newHardware);
                }
            }

            TransferLogic?.SetHardware(newHardware);
            OnPropertyChanged(nameof(Hardware));
        }

        /// <summary>The instrument was lost: the modules go on without it.</summary>
        public void ConnectionLost()
        {
            SetHardware(null);
        }

        /// <summary>The instrument's licence changed: the modules read it again.</summary>
        public void ReportLicenseChanged()
        {
            if (hardware == null)
            {
                return;
            }

            foreach (IModuleLogic module in modules)
            {
                module.LicenseUpdated(hardware);
            }
        }

        /// <summary>
        /// Whether the connected instrument is licensed for the module: for its general test type
        /// or its own module licence where the module has one, else for the instrument itself.
        /// </summary>
        public bool IsLicensed(ModuleId moduleId)
        {
            return hardware.HasEchoLicense(moduleId);
        }

        public void Print(PrintMode mode, string templateId)
        {
            IModuleLogic module = selectedModule;
            IPrintToFileSettings printToFile = SuiteSetting.PrintToFileSettings;
            Tools.Print(this, database?.SelectedPatient, module?.ModuleId ?? ModuleId.None, templateId, mode, printToFile.Enabled, printToFile.OpenAfterCreation, FileType.PDF, null);
        }

        /// <summary>
        /// Opens the print wizard on the template for the user to choose or edit one; the chosen
        /// template's id (the given one when the wizard is cancelled).
        /// </summary>
        public string ChoosePrintTemplate(string currentTemplateId)
        {
            IPrintWizard printWizard = Tools.GetPrintWizard(this, currentTemplateId);
            printWizard.Print(PrintMode.Template);
            return printWizard.TemplateId;
        }

        public void SaveAndExit()
        {
            modules.SaveUnsavedData();
            CloseRequest?.Invoke();
        }

        public void DiscardAndExit()
        {
            modules.ClearUnsavedData();
            CloseRequest?.Invoke();
        }

        /// <summary>Asks to close; the window asks whether to keep unsaved data before it closes.</summary>
        public void CloseSuiteAndAskToSaveData()
        {
            OnDisconnecting?.Invoke(true);
            CloseRequest?.Invoke();
        }

        public void ShowHideBusyScreen(bool show, string text)
        {
            ShowHideBusyScreenEvent?.Invoke(show, text);
        }

        public void NotifyUser(string information)
        {
            NotifyUserEvent?.Invoke(information);
        }

        /// <summary>
        /// Lets the user confirm that the module's unsaved data may be overwritten: through the
        /// suite's screen when it listens, else by the save question; saveAction saves the data.
        /// </summary>
        public void RequestUnsavedDataConfirmation(string moduleName, Action saveAction)
        {
            if (UnsavedDataOverwriteConfirmation != null)
            {
                UnsavedDataOverwriteConfirmation(moduleName, saveAction);
                return;
            }

            if (SaveDataQuestionDelegate?.Invoke() == Result.Yes)
            {
                saveAction?.Invoke();
            }
        }

        /// <summary>Shows the about box, or opens the operation manual kept in the installation folder.</summary>
        public void ShowView(InfoType type)
        {
            if (type == InfoType.About)
            {
                ShowAboutSuiteBox?.Invoke();
                return;
            }

            string manual = FindOperationManual();
            if (manual == null)
            {
                NotifyUser(Path.Combine(Configuration.InstallPath, "Documents"));
                return;
            }

            Process.Start(manual);
        }

        /// <summary>Closes every module.</summary>
        public void Close()
        {
            foreach (IModuleLogic module in modules)
            {
                module.Close();
            }
        }

        /// <summary>Lets go of the database at the end of the suite.</summary>
        public void Deinitialize()
        {
            if (database == null)
            {
                return;
            }

            database.PatientChanged -= DatabaseOnPatientChanged;
            database.Disconnect();
        }

        private IModuleLogic StartModule()
        {
            IModuleLogic chosen = new DefaultModuleSelector().Execute(this);
            return modules.Contains(chosen) ? chosen : GetModuleLogic(ModuleId.None);
        }

        private void CreateTransferLogic()
        {
            if (database == null)
            {
                return;
            }

            TransferLogic = new TransferLogic(this);
            TransferLogic.SetHardware(hardware);
        }

        private void DatabaseOnPatientChanged(int oldIndex, int newIndex)
        {
            foreach (IModuleLogic module in modules)
            {
                module.PatientChanged();
            }

            SessionsChanged?.Invoke(database?.SelectedPatient?.SelectedSession);
        }

        private string FindOperationManual()
        {
            string documents = Path.Combine(Configuration.InstallPath, "Documents");
            return new[] { documents, Configuration.InstallPath }
                .Where(Directory.Exists)
                .SelectMany(folder => Directory.GetFiles(folder, "*.pdf"))
                .FirstOrDefault();
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
