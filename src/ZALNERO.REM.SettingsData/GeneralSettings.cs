/*
 * Holds the REM module's settings in one shared object and moves them between XML files and
 * properties. LoadSettings must run first. It records the data path, then reads
 * FactorySettings.xml and UserSettings.xml from its Rem folder through ReadSettings, so user
 * values override factory values, and then reads the region from SuiteSettings.xml. SaveSettings,
 * SaveOnTopModeScreenSettings and the LastActiveProtocol setter each reload the user file, patch
 * their own elements in that document and write it back through SaveREMSettingsFile. Elements they
 * do not touch keep whatever is on disk. HasLicense, GetShortcut and GetShowAdvancedSettings
 * answer queries from the loaded state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using REMCommon;
using REMCommon.Overlay;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// The constructor is private, so the only instance is the one reached through Instance, and
    /// every reader shares the same property values.
    /// </summary>
    public class GeneralSettings
    {
        /// <summary>
        /// Read from the ProtectSettings element and written back by SaveSettings; the class has no
        /// public accessor for it.
        /// </summary>
        private bool protectSettings;
        private static GeneralSettings instance;

        /// <summary>
        /// A backing field, so that ReadSettings can set the value without going through the
        /// property setter, which would write the user file while it is still being loaded.
        /// </summary>
        private Guid lastActiveProtocol = Guid.Empty;

        /// <summary>
        /// Stays empty until LoadSettings stores the path it was given; every settings file path is
        /// built from it, so paths built before LoadSettings lack the data folder.
        /// </summary>
        private string applicationDataPath = "";
        /// <summary>
        /// Fallback sound folder computed by LoadSettings; ReadSettings switches to it when the
        /// stored SoundFileFolder no longer exists.
        /// </summary>
        private string defaultSoundFileFolder = "";

        /// <summary>
        /// Set only by LoadSuiteSettings; stays NoRegion when SuiteSettings.xml is absent, has no
        /// SelectedRegion, or its text can't be converted.
        /// </summary>
        private RegionCode selectedRegion = RegionCode.NoRegion;

        /// <summary>
        /// Stored in XML as its integer value, not its name, and read back with XmlConvert.ToInt32.
        /// </summary>
        public IconItems IconState { get; set; } = IconItems.Undefined;

        public string SoundFileFolder { get; set; } = "";

        public REMCommon.Loudspeaker InsituLoudspeaker { get; set; } = REMCommon.Loudspeaker.ID16;

        public REMCommon.Loudspeaker TestBoxLoudspeaker { get; set; } = REMCommon.Loudspeaker.ID16;

        public EarSide InsituHeadset { get; set; } = EarSide.Right;

        /// <summary>
        /// Saved as WarbleModulationFrequency; ReadSettings raises any stored value at or below
        /// zero to 0.1.
        /// </summary>
        public double ModulationRate { get; set; } = 25;

        public double FrequencyDeviation { get; set; } = 3;

        /// <summary>
        /// Only ReadSettings sets this; SaveSettings does not write it back.
        /// </summary>
        public bool BothEarMeasurementEnabled { get; private set; } = true;

        public XYPoint OnTopModeScreenLocation { get; set; } = new XYPoint(0, 0);
        /// <summary>
        /// Default size; ReadSettings replaces it with 892 by 676 when RunAsDualScreen is on and
        /// the file being read stores no size.
        /// </summary>
        public XYPoint OnTopModeScreenSize { get; set; } = new XYPoint(598, 676);

        /// <summary>
        /// Each point is stored as an nHLeHLValue element with X and Y children; a file that
        /// contains an nHLeHL element replaces the whole list rather than adding to it.
        /// </summary>
        public List<XYPoint> Correction_nHLeHL { get; set; } = new List<XYPoint>();

        public bool AlwaysShowProbeSelection { get; set; } = true;

        /// <summary>
        /// ReadSettings and SaveSettings hand it the Settings element so it can load and store its
        /// own part of the file.
        /// </summary>
        public OverlayManager OverlayManager { get; set; } = new OverlayManager();

        public bool ShowMessageOnBothEarsSelected { get; set; } = true;
        
        public bool ShowFMTransparencySetupGuide { get; set; } = true;
        /// <summary>
        /// Sizes Shortcuts to the number of ShortcutType names and fills every slot with an empty
        /// string before the F-key defaults are assigned, so types without a default return an
        /// empty string from GetShortcut instead of null.
        /// </summary>
        private GeneralSettings()
        {
            UseLineOutput = false;

            // Indexing Shortcuts by (int)ShortcutType assumes the enum values run from zero to one
            // less than this count; a value outside that range throws IndexOutOfRangeException.
            int shortcutTypes = Enum.GetNames(typeof(ShortcutType)).Length;
            Shortcuts = new string[shortcutTypes];
            for (int i = 0; i < Shortcuts.Length; i++)
            {
                Shortcuts[i] = "";
            }
            Shortcuts[(int)ShortcutType.Next] = "F2";
            Shortcuts[(int)ShortcutType.Highlight] = "F3";
            Shortcuts[(int)ShortcutType.RecordingMethod0_5_dB] = "F5";
            Shortcuts[(int)ShortcutType.RecordingMethod1_0_dB] = "F6";
            Shortcuts[(int)ShortcutType.RecordingMethod2_0_dB] = "F7";
            Shortcuts[(int)ShortcutType.RecordingMethod5_0_dB] = "F8";
            Shortcuts[(int)ShortcutType.RecordingMethod10_dB] = "F9";
            Shortcuts[(int)ShortcutType.RecordingMethodFixedTones] = "F10";
            Shortcuts[(int)ShortcutType.RecordingMethodContinuousFrequencySweep] = "F11";
            Shortcuts[(int)ShortcutType.RecordingMethodMaximumOutput] = "F12";
        }

        /// <summary>
        /// Singleton.
        /// </summary>
        public static GeneralSettings Instance
        {
            get
            {
                // Created on the first read; every later read returns the same object.
                if (instance == null)
                {
                    instance = new GeneralSettings();
                }
                return instance;
            }
        }

        /// <summary>
        /// This and the next three properties return fixed values that are never read from or saved
        /// to a settings file.
        /// </summary>
        public int NumberOfFFTsForNoise 
        { 
            get { return 30; }
        }

        public double BatteryVoltage
        {
            get { return 1.3; }
        }

        public double LinearizationLevel
        {
            get { return 70.0; }
        }

        public double BatteryImpedance
        {
            get { return 1.0; }
        }

        // Settings loaded/saved from/to USER-xml-file:
        public bool UseLineOutput { get; set; }
        public bool ShowWarning { get; set; }
        public bool AutoColor { get; set; }
        public XmlElement ReportTemplatesElement { get; set; }
        public bool ShowAdvancedGridlines { get; set; }
        public Guid LastActiveProtocol
        {
            get { return lastActiveProtocol; }
            set
            {
                // Guid.Empty is ignored: the stored value stays and no file is touched. Any other
                // value is stored and written at once into the user file's LastActiveProtocol
                // element, so it persists even without a later SaveSettings.
                if (value != Guid.Empty)
                {
                    lastActiveProtocol = value;

                    XmlDocument xmlDoc;
                    // Load user-xml file:
                    xmlDoc = LoadREMSettingsFile(true);

                    try
                    {
                        // If the user file has no LastActiveProtocol element, the field still
                        // changes but nothing is written for it, and the document is saved as
                        // loaded.
                        XmlElement xmlUser = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings/LastActiveProtocol");
                        if (xmlUser != null)
                        {
                            xmlUser.InnerXml = lastActiveProtocol.ToString();
                        }
                    }
                    catch (FileNotFoundException e)
                    {
                        // Rethrown as a plain Exception that carries only the message, so callers
                        // can't catch FileNotFoundException or IOException by type.
                        throw new Exception(e.Message);
                    }

                    try
                    {
                        SaveREMSettingsFile(xmlDoc);
                    }
                    catch (IOException e)
                    {
                        throw new Exception(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// ReadSettings sets this to the Common\REMSoundfiles folder under the parent of the data
        /// path. It is empty when that folder is missing or its .wav files can't be listed.
        /// </summary>
        public string ICRAFileFolder { get; private set; }

        /// <summary>
        /// A fixed value, not taken from any settings file.
        /// </summary>
        public bool SupportAutoCalculation
        {
            get { return false; }
        }

        /// <summary>
        /// Only ReadSettings sets this; when it is on, it also changes the default
        /// OnTopModeScreenSize there.
        /// </summary>
        public bool RunAsDualScreen { get;  private set; }

        /// <summary>
        /// Writes only the on-top window location and size into the user file, creating the
        /// OnTopModeWindowPosition, Location and Size elements when the file lacks them. The values
        /// come from OnTopModeScreenLocation and OnTopModeScreenSize.
        /// </summary>
        public void SaveOnTopModeScreenSettings()
        {
            // Load user-xml file:
            XmlDocument xmlDoc;
            xmlDoc = LoadREMSettingsFile(true);
            XmlElement xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings/OnTopModeWindowPosition");

            //For safe- to make sure the XML file is not the old one without the "OnTopModeWindowPosition" element.
            // Will be the same as a null return from the previous statement.
            if (xmlSettings == null)
            {
                xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings");
                // When no HiddenStimulusTypes element exists, InsertAfter receives a null
                // reference node and places the new element at the start of Settings.
                xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "OnTopModeWindowPosition"), XmlHelper.SelectSingleNode(xmlSettings, "HiddenStimulusTypes"));
                // Selected again by path so the code below works on the element as it now sits in
                // the document.
                xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings/OnTopModeWindowPosition");
            }

            if (XmlHelper.SelectSingleNode(xmlSettings, "Location") == null)
            {
                XmlElement xmlLocation = XmlHelper.AddElement(xmlSettings, "Location");
                XmlHelper.AddElement(xmlLocation, "X", XmlConvert.ToString(OnTopModeScreenLocation.X));
                XmlHelper.AddElement(xmlLocation, "Y", XmlConvert.ToString(OnTopModeScreenLocation.Y));
            }
            else
            {
                // Emptying the existing Location before adding children leaves it with exactly one
                // X and one Y, rather than piling up old and new pairs.
                XmlElement xmlLocation = XmlHelper.SelectSingleNode(xmlSettings, "Location");
                //First, clear the current values
                xmlLocation.RemoveAll();
                XmlHelper.AddElement(xmlLocation, "X", XmlConvert.ToString(OnTopModeScreenLocation.X));
                XmlHelper.AddElement(xmlLocation, "Y", XmlConvert.ToString(OnTopModeScreenLocation.Y));
            }

            //For safe- to make sure the XML file is not the old one without the "OnTopModeWindowPosition" element.
            // Will be the same as a null return from the previous statement.
            xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings/OnTopModeWindowPosition");
            if (xmlSettings == null)
            {
                xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings");
                xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "OnTopModeWindowPosition"), XmlHelper.SelectSingleNode(xmlSettings, "HiddenStimulusTypes"));
                xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings/OnTopModeWindowPosition");
            }

            // Size is handled the same way as Location: created with X and Y when absent,
            // otherwise emptied and refilled.
            if (XmlHelper.SelectSingleNode(xmlSettings, "Size") == null)
            {
                XmlElement xmlSize = XmlHelper.AddElement(xmlSettings, "Size");
                XmlHelper.AddElement(xmlSize, "X", XmlConvert.ToString(OnTopModeScreenSize.X));
                XmlHelper.AddElement(xmlSize, "Y", XmlConvert.ToString(OnTopModeScreenSize.Y));
            }
            else
            {
                XmlElement xmlSize = XmlHelper.SelectSingleNode(xmlSettings, "Size");
                //First, clear the current values
                xmlSize.RemoveAll();
                XmlHelper.AddElement(xmlSize, "X", XmlConvert.ToString(OnTopModeScreenSize.X));
                XmlHelper.AddElement(xmlSize, "Y", XmlConvert.ToString(OnTopModeScreenSize.Y));
            }
            // Saves the whole reloaded document, so every other user setting keeps the value it
            // has on disk, not the value of the in-memory property.
            SaveREMSettingsFile(xmlDoc);
        }

        public RecordingMethod MaximumSweepResolution { get; set; }
        public RecordingMethod DefaultSweepResolution { get; set; }

        /// <summary>
        /// The array reference can't be replaced, but callers can change its slots.
        /// </summary>
        public string[] Shortcuts { get; }

        // Licensed features
        public bool HasREMLicense { get; set; }
        /// <summary>
        /// HasLicense combines these three flags per test type.
        /// </summary>
        public bool HasVSPMLicense { get; set; }
        public bool HasREHATLicense { get; set; }

        /// <summary>
        /// Must run before any save or any use of the LastActiveProtocol setter, because it sets
        /// the folder under which all settings files are found. It returns true whenever it
        /// finishes; failures surface as exceptions from loading or parsing, never as false.
        /// </summary>
        public bool LoadSettings(string dataPath)
        {
            applicationDataPath = dataPath;

            // The trailing backslash is removed only to compute the default sound folder;
            // applicationDataPath keeps it. For X:\A\B\ the trimmed path is X:\A\B and its parent
            // X:\A, giving X:\A\Common\REMSoundfiles\Custom sound files.
            if (dataPath.EndsWith("\\"))
            {
                dataPath = dataPath.Remove(dataPath.LastIndexOf('\\'));
            }
            defaultSoundFileFolder = Path.GetDirectoryName(dataPath) + "\\Common\\REMSoundfiles\\Custom sound files";
            // Factory values are applied first and user values second, so any element present in
            // the user file overrides the factory one. Optional elements missing from the user
            // file leave the factory value in place.
            XmlDocument xmlDoc;
            // Load factory-xml file:
            xmlDoc = LoadREMSettingsFile(false);

            // Read all settings from factory-xml file:
            ReadSettings(xmlDoc);

            // Load user-xml file:
            xmlDoc = LoadREMSettingsFile(true);
            // Read all settings from user-xml file:
            ReadSettings(xmlDoc);

            // The region comes from SuiteSettings.xml directly in the data folder, not from the
            // Rem subfolder.
            LoadSuiteSettings();

            return true;
        }

        /// <summary>
        /// Any failure, including SelectedRegion text that Enum.Parse can't convert, is swallowed
        /// and sets the region to NoRegion, so a bad suite file never stops LoadSettings.
        /// </summary>
        private void LoadSuiteSettings()
        {

            try
            {
                // Read all settings from Suite's Settings file:
                XmlDocument xmlDocSuite = new XmlDocument();
                // A missing suite file leaves selectedRegion at its current value.
                if (File.Exists(applicationDataPath + "\\SuiteSettings.xml"))
                {
                    xmlDocSuite.Load(applicationDataPath + "\\SuiteSettings.xml");
                    XmlElement xmlElementSelectedRegion = XmlHelper.SelectSingleNode(xmlDocSuite.DocumentElement, "SelectedRegion");
                    if (xmlElementSelectedRegion != null)
                    {
                        selectedRegion = (RegionCode)Enum.Parse(typeof(RegionCode), xmlElementSelectedRegion.InnerText);
                    }
                }
            }
            catch
            {
                selectedRegion = RegionCode.NoRegion;
            }
        }

        /// <summary>
        /// Copies the in-memory properties into the Settings element of a freshly loaded user file
        /// and saves the file. If the file has no Settings element, the document is written back
        /// unchanged. It can also clear SoundFileFolder itself when that folder is gone or can't be
        /// read.
        /// </summary>
        public void SaveSettings()
        {
            XmlDocument xmlDoc;
            // Load user-xml file:
            xmlDoc = LoadREMSettingsFile(true);

            try
            {
                XmlElement xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings");
                if (xmlSettings != null)
                {
                    // Each element is rebuilt from the current value and put in the old element's
                    // place, which keeps the element order of the file.
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "WarbleModulationFrequency", XmlConvert.ToString(ModulationRate)),
                        XmlHelper.SelectSingleNode(xmlSettings, "WarbleModulationFrequency"));
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "WarbleFrequencyDeviation", XmlConvert.ToString(FrequencyDeviation)),
                        XmlHelper.SelectSingleNode(xmlSettings, "WarbleFrequencyDeviation"));
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "InsituHeadset", InsituHeadset.ToString()),
                        XmlHelper.SelectSingleNode(xmlSettings, "InsituHeadset"));
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "InsituLoudspeaker", InsituLoudspeaker.ToString()),
                        XmlHelper.SelectSingleNode(xmlSettings, "InsituLoudspeaker"));
                    if (XmlHelper.SelectSingleNode(xmlSettings, "TestboxLoudspeaker") == null)
                    {
                        // A file without TestboxLoudspeaker gets the new element placed right
                        // after InsituLoudspeaker.
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "TestboxLoudspeaker", TestBoxLoudspeaker.ToString()),
                            XmlHelper.SelectSingleNode(xmlSettings, "InsituLoudspeaker"));
                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "TestboxLoudspeaker", TestBoxLoudspeaker.ToString()),
                            XmlHelper.SelectSingleNode(xmlSettings, "TestboxLoudspeaker"));
                    }
                    // Booleans are lower-cased because XmlConvert.ToBoolean in ReadSettings
                    // accepts true, false, 1 and 0, but not the True or False that bool.ToString
                    // returns.
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "UseLineOutput", UseLineOutput.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xmlSettings, "UseLineOutput"));
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "ShowNoiseWarning", ShowWarning.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xmlSettings, "ShowNoiseWarning"));
                    // The property value saved here is kept current by ReadSettings and by the
                    // setter.
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "LastActiveProtocol", LastActiveProtocol.ToString()),
                        XmlHelper.SelectSingleNode(xmlSettings, "LastActiveProtocol"));
                    // The folder is checked before saving. A missing folder, or one whose .wav
                    // files can't be listed, is saved as empty, and the property itself is cleared
                    // too.
                    if (!Directory.Exists(SoundFileFolder))
                    {
                        SoundFileFolder = "";
                    }
                    else 
                    {
                        try
                        {
                            Directory.GetFiles(SoundFileFolder, "*.wav");
                        }
                        catch (Exception)
                        {
                            SoundFileFolder = "";
                        }
                    }

                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "SoundFileFolder", SoundFileFolder),
                        XmlHelper.SelectSingleNode(xmlSettings, "SoundFileFolder"));
                    
                    // protectSettings is written back as it was read, since nothing else in the
                    // class changes it.
                    xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "ProtectSettings", protectSettings.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xmlSettings, "ProtectSettings"));
                    if (XmlHelper.SelectSingleNode(xmlSettings, "ShowAdvancedGridlines ") == null)
                    {
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "ShowAdvancedGridlines", ShowAdvancedGridlines.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xmlSettings, "ProtectSettings"));

                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "ShowAdvancedGridlines", ShowAdvancedGridlines.ToString().ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "ShowAdvancedGridlines"));
                    }

                    if (XmlHelper.SelectSingleNode(xmlSettings, "IconState ") == null)
                    {
                        // Written as the integer value of the enum so ReadSettings can parse it
                        // with XmlConvert.ToInt32.
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "IconState", ((int) IconState).ToString()),
                        XmlHelper.SelectSingleNode(xmlSettings, "CurveLabelsMovable"));

                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "IconState", ((int) IconState).ToString()),
                            XmlHelper.SelectSingleNode(xmlSettings, "IconState"));
                    }

                    if (XmlHelper.SelectSingleNode(xmlSettings, "AutoColor ") == null)
                    {
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "AutoColor", AutoColor.ToString().ToLower()),
                        XmlHelper.SelectSingleNode(xmlSettings, "IconState"));

                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "AutoColor", AutoColor.ToString().ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "AutoColor"));
                    }

                    // ReportTemplatesElement belongs to the document read in ReadSettings.
                    // ImportNode makes a deep copy owned by xmlDoc, because a node from another
                    // XmlDocument can't be inserted directly.
                    XmlNode importedNode = xmlDoc.ImportNode(ReportTemplatesElement, true);
                    xmlSettings.ReplaceChild(importedNode, XmlHelper.SelectSingleNode(xmlSettings, "ReportTemplates"));

                    // The element is created if absent and then emptied, so the saved points are
                    // exactly the current list; an empty list leaves an empty nHLeHL element.
                    XmlElement nHLeHLXmlElement = XmlHelper.SelectSingleNode(xmlSettings, "nHLeHL");
                    if (nHLeHLXmlElement == null)
                    {
                        nHLeHLXmlElement = XmlHelper.AddElement(xmlSettings, "nHLeHL");
                    }
                    nHLeHLXmlElement.RemoveAll();
                    foreach (XYPoint CorrectionN_HLeHL in Correction_nHLeHL)
                    {
                        var valueElement = XmlHelper.AddElement(nHLeHLXmlElement, "nHLeHLValue");
                        XmlHelper.AddElement(valueElement, "X", XmlConvert.ToString(CorrectionN_HLeHL.X));
                        XmlHelper.AddElement(valueElement, "Y", XmlConvert.ToString(CorrectionN_HLeHL.Y));
                    }

                    if (XmlHelper.SelectSingleNode(xmlSettings, "AlwaysShowProbeSelection ") == null)
                    {
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "AlwaysShowProbeSelection", AlwaysShowProbeSelection.ToString().ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "nHLeHL"));

                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "AlwaysShowProbeSelection", AlwaysShowProbeSelection.ToString().ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "AlwaysShowProbeSelection"));
                    }

                    if (XmlHelper.SelectSingleNode(xmlSettings, "ShowFMTransparencySetupGuide ") == null)
                    {
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "ShowFMTransparencySetupGuide", ShowFMTransparencySetupGuide.ToString().ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "AlwaysShowProbeSelection"));

                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "ShowFMTransparencySetupGuide", ShowFMTransparencySetupGuide.ToString().ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "ShowFMTransparencySetupGuide"));
                    }

                    if (XmlHelper.SelectSingleNode(xmlSettings, "ShowMessageOnBothEarsSelected ") == null)
                    {
                        xmlSettings.InsertAfter(XmlHelper.AddElement(xmlSettings, "ShowMessageOnBothEarsSelected", ShowMessageOnBothEarsSelected.ToString(CultureInfo.InvariantCulture).ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "nHLeHL"));

                    }
                    else
                    {
                        xmlSettings.ReplaceChild(XmlHelper.AddElement(xmlSettings, "ShowMessageOnBothEarsSelected", ShowMessageOnBothEarsSelected.ToString(CultureInfo.InvariantCulture).ToLower()),
                            XmlHelper.SelectSingleNode(xmlSettings, "ShowMessageOnBothEarsSelected"));
                    }
                    // Hands the Settings element to OverlayManager.GetAsXML before the save below,
                    // so whatever it places there is written out as well.
                    OverlayManager.GetAsXML (xmlSettings);


                }
            }
            catch (FileNotFoundException e)
            {
                throw new Exception(e.Message);
            }
            try
            {
                // This runs even when no Settings element was found, which rewrites the file
                // without changes.
                SaveREMSettingsFile(xmlDoc);
            }
            catch (IOException e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Returns the slot at the type's integer value; the constructor comment explains the valid
        /// range.
        /// </summary>
        public string GetShortcut(ShortcutType shortcutType)
        {
            return Shortcuts[(int)shortcutType];
        }

        /// <summary>
        /// Probe types accept either the REM or the VSPM licence. The listed in-situ, FM,
        /// transparency and ProbePlus types need REM, the NoahLink types need VSPM and InsituHAAF
        /// needs REHAT. Any type not listed counts as unlicensed.
        /// </summary>
        public bool HasLicense(REMTestType testType)
        {
            switch (testType)
            {
                case REMTestType.ProbeMic:
                case REMTestType.Probe:
                    return HasREMLicense || HasVSPMLicense;
                case REMTestType.InsituLocal:
                case REMTestType.InsituMobile:
                case REMTestType.InsituUltraMobile:
                case REMTestType.BinauralInsituMobile:
                case REMTestType.InsituVideoMobile:
                case REMTestType.InsituMobileAdvanced:
                case REMTestType.InsituHAAFVideo:
                case REMTestType.WiredMobileFM:
                case REMTestType.WiredBinauralMobileFM:
                case REMTestType.InsituVideoMobileAdvanced:
                case REMTestType.StandAloneTransparencyTest:
                case REMTestType.ProbePlus:
                    return HasREMLicense;
                case REMTestType.NoahLink:
                case REMTestType.FrequencyModulatedNoahLink:
                    return HasVSPMLicense;
                case REMTestType.InsituHAAF:
                    return HasREHATLicense;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Applies one settings document to the properties, first for the factory file and then for
        /// the user file. An element whose lookup result is used without a null check is required:
        /// a null result makes the InnerText access throw NullReferenceException, which the catch
        /// below doesn't handle, and the remaining settings in that file are not applied. Elements
        /// behind a null check are optional and keep their earlier value when absent.
        /// </summary>
        private void ReadSettings(XmlDocument xmlDoc)
        {
            try
            {
                XmlElement xmlSettings = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/REMSettings/Settings");
                if (xmlSettings != null)
                {
                    // A stored 0 or -3 becomes 0.1, while 25 stays 25; FrequencyDeviation gets no
                    // such check.
                    ModulationRate = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlSettings, "WarbleModulationFrequency").InnerText);
                    if (ModulationRate <= 0)
                    {
                        ModulationRate = 0.1;
                    }

                    FrequencyDeviation = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlSettings, "WarbleFrequencyDeviation").InnerText);
                    // Enum names are matched case-sensitively, so the stored text must match the
                    // enum member's spelling exactly.
                    InsituHeadset = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(xmlSettings, "InsituHeadset").InnerText, false);
                    InsituLoudspeaker = (REMCommon.Loudspeaker)Enum.Parse(typeof(REMCommon.Loudspeaker), XmlHelper.SelectSingleNode(xmlSettings, "InsituLoudspeaker").InnerText);
                    if (XmlHelper.SelectSingleNode(xmlSettings, "TestboxLoudspeaker") != null)
                    {
                        TestBoxLoudspeaker = (REMCommon.Loudspeaker)Enum.Parse(typeof(REMCommon.Loudspeaker), XmlHelper.SelectSingleNode(xmlSettings, "TestboxLoudspeaker").InnerText);
                    }
                    UseLineOutput = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "UseLineOutput").InnerText);
                    ShowWarning = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "ShowNoiseWarning").InnerText);
                    string selectedFolder = XmlHelper.SelectSingleNode(xmlSettings, "SoundFileFolder").InnerText;
                    // Check whether selected folder exists. If not use default.
                    if (!Directory.Exists(selectedFolder))
                    {
                        // Selected folder does not exist
                        // Try to use default folder
                        if (!Directory.Exists(defaultSoundFileFolder))
                        {
                            SoundFileFolder = "";
                        }
                        else
                        {
                            SoundFileFolder = defaultSoundFileFolder;
                        }
                    }
                    else
                    {
                        SoundFileFolder = selectedFolder;
                    }
                    // A folder that exists but whose .wav files can't be listed (for example,
                    // access denied) is treated like a missing one; the file list itself is
                    // discarded.
                    if (SoundFileFolder != "")
                    {
                        try
                        {
                            Directory.GetFiles(SoundFileFolder, "*.wav");
                        }
                        catch (Exception)
                        {
                            SoundFileFolder = "";
                        }
                    }
                    bool runAsDualScreenSizeSetSomewhere;
                    // Location is read only when OnTopModeWindowPosition exists, and it must then
                    // contain Location with X and Y children.
                    if (XmlHelper.SelectSingleNode(xmlSettings, "OnTopModeWindowPosition") != null)
                    {
                        XmlElement xmlElemPoint = XmlHelper.SelectSingleNode(xmlSettings, "OnTopModeWindowPosition/Location");
                        OnTopModeScreenLocation = new XYPoint()
                            {
                                X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlElemPoint, "X").InnerText),
                                Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlElemPoint, "Y").InnerText)
                            };
                    }

                    // Tracks whether this file supplied a size. The flag is reset for each file,
                    // but RunAsDualScreen carries over from the factory read. A user file without
                    // Size therefore resets the size to 892 by 676 when dual screen is on, even if
                    // the factory file stored a size.
                    runAsDualScreenSizeSetSomewhere = false;
                    if (XmlHelper.SelectSingleNode(xmlSettings, "OnTopModeWindowPosition/Size") != null)
                    {
                        XmlElement xmlElemPoint = XmlHelper.SelectSingleNode(xmlSettings, "OnTopModeWindowPosition/Size");
                        OnTopModeScreenSize = new XYPoint()
                            {
                                X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlElemPoint, "X").InnerText),
                                Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xmlElemPoint, "Y").InnerText)
                            };
                        runAsDualScreenSizeSetSomewhere = true;
                    }

                    // Built from the unmodified applicationDataPath, with .. stepping up to its
                    // parent before Common.
                    ICRAFileFolder = applicationDataPath + "\\..\\Common\\REMSoundfiles";
                    if (!Directory.Exists(ICRAFileFolder))
                    {
                        ICRAFileFolder = "";
                    }
                    else
                    {
                        try
                        {
                            Directory.GetFiles(ICRAFileFolder, "*.wav");
                        }
                        catch (Exception)
                        {
                            ICRAFileFolder = "";
                        }
                    }
                    // ProtectSettings, like LastActiveProtocol below, must be present in every
                    // file read.
                    protectSettings = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "ProtectSettings").InnerText);
                    // Assigned whatever the lookup returns, even for a missing element. After both
                    // reads it refers to the user document's node, which SaveSettings imports.
                    ReportTemplatesElement = XmlHelper.SelectSingleNode(xmlSettings, "ReportTemplates");

                    if (XmlHelper.SelectSingleNode(xmlSettings, "ShowAdvancedGridlines") != null)
                    {
                        ShowAdvancedGridlines = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "ShowAdvancedGridlines").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "IconState") != null)
                    {
                        IconState = (IconItems)XmlConvert.ToInt32(XmlHelper.SelectSingleNode(xmlSettings, "IconState").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "AutoColor") != null)
                    {
                        AutoColor = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "AutoColor").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "BothEarMeasurementEnabled") != null)
                    {
                        BothEarMeasurementEnabled = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "BothEarMeasurementEnabled").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "RunAsDualScreen") != null)
                    {
                        RunAsDualScreen = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "RunAsDualScreen").InnerText);
                    }

                    if (!runAsDualScreenSizeSetSomewhere && RunAsDualScreen)
                    {
                        // Only the width changes from the default 598; the height stays 676.
                        OnTopModeScreenSize = new XYPoint(892, 676);
                    }
                    // Assigned to the field rather than the property, so loading doesn't trigger
                    // the setter's file write. Text that isn't a valid GUID throws
                    // FormatException, which is not caught here.
                    lastActiveProtocol = new Guid(XmlHelper.SelectSingleNode(xmlSettings, "LastActiveProtocol").InnerText);

                    // The current property value is passed as ReadValue's default argument, which
                    // carries the factory-file result into the user-file read.
                    MaximumSweepResolution = XmlHelper.ReadValue(xmlSettings, "MaximumSweepResolution", MaximumSweepResolution);
                    DefaultSweepResolution = XmlHelper.ReadValue(xmlSettings, "DefaultSweepResolution", DefaultSweepResolution);

                    if (XmlHelper.SelectSingleNode(xmlSettings, "nHLeHL") != null)
                    {
                        // A new list replaces the earlier one, so the user file's points fully
                        // override the factory points.
                        Correction_nHLeHL = new List<XYPoint>();
                        var nodes = XmlHelper.SelectNodes(XmlHelper.SelectSingleNode(xmlSettings, "nHLeHL"), "nHLeHLValue");
                        foreach (XmlElement node in nodes)
                        {
                            XYPoint p = new XYPoint()
                            {
                                X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText),
                                Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText)
                            };
                            Correction_nHLeHL.Add(p);
                        }
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "AlwaysShowProbeSelection") != null)
                    {
                        AlwaysShowProbeSelection = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "AlwaysShowProbeSelection").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "ShowFMTransparencySetupGuide") != null)
                    {
                        ShowFMTransparencySetupGuide = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "ShowFMTransparencySetupGuide").InnerText);
                    }
                    if (XmlHelper.SelectSingleNode(xmlSettings, "ShowMessageOnBothEarsSelected") != null)
                    {
                        ShowMessageOnBothEarsSelected = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(xmlSettings, "ShowMessageOnBothEarsSelected").InnerText);
                    }
                    // Called on each read, so the overlay manager receives the factory Settings
                    // element first and then the user one.
                    OverlayManager.LoadFromXML(xmlSettings);
                }
            }
            catch (FileNotFoundException e)
            {
                // Only FileNotFoundException is converted here; parse and format errors propagate
                // with their own types.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Chooses UserSettings.xml or FactorySettings.xml in the Rem subfolder of
        /// applicationDataPath. Every failure, whether a missing file, malformed XML or an access
        /// problem, reaches the caller as a plain Exception holding only the original message.
        /// </summary>
        private XmlDocument LoadREMSettingsFile(bool userSettings)
        {
            string file = userSettings ? "UserSettings.xml" : "FactorySettings.xml";
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(applicationDataPath + "\\Rem\\" + file);
            }
            catch (InvalidDataException e)
            {
                throw new Exception(e.Message);
            }
            catch (FileNotFoundException e)
            {
                throw new Exception(e.Message);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return xmlDoc;
        }

        /// <summary>
        /// Always writes UserSettings.xml; the factory file is only ever read.
        /// </summary>
        private void SaveREMSettingsFile(XmlDocument xmlDoc)
        {
            try
            {
                xmlDoc.Save(applicationDataPath + "\\Rem\\UserSettings.xml");
            }
            catch (FileNotFoundException e)
            {
                throw new Exception(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new Exception(e.Message);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Returns false only for USA and HongKong. NoRegion, which is also the value after any
        /// suite-file problem, gives true.
        /// </summary>
        public bool GetShowAdvancedSettings()
        {
            if (selectedRegion == RegionCode.USA || selectedRegion == RegionCode.HongKong)
            {
                return false;
            }
            return true;
        }
    }
}
