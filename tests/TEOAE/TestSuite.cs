using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging;

namespace Tests.TEOAE
{
    /// <summary>
    /// The suite as the TE module sees it: its database, settings, modules, print wizard, ear and password.
    /// </summary>
    internal class TestSuite : ISuiteLogic
    {
        private readonly Dictionary<Type, object> interfaces = new Dictionary<Type, object>();
        public TestSuite(IDatabase db, IConfiguration cfg, ISuiteSettings settings)
        {
            Database = db; Configuration = cfg; SuiteSetting = settings;
            RegisterInterface<IPasswordProtection>(new TestPassword());
            RegisterInterface<IEarSettings>(new TestEar());
            RegisterInterface<ZALNERO.Common.PrintWizard.IPrintWizard>(new ZALNERO.Common.PrintWizard.PrintWizard(System.IO.Path.Combine(cfg.SettingsPath, "Templates"), db));
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public IDatabase Database { get; }
        public List<string> CommandLineArgs { get; } = new List<string>();
        public T GetInterface<T>() where T : class => interfaces.TryGetValue(typeof(T), out object o) ? (T)o : null;
        public void RegisterInterface<T>(T obj) { interfaces[typeof(T)] = obj; }
        public void Print(ZALNERO.Common.PrintWizard.PrintMode mode, string templateId) { }
        public string ChoosePrintTemplate(string currentTemplateId) => currentTemplateId;
        public void SaveAndExit() { }
        public List<IModuleLogic> ModuleList = new List<IModuleLogic>();
        public IEnumerable<IModuleLogic> Modules => ModuleList;
        public IModuleLogic SelectedModule { get; set; }
        public IModuleLogic GetModuleLogic(ModuleId moduleId) => ModuleList.FirstOrDefault(module => module.ModuleId == moduleId);
        public void ChangeModule(ModuleId moduleId) { }
        public event ModuleChangeFaildedDelegate ModuleChangeFailed;
        public event NotifyCollectionChangedEventHandler ModulesCollectionChanged;
        public event ChangingModule OnChangingModule;
        public bool SuppressMessageBoxes { get; set; }
        public ISuiteSettings SuiteSetting { get; }
        public IConfiguration Configuration { get; }
        public void CloseSuiteAndAskToSaveData() { }
        public void ShowHideBusyScreen(bool show, string text) { }
        public void NotifyUser(string information) { }
        public void DiscardAndExit() { }
        public void RequestUnsavedDataConfirmation(string moduleName, Action saveAction) { }
        public event SessionsChangedDelegate SessionsChanged;
        public event SuiteLoadedDelegate SuiteLoaded;
        public void RaiseLoaded() { SuiteLoaded?.Invoke(this, EventArgs.Empty); }
        public void ShowView(InfoType type) { }
        public ISimulationModeControl SimulationModeControl { get; } = new ZALNERO.SuiteCommon.SuiteLogic.SimulationModeControl();
        public event IsActiveChangedDelegate IsActiveChanged;
        public bool IsActive => true;
        public QuestionDelegate SaveDataQuestionDelegate { set { } }
        public QuestionDelegate SaveDataOrNotQuestionDelegate { set { } }
        public StringQuestionDelegate NewFolderNameDelegate { set { } }
        public bool IsRunningImc => false;
        public event DisconnectingDelegate OnDisconnecting;
        public event BusyScreenDelegate BusyScreenEvent;
        public event ConfirmationDelegate UnsavedDataOverwriteConfirmation;
        public event ShowHideBusyScreen ShowHideBusyScreenEvent;
        public event NotifyUserDelegate NotifyUserEvent;
        public event ModuleChangedDelegate ModuleChanged;
    }

    internal class TestPassword : IPasswordProtection
    {
        public event LockedChangedDelegate LockedChanged;
        public event PasswordChangedDelegate PasswordChanged;
        public void ShowPasswordDialog() { }
        public void ShowUnlockDialog() { }
    }

    internal class TestEar : IEarSettings
    {
        private EarSide side = EarSide.Right;
        public EarSide CurrentEarSide { get => side; set { side = value; CurrentEarSideChanged?.Invoke(value); } }
        public EarSide DefaultEarSide { get; set; } = EarSide.Right;
        public event CurrentEarSideChangedDelegate CurrentEarSideChanged;
        public void ToggleEarSide(EarSide earSide) { CurrentEarSide = earSide; }
    }

    internal class TestActionLogger : ITestActionLogger
    {
        public void AddLogger(ITestLogger logger) { }
    }
}
