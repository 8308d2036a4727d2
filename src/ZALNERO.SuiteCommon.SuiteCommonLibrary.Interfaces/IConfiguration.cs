using SELDAVEX.Common.DatabaseInterface;
using System.Collections.Generic;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using SuiteID = ZALNERO.Common.GeneralSuiteAndModuleInterface.SuiteID;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Representates a structure of data to give the start up information to the suite
    /// that can only be changed by a code update.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Indicates if online mode is available in the suite
        /// </summary>
        bool HasOnlineMode { get; }

        /// <summary>
        ///  Indicates the suite can access the oto protocol library
        /// </summary>
        bool HasProtocolAccess { get; }

        /// <summary>
        ///  Indicates the suite has the pressure module
        /// </summary>
        bool HasPressure { get; }

        /// <summary>
        /// Returns a list of IDs for the available modules
        /// </summary>
        /// <returns></returns>
        IEnumerable<ModuleId> AvailableModuleIds { get;}
        /// <summary>
        /// Returns a list of IDs of the available hardware for a given module
        /// </summary>
        /// <returns></returns>
        IEnumerable<HardwareId> GetAvailebelHardwareIds(ModuleId moduleId);

        /// <summary>
        /// Returns a list of IDs for the available region
        /// </summary>
        /// <returns></returns>
        IEnumerable<RegionCode> AvailableRegionCodes { get; }

        /// <summary>
        /// Path to the suite installation directory.
        /// </summary>
        string InstallPath { get; }

        /// <summary>
        /// Path to the settings directory.
        /// </summary>
        string SettingsPath { get; }

        /// <summary>
        /// Name of the suite.
        /// </summary>
        string SuiteName { get; }

        /// <summary>
        /// Name of the suite application.
        /// </summary>
        string SuiteApplicationName { get; }

        /// <summary>
        /// Id of the suite.
        /// </summary>
        SuiteID SuiteId { get; }
        /// <summary>
        /// Version of the suite.
        /// </summary>
        System.Version SuiteVersion { get; }

        /// <summary>
        /// Build version of the suite.
        /// </summary>
        System.Version BuildVersion { get; }
        
        /// <summary>
        /// Hardware firmware informations.
        /// </summary>
        IFirmwareControl FirmwareControl { get; }

        /// <summary>
        /// Icon of the suite window.
        /// </summary>
        Icon SuiteIcon { get; }

        /// <summary>
        /// Contains the Configuration values which are nedded for Noah
        ///(like Noah3ModulId, IMC-Execcutable name)
        /// </summary>
        SuiteNoahConfiguration NoahConfiguration { get; }

        /// <summary>
        /// Represents the state of development expressed by the level of compatibility
        /// a documentat has to provide to the suite and vica verca.
        /// </summary>
        DevelopmentState DevelopmentState { get; }

	    /// <summary>
	    /// Selects the local print wizard.
	    /// </summary>
	    bool UseLocalPrintWizard { get; }

        /// <summary>
        /// Enables the tester workflow in the suite.
        /// </summary>
        bool UseTester { get; }

        /// <summary>
        /// Returns whether the identified hardware may be connected by this suite; a false result
        /// blocks the connection.
        /// </summary>
        bool AllowConnect(HardwareId hardwareId);

        /// <summary>
        /// A switch for the irs suite, if true, the titel of the suite is shown on the 
        /// busyscreeen, if not the IMCTitleMessage is displayed instead.
        /// </summary>
        bool ShowBusyScreen { get; set; }

        /// <summary>
        /// Represents the text which is displayed on the Begin Test screen when Optisim/Avanex 
        /// Suite is started
        /// </summary>
        string TextForSimulatedDialog { get; }

        /// <summary>
        /// Represents the text which is displayed on the BusyScreen while starting the SELDAVEX Optisim Suite
        /// </summary>
        string StartingSuiteText { get; }
        /// <summary>
        /// Indicates if the hardware is visible for selection in the settingsWindow.
        /// </summary>
        /// <param name="hardware"></param>
        /// <returns></returns>
        bool ModuleVisible(IGeneralHardware hardware, ModuleId moduleId);

        /// <summary>
        /// Controls whether settings show a checkbox to enable each module.
        /// </summary>
        bool ShowEnableModuleCheckBoxInSettings { get; }
        
        /// <summary>
        /// The application Guid for the suite to access the commoon libraries of protocols.
        /// </summary>
        string ApplicationGuid { get; }
        /// <summary>
        /// The next Guid available
        /// </summary>
        string OtoAccessNextGuid { get; }
        /// <summary>
        /// For IMC applications, the mutex obtained by the prior library instance.
        /// </summary>
        string MutexId { get; }
        /// <summary>
        /// Indicates whether or not the specific instance of suite supports shoulder buzz
        /// button functionality.
        /// </summary>
        bool ShoulderBuxButtonSupport { get; }

        /// <summary>
        /// Controls whether simulation mode may be switched on in this suite.
        /// </summary>
        bool AllowSimulationMode { get; }

    }

    /// <summary>Datastructure with the command line parameter for Noah3 startup</summary>
    public struct SuiteNoahConfiguration
    {
        /// <summary>
        /// Module id passed in the Noah startup arguments.
        /// </summary>
        public int NoahModuleId;
        public string Executable;
	    /// <summary>
	    /// IMC variant of the executable name, used when running under IMC.
	    /// </summary>
	    public string IMCExecutable;
        public string Logofile;
        public string ExecutableNoah3Server;
        public string IMCExecutableNoah3Server;
    }
}
