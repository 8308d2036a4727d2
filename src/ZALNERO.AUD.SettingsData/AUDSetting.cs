/*
 * Holds audiometer settings that are read from and written to XML. Three setup classes each fill
 * their properties from child elements of a parent element the caller supplies, and write them
 * back as child elements of that parent. GeneralSettings owns the user settings file under the
 * application root, and its LoadSettings has to run first because it records the root path that
 * later loads and saves of that file resolve against. Saving rebuilds the file's settings element
 * from the in-memory values, copies in the stored report, hidden protocol and print template
 * subtrees, and mirrors the symbol scheme into a separate shared file before raising
 * SettingsSaved.
 */
using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;
using System.Windows;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.AUD.AUDCommon;
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// The editable values round-trip through LoadSettings and GetSettingsAsXml, while the
    /// getter-only properties further down return fixed values. Until LoadSettings runs, every
    /// auto-property holds its type default (0, false, null or the zero enum value), not the
    /// default constants declared below.
    /// </summary>
    public class SpeechPerceptionSetup
    {
        // members
        protected KeyboardHandling.AudiometerKeyboardSettings audiometerKeyboardSettings;

        /// <summary>
        /// LoadSettings applies these when an element is missing. The Calc constant feeds
        /// MaxNumberOfStimuliForSrtCalc and the Validity constant feeds
        /// MinNumberOfStimuliForSrtValidity.
        /// </summary>
        public const int defaultNumberOfStimuliForSrtCalc = 5;
        public const int defaultNumberOfStimuliForSrtValidity = 5;
        public const int defaultSecondsWaitForAnswer = 5;
        public const int defaultSecondsBeforePlayingNextWord = 0;
        public const int defaultConditioningStepSize = 6;
        public const int defaultAdjustmentStepSize = 3;

        // functions
        public SpeechPerceptionSetup()
        {
            audiometerKeyboardSettings = new KeyboardHandling.AudiometerKeyboardSettings(TestType.WordRecognition);
        }

        public AUDCommon.Enums.OutputChannel OutputChannel1 { get; set; } 
        
        public AUDCommon.Enums.OutputChannel OutputChannel2 { get; set; } 

        public bool TalkBack { get; set; } 

        public int DefaultTalkBackLevel { get; set; } 

        public AUDCommon.Enums.InputChannel InputChannel1 { get; set; }

        public AUDCommon.Enums.InputChannel InputChannel2 { get; set; } 

        public string CdName { get; set; }

        public bool RandomizationEnabled { get; set; } 

        public AUDCommon.Enums.WaveSpeechStimulusType SpeechStimulusType { get; set; }

        public AUDCommon.Enums.WaveSpeechRunningMode WaveSpeechRunningMode { get; set; }

        public int SecondsWaitForAnswer { get; set; }

        public int SecondsBeforePlayingNextWord { get; set; }

        public bool IsAnswerCorrectIfAnswerTimeIsExceeded { get; set; } 

        public int MaxNumberOfStimuliForSrtCalc { get; set; }

        public int MinNumberOfStimuliForSrtValidity { get; set; }

        /// <summary>
        /// This and the following getter-only properties return constants and have no setter.
        /// GetSettingsAsXml does not write them and LoadSettings does not read them, so changing
        /// one here changes it for every instance.
        /// </summary>
        public bool Aided
        {
            get
            {
                return false;
            }
        }
        
        public bool Binaural { get; set; }

        public bool SynchronMode
        {
            get
            {
                return false;
            }
        }

        public AUDCommon.Enums.PresentationState PresentationStateChannel1
        {
            get
            {
                return AUDCommon.Enums.PresentationState.Off;
            }
        }

        public AUDCommon.Enums.PresentationState PresentationStateChannel2
        {
            get
            {
                return AUDCommon.Enums.PresentationState.Free;
            }
        }

        public PulseType PulseTypeChannel1
        {
            get
            {
                return Common.AudiogramSuiteAndModuleInterface.PulseType.Separate;
            }
        }

        public bool MonitorChannel1
        {
            get
            {
                return false;
            }
        }

        public bool MonitorChannel2
        {
            get
            {
                return false;
            }
        }

        public int MonitorIndexLevel
        {
            get
            {
                return 70;
            }
        }

        public bool Masking
        {
            get
            {
                return true;
            }
        }

        public bool IgnorePTA
        {
            get
            {
                return false;
            }
        }

        public int ConditioningStepSize { get; set; }
        
        public int AdjustmentStepSize { get; set; }

        public KeyboardHandling.AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }

        /// <summary>
        /// Each value comes from a child element of parent with the same name as the property. A
        /// missing element resets the property to a fallback instead of keeping its current value;
        /// for example, no DefaultTalkBackLevel element gives 70. A present but unparsable element
        /// makes its Parse call throw, which leaves the properties before it already updated and
        /// those after it, including the keyboard settings, unchanged.
        /// </summary>
        internal void LoadSettings(XmlElement parent)
        {
            if (XmlHelper.SelectSingleNode(parent, "OutputChannel1") != null)
            {
                // Enum.Parse is called case-sensitively here, so the text must match the member
                // name exactly as ToString writes it in GetSettingsAsXml. Enum.Parse also accepts
                // a numeric string.
                OutputChannel1 = (AUDCommon.Enums.OutputChannel)Enum.Parse(typeof(AUDCommon.Enums.OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel1").InnerText, false);
            }
            else
            {
                OutputChannel1 = AUDCommon.Enums.OutputChannel.LeftInsert;
            }

            if (XmlHelper.SelectSingleNode(parent, "OutputChannel2") != null)
            {
                OutputChannel2 = (AUDCommon.Enums.OutputChannel)Enum.Parse(typeof(AUDCommon.Enums.OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel2").InnerText, false);
            }
            else
            {
                OutputChannel2 = AUDCommon.Enums.OutputChannel.RightInsert;
            }


            if (XmlHelper.SelectSingleNode(parent, "TalkBack") != null)
            {
                // Boolean.Parse ignores case, so the lowercased true or false written by
                // GetSettingsAsXml reads back correctly.
                TalkBack = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            }
            else
            {
                TalkBack = false;
            }

            if (XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel") != null)
            {
                DefaultTalkBackLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            }
            else
            {
                DefaultTalkBackLevel = 70;
            }

            if (XmlHelper.SelectSingleNode(parent, "InputChannel1") != null)
            {
                InputChannel1 = (AUDCommon.Enums.InputChannel)Enum.Parse(typeof(AUDCommon.Enums.InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel1").InnerText, false);
            }
            else
            {
                // When InputChannel1 is missing, it is reset to the enum's default value.
                InputChannel1 = default(AUDCommon.Enums.InputChannel);
            }

            if (XmlHelper.SelectSingleNode(parent, "InputChannel2") != null)
            {
                InputChannel2 = (AUDCommon.Enums.InputChannel)Enum.Parse(typeof(AUDCommon.Enums.InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel2").InnerText, false);
            }
            else
            {
                // When InputChannel2 is missing, it is reset to the enum's default value.
                InputChannel2 = default(AUDCommon.Enums.InputChannel);
            }

            if (XmlHelper.SelectSingleNode(parent, "CdName") != null)
            {
                // InnerText is taken as it is, without trimming, so an empty element gives the
                // same empty name as a missing one.
                CdName = XmlHelper.SelectSingleNode(parent, "CdName").InnerText;
            }
            else
            {
                CdName = "";
            }
            
            if (XmlHelper.SelectSingleNode(parent, "RandomizationEnabled") != null)
            {
                RandomizationEnabled = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "RandomizationEnabled").InnerText);
            }
            else
            {
                RandomizationEnabled = false;
            }

            if (XmlHelper.SelectSingleNode(parent, "SpeechStimulusType") != null)
            {
                SpeechStimulusType = (AUDCommon.Enums.WaveSpeechStimulusType)Enum.Parse(typeof(AUDCommon.Enums.WaveSpeechStimulusType), XmlHelper.SelectSingleNode(parent, "SpeechStimulusType").InnerText, false);
            }
            else
            {
                SpeechStimulusType = AUDCommon.Enums.WaveSpeechStimulusType.None;
            }

            if (XmlHelper.SelectSingleNode(parent, "WaveSpeechRunningMode") != null)
            {
                WaveSpeechRunningMode = (AUDCommon.Enums.WaveSpeechRunningMode)Enum.Parse(typeof(AUDCommon.Enums.WaveSpeechRunningMode), XmlHelper.SelectSingleNode(parent, "WaveSpeechRunningMode").InnerText, false);
            }
            else
            {
                WaveSpeechRunningMode = AUDCommon.Enums.WaveSpeechRunningMode.Manual;
            }

            if (XmlHelper.SelectSingleNode(parent, "SecondsWaitForAnswer") != null)
            {
                SecondsWaitForAnswer = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SecondsWaitForAnswer").InnerText);
            }
            else
            {
                SecondsWaitForAnswer = defaultSecondsWaitForAnswer;
            }

            if (XmlHelper.SelectSingleNode(parent, "SecondsBeforePlayingNextWord") != null)
            {
                SecondsBeforePlayingNextWord = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SecondsBeforePlayingNextWord").InnerText);
            }
            else
            {
                SecondsBeforePlayingNextWord = defaultSecondsBeforePlayingNextWord;
            }

            if (XmlHelper.SelectSingleNode(parent, "IsAnswerCorrectIfAnswerTimeIsExceeded") != null)
            {
                IsAnswerCorrectIfAnswerTimeIsExceeded = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "IsAnswerCorrectIfAnswerTimeIsExceeded").InnerText);
            }
            else
            {
                IsAnswerCorrectIfAnswerTimeIsExceeded = false;
            }

            if (XmlHelper.SelectSingleNode(parent, "MaxNumberOfStimuliForSrtCalc") != null)
            {
                MaxNumberOfStimuliForSrtCalc = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MaxNumberOfStimuliForSrtCalc").InnerText);
            }
            else
            {
                MaxNumberOfStimuliForSrtCalc = defaultNumberOfStimuliForSrtCalc;
            }

            if (XmlHelper.SelectSingleNode(parent, "MinNumberOfStimuliForSrtValidity") != null)
            {
                MinNumberOfStimuliForSrtValidity = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MinNumberOfStimuliForSrtValidity").InnerText);
            }
            else
            {
                MinNumberOfStimuliForSrtValidity = defaultNumberOfStimuliForSrtValidity;
            }

            if (XmlHelper.SelectSingleNode(parent, "ConditioningStepSize") != null)
            {
                ConditioningStepSize = Int32.Parse(XmlHelper.SelectSingleNode(parent, "ConditioningStepSize").InnerText);
            }
            else
            {
                ConditioningStepSize = defaultConditioningStepSize;
            }

            if (XmlHelper.SelectSingleNode(parent, "AdjustmentStepSize") != null)
            {
                AdjustmentStepSize = Int32.Parse(XmlHelper.SelectSingleNode(parent, "AdjustmentStepSize").InnerText);
            }
            else
            {
                AdjustmentStepSize = defaultAdjustmentStepSize;
            }

            if (XmlHelper.SelectSingleNode(parent, "Binaural") != null)
            {
                Binaural = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Binaural").InnerText);
            }
            else
            {
                Binaural = false;
            }

            // The keyboard settings read from the same parent element after all the plain values,
            // so a parse failure above means this call never runs.
            audiometerKeyboardSettings.Load(parent);
        }

        /// <summary>
        /// Appends one child element per editable property, using the names LoadSettings looks up,
        /// and then lets the keyboard settings add theirs. It returns the same parent element it
        /// received.
        /// </summary>
        internal XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "OutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "OutputChannel2", OutputChannel2.ToString());
            // Booleans are lowercased, so the file holds true or false rather than True or False.
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "InputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "InputChannel2", InputChannel2.ToString());
            XmlHelper.AddElement(parent, "CdName", CdName);
            XmlHelper.AddElement(parent, "RandomizationEnabled", RandomizationEnabled.ToString().ToLower());
            XmlHelper.AddElement(parent, "SpeechStimulusType", SpeechStimulusType.ToString());
            XmlHelper.AddElement(parent, "WaveSpeechRunningMode", WaveSpeechRunningMode.ToString());
            XmlHelper.AddElement(parent, "SecondsWaitForAnswer", SecondsWaitForAnswer.ToString());
            XmlHelper.AddElement(parent, "SecondsBeforePlayingNextWord", SecondsBeforePlayingNextWord.ToString());
            XmlHelper.AddElement(parent, "IsAnswerCorrectIfAnswerTimeIsExceeded", IsAnswerCorrectIfAnswerTimeIsExceeded.ToString().ToLower());
            XmlHelper.AddElement(parent, "MaxNumberOfStimuliForSrtCalc", MaxNumberOfStimuliForSrtCalc.ToString());
            XmlHelper.AddElement(parent, "MinNumberOfStimuliForSrtValidity", MinNumberOfStimuliForSrtValidity.ToString());
            XmlHelper.AddElement(parent, "ConditioningStepSize", ConditioningStepSize.ToString());
            XmlHelper.AddElement(parent, "AdjustmentStepSize", AdjustmentStepSize.ToString());
            XmlHelper.AddElement(parent, "Binaural", Binaural.ToString().ToLower());

            audiometerKeyboardSettings.Save(parent);

            return parent;
        }

        /// <summary>
        /// MemberwiseClone copies field by field, so the clone and the original share one
        /// AudiometerKeyboardSettings instance, and a change made to it through either one shows in
        /// both.
        /// </summary>
        public Object Clone()
        {
            return MemberwiseClone() as SpeechPerceptionSetup;
        }

    }

    /// <summary>
    /// Unlike SpeechPerceptionSetup, this class's LoadSettings has no fallbacks, so all four of its
    /// elements have to be present and parsable.
    /// </summary>
    public class MultifrequencySetup : ICloneable
    {
        private bool setMultiFrequenciesAsDefaultEnabled;
        /// <summary>
        /// The constructor does not set this field, so it stays at the enum's zero value until the
        /// setter or LoadSettings assigns it.
        /// </summary>
        private MultiFrequencyResolution multifrequencyResolution;

        private bool talkBack;

        private int defaultTalkBackLevel;

        /// <summary>
        /// Constructor
        /// </summary>
        public MultifrequencySetup()
        {
            talkBack = false;
            // Starts at 0, whereas SpeechPerceptionSetup falls back to 70 when its level element
            // is missing.
            defaultTalkBackLevel = 0;
        }

        /// <value>
        ///   <c>true</c> if [set multi frequencies as default enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool SetMultiFrequenciesAsDefaultEnabled
        {
            get { return setMultiFrequenciesAsDefaultEnabled; }
            set { setMultiFrequenciesAsDefaultEnabled = value; }
        }

        /// <summary>
        /// Multifrequency resolution property
        /// </summary>
        public MultiFrequencyResolution MultiFrequencyResolution
        {
            get { return multifrequencyResolution; }
            set { multifrequencyResolution = value; }
        }

        /// <summary>
        /// Talk back property
        /// </summary>
        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        /// <summary>
        /// Default talkback level property
        /// </summary>
        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public void LoadSettings(XmlElement parent)
        {
            // These lookups are not null-checked as they are in SpeechPerceptionSetup. A missing
            // or unparsable element ends the load with an exception, and the properties set before
            // it keep their new values.
            SetMultiFrequenciesAsDefaultEnabled = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "SetMultiFrequenciesAsDefaultEnabled").InnerText);
            MultiFrequencyResolution = (MultiFrequencyResolution)
                Enum.Parse(typeof(MultiFrequencyResolution), XmlHelper.SelectSingleNode(parent, "MultiFrequencyResolution").InnerText, false);
            TalkBack = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
        }

        /// <summary>
        /// Gets the settings as XML.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>The parent element with the settings added.</returns>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // The write order differs from the read order, which does no harm because LoadSettings
            // finds each element by name.
            XmlHelper.AddElement(parent, "SetMultiFrequenciesAsDefaultEnabled", 
                SetMultiFrequenciesAsDefaultEnabled.ToString().ToLower());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MultiFrequencyResolution", MultiFrequencyResolution.ToString());
                    
            return parent;
        }

        public Object Clone()
        {
            // All fields are value types, so this memberwise copy does not share any state with
            // the original.
            return MemberwiseClone() as MultifrequencySetup;
        }
    }

    /// <summary>
    /// Stores one view selection, starting at ExtendedHighFrequency.
    /// </summary>
    public class HighfrequencySetup : ICloneable
    {
        private MultiFrequencyViewSelection selection = MultiFrequencyViewSelection.ExtendedHighFrequency;

        public HighfrequencySetup() { }

        public MultiFrequencyViewSelection MultiFrequencyViewSelection 
        {
            get { return selection; }
            set { selection = value; } 
        }

        public void LoadSettings(XmlElement parent)
        {
            // A missing element keeps the current value instead of resetting it, so a fresh
            // instance stays at ExtendedHighFrequency and a reused one keeps whatever was last
            // assigned.
            if (XmlHelper.SelectSingleNode(parent, "MultiFrequencyViewSelection") != null)
            {
                MultiFrequencyViewSelection = (MultiFrequencyViewSelection)
                    Enum.Parse(typeof(MultiFrequencyViewSelection), XmlHelper.SelectSingleNode(parent, "MultiFrequencyViewSelection").InnerText, false);
            }
        }

        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "MultiFrequencyViewSelection", MultiFrequencyViewSelection.ToString());

            return parent;
        }

        public Object Clone()
        {
            return MemberwiseClone() as HighfrequencySetup;
        }
    }

    //  -------------------------------------------------------------
    //  Audiometer General Settings
    //  -------------------------------------------------------------
    public class GeneralSettings
    {
        /// <summary>
        /// The path is appended directly to ApplicationRootPath; for example, a root of C:\Prog
        /// gives C:\Prog\AUD\UserSettings.xml.
        /// </summary>
        private const string audUserSettingsPath = @"\AUD\UserSettings.xml";

        /// <summary>
        /// The shared symbol selection file lives under the machine-wide common application data
        /// folder, not under the application root.
        /// </summary>
        private readonly string commonApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private const string SymbolFolderName = @"\\Evrovex\\Common\\Symbols";
        public const string GlobalSelectionName = @"\\GlobalSelection.xml";

        /// <summary>
        /// Read from the file and written back to it, so SaveSettings preserves the stored value;
        /// no member of this class exposes it.
        /// </summary>
        private bool protectSettings;

        /// <summary>
        /// Absolute XPath to the element whose children hold the general settings.
        /// </summary>
        private const string AudSettingsSettings = "/AUDSettings/Settings";

        /// <summary>
        /// Guid.Empty means no protocol has been recorded yet; the setter never stores it.
        /// </summary>
        private Guid lastActiveProtocol = System.Guid.Empty;
        
        public int TesterSettings { get; set; } = -1;

        public string Tester { get; set; } = "";

        public string SoundFileFolder { get; set; } = "";

        /// <summary>
        /// Used until LoadSettings replaces it with the value from the shared selection file, or
        /// with International when that file cannot be read.
        /// </summary>
        public string SymbolScheme { get; set; } = "SymbolsNET.bmp";

        public string StandardTone { get; set; } = "ANSI";

        public string StandardSpeech { get; set; } = "ANSI";
        
        /// <summary>
        /// LoadSettings replaces this with a new instance whenever LoadShortcuts returns true.
        /// </summary>
        public ShortcutManager CurrentShortCutManager { get; private set; } = new ShortcutManager();

        public XmlElement FactoryProtocolPrintTemplatesList { get; private set; }

        public XmlElement HiddenProtocolsList { get; private set; } 

        public string HiddenIconsAUD { get; set; } = "";
        
        public string ApplicationRootPath { get; private set; } = "";

        public Guid LastActiveProtocol
        {
            get
            {
                return lastActiveProtocol;
            }
            set
            {
                // Empty values and unchanged values are ignored, so assigning the same protocol
                // again does not touch the file. Otherwise SaveSettings rewrites the whole
                // settings element, already including the new value, and raises SettingsSaved.
                // After that, the file is loaded again and its LastActiveProtocol element is set
                // and saved a second time.
                if (value != Guid.Empty)
                {
                    if (lastActiveProtocol != value)
                    {
                        lastActiveProtocol = value;
                        // This uses ApplicationRootPath, so LoadSettings must have set the root
                        // beforehand.
                        SaveSettings(ApplicationRootPath);

                        XmlDocument aufConfigXmlDoc = LoadAUDSettingsFile(this.ApplicationRootPath);
                        XmlElement settings = XmlHelper.SelectSingleNode(aufConfigXmlDoc.DocumentElement, AudSettingsSettings + @"/LastActiveProtocol");

                        // If the element is absent, for example because the file has no settings
                        // element, nothing changes and the file is written back exactly as it was
                        // loaded.
                        if (settings != null)
                        {
                            settings.InnerXml = lastActiveProtocol.ToString();
                        }

                        SaveAUDSettingsFile(aufConfigXmlDoc);
                    }
                }
            }
        }

        /// <summary>
        /// The root path is taken from the argument only while ApplicationRootPath is still empty.
        /// After that the argument is ignored and the file is always read from AUDUserSettingsPath.
        /// If the file is missing or malformed, Load throws and the exception reaches the caller.
        /// </summary>
        private XmlDocument LoadAUDSettingsFile(string applicationPath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            if (this.ApplicationRootPath == "")
                this.ApplicationRootPath = applicationPath;
            xmlDoc.Load(AUDUserSettingsPath);
            return xmlDoc;
        }

        private void SaveAUDSettingsFile(XmlDocument xmlDoc)
        {
            if (File.Exists(AUDUserSettingsPath))
            {
                // Clearing the attributes first lets the save overwrite a file that is marked
                // read-only.
                File.SetAttributes(AUDUserSettingsPath, FileAttributes.Normal);
            }
            xmlDoc.Save(AUDUserSettingsPath);
        }

        /// <summary>
        /// This is also used when printing.
        /// This attribute saves all printing options.
        /// </summary>
        public XmlElement ReportTemplatesElement { get; set; }

        public FilterMode FilterMode { get; set; } 

        public bool HandleInsertPhoneAsHeadPhone { get; set; }

        public bool AkuWinCompatibility { get; set; }

        public bool MonitorOnSpeaker { get; set; }

        /// <summary>
        /// The default AUD user settings path
        /// </summary>
        public string AUDUserSettingsPath 
        {
            get { return (this.ApplicationRootPath + audUserSettingsPath); }
        }    
    
        ///  <summary>
        ///  Read all XML user settings
        ///  </summary>
        ///  <param name="installPath">The application root path.</param>
        public bool LoadSettings(string installPath)
        {
            // Setting the root here, before LoadAUDSettingsFile runs, means a new installPath
            // always replaces an earlier root, which LoadAUDSettingsFile on its own would not do.
            ApplicationRootPath = installPath;
            XmlElement settings = XmlHelper.SelectSingleNode(LoadAUDSettingsFile(this.ApplicationRootPath).DocumentElement, AudSettingsSettings);

            // Without a settings element nothing is read and every property keeps its current
            // value; the method still returns true, as no path here returns false.
            if (settings != null)
            {
                // The field is written directly, bypassing the setter, so loading does not trigger
                // a save.
                lastActiveProtocol = settings.GetSettingAsGuid(SettingsDataEnum.LastActiveProtocol);
                SoundFileFolder = settings.GetSettingAsString(SettingsDataEnum.SoundFileFolder);
                // A folder is kept only if it exists and its wav files can be listed. An empty or
                // missing path, or one whose listing throws, is cleared to an empty string.
                if (Directory.Exists(SoundFileFolder) == false)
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
                // The symbol scheme comes from the shared selection file rather than from this
                // settings element, even though SaveSettings writes it to both.
                this.SymbolScheme = LoadGlobalSymbolSelection();
                this.FilterMode = settings.GetSettingAsEnum<FilterMode>(SettingsDataEnum.FilterMode);
                AkuWinCompatibility = settings.GetSettingAsBool(SettingsDataEnum.AkuWinCompatibility);
                protectSettings = settings.GetSettingAsBool(SettingsDataEnum.ProtectSettings);
                HandleInsertPhoneAsHeadPhone = settings.GetSettingAsBool(SettingsDataEnum.ShowInsertsSymbolsAsPhoneSymbols);
                HiddenIconsAUD = settings.GetSettingAsString(SettingsDataEnum.HiddenIconsAUD);
                MonitorOnSpeaker = settings.GetSettingAsBool(SettingsDataEnum.MonitorOnSpeaker);

                ReportTemplatesElement = settings.GetSettingAsXmlElement(SettingsDataEnum.ReportTemplates);
                HiddenProtocolsList = settings.GetSettingAsXmlElement(SettingsDataEnum.HiddenProtocols);

                FactoryProtocolPrintTemplatesList = settings.GetSettingAsXmlElement(SettingsDataEnum.FactoryProtocolPrintTemplates);
                // When LoadShortcuts returns true, the current values are saved, the shortcut
                // manager is replaced by a fresh one, and the whole load runs again from the saved
                // file.
                if ( CurrentShortCutManager.LoadShortcuts(settings))
                {
                    SaveSettings( installPath );
                    CurrentShortCutManager = new ShortcutManager();
                    this.LoadSettings(installPath);
                }

            }
            
            return true;
        }

        // skal saves til fil her. 
        public void SaveSettings( string applicationPath )
        {
            // Loads the current file, clears the settings element and rebuilds it from the
            // in-memory values, so any child that is not written below disappears from the file.
            XmlDocument aufConfigXmlDoc = LoadAUDSettingsFile(applicationPath);

            XmlElement settings = XmlHelper.SelectSingleNode(aufConfigXmlDoc.DocumentElement, AudSettingsSettings);
            if (settings != null)
            {
                // make copy of report template tree (also used for printing!)
                XmlNode reportXML = null;

                try
                {
                    // ImportNode makes a deep copy owned by this document, because a node from
                    // another XmlDocument, such as the element kept from LoadSettings, cannot be
                    // appended directly. If the copy fails, the exception is swallowed and an
                    // empty ReportTemplates element is written below instead.
                    reportXML = aufConfigXmlDoc.ImportNode(ReportTemplatesElement, true);
                }
                catch
                {
                    //// ignore
                }
                
                // RemoveAll drops every child and attribute of the settings element, so the order
                // of the calls below becomes the element order in the file.
                settings.RemoveAll();
                XmlHelper.AddElement(settings, SettingsDataEnum.LastActiveProtocol.ToString(), LastActiveProtocol.ToString());
                // The same sound folder check as in LoadSettings runs again, so a folder that has
                // disappeared since loading is saved, and also kept in memory, as an empty string.
                if (Directory.Exists(SoundFileFolder) == false)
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
                XmlHelper.AddElement(settings, SettingsDataEnum.SoundFileFolder.ToString(), SoundFileFolder);
                XmlHelper.AddElement(settings, SettingsDataEnum.SymbolScheme.ToString(), SymbolScheme);
                XmlHelper.AddElement(settings, SettingsDataEnum.FilterMode.ToString(), FilterMode.ToString());
                XmlHelper.AddElement(settings, SettingsDataEnum.AkuWinCompatibility.ToString(), AkuWinCompatibility.ToString().ToLower());
                XmlHelper.AddElement(settings, SettingsDataEnum.ProtectSettings.ToString(), protectSettings.ToString().ToLower());
                XmlHelper.AddElement(settings, SettingsDataEnum.ShowInsertsSymbolsAsPhoneSymbols.ToString(), HandleInsertPhoneAsHeadPhone.ToString().ToLower());
                XmlHelper.AddElement(settings, SettingsDataEnum.HiddenIconsAUD.ToString(), HiddenIconsAUD);
                XmlHelper.AddElement(settings, SettingsDataEnum.MonitorOnSpeaker.ToString(), MonitorOnSpeaker.ToString().ToLower());
                
                CurrentShortCutManager.saveAsXML(settings);

                if (reportXML != null)
                {
                    settings.AppendChild(reportXML);
                }
                else
                {
                    settings.SaveData(SettingsDataEnum.ReportTemplates, XmlHelper.AddElement(settings, SettingsDataEnum.ReportTemplates.ToString(), ""));
                }
                // The hidden protocol and factory print template lists are imported as deep copies
                // and appended after the report templates.
                settings.AppendChild(aufConfigXmlDoc.ImportNode(HiddenProtocolsList, true));
                settings.AppendChild(aufConfigXmlDoc.ImportNode(FactoryProtocolPrintTemplatesList, true));
                // The symbol scheme is also written to the shared selection file, which is where
                // LoadSettings reads it from.
                WriteGlobalSymbolSelection(this.SymbolScheme);
            }
            // The file is written and SettingsSaved is raised even when the settings element was
            // missing; in that case the document is saved as it was loaded.
            SaveAUDSettingsFile(aufConfigXmlDoc);
            SettingsSaved?.Invoke(this);
        }

        /// <summary>
        /// Whenever the settings are updated and saved, an event is raised
        /// </summary>
        public delegate void SettingsSavedDelegate(Object sender);
        /// <summary>
        /// Raised at the end of every SaveSettings call, including the one made by the
        /// LastActiveProtocol setter, with this instance as the sender.
        /// </summary>
        public event SettingsSavedDelegate SettingsSaved;

        public void ResetEvents()
        {
            // Removes every subscriber at once, so later saves notify no one until handlers
            // subscribe again.
            this.SettingsSaved = null;
        }


        /// <summary>
        /// Replaces the shared selection file with a new document that holds a Settings root and a
        /// Selected element. Any failure, such as a missing folder or denied access, is swallowed,
        /// so the save of the settings file still goes ahead.
        /// </summary>
        private void WriteGlobalSymbolSelection(string selectedSymbolSet)
        {
            try
            {
                if (File.Exists(commonApplicationDataFolder + SymbolFolderName + GlobalSelectionName))
                {
                    File.Delete(commonApplicationDataFolder + SymbolFolderName + GlobalSelectionName);
                }

                XmlDocument xmlDoc = Common.XmlTools.XmlHelper.CreateDocument("Settings");
                Common.XmlTools.XmlHelper.AddElement(xmlDoc.DocumentElement, "Selected", selectedSymbolSet);
                xmlDoc.Save(commonApplicationDataFolder + SymbolFolderName + GlobalSelectionName);
            }
            catch (Exception)
            {
            }
        }

        private string LoadGlobalSymbolSelection()
        {
            // International is returned whenever the file is absent, unreadable or has no Selected
            // element, because every failure inside the try is swallowed.
            string selected = "International";
            try
            {
                if (File.Exists(commonApplicationDataFolder + SymbolFolderName + GlobalSelectionName))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(commonApplicationDataFolder + SymbolFolderName + GlobalSelectionName);
                    selected = Common.XmlTools.XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "/Settings/Selected").InnerText;

                }
            }
            catch
            {
            }
            return selected;
        }
    }
}
