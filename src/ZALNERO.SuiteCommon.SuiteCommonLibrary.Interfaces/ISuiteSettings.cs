using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using SELDAVEX.Common.DatabaseInterface;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Raised after settings were saved.
    /// </summary>
    public delegate void SettingsSavedDelegate();

    /// <summary>
    /// Contract for a suite settings.
    /// </summary>
    public interface ISuiteSettings
    {
        /// <summary>
        /// Ear side selected by default.
        /// </summary>
        EarSide DefaultEarSide { get; set; }

        /// <summary>
        ///  Indicates wheter the window position of the suite should be saved on exit.
        /// </summary>
        bool RememberWindowPosition { get; set; }

        /// <summary>
        ///  Indicates wheter the time on the hardware should be syncronized with PCs.
        /// </summary>
        bool SetTimeOnHardware { get; set; }

        /// <summary>
        /// A dictionary for all the modulesettings.
        /// </summary>
        Dictionary<ModuleId, IModuleSetting> ModuleSettings { get;}
        /// <summary>
        /// Module shown when the suite starts.
        /// </summary>
        ModuleId StartupModule { get; set; }

        ISuiteTesterSetting TesterSetting { get; }

        /// <summary>
        /// Settings for printing to a file.
        /// </summary>
        IPrintToFileSettings PrintToFileSettings { get; set; }

        /// <summary>
        /// Custom path to a client database.
        /// </summary>
        string ClientDataPath { get; set; }

        /// <summary>
        /// True when ClientDataPath is set instead of the default.
        /// </summary>
        bool IsUsingCustomClientDataPath { get; }

        /// <summary>
        /// Path in use: the custom path if set, else DefaultClientDataPath.
        /// </summary>
        string RealClientDataPath { get; }
        string DefaultClientDataPath { get; }

        /// <summary>
        /// Name of a languagefile to choose.
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Password for the SettingsViev.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Switches for Bluetooth, quick transfer and saving a database report.
        /// </summary>
        bool EnableBluetooth { get; set; }
        bool EnableQuickTransfer { get; set; }
        bool SaveDatabaseReport { get; set; }

        bool HasUnsavedSettings { get; set; }
        /// <summary>
        /// Disables the REM hit switch box.
        /// </summary>
        bool DisableRemHitSwitchBox { get; set; }

        /// <summary>
        /// Indicates the hardware topology in the suite.
        /// For Echo suite the region codes allow switching between SELDAVEX or Lorrador tesed.
        /// </summary>
        RegionCode Region { get; set; }
        /// <summary>
        /// False until a region was chosen, so the first start can ask for it.
        /// </summary>
        bool RegionHasBeenSet { get; }

        /// <summary>
        /// This is a UI only property! No properties should try to change this flag.
        /// </summary>
        bool DisablePropertyChangedEvent { get; set; }

        /// <summary>
        /// Returns the setting of one module from ModuleSettings.
        /// </summary>
        IModuleSetting GetModuleSetting(ModuleId moduleId);

        /// <summary>
        /// OnSettingsSaved is raised only when raiseOnSavedEvent is true.
        /// </summary>
        void Save(bool raiseOnSavedEvent = false);
        /// <summary>
        /// Saves to the given XML path instead of the default one.
        /// </summary>
        void Save(string XmlPath);

        /// <summary>
        /// Discards unsaved changes by loading the stored settings again.
        /// </summary>
        void Reload();

        /// <summary>
        /// Copies all values from source into this instance.
        /// </summary>
        void CopyFrom(ISuiteSettings source);

        /// <summary>
        /// Returns a copy that can be edited and then committed with CopyFrom.
        /// </summary>
        object Clone();

        event PropertyChangedEventHandler PropertyChanged;
        event SettingsSavedDelegate OnSettingsSaved;
    }
}
