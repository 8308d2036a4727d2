/*
 * Central suite contract. It gives access to the database, configuration, settings and
 * command-line arguments, holds the modules and the selected one, and acts as a service registry
 * through RegisterInterface and GetInterface. UI requests such as busy screens, user notices and
 * unsaved-data confirmations leave through events, while the UI supplies its answers to questions
 * through write-only delegate properties.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// About and ABOUT share value 0; Documents, UserGuide and ConfigFile all equal Instructions,
    /// which is 1.
    /// </summary>
    public enum InfoType { About, Instructions, ABOUT = About, Documents = Instructions, UserGuide = Instructions, ConfigFile = Instructions };

    public delegate string StringQuestionDelegate();
    public delegate Result QuestionDelegate();
    public delegate void SuiteLoadedDelegate(object sender, System.EventArgs e);
    public delegate void IsActiveChangedDelegate(bool isActive);

    /// <summary>
    /// Contract for Suites.
    /// </summary>
    public interface ISuiteLogic: INotifyPropertyChanged
    {
        IDatabase Database { get; }

        List<string> CommandLineArgs { get; }

        /// <summary>
        /// Paired with RegisterInterface below, which stores an object under its type parameter.
        /// </summary>
        T GetInterface<T>() where T : class;

        void RegisterInterface<T>(T obj);

        void Print(ZALNERO.Common.PrintWizard.PrintMode mode, string templateId);

        string ChoosePrintTemplate(string currentTemplateId);

        void SaveAndExit();

        IEnumerable<IModuleLogic> Modules { get; }

        IModuleLogic SelectedModule { get; set; }

        /// <summary>
        /// Looks a module up by id among Modules.
        /// </summary>
        IModuleLogic GetModuleLogic(ModuleId moduleId);

        void ChangeModule(ModuleId moduleId);
        /// <summary>
        /// Raised with no arguments, so handlers learn only that a change did not succeed.
        /// </summary>
        event ModuleChangeFaildedDelegate ModuleChangeFailed;

        event NotifyCollectionChangedEventHandler ModulesCollectionChanged;

        event ChangingModule OnChangingModule;

        /// <summary>
        /// Suppresses MessageBoxes (like errors or previews).
        /// </summary>
        bool SuppressMessageBoxes { get; set; }

        ISuiteSettings SuiteSetting { get;}

        IConfiguration Configuration { get; }

        void CloseSuiteAndAskToSaveData();

        /// <summary>
        /// ShowHideBusyScreenEvent below has the same bool and string signature.
        /// </summary>
        void ShowHideBusyScreen(bool show, string text);

        void NotifyUser(string information);

        void DiscardAndExit();

        void RequestUnsavedDataConfirmation(string moduleName, System.Action saveAction);

        event SessionsChangedDelegate SessionsChanged;  
        event SuiteLoadedDelegate SuiteLoaded;

        void ShowView(InfoType type);

        ISimulationModeControl SimulationModeControl { get; }

        event IsActiveChangedDelegate IsActiveChanged;

        bool IsActive { get; }

        /// <summary>
        /// Setter-only delegates: the suite calls them to obtain a Result or a string, and nothing
        /// can read them back through this interface.
        /// </summary>
        QuestionDelegate SaveDataQuestionDelegate { set; }
        QuestionDelegate SaveDataOrNotQuestionDelegate { set; }
        StringQuestionDelegate NewFolderNameDelegate{ set; }

        bool IsRunningImc { get; }

        event DisconnectingDelegate OnDisconnecting;
        event BusyScreenDelegate BusyScreenEvent;

        event ConfirmationDelegate UnsavedDataOverwriteConfirmation;
        event ShowHideBusyScreen ShowHideBusyScreenEvent;
        event NotifyUserDelegate NotifyUserEvent;

        event ModuleChangedDelegate ModuleChanged;
    }
}
