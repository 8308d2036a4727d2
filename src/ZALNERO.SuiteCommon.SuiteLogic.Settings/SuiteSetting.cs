/*
 * Keeps the suite-wide settings, one setting object per module and a tester setting, and stores
 * them as an XML file named SuiteSettings.xml in the configured settings path. Reload reads the
 * file through LoadFromXml, and Save writes a fresh document through SaveToXml. Clone and CopyFrom
 * use the same pair as an in-memory round trip. Property setters report changes through
 * OnPropertyChanged, which also marks the instance as having unsaved settings. HasUnsavedSettings
 * combines that own flag with the flags of the tester and every module setting. The main
 * constructor falls back to generated defaults when loading fails, then attaches the handlers that
 * keep the dirty state and shared USB hardware in step.
 */
namespace ZALNERO.SuiteCommon.SuiteLogic.Settings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using ZALNERO.Common.GeneralHardware;
    using ZALNERO.Common.GeneralSuiteAndModuleInterface;
    using Annotations;
    using ZALNERO.Common.PrintWizard.GeneralPrintElements.Data;
    using SuiteCommonLibrary.Interfaces;
    using HL7FieldSelections = SELDAVEX.Common.CommonDbTools.HL7Settings.HL7FieldSelections;
    using SELDAVEX.Common.DatabaseInterface;
    using ZALNERO.Common.PrintWizard;
	using ZALNERO.Common.CommonTools.CollectionTools;
    using ZALNERO.Common.XmlTools;
    using Exstensions;
	using SuiteCommonLibrary.Enums;
    using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

    /// <summary>
    ///     The settings storage class
    /// </summary>
    public class SuiteSetting : ICloneable, INotifyPropertyChanged, ISuiteSettings
    {
        /// <summary>
        /// Used both as the XML root element name and as the base of the file name, giving
        /// SettingsPath\SuiteSettings.xml.
        /// </summary>
        private const string SettingsFileName = "SuiteSettings";

        /// <summary>
        /// Supplies the settings folder, the suite identity, the available modules and the hardware
        /// ids for each module.
        /// </summary>
        private readonly IConfiguration configuration;

        /// <summary>
        /// Keyed by ModuleId. LoadFromXml merges into this dictionary rather than replacing it, so
        /// entries absent from the XML survive a reload.
        /// </summary>
        private readonly Dictionary<ModuleId, IModuleSetting> moduleSettings = new Dictionary<ModuleId, IModuleSetting>();

        /// <summary>
        /// Created once and never replaced. LoadFromXml loads into this object, so the handler
        /// attached in the constructor stays attached.
        /// </summary>
        private readonly SuiteTesterSetting testerSetting = new SuiteTesterSetting();

        private ModuleId startupModule;

        /// <summary>
        /// Holds the last document read by Reload or built by Save(string).
        /// </summary>
        private XmlDocument document;

        private string language = "en";

        private string password;

        private bool hasUnsavedSettings;

	    private bool rememberWindowPosition;

	    private EarSide defaultEarSide;

        private bool _disableRemHitSwitchBox = true;

        private bool enableBluetooth;

        private bool enableQuickTransfer;

        private bool saveDatabaseReport;

        /// <summary>
        /// An empty string means the default location, and ClientDataPath then resolves to the
        /// configured settings path.
        /// </summary>
        private string clientDataPath = "";



        /// <summary>Gets or sets the default ear side.</summary>
        /// <value>The default ear side.</value>
        public EarSide DefaultEarSide
        {
            get => defaultEarSide;

            set
            {
                if (defaultEarSide == value)
                {
                    return;
                }

                defaultEarSide = value;
                OnPropertyChanged(nameof(DefaultEarSide));
            }
        }

        /// <summary>Gets or sets a value indicating whether gets or sets rember the position and size of main window</summary>
        /// <value>
        ///   <c>true</c> if [gets or sets rember the position and size of main window]; otherwise, <c>false</c>.
        /// </value>
        public bool RememberWindowPosition
        {
            get => rememberWindowPosition;

            set
            {
                if (rememberWindowPosition == value)
                {
                    return;
                }

                rememberWindowPosition = value;
                OnPropertyChanged(nameof(RememberWindowPosition));
            }
        }

        /// <summary>
        /// Should set the time on allowHardware start
        /// </summary>
        private bool setTimeOnHardware = true;

        /// <summary>
        /// Gets or sets a value indicating whether [gets or sets whether the selected hardware should get her time set after  the test].
        /// </summary>
        /// <value><c>true</c> if [set time on allowHardware]; otherwise, <c>false</c>.</value>
        public bool SetTimeOnHardware
        {
            get => setTimeOnHardware;

            set
            {
                if (setTimeOnHardware == value)
                {
                    return;
                }

                setTimeOnHardware = value;
                OnPropertyChanged(nameof(SetTimeOnHardware));
            }
        }

        /// <summary>
        ///     Gets the module settings.
        /// </summary>
        /// <value>The module settings.</value>
        public Dictionary<ModuleId, IModuleSetting> ModuleSettings => moduleSettings;

        /// <summary>
        ///     Gets or sets the startup module.
        /// </summary>
        /// <value>The startup module.</value>
        public ModuleId StartupModule
        {
            get => startupModule;

            set
            {
                if (value == startupModule)
                {
                    return;
                }

                startupModule = value;
                OnPropertyChanged(nameof(StartupModule));
            }
        }

        /// <summary>
        ///     Gets the tester setting.
        /// </summary>
        /// <value>The tester setting.</value>
        public ISuiteTesterSetting TesterSetting => testerSetting;

        /// <summary>
        ///     Gets or sets the client data path.
        /// </summary>
        /// <value>The client data path.</value>
        public string ClientDataPath
        {
            // Example: with nothing stored and a settings path of C:\Settings, C:\Settings is
            // returned; once a non-empty path is assigned, that path is returned as is. The setter
            // neither checks for a change nor raises PropertyChanged, so it does not mark settings
            // as unsaved.
            get => clientDataPath == "" ? configuration.SettingsPath : clientDataPath;

            set => clientDataPath = value;
        }

        /// <summary>
        /// Compares ClientDataPath, so an empty stored path counts as the default.
        /// </summary>
        public bool IsUsingCustomClientDataPath => ClientDataPath != DefaultClientDataPath;


        /// <summary>
        ///     Gets the real client data path.
        /// </summary>
        /// <value>The real client data path.</value>
        public string RealClientDataPath => clientDataPath;

        /// <summary>
        ///     Gets the default client data path.
        /// </summary>
        /// <value>The default client data path.</value>
        public string DefaultClientDataPath => configuration.SettingsPath;

        /// <summary>
        ///     Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public string Language
        {
            get => language;

            set
            {
                if (value == language)
                {
                    return;
                }

                language = value;
                OnPropertyChanged(nameof(Language));
            }
        }

        /// <summary>
        ///     Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get => password;

            set
            {
                if (value == password)
                {
                    return;
                }

                password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [disable QP switch box].
        /// </summary>
        /// <value><c>true</c> if [disable QP switch box]; otherwise, <c>false</c>.</value>
        public bool DisableRemHitSwitchBox
        {
            get => _disableRemHitSwitchBox;

            set
            {
                if (value == _disableRemHitSwitchBox)
                {
                    return;
                }

                _disableRemHitSwitchBox = value;
                // Listeners are notified under the name DisableSwitchBox, not
                // DisableRemHitSwitchBox, so any handler that matches on the name must use that
                // string.
                OnPropertyChanged("DisableSwitchBox");
            }
        }

        /// <summary>
        ///     Gets a value indicating whether there are unsaved settings
        /// </summary>
        /// <value><c>true</c> if this instance has unsaved settings; otherwise, <c>false</c>.</value>
        public bool HasUnsavedSettings
        {
            // Any dirty child makes the whole instance dirty. Assigning false here clears only the
            // own flag, and the getter stays true while the tester or a module still reports
            // unsaved changes.
            get => testerSetting.HasUnsavedSettings
                || moduleSettings.Values.Any(setting => setting.HasUnsavedSettings)
                || hasUnsavedSettings;
            set
            {
                hasUnsavedSettings = value;
                // Only a true value is announced. OnPropertyChanged does not re-mark for this
                // name, which keeps the setter and that method from calling each other endlessly.
                if (value)
                {
                    OnPropertyChanged(nameof(HasUnsavedSettings));
                }
            }
        }

        private RegionCode region = RegionCode.Unknown;

        /// <summary>
        ///     Gets or sets the region that will influence what regional language will be used
        /// </summary>
        public RegionCode Region
        {
            get => region;
            set
            {
                // Set on every assignment, even when the value is unchanged. LoadFromXml writes
                // the field directly, so a region read from the file leaves this flag false.
                RegionHasBeenSet = true;
                if (region == value)
                {
                    return;
                }

                region = value;
                OnPropertyChanged(nameof(Region));
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the region has been set already
        /// </summary>
        public bool RegionHasBeenSet { get; private set; }

        /// <summary>
        /// Replaced only through the setter or CreateDefault. LoadPrintToFileSettings changes the
        /// values of the existing object instead.
        /// </summary>
        private IPrintToFileSettings printToFileSettings = new PrintToFileSettings();

        public IPrintToFileSettings PrintToFileSettings
        {
            get => printToFileSettings;
            set
            {
                // Uses object Equals, so an assignment counts as a change unless the two objects
                // compare equal.
                if (Equals(printToFileSettings, value))
                {
                    return;
                }

                printToFileSettings = value;
                OnPropertyChanged(nameof(PrintToFileSettings));
            }
        }


        /// <summary>
        /// Sets if the machine has bluetooth, this can disable certain functions that doesn't exist on machines without bluetooth
        /// </summary>
        public bool EnableBluetooth
        {
            get => enableBluetooth;
            set
            {
                if (enableBluetooth == value)
                {
                    return;
                }
                enableBluetooth = value;
                hasUnsavedSettings = true;
                OnPropertyChanged(nameof(EnableBluetooth));
            }
        }

        /// <summary>
        ///     To control if we should save normalized fit right after the double verify
        /// </summary>
        public bool EnableQuickTransfer
        {
            get => enableQuickTransfer;
            set
            {
                if (enableQuickTransfer == value)
                {
                    return;
                }
                enableQuickTransfer = value;
                hasUnsavedSettings = true;
                OnPropertyChanged(nameof(EnableQuickTransfer));
            }
        }

        public bool SaveDatabaseReport
        {
            get => saveDatabaseReport;
            set
            {
                if (saveDatabaseReport == value)
                {
                    return;
                }
                saveDatabaseReport = value;
                OnPropertyChanged(nameof(SaveDatabaseReport));
            }
        }

        public bool DisablePropertyChangedEvent { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SuiteSetting" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public SuiteSetting(IConfiguration configuration)
        {
            this.configuration = configuration;

            // Any exception from reading or parsing the file leads to the default settings below.
            // Examples are a missing StartupModule element or an unknown enum name.
            try
            {
                Reload();
                AddMissingHardware();
            }
            catch (Exception)
            {
                CreateDefault();
                // Writes the defaults to disk only if something marked the instance unsaved along
                // the way, because Save returns early otherwise.
                Save(false);
            }

            // Loading and defaulting may leave module dirty flags set. Clearing them here lets a
            // freshly built instance start clean.
            moduleSettings.Values.ForEach(set => set.HasUnsavedSettings = false);

            // The USB mirroring handler is attached only to the modules present at this point.
            // Modules added later through GetModuleSetting do not get it.
            if (configuration.SuiteName != "Diagnostic Suite")
                moduleSettings.Values.ForEach(set => set.UsbHardwareSettingChanged += moduleSetting_UsbHardwareSettingChanged);

            testerSetting.PropertyChanged += TesterSettingOnPropertyChanged;

            // Cleared last, after all loading and wiring, so setters called during construction do
            // not leave the instance marked as unsaved.
            HasUnsavedSettings = false;
        }

        /// <summary>
        /// For each module, adds a UsbHardwareSetting for every USB hardware id the configuration
        /// offers but the module does not yet list. Settings for ids that are no longer offered are
        /// kept.
        /// </summary>
        private void AddMissingHardware()
        {
            foreach (KeyValuePair<ModuleId, IModuleSetting> moduleSettingPair in ModuleSettings)
            {
                IEnumerable<HardwareId> hardwareIds = configuration.GetAvailebelHardwareIds(moduleSettingPair.Key).Where(n => n.IsUSB());

                // The per-id check runs only when the counts differ. Example: a stored setting for
                // A against available ids A and B gives 1 against 2, so a setting for B is added.
                if (moduleSettingPair.Value.UsbHardwareSettings.Count != hardwareIds.Count())
                {
                    foreach (HardwareId hardwareId in hardwareIds)
                    {
                        if (moduleSettingPair.Value.UsbHardwareSettings.All(n => n.HardwareId != hardwareId))
                        {
                            var usbHardwareSetting = new UsbHardwareSetting(hardwareId);

                            moduleSettingPair.Value.UsbHardwareSettings.Add(usbHardwareSetting);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SuiteSetting" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="Standalone"></param>
        public SuiteSetting(IConfiguration configuration,bool Standalone)
        {
            // Only reads the file. Exceptions from Reload reach the caller, no defaults are
            // created and no change handlers are attached.
            this.configuration = configuration;

            Reload();
        }

        /// <summary>
        ///     Saves this instance.
        /// </summary>
        public void Save(bool raiseOnSavedEvent = false)
        {
            // Returns without writing when nothing is dirty, so repeated calls leave the file
            // untouched.
            if (!HasUnsavedSettings)
            {
                return;
            }

            // The path is joined with a backslash, which matches the path that Reload reads.
            Save(configuration.SettingsPath + "\\" + SettingsFileName + ".xml");
            // OnPropertyChanged for any name other than HasUnsavedSettings also sets
            // HasUnsavedSettings to true, so the flag is cleared again after it.
            OnPropertyChanged(nameof(PrintToFileSettings));
            HasUnsavedSettings = false;

            // Subscribers to OnSettingsSaved are notified only on request, and only after a write
            // has actually happened.
            if (raiseOnSavedEvent)
            {
                OnSettingsSaved();
            }
        }

        /// <summary>
        ///     Saves as.
        /// </summary>
        /// <param name="XmlPath">The XML path.</param>
        public void Save(string XmlPath)
        {
            // Builds a new document each time, so the whole file is rewritten. Unlike Save(bool),
            // this does not check HasUnsavedSettings. SaveToXml clears the own dirty flag as a
            // side effect.
            document = XmlHelper.CreateDocument(SettingsFileName);
            SaveToXml(document.DocumentElement);
            document.Save(XmlPath);
        }

        /// <summary>
        ///     Reloads this instance.
        /// </summary>
        public void Reload()
        {
            // Merges into the current state: module settings already in the dictionary are
            // reloaded in place rather than replaced.
            document = XmlHelper.Load(configuration.SettingsPath + "\\" + SettingsFileName + ".xml");
            LoadFromXml(document.DocumentElement);
        }

        /// <summary>
        /// Settingses the changed delegate.
        /// </summary>
        public event SettingsSavedDelegate OnSettingsSaved = () => { };

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Copies from.
        /// </summary>
        /// <param name="source">The source.</param>
        public void CopyFrom(ISuiteSettings source)
        {
            // Copies by serialising the source into a temporary document and loading that document
            // here. The source must be a SuiteSetting or the cast throws, and SaveToXml clears the
            // source's own unsaved flag.
            var doc = XmlHelper.CreateDocument(SettingsFileName);

            ((SuiteSetting)source).SaveToXml(doc.DocumentElement);

            LoadFromXml(doc.DocumentElement);
        }

        /// <summary>
        ///     Gets the module setting.
        /// </summary>
        /// <param name="moduleId">The module identifier.</param>
        /// <returns></returns>
        public IModuleSetting GetModuleSetting(ModuleId moduleId)
        {
            // A missing module gets a new ModuleSetting. Its ModuleId is left at the default and
            // no PropertyChanged or USB handler is attached, so its changes count only through the
            // HasUnsavedSettings getter.
            if (!moduleSettings.ContainsKey(moduleId))
            {
                IModuleSetting newSetting = new ModuleSetting();

                moduleSettings.Add(moduleId, newSetting);
            }

            return moduleSettings[moduleId];
        }

        /// <summary>
        ///     Clones this instance.
        /// </summary>
        public object Clone()
        {
            // The new instance first runs the full constructor, which reads the settings file from
            // disk or creates defaults. It is then overwritten with this instance's state through
            // an XML round trip. Because LoadFromXml merges, modules known only to the copy loaded
            // from file remain in the clone.
            var setting = new SuiteSetting(configuration);
            var doc = XmlHelper.CreateDocument(SettingsFileName);
            SaveToXml(doc.DocumentElement);
            setting.LoadFromXml(doc.DocumentElement);

            return setting;
        }

        /// <summary>
        ///     Loads the XML.
        /// </summary>
        /// <param name="root">The root.</param>
        private void LoadFromXml(XmlElement root)
        {
            // Fields assigned directly raise no event. Values assigned through properties, such as
            // SetTimeOnHardware and Password, raise PropertyChanged and mark the instance unsaved
            // until the reset at the end.
            language = XmlHelper.ReadValue(root, "Language", "en");
            SetTimeOnHardware = XmlHelper.ReadValue(root, "SetTimeOnHardware", true);

            XmlElement element = XmlHelper.SelectSingleNode(root, "Password");
            if (element != null)
            {
                Password = element.InnerText;
            }

            element = XmlHelper.SelectSingleNode(root, "Region");
            if (element != null)
            {
                // Enum.Parse throws for a name that is not in RegionCode. A missing Region element
                // keeps the current value.
                region = (RegionCode)Enum.Parse(typeof(RegionCode), element.InnerText);
            }

            _disableRemHitSwitchBox = XmlHelper.ReadValue(root, "DisableRemHitSwitchBox", true);
            LoadPrintToFileSettings(root);
            element = XmlHelper.SelectSingleNode(root, "StartupModule");

            // StartupModule is required. If the element is missing, element is null and this line
            // throws, and the main constructor then falls back to default settings.
            startupModule = (ModuleId)Enum.Parse(typeof(ModuleId), element.InnerText);

            enableBluetooth = XmlHelper.ReadValue(root, "EnableBluetooth", false);
            enableQuickTransfer = XmlHelper.ReadValue(root, "EnableQuickTransfer", false);
            saveDatabaseReport = XmlHelper.ReadValue(root, "SaveDatabaseReport", true);

            testerSetting.LoadFromXml(XmlHelper.SelectSingleNode(root, "TesterSettings"));

            // A missing ModuleSettings element yields no modules rather than an error. Every child
            // must be an element, otherwise the cast throws.
            foreach (XmlElement moduleElement in XmlHelper.SelectSingleNode(root, "ModuleSettings")?.ChildNodes.Cast<XmlElement>() ??
                                     Enumerable.Empty<XmlElement>())
            {
                // Loads into a throwaway ModuleSetting only to learn its ModuleId. An existing
                // entry then reads the same element again, so its object and handlers are kept.
                var loadedSetting = new ModuleSetting();
                loadedSetting.LoadFromXml(moduleElement);
                if (moduleSettings.ContainsKey(loadedSetting.ModuleId))
                {
                    moduleSettings[loadedSetting.ModuleId].LoadFromXml(moduleElement);
                }
                else
                {
                    moduleSettings.Add(loadedSetting.ModuleId, loadedSetting);
                    loadedSetting.PropertyChanged += ModuleSettingOnPropertyChanged;
                }
            }

            // The Diagnostic suite always gets a TipStationAuto module. When the file has none, it
            // is built from the available hardware.
            if (configuration.SuiteId == SuiteID.Diagnostic && !moduleSettings.ContainsKey(ModuleId.TipStationAuto))
            {
                var moduleSetting = new ModuleSetting();

                moduleSetting.ModuleId = ModuleId.TipStationAuto;

                // How hardware is chosen: if any USB id exists, USB only is used, the first legacy
                // id (if any) is kept as the selected legacy hardware, and each USB id gets a
                // setting. Otherwise, if any id exists, the first one is used as legacy hardware.
                // With no ids at all, no hardware is used.
                if (configuration.GetAvailebelHardwareIds(ModuleId.TipStationAuto).Any(n => n.IsUSB()))
                {
                    moduleSetting.HardwareTypeToUse = HardwareType.USBOnly;

                    moduleSetting.SelectedLegacyHardware = configuration.GetAvailebelHardwareIds(ModuleId.TipStationAuto)
                                                    .FirstOrDefault(n => n.IsLegacy());

                    foreach (UsbHardwareSetting usbHardwareSetting in configuration.GetAvailebelHardwareIds(ModuleId.TipStationAuto).Where(n => n.IsUSB())
                                    .Select(n => new UsbHardwareSetting(n)).ToList())
                    {
                        moduleSetting.UsbHardwareSettings.Add(usbHardwareSetting);
                    }
                }
                else if (configuration.GetAvailebelHardwareIds(ModuleId.TipStationAuto).Any())
                {
                    moduleSetting.HardwareTypeToUse = HardwareType.LegacyOnly;
                    moduleSetting.SelectedLegacyHardware = configuration.GetAvailebelHardwareIds(ModuleId.TipStationAuto).FirstOrDefault();
                }
                else
                {
                    moduleSetting.HardwareTypeToUse = HardwareType.NoHardware;
                }

                moduleSettings.Add(ModuleId.TipStationAuto, moduleSetting);
                moduleSetting.PropertyChanged += ModuleSettingOnPropertyChanged;
            }

            // Standalone Database Settings.
            var standalonedatabaseElement = XmlHelper.SelectSingleNode(root, "StandAloneDatabaseSettings");
            // Once ClientDataFolder exists, the whole InnerText of the parent element is taken.
            // When ClientDataFolder is its only child, that is the folder text, and an empty value
            // keeps the default path.
            if (standalonedatabaseElement != null && XmlHelper.SelectSingleNode(standalonedatabaseElement, "ClientDataFolder") != null)
            {
                clientDataPath = standalonedatabaseElement.InnerText;
            }

            RememberWindowPosition = XmlHelper.ReadValue(root, "RememberWindowPosition", true);
            DefaultEarSide = XmlHelper.ReadValue(root, "DefaultEarSide", EarSide.Left);
            // Resets only the own flag. Dirty flags that tester or module settings set while
            // loading still show through the getter.
            HasUnsavedSettings = false;
        }

        /// <summary>
        /// Updates the current PrintToFileSettings object in place. Missing values fall back to
        /// disabled output, the user's Personal folder and a # delimiter.
        /// </summary>
        private void LoadPrintToFileSettings(XmlElement root)
        {
            PrintToFileSettings.Enabled = XmlHelper.ReadValue(root, "PrintToFileEnable", false);
            PrintToFileSettings.OpenAfterCreation = XmlHelper.ReadValue(root, "PrintToFileOpenAfterCreation", false);
            PrintToFileSettings.Path = XmlHelper.ReadValue(root, "PrintFilePath", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // Save writes the delimiter wrapped in colons, so # is stored as :#:. The value read
            // back passes through RemoveInvalidFileNameChars.
            PrintToFileSettings.FileNameDelimiter = Tools.RemoveInvalidFileNameChars(XmlHelper.ReadValue(root, "FileNameDelimiter", "#"));

            var fileNameConfig = new List<Tuple<HL7FieldSelections, int>>();
            XmlElement fileNameXml = XmlHelper.SelectSingleNode(root, "FileNameConfig");
            if (fileNameXml != null)
            {
                
                foreach (var namePart in fileNameXml.ChildNodes)
                {
                    var namePartXml = namePart as XmlElement;
                    if (namePartXml != null)
                    {
                        // Each child element names an HL7FieldSelections member, and its first
                        // attribute holds the maximum length of that file-name part. Non-element
                        // children are skipped. An unknown name or a non-numeric value throws.
                        Tuple<HL7FieldSelections, int> tuple = new Tuple<HL7FieldSelections, int>((HL7FieldSelections)Enum.Parse(typeof(HL7FieldSelections), namePartXml.Name), Convert.ToInt32(namePartXml.Attributes[0].Value));
                        fileNameConfig.Add(tuple);
                    }
                }
                PrintToFileSettings.FileNameConfig = fileNameConfig;
            }
            else
            {
                // Without a FileNameConfig element, the library's default configuration is used.
                // An empty element gives an empty list instead.
                PrintToFileSettings.FileNameConfig = ZALNERO.Common.PrintWizard.GeneralPrintElements.Data.PrintToFileSettings.DefaultFileNameConfig;
            }
            
        }

        /// <summary>
        ///     Saves to XML.
        /// </summary>
        /// <param name="root">The root.</param>
        private void SaveToXml(XmlElement root)
        {
            // Element names here must match those read in LoadFromXml and LoadPrintToFileSettings.
            // If only one side is renamed, the value falls back to its default when loaded, or,
            // for StartupModule, loading fails.
            XmlHelper.AddElement(root, "Language", language);
            XmlHelper.AddElement(root, "SetTimeOnHardware", SetTimeOnHardware.ToString().ToLower());
            XmlHelper.AddElement(root, "Password", Password);
            XmlHelper.AddElement(root, "Region", region.ToString());

            XmlHelper.AddElement(root, "DisableRemHitSwitchBox", _disableRemHitSwitchBox.ToString().ToLower());

            XmlHelper.AddElement(root, "StartupModule", startupModule.ToString());

            XmlHelper.AddElement(root, "EnableBluetooth", enableBluetooth.ToString());
            XmlHelper.AddElement(root, "EnableQuickTransfer", enableQuickTransfer.ToString());
            XmlHelper.AddElement(root, "SaveDatabaseReport", saveDatabaseReport.ToString());

            XmlHelper.AddElement(root, "PrintToFileEnable", PrintToFileSettings.Enabled.ToString().ToLower());
            XmlHelper.AddElement(root, "PrintToFileOpenAfterCreation", PrintToFileSettings.OpenAfterCreation.ToString().ToLower());
            XmlHelper.AddElement(root, "PrintFilePath", PrintToFileSettings.Path);

            XmlHelper.AddElement(root, "FileNameDelimiter", ":" + PrintToFileSettings.FileNameDelimiter + ":");
            XmlElement fileNameXml = XmlHelper.AddElement(root, "FileNameConfig");

            foreach (Tuple<HL7FieldSelections, int> tuple in PrintToFileSettings.FileNameConfig)
            {
                // The enum name becomes the element name, which LoadPrintToFileSettings parses
                // back with Enum.Parse.
                var namePartXml = XmlHelper.AddElement(fileNameXml, tuple.Item1.ToString());
                XmlHelper.AddAttribute(namePartXml, "FileComponentMaxLength", tuple.Item2.ToString());
            }


            TesterSetting.SaveToXml(XmlHelper.AddElement(root, "TesterSettings"));

            var moduleSettingsElement = XmlHelper.AddElement(root, "ModuleSettings");
            foreach (IModuleSetting setting in moduleSettings.Values)
            {
                setting.SaveToXml(moduleSettingsElement);
            }

            // Standalone database settings.
            var standalonedatabaseElement = XmlHelper.AddElement(root, "StandAloneDatabaseSettings");
            // The raw field is written, so an empty path stays empty in the file and keeps
            // following the configured settings path.
            XmlHelper.AddElement(standalonedatabaseElement, "ClientDataFolder", clientDataPath);

            XmlHelper.AddElement(root, "RememberWindowPosition", RememberWindowPosition.ToString().ToLower());
            XmlHelper.AddElement(root, "DefaultEarSide", DefaultEarSide.ToString());
            // Clears the own flag of whichever instance is serialised, including the source in
            // Clone and CopyFrom.
            HasUnsavedSettings = false;
        }


        /// <summary>
        ///     Creates the default settings.
        /// </summary>
        private void CreateDefault()
        {
            // Makes sure the settings folder exists so that the following Save can write the file.
            // The startup module becomes the first available module, and First throws if there are
            // none.
            if (!System.IO.Directory.Exists(configuration.SettingsPath))
            {
                System.IO.Directory.CreateDirectory(configuration.SettingsPath);
            }

            // Use the first module as the default startup module for the TestBox stations...
            startupModule = configuration.AvailableModuleIds.First();
            // Goes through the property, so unless the new object equals the old one, this raises
            // PropertyChanged and marks the instance unsaved. That lets the constructor's Save
            // write the defaults.
            PrintToFileSettings = new PrintToFileSettings();

            // For these two suites, the existing module settings are left as they are and not
            // rebuilt.
            if (configuration.SuiteId == SuiteID.DiagnosticTestBox || configuration.SuiteId == SuiteID.DiagnosticFF)
            {
                return;
            }
            // Handlers are detached before the dictionary is cleared, so the discarded module
            // settings stop reporting into this instance.
            foreach (var moduleSetting in moduleSettings.Values)
            {
                moduleSetting.PropertyChanged -= ModuleSettingOnPropertyChanged;
            }

            moduleSettings.Clear();

            foreach (ModuleId moduleId in configuration.AvailableModuleIds.SkipFakeModules())
            {
                var setting = new ModuleSetting();
                setting.ModuleId = moduleId;

                // TeenNOAH starts disabled, while every other module keeps the ModuleSetting
                // default.
                if (moduleId == ModuleId.TeenNOAH)
                {
                    setting.IsEnabled = false;
                }

                // Uses the same hardware choice as TipStationAuto in LoadFromXml: USB first, then
                // the first available id as legacy hardware, and otherwise no hardware.
                if (configuration.GetAvailebelHardwareIds(moduleId).Any(n => n.IsUSB()))
                {
                    setting.HardwareTypeToUse = HardwareType.USBOnly;

                    setting.SelectedLegacyHardware = configuration.GetAvailebelHardwareIds(moduleId).FirstOrDefault(n => n.IsLegacy());

                    foreach (UsbHardwareSetting usbHardwareSetting in
                        configuration.GetAvailebelHardwareIds(moduleId).Where(n => n.IsUSB()).Select(n => new UsbHardwareSetting(n)).ToList())
                    {
                        setting.UsbHardwareSettings.Add(usbHardwareSetting);
                    }
                }
                else if (configuration.GetAvailebelHardwareIds(moduleId).Any())
                {
                    setting.HardwareTypeToUse = HardwareType.LegacyOnly;
                    setting.SelectedLegacyHardware = configuration.GetAvailebelHardwareIds(moduleId).FirstOrDefault();
                }
                else
                {
                    setting.HardwareTypeToUse = HardwareType.NoHardware;
                }

                moduleSettings.Add(moduleId, setting);
                setting.PropertyChanged += ModuleSettingOnPropertyChanged;
            }
        }

        /// <summary>
        /// Fires of the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">The property that wants to inform that its value have been changed</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Every change except one to HasUnsavedSettings marks the instance dirty. The
            // exclusion stops the setter and this method from calling each other endlessly.
            if (propertyName != nameof(HasUnsavedSettings))
            {
                HasUnsavedSettings = true;
            }

            // Listeners receive the event after the dirty flag has already been set.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ModuleSettingOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Passes on only a module becoming dirty. A module clearing its flag does not clear
            // this instance's own flag.
            if (propertyChangedEventArgs.PropertyName == nameof(HasUnsavedSettings) && ((ModuleSetting)sender).HasUnsavedSettings)
            {
                HasUnsavedSettings = true;
            }
        }

        /// <summary>
        /// Applies the same rule to the tester setting, which the main constructor subscribes.
        /// </summary>
        private void TesterSettingOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(HasUnsavedSettings) && ((SuiteTesterSetting)sender).HasUnsavedSettings)
            {
                HasUnsavedSettings = true;
            }
        }

        /// <summary>
        /// Keeps a USB device's Enabled state the same across modules. When one module changes a
        /// device setting, every other module that holds a setting with the same HardwareId copies
        /// its Enabled value. Example: enabling hardware H in module X also sets Enabled to true
        /// for H in module Y.
        /// </summary>
        private void moduleSetting_UsbHardwareSettingChanged(ModuleId moduleId, IUsbHardwareSetting usbHardwareSetting)
        {
            foreach (IModuleSetting setting in moduleSettings.Values.Where(s => s.ModuleId != moduleId))
            {
                IUsbHardwareSetting sameHardwareSetting = setting.UsbHardwareSettings.FirstOrDefault(set => set.HardwareId == (usbHardwareSetting).HardwareId);

                if (sameHardwareSetting != null)
                {
                    sameHardwareSetting.Enabled = usbHardwareSetting.Enabled;
                }
            }
        }

	}

    
}
