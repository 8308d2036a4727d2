/*
 * Holds the speech-audiometry settings: output and input channels, presentation and scoring flags,
 * word-list captions and selections, four norm curves and the keyboard settings. LoadSettings
 * fills it from an XmlElement, LoadSettingsFromDevice refreshes only the norm curves, and
 * GetSettingsAsXml writes the same element names back as children of a given parent, so names on
 * both sides must stay in step. Many elements are optional on load and keep or default their value
 * when absent; the rest are read unconditionally. The norm curves live in a four-slot jagged array
 * that every norm-curve method indexes through the same NormType and syllabic-type mapping. Clone
 * gives a copy whose lists, curves and keyboard settings are separate objects.
 */
using System;
using System.Linq;

using ZALNERO.Common.XmlTools;

using System.Collections.Generic;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;

using ZALNERO.AUD.SettingsData.KeyboardHandling;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Settings object copied through ICloneable.Clone. Its state is plain fields exposed by mostly
    /// pass-through properties, so the invariants sit in the load, save, norm-curve and clone
    /// methods.
    /// </summary>
    public class SpeechSetup : ICloneable
    {
        #region Private Members

        /// <summary>
        /// One curve per slot: 0 is PhoneMulti with Multi, 1 is PhoneMulti with Single, 2 is
        /// FFMulti with Multi, 3 is FFMulti with Single. A slot stays null until a LoadNormCurve
        /// method or SetNormValues fills it, and GetNormValues turns a null slot into an empty
        /// array.
        /// </summary>
        private ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[][] normCurve = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[4][];
        /// <summary>
        /// Starts true. LoadSettings also yields true when the JumpToNextWordlistOnStore element is
        /// missing, so both a new object and old settings files agree.
        /// </summary>
        private bool jumpToNextWordlistOnStore = true;


        #endregion

        #region Private Member Variables


        /// <summary>
        /// The constructor defaults the pair to Left587 and Right587, and LoadSettings overwrites
        /// both from required elements.
        /// </summary>
        OutputChannel outputChannel1;
        OutputChannel outputChannel2;
        InputChannel inputChannel1;
        InputChannel inputChannel2;
        bool masking;
        PresentationState presentationStateChannel1;
        PresentationState presentationStateChannel2;
        ZALNERO.Common.AudiogramSuiteAndModuleInterface.PulseType pulseTypeChannel1;

        bool talkBack;

        bool aided;

        bool synchrone;

        bool binaural;

        ZALNERO.Common.AudiogramSuiteAndModuleInterface.SubMeasurementTypes speechSubMeasurementTypes;
        ZALNERO.Common.AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes speechMeasurementTypes;

        /// <summary>
        /// Stored flag only. The public getter returns it just while the override below is -1.
        /// </summary>
        bool ignoreMouseOverTouchSwitch;
        /// <summary>
        /// Three-state override for IgnoreMouseOverTouchSwitch: -1 means no override, 0 forces
        /// false, and any other value forces true. It starts at -1, so the getter returns the
        /// stored flag until an override is set. It is never written to or read
        /// from XML.
        /// </summary>
        int ignoreMouseOverTouchSwitchOverride = -1;
        bool incorrectButtonDeactivated;
        bool resetSpeechScoreOnIntensityChange;
        bool resetScoreOnHLtoUCLChange;
        bool phonemScoreScheme;
        bool firstWordForFamiliarization;
        bool showSRTonSpeechAudiogram;
        bool speechTableMode;

        bool randomiseWaveFiles;
        bool dualSpeechGraph;

        int defaultTalkBackLevel;

        int inputLevelMic1;
        int inputLevelMic2;
        int inputLevelCD1;
        int inputLevelCD2;
        /// <summary>
        /// Exposed as NumberOfWordsUsedForFamiliarization and stored in XML under
        /// FirstWordForFamiliarizationNumber.
        /// </summary>
        int firstWordForFamiliarizationNumber;
        int numberOfWords;
        bool stopWhenNumberOfWordsIsReached;



        /// <summary>
        /// Exposed as CommentWR1 to CommentWR3 but stored in XML as CommentSDS1 to CommentSDS3. The
        /// constructor sets them to empty strings, and LoadSettings leaves them as they are when
        /// their element is missing.
        /// </summary>
        string commentSDS1;
        string commentSDS2;
        string commentSDS3;
        bool SRTShow;

        /// <summary>
        /// Four selection lists, each saved as repeated sibling elements with the list's name. The
        /// constructor creates them empty, and LoadSettings appends to them instead of replacing
        /// them.
        /// </summary>
        List<WaveSpeechStimulusType> selectedSpeechStimulusSDS1;
        List<WaveSpeechStimulusType> selectedSpeechStimulusSDS2;
        List<WaveSpeechStimulusType> selectedSpeechStimulusSDS3;
        List<WaveSpeechStimulusType> selectedSpeechStimulusSRT;
        int monitorIndexLevel;
        bool monitorChannel1;
        bool monitorChannel2;
        bool allwaysShowWavefilePresentation;

        /// <summary>
        /// Saved and loaded through the same parent element as the rest of these settings, and
        /// deep-copied by Clone.
        /// </summary>
        AudiometerKeyboardSettings audiometerKeyboardSettings;

        /// <summary>
        /// Default captions. LoadSettings falls back to the same strings when an element is
        /// missing, and also resets SRTText, but not the WR captions, when it reads an empty
        /// string.
        /// </summary>
        string WR1Text = "WR1";
        string WR2Text = "WR2";
        string WR3Text = "WR3";
        string SRTText = "SRT";

        /// <summary>
        /// Start true and keep their current value when LoadSettings finds no element for them.
        /// SRTShow has no initializer and starts false.
        /// </summary>
        bool WR1Show = true;
        bool WR2Show = true;
        bool WR3Show = true;
        bool ignorePTA;
        bool showDiscriminationLine;
        bool showBonninghaus;
        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Constructor of the speech setup.
        /// </summary>
        public SpeechSetup()
        {
            // The lists must exist before LoadSettings runs, because it adds parsed entries to
            // them without creating them.
            selectedSpeechStimulusSDS1 = new List<WaveSpeechStimulusType>();
            selectedSpeechStimulusSDS2 = new List<WaveSpeechStimulusType>();
            selectedSpeechStimulusSDS3 = new List<WaveSpeechStimulusType>();
            selectedSpeechStimulusSRT = new List<WaveSpeechStimulusType>();

            // Default routing. PresentationStateChannel2 is not set here and keeps its type's
            // default value.
            outputChannel1 = OutputChannel.Left587;
            outputChannel2 = OutputChannel.Right587;
            InputChannel1 = InputChannel.Mic1;
            inputChannel2 = InputChannel.Mic2;

            speechSubMeasurementTypes = ZALNERO.Common.AudiogramSuiteAndModuleInterface.SubMeasurementTypes.WR;
            speechMeasurementTypes = ZALNERO.Common.AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes.Speech;

            presentationStateChannel1 = PresentationState.Measure;
            pulseTypeChannel1 = ZALNERO.Common.AudiogramSuiteAndModuleInterface.PulseType.Left;

            commentSDS1 = "";
            commentSDS2 = "";
            commentSDS3 = "";
            talkBack = false;
            defaultTalkBackLevel = 0;
            allwaysShowWavefilePresentation = false;

            // The keyboard settings are built for the speech test type, so saving and loading them
            // works on the speech variant.
            audiometerKeyboardSettings = new AudiometerKeyboardSettings(ZALNERO.Common.AudiogramSuiteAndModuleInterface.TestType.Speech);
        }

        #endregion

        #region Public Members

        public bool IgnorePTA
        {
            get
            {
                return ignorePTA;
            }
            set
            {
                ignorePTA = value;
            }
        }

        public OutputChannel OutputChannel1
        {
            get
            {
                return outputChannel1;
            }
            set
            {
                outputChannel1 = value;
            }
        }

        public OutputChannel OutputChannel2
        {
            get
            {
                return outputChannel2;
            }
            set
            {
                outputChannel2 = value;
            }
        }

        public InputChannel InputChannel1
        {
            get
            {
                return inputChannel1;
            }
            set
            {
                inputChannel1 = value;
            }
        }

        public InputChannel InputChannel2
        {
            get
            {
                return inputChannel2;
            }
            set
            {
                inputChannel2 = value;
            }
        }

        public bool Masking
        {
            get
            {

                return masking;

            }
            set
            {
                masking = value;
            }
        }

        public PresentationState PresentationStateChannel1
        {
            get
            {
                return presentationStateChannel1;
            }
            set
            {
                presentationStateChannel1 = value;
            }
        }

        public PresentationState PresentationStateChannel2
        {
            get
            {
                return presentationStateChannel2;
            }
            set
            {
                presentationStateChannel2 = value;
            }
        }

        public ZALNERO.Common.AudiogramSuiteAndModuleInterface.PulseType PulseTypeChannel1
        {
            get
            {
                return pulseTypeChannel1;
            }
            set
            {
                pulseTypeChannel1 = value;
            }
        }

        public bool MonitorChannel1
        {
            get
            {
                return monitorChannel1;
            }
            set
            {
                monitorChannel1 = value;
            }
        }

        public bool MonitorChannel2
        {
            get
            {
                return monitorChannel2;
            }
            set
            {
                monitorChannel2 = value;
            }
        }

        public int MonitorIndexLevel
        {
            get
            {
                return monitorIndexLevel;
            }
            set
            {
                monitorIndexLevel = value;
            }
        }

        public bool TalkBack
        {
            get
            {
                return talkBack;
            }
            set
            {
                talkBack = value;
            }

        }

        public int DefaultTalkBackLevel
        {
            get
            {
                return defaultTalkBackLevel;
            }
            set
            {
                defaultTalkBackLevel = value;
            }
        }


        public bool Synchrone
        {
            get
            {
                return synchrone;
            }
            set
            {
                synchrone = value;
            }
        }

        public bool Aided
        {
            get
            {
                return aided;
            }
            set
            {
                aided = value;
            }
        }

        public bool Binaural
        {
            get
            {
                return binaural;
            }
            set
            {
                binaural = value;
            }
        }

        public bool DualSpeechGraph
        {
            get
            {
                return dualSpeechGraph;
            }
            set
            {
                dualSpeechGraph = value;
            }
        }

        public ZALNERO.Common.AudiogramSuiteAndModuleInterface.SubMeasurementTypes SpeechSubMeasurementTypes
        {
            get
            {
                return speechSubMeasurementTypes;
            }
            set
            {
                speechSubMeasurementTypes = value;
            }
        }

        public ZALNERO.Common.AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes SpeechMeasurementTypes
        {
            get
            {
                return speechMeasurementTypes;
            }
            set
            {
                speechMeasurementTypes = value;
            }
        }

        public int InputLevelMic1
        {
            get
            {
                return inputLevelMic1;
            }
            set
            {
                inputLevelMic1 = value;
            }
        }

        public int InputLevelMic2
        {
            get
            {
                return inputLevelMic2;
            }
            set
            {
                inputLevelMic2 = value;
            }
        }

        public int InputLevelCD1
        {
            get
            {
                return inputLevelCD1;
            }
            set
            {
                inputLevelCD1 = value;
            }
        }

        public int InputLevelCD2
        {
            get
            {
                return inputLevelCD2;
            }
            set
            {
                inputLevelCD2 = value;
            }
        }

        /// <summary>
        /// Getter with override. -1 returns the stored flag, 0 returns false and any other value
        /// returns true. For example, an override of 5 with a stored false returns true.
        /// </summary>
        public bool IgnoreMouseOverTouchSwitch
        {
            get
            {
                if (ignoreMouseOverTouchSwitchOverride != -1)
                {
                    return ignoreMouseOverTouchSwitchOverride != 0;
                }
                return ignoreMouseOverTouchSwitch;
            }
            // Writes only the stored flag. While an override is active, the getter keeps returning
            // the override, and the new value shows only after the override goes back to -1.
            set 
            { 
                ignoreMouseOverTouchSwitch = value; 
            }
        }
        /// <summary>
        /// Pass-through for the three-state override. Nothing here checks the range, so any value
        /// other than -1 and 0 behaves as a forced true.
        /// </summary>
        public int IgnoreMouseOverTouchSwitchOverride
        {
            get
            {
                return ignoreMouseOverTouchSwitchOverride;
            }
            set
            {
                ignoreMouseOverTouchSwitchOverride = value;
            }
        }

        public bool IncorrectButtonDeactivated
        {
            get
            {
                return incorrectButtonDeactivated;

            }
            set
            {
                incorrectButtonDeactivated = value;
            }
        }

        public bool ResetSpeechScoreOnIntensityChange
        {
            get
            {
                return resetSpeechScoreOnIntensityChange;
            }
            set
            {
                resetSpeechScoreOnIntensityChange = value;
            }
        }

        public bool ResetScoreOnHLtoUCLChange
        {
            get
            {
                return resetScoreOnHLtoUCLChange;
            }
            set
            {
                resetScoreOnHLtoUCLChange = value;
            }

        }


        public bool PhonemScoreScheme
        {
            get
            {
                return phonemScoreScheme;
            }
            set
            {
                phonemScoreScheme = value;
            }
        }

        public bool FirstWordForFamiliarization
        {
            get
            {
                return firstWordForFamiliarization;
            }
            set
            {
                firstWordForFamiliarization = value;
            }

        }


        /// <summary>
        /// Backed by firstWordForFamiliarizationNumber, and stored in XML under
        /// FirstWordForFamiliarizationNumber rather than under this property's name.
        /// </summary>
        public int NumberOfWordsUsedForFamiliarization
        {
            get
            {
                return firstWordForFamiliarizationNumber;
            }
            set
            {
                firstWordForFamiliarizationNumber = value;
            }

        }


        public int NumberOfWords
        {
            get
            {

                return numberOfWords;
            }
            set
            {
                numberOfWords = value;
            }
        }

        public bool ShowSRTonSpeechAudiogram
        {
            get
            {
                return showSRTonSpeechAudiogram;
            }
            set
            {
                showSRTonSpeechAudiogram = value;
            }
        }

        /// <summary>
        /// Stored in XML under the element name PrintSRTonSpeechAudiogram. Load and save both use
        /// that name, so it must not be renamed on one side only.
        /// </summary>
        public bool SpeechTableMode
        {
            get
            {
                return speechTableMode;
            }
            set
            {
                speechTableMode = value;
            }
        }



        /// <summary>
        /// Stored in XML under the element name RandomiseWaveFlies, spelled that way on both load
        /// and save.
        /// </summary>
        public bool RandomiseWaveFiles
        {
            get
            {
                return randomiseWaveFiles;
            }
            set { randomiseWaveFiles = value; }
        }

        /// <summary>
        /// Wraps commentSDS1. The XML element keeps the SDS name, CommentSDS1, and the same holds
        /// for CommentWR2 and CommentWR3.
        /// </summary>
        public string CommentWR1
        {
            get
            {
                return commentSDS1;
            }
            set
            {
                commentSDS1 = value;
            }
        }

        public string CommentWR2
        {
            get
            {
                return commentSDS2;
            }
            set
            {
                commentSDS2 = value;
            }
        }

        public string CommentWR3
        {
            get
            {
                return commentSDS3;
            }
            set
            {
                commentSDS3 = value;
            }
        }

        /// <summary>
        /// Caption for the first word-list result. It defaults to WR1 and is saved as the WR1Text
        /// element.
        /// </summary>
        public string TextWR1
        {
            get
            {
                return WR1Text;
            }
            set
            {
                WR1Text = value;
            }
        }
        public string TextWR2
        {
            get
            {
                return WR2Text;
            }
            set
            {
                WR2Text = value;
            }
        }
        public string TextWR3
        {
            get
            {
                return WR3Text;
            }
            set
            {
                WR3Text = value;
            }
        }
        public string TextSRT
        {
            get
            {
                return SRTText;
            }
            set
            {
                SRTText = value;
            }
        }
        public bool ShowWR1
        {
            get
            {
                return WR1Show;
            }
            set
            {
                WR1Show = value;
            }
        }
        public bool ShowWR2
        {
            get
            {
                return WR2Show;
            }
            set
            {
                WR2Show = value;
            }
        }
        public bool ShowWR3
        {
            get
            {
                return WR3Show;
            }
            set
            {
                WR3Show = value;
            }
        }
        /// <summary>
        /// Backed by SRTShow and saved as the SRTShow element.
        /// </summary>
        public bool ShowSRT
        {
            get
            {
                return SRTShow;
            }
            set
            {
                SRTShow = value;
            }
        }

        /// <summary>
        /// Returns and accepts the list object itself, so a caller's changes reach this instance
        /// and GetSettingsAsXml directly. Clone is the way to get an independent list.
        /// </summary>
        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSDS1
        {
            get
            {
                return selectedSpeechStimulusSDS1;
            }
            set
            {
                selectedSpeechStimulusSDS1 = value;
            }
        }

        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSDS2
        {
            get
            {
                return selectedSpeechStimulusSDS2;
            }
            set
            {
                selectedSpeechStimulusSDS2 = value;
            }
        }

        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSDS3
        {
            get
            {
                return selectedSpeechStimulusSDS3;
            }
            set
            {
                selectedSpeechStimulusSDS3 = value;
            }
        }

        public List<WaveSpeechStimulusType> SelectedSpeechStimulusSRT
        {
            get
            {
                return selectedSpeechStimulusSRT;
            }
            set
            {
                selectedSpeechStimulusSRT = value;
            }
        }

        public bool AllwaysShowWavefilePresentation
        {
            get
            {
                return allwaysShowWavefilePresentation;
            }
            set
            {
                allwaysShowWavefilePresentation = value;
            }
        }

        /// <summary>
        /// Replacing the object here changes what GetSettingsAsXml saves and what LoadSettings
        /// loads into, because both call through this field.
        /// </summary>
        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get
            {
                return audiometerKeyboardSettings;
            }
            set
            {
                audiometerKeyboardSettings = value;
            }
        }

        /// <summary>
        /// Saved as JumpToNextWordlistOnStore, and read back as true when that element is absent.
        /// </summary>
        public bool JumpToNextWordlistOnStore
        {
            get 
            { 
                return jumpToNextWordlistOnStore; 
            }
            set 
            {
                jumpToNextWordlistOnStore = value; 
            }
        }
        /// <summary>
        /// Read with XmlConvert.ToBoolean and false when its element is absent. The save path
        /// writes it in lowercase so that strict parser accepts it.
        /// </summary>
        public bool StopWhenNumberOfWordsIsReached
        {
            get { return stopWhenNumberOfWordsIsReached; }
            set { stopWhenNumberOfWordsIsReached = value; }
        }

        public bool ShowDiscriminationLine
        {
            get
            {
                return showDiscriminationLine;
            }
            set
            {
                showDiscriminationLine = value;
            }
        }

        /// <summary>
        /// Backed by showBonninghaus and saved as the ShowBonninghause element, spelled that way on
        /// both load and save.
        /// </summary>
        public bool ShowBonninghause
        {
            get
            {
                return showBonninghaus;
            }
            set
            {
                showBonninghaus = value;
            }
        }

        /// <summary>
        /// Reads every setting from the children of parent. Elements read without a null check must
        /// be present, or reading their InnerText throws; elements behind a null check are optional
        /// and keep or default the current value. Enum, bool and int values must parse, or the
        /// matching Parse call throws and later settings stay unread. The stimulus lists are
        /// appended to, so loading twice into one instance duplicates their entries.
        /// </summary>
        public virtual void LoadSettings(XmlElement parent)
        {

            // Enum.Parse is called with ignoreCase false, so the stored text must match the enum
            // member name exactly as ToString wrote it in GetSettingsAsXml.
            OutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel1").InnerText, false);

            OutputChannel2 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel2").InnerText, false);

            InputChannel1 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel1").InnerText, false);
            // A stored EarCD1 for channel 1 becomes Ear1 right after parsing, so EarCD1 never
            // stays in InputChannel1 after a load, and the next save writes Ear1.
            if (InputChannel1 == InputChannel.EarCD1)
            {
                InputChannel1 = InputChannel.Ear1;
            }

            InputChannel2 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel2").InnerText, false);
            // A stored EarCD1 for channel 2 is mapped to Ear2 right after parsing.
            if (InputChannel2 == InputChannel.EarCD1)
            {
                InputChannel2 = InputChannel.Ear2;
            }

            PresentationStateChannel1 = (PresentationState)Enum.Parse(typeof(PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel1").InnerText, false);

            PresentationStateChannel2 = (PresentationState)Enum.Parse(typeof(PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel2").InnerText, false);

            // bool.Parse accepts True or False in any letter case, so both the lowercase values
            // written for most flags and the mixed-case values written for a few load back
            // correctly.
            Masking = bool.Parse(XmlHelper.SelectSingleNode(parent, "Masking").InnerText);

            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);

            //Since it is new, it can be null.
            if (XmlHelper.SelectSingleNode(parent, "Synchrone") != null)
            {
                Synchrone = bool.Parse(XmlHelper.SelectSingleNode(parent, "Synchrone").InnerText);
            }
            else
            {
                Synchrone = false;
            }
            // Unlike Synchrone just above, a missing ShowDiscriminationLine element leaves the
            // current value untouched instead of resetting it to false.
            if (XmlHelper.SelectSingleNode(parent, "ShowDiscriminationLine") != null)
            {
                showDiscriminationLine = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowDiscriminationLine").InnerText);
            }

            Aided = bool.Parse(XmlHelper.SelectSingleNode(parent, "Aided").InnerText);

            Binaural = bool.Parse(XmlHelper.SelectSingleNode(parent, "Binaural").InnerText);

            SpeechMeasurementTypes = (ZALNERO.Common.AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes)Enum.Parse(typeof(ZALNERO.Common.AudiogramSuiteAndModuleInterface.SpeechMeasurementTypes), XmlHelper.SelectSingleNode(parent, "SpeechMeasurementTypes").InnerText, false);

            // since it is new it can be null;
            if (XmlHelper.SelectSingleNode(parent, "SpeechSubMeasurementType") != null)
            {
                // When the element is absent, the current value stays, which on a new instance is
                // the constructor's WR default. The element name is singular,
                // SpeechSubMeasurementType, while the property is plural.
                SpeechSubMeasurementTypes = (ZALNERO.Common.AudiogramSuiteAndModuleInterface.SubMeasurementTypes)Enum.Parse(typeof(ZALNERO.Common.AudiogramSuiteAndModuleInterface.SubMeasurementTypes), XmlHelper.SelectSingleNode(parent, "SpeechSubMeasurementType").InnerText, false);
            }

            PulseTypeChannel1 = (ZALNERO.Common.AudiogramSuiteAndModuleInterface.PulseType)Enum.Parse(typeof(ZALNERO.Common.AudiogramSuiteAndModuleInterface.PulseType), XmlHelper.SelectSingleNode(parent, "PulseTypeChannel1").InnerText, false);

            // This loads the stored flag through the setter, so an override set before loading
            // still wins in the getter.
            IgnoreMouseOverTouchSwitch = bool.Parse(XmlHelper.SelectSingleNode(parent, "IgnoreMouseOverTouchSwitch").InnerText);

            IncorrectButtonDeactivated = bool.Parse(XmlHelper.SelectSingleNode(parent, "IncorrectButtonDeactivated").InnerText);

            ResetSpeechScoreOnIntensityChange = bool.Parse(XmlHelper.SelectSingleNode(parent, "ResetSpeechScoreOnIntensityChange").InnerText);

            ResetScoreOnHLtoUCLChange = bool.Parse(XmlHelper.SelectSingleNode(parent, "ResetScoreOnHLtoUCLChange").InnerText);

            // Default value is true.
            XmlElement node = XmlHelper.SelectSingleNode(parent, "JumpToNextWordlistOnStore");
            // Short-circuit evaluation: a null node gives true without parsing, and otherwise the
            // element's text decides. This overwrites any value set earlier, unlike the optional
            // elements that keep their value.
            jumpToNextWordlistOnStore = node == null || bool.Parse(node.InnerText);

            PhonemScoreScheme = bool.Parse(XmlHelper.SelectSingleNode(parent, "PhonemScoreScheme").InnerText);

            FirstWordForFamiliarization = bool.Parse(XmlHelper.SelectSingleNode(parent, "FirstWordForFamiliarization").InnerText);

            NumberOfWordsUsedForFamiliarization = int.Parse(XmlHelper.SelectSingleNode(parent, "FirstWordForFamiliarizationNumber").InnerText);

            NumberOfWords = int.Parse(XmlHelper.SelectSingleNode(parent, "NumberOfWords").InnerText);

            node = XmlHelper.SelectSingleNode(parent, "StopWhenNumberOfWordsIsReached");
            // A missing node gives false. XmlConvert.ToBoolean accepts only the lowercase true and
            // false or 1 and 0, which matches the lowercase form GetSettingsAsXml writes.
            StopWhenNumberOfWordsIsReached = node != null && (XmlConvert.ToBoolean(node.InnerText));

            ShowSRTonSpeechAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowSRTonSpeechAudiogram").InnerText);

            // The value comes from the PrintSRTonSpeechAudiogram element, the name
            // GetSettingsAsXml writes it under.
            SpeechTableMode = bool.Parse(XmlHelper.SelectSingleNode(parent, "PrintSRTonSpeechAudiogram").InnerText);


            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);

            InputLevelMic1 = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelMic1").InnerText);
            InputLevelMic2 = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelMic2").InnerText);

            InputLevelCD1 = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelCD1").InnerText);
            InputLevelCD2 = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevelCD2").InnerText);

            // Optional element. Convert.ToBoolean accepts the mixed-case True or False that
            // GetSettingsAsXml writes for this flag.
            if (XmlHelper.SelectSingleNode(parent, "DualSpeechGraph") != null)
            {
                DualSpeechGraph = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "DualSpeechGraph").InnerText);
            }

            NumberOfWordsUsedForFamiliarization = int.Parse(XmlHelper.SelectSingleNode(parent, "FirstWordForFamiliarizationNumber").InnerText);
            if (XmlHelper.SelectSingleNode(parent, "CommentSDS1") != null)
            {
                CommentWR1 = XmlHelper.SelectSingleNode(parent, "CommentSDS1").InnerText;
            }

            if (XmlHelper.SelectSingleNode(parent, "CommentSDS2") != null)
            {
                CommentWR2 = XmlHelper.SelectSingleNode(parent, "CommentSDS2").InnerText;
            }

            if (XmlHelper.SelectSingleNode(parent, "CommentSDS3") != null)
            {
                CommentWR3 = XmlHelper.SelectSingleNode(parent, "CommentSDS3").InnerText;
            }

            // A missing caption element falls back to its default. An element that is present but
            // empty gives an empty caption for WR1 to WR3.
            WR1Text = XmlHelper.SelectSingleNode(parent, "WR1Text") != null ? XmlHelper.SelectSingleNode(parent, "WR1Text").InnerText : "WR1";
            WR2Text = XmlHelper.SelectSingleNode(parent, "WR2Text") != null ? XmlHelper.SelectSingleNode(parent, "WR2Text").InnerText : "WR2";
            WR3Text = XmlHelper.SelectSingleNode(parent, "WR3Text") != null ? XmlHelper.SelectSingleNode(parent, "WR3Text").InnerText : "WR3";
            SRTText = XmlHelper.SelectSingleNode(parent, "SRTText") != null ? XmlHelper.SelectSingleNode(parent, "SRTText").InnerText : "SRT";

            // Only the SRT caption is never left empty. An empty SRTText element, as well as a
            // missing one, ends up as SRT.
            if (SRTText == "")
            {
                SRTText = "SRT";
            }

            // The show flags are optional. A missing element keeps the current value, which is
            // true for WR1 to WR3 on a new instance and false for SRT.
            if (XmlHelper.SelectSingleNode(parent, "WR1Show") != null)
            {
                WR1Show = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "WR1Show").InnerText);
            }
            if (XmlHelper.SelectSingleNode(parent, "WR2Show") != null)
            {
                WR2Show = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "WR2Show").InnerText);
            }

            if (XmlHelper.SelectSingleNode(parent, "WR3Show") != null)
            {
                WR3Show = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "WR3Show").InnerText);
            }

            if (XmlHelper.SelectSingleNode(parent, "SRTShow") != null)
            {
                ShowSRT = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "SRTShow").InnerText);
            }

            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);

            AllwaysShowWavefilePresentation = bool.Parse(XmlHelper.SelectSingleNode(parent, "AllwaysShowWavefilePresentation").InnerText);


            if (XmlHelper.SelectSingleNode(parent, "ShowBonninghause") != null)
            {
                ShowBonninghause = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "ShowBonninghause").InnerText);
            }

            // The element names RandomiseWaveFlies and IgnorPTA match exactly what
            // GetSettingsAsXml writes, so they must change together.
            if (XmlHelper.SelectSingleNode(parent, "RandomiseWaveFlies") != null)
            {
                RandomiseWaveFiles = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "RandomiseWaveFlies").InnerText);
            }

            if (XmlHelper.SelectSingleNode(parent, "IgnorPTA") != null)
            {
                IgnorePTA = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "IgnorPTA").InnerText);
            }


            XmlNodeList normCurveNodes;

            // Each curve is read from NormCurves/<curve name>/XYData. A curve with no XYData nodes
            // keeps its current slot, so the old curve stays.
            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/PhoneMultiCurve/XYData");
            LoadNormCurvePhoneMultiSyllabic(normCurveNodes);

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/PhoneSingleCurve/XYData");
            LoadNormCurvePhoneSingleSyllabic(normCurveNodes);

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/FFMultiCurve/XYData");
            LoadNormCurveFFMultiSyllabic(normCurveNodes);

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/FFSingleCurve/XYData");
            LoadNormCurveFFSingleSyllabic(normCurveNodes);

            // Each matching child adds one entry. An empty result adds nothing, and an unknown
            // enum name throws partway through the list.
            foreach (XmlNode element in XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSDS1"))
            {
                SelectedSpeechStimulusSDS1.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), element.InnerText, false));
            }

            foreach (XmlNode element in XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSDS2"))
            {
                SelectedSpeechStimulusSDS2.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), element.InnerText, false));
            }

            foreach (XmlNode element in XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSDS3"))
            {
                SelectedSpeechStimulusSDS3.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), element.InnerText, false));
            }

            foreach (XmlNode element in XmlHelper.SelectNodes(parent, "SelectedSpeechStimulusSRT"))
            {
                SelectedSpeechStimulusSRT.Add((WaveSpeechStimulusType)Enum.Parse(typeof(WaveSpeechStimulusType), element.InnerText, false));
            }
            // Called last. It reads from the same parent, so keyboard elements sit beside the
            // speech elements and not in a child element of their own.
            audiometerKeyboardSettings.Load(parent);

        }

        /// <summary>
        /// Refreshes only the four norm curves from parent and leaves every other setting
        /// unchanged. A curve with no XYData nodes keeps its current values.
        /// </summary>
        public virtual void LoadSettingsFromDevice(XmlElement parent)
        {
            XmlNodeList normCurveNodes;

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/PhoneMultiCurve/XYData");
            LoadNormCurvePhoneMultiSyllabic(normCurveNodes);

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/PhoneSingleCurve/XYData");
            LoadNormCurvePhoneSingleSyllabic(normCurveNodes);

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/FFMultiCurve/XYData");
            LoadNormCurveFFMultiSyllabic(normCurveNodes);

            normCurveNodes = XmlHelper.SelectNodes(parent, "NormCurves/FFSingleCurve/XYData");
            LoadNormCurveFFSingleSyllabic(normCurveNodes);
        }

        /// <summary>
        /// Writes the current settings into the given element.
        /// </summary>
        /// <returns>XmlElement</returns>
        public virtual XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Adds children to parent without removing existing ones, so calling this twice on one
            // element duplicates every setting. Enum values are written with ToString, which
            // LoadSettings parses case-sensitively.
            XmlHelper.AddElement(parent, "OutputChannel1", OutputChannel1.ToString());

            XmlHelper.AddElement(parent, "OutputChannel2", OutputChannel2.ToString());

            XmlHelper.AddElement(parent, "InputChannel1", InputChannel1.ToString());

            XmlHelper.AddElement(parent, "InputChannel2", InputChannel2.ToString());

            XmlHelper.AddElement(parent, "Masking", Masking.ToString().ToLower());

            XmlHelper.AddElement(parent, "PresentationStateChannel1", PresentationStateChannel1.ToString());

            XmlHelper.AddElement(parent, "PresentationStateChannel2", PresentationStateChannel2.ToString());

            XmlHelper.AddElement(parent, "PulseTypeChannel1", PulseTypeChannel1.ToString());

            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());

            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());

            XmlHelper.AddElement(parent, "Synchrone", Synchrone.ToString().ToLower());

            XmlHelper.AddElement(parent, "Aided", Aided.ToString().ToLower());

            XmlHelper.AddElement(parent, "ShowDiscriminationLine", showDiscriminationLine.ToString().ToLower());
            
            XmlHelper.AddElement(parent, "Binaural", Binaural.ToString().ToLower());

            XmlHelper.AddElement(parent, "SpeechMeasurementTypes", SpeechMeasurementTypes.ToString());

            XmlHelper.AddElement(parent, "SpeechSubMeasurementType", SpeechSubMeasurementTypes.ToString());

            XmlHelper.AddElement(parent, "InputLevelMic1", InputLevelMic1.ToString());

            XmlHelper.AddElement(parent, "InputLevelMic2", InputLevelMic2.ToString());

            XmlHelper.AddElement(parent, "InputLevelCD1", InputLevelCD1.ToString());

            XmlHelper.AddElement(parent, "InputLevelCD2", InputLevelCD2.ToString());

            // Written in mixed case, True or False, unlike most flags. The reading side uses
            // Convert.ToBoolean, which accepts either case.
            XmlHelper.AddElement(parent, "DualSpeechGraph", DualSpeechGraph.ToString());

            // Writes the getter's result, so an active override is saved as the flag itself. For
            // example, override 0 with a stored true writes false, and after reloading the
            // override, which is not saved, is back to -1 and the flag reads false.
            XmlHelper.AddElement(parent, "IgnoreMouseOverTouchSwitch", IgnoreMouseOverTouchSwitch.ToString().ToLower());

            XmlHelper.AddElement(parent, "IncorrectButtonDeactivated", IncorrectButtonDeactivated.ToString().ToLower());

            XmlHelper.AddElement(parent, "ResetSpeechScoreOnIntensityChange", ResetSpeechScoreOnIntensityChange.ToString().ToLower());

            XmlHelper.AddElement(parent, "ResetScoreOnHLtoUCLChange", ResetScoreOnHLtoUCLChange.ToString().ToLower());

            XmlHelper.AddElement(parent, "JumpToNextWordlistOnStore", jumpToNextWordlistOnStore.ToString().ToLower());

            XmlHelper.AddElement(parent, "PhonemScoreScheme", PhonemScoreScheme.ToString().ToLower());

            XmlHelper.AddElement(parent, "FirstWordForFamiliarization", FirstWordForFamiliarization.ToString().ToLower());

            XmlHelper.AddElement(parent, "FirstWordForFamiliarizationNumber", NumberOfWordsUsedForFamiliarization.ToString());

            XmlHelper.AddElement(parent, "NumberOfWords", NumberOfWords.ToString());
            XmlHelper.AddElement(parent, "StopWhenNumberOfWordsIsReached", stopWhenNumberOfWordsIsReached.ToString().ToLower());

            XmlHelper.AddElement(parent, "ShowSRTonSpeechAudiogram", ShowSRTonSpeechAudiogram.ToString().ToLower());

            // The table-mode flag goes out under PrintSRTonSpeechAudiogram, the name LoadSettings
            // reads it from.
            XmlHelper.AddElement(parent, "PrintSRTonSpeechAudiogram", SpeechTableMode.ToString().ToLower());
            XmlHelper.AddElement(parent, "CommentSDS1", CommentWR1.ToString());
            XmlHelper.AddElement(parent, "CommentSDS2", CommentWR2.ToString());
            XmlHelper.AddElement(parent, "CommentSDS3", CommentWR3.ToString());

            XmlHelper.AddElement(parent, "WR1Text", WR1Text.ToString());
            XmlHelper.AddElement(parent, "WR2Text", WR2Text.ToString());
            XmlHelper.AddElement(parent, "WR3Text", WR3Text.ToString());
            XmlHelper.AddElement(parent, "SRTText", SRTText.ToString());

            // Written in mixed case and read back with Convert.ToBoolean, so the case difference
            // from other flags has no effect on loading.
            XmlHelper.AddElement(parent, "WR1Show", WR1Show.ToString());
            XmlHelper.AddElement(parent, "WR2Show", WR2Show.ToString());
            XmlHelper.AddElement(parent, "WR3Show", WR3Show.ToString());

            XmlHelper.AddElement(parent, "SRTShow", ShowSRT.ToString());

            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());

            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());

            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());
            XmlHelper.AddElement(parent, "AllwaysShowWavefilePresentation", AllwaysShowWavefilePresentation.ToString().ToLower());

            XmlHelper.AddElement(parent, "RandomiseWaveFlies", RandomiseWaveFiles.ToString().ToLower());

            XmlHelper.AddElement(parent, "ShowBonninghause", ShowBonninghause.ToString().ToLower());

            XmlHelper.AddElement(parent, "IgnorPTA", ignorePTA.ToString().ToLower());

            // The NormCurves container is always added, even when all four curves are empty, so a
            // loader sees an element with no curve children.
            XmlElement normCurveParent = XmlHelper.AddElement(parent, "NormCurves");

            // A null or zero-length curve writes no child element. Loading then keeps whatever
            // curve the target instance already holds for that slot.
            if (normCurve[0] != null && normCurve[0].Length > 0)
            {
                XmlElement normCurveElement = XmlHelper.AddElement(normCurveParent, "PhoneMultiCurve");

                foreach (ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint point in normCurve[0])
                {
                    XmlElement normCurveXYElement = XmlHelper.AddElement(normCurveElement, "XYData");
                    XmlHelper.AddElement(normCurveXYElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(normCurveXYElement, "Y", XmlConvert.ToString(point.Y));
                }
            }

            if (normCurve[1] != null && normCurve[1].Length > 0)
            {
                XmlElement normCurveElement = XmlHelper.AddElement(normCurveParent, "PhoneSingleCurve");

                foreach (ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint point in normCurve[1])
                {
                    XmlElement normCurveXYElement = XmlHelper.AddElement(normCurveElement, "XYData");
                    XmlHelper.AddElement(normCurveXYElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(normCurveXYElement, "Y", XmlConvert.ToString(point.Y));
                }
            }


            if (normCurve[2] != null && normCurve[2].Length > 0)
            {
                XmlElement normCurveElement = XmlHelper.AddElement(normCurveParent, "FFMultiCurve");

                foreach (ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint point in normCurve[2])
                {
                    XmlElement normCurveXYElement = XmlHelper.AddElement(normCurveElement, "XYData");
                    XmlHelper.AddElement(normCurveXYElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(normCurveXYElement, "Y", XmlConvert.ToString(point.Y));
                }
            }


            if (normCurve[3] != null && normCurve[3].Length > 0)
            {
                XmlElement normCurveElement = XmlHelper.AddElement(normCurveParent, "FFSingleCurve");

                foreach (ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint point in normCurve[3])
                {
                    XmlElement normCurveXYElement = XmlHelper.AddElement(normCurveElement, "XYData");
                    XmlHelper.AddElement(normCurveXYElement, "X", XmlConvert.ToString(point.X));
                    XmlHelper.AddElement(normCurveXYElement, "Y", XmlConvert.ToString(point.Y));
                }
            }

            // Each stimulus is its own sibling element named after the list, in list order. An
            // empty list writes nothing, and LoadSettings then adds nothing.
            foreach (WaveSpeechStimulusType speech in SelectedSpeechStimulusSDS1)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSDS1", speech.ToString());
            }

            foreach (WaveSpeechStimulusType speech in SelectedSpeechStimulusSDS2)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSDS2", speech.ToString());
            }

            foreach (WaveSpeechStimulusType speech in SelectedSpeechStimulusSDS3)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSDS3", speech.ToString());
            }

            foreach (WaveSpeechStimulusType speech in SelectedSpeechStimulusSRT)
            {
                XmlHelper.AddElement(parent, "SelectedSpeechStimulusSRT", speech.ToString());
            }
            // Saves the keyboard settings into the same parent, matching the Load call at the end
            // of LoadSettings.
            audiometerKeyboardSettings.Save(parent);
            // Returns the same parent that was passed in, now holding the added children.
            return parent;
        }

        public void LoadNormCurveFFSingleSyllabic(XmlNodeList normCurveNodes)
        {
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                // The slot must be allocated before SetNormValue writes into it by index, since
                // SetNormValue does not allocate.
                normCurve[3] = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[normCurveNodes.Count];

                int i = 0;

                foreach (XmlElement element in normCurveNodes)
                {
                    // The FFMulti and Single pair maps to slot 3 in SetNormValue, the slot
                    // allocated just above.
                    SetNormValue(i, NormType.FFMulti, WaveSpeechSyllabicTypes.Single, new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText), XmlConvert.ToDouble((XmlHelper.SelectSingleNode(element, "Y").InnerText))));
                    i++;
                }
            }
        }

        /// <summary>
        /// Same loading pattern for slot 2, which is FFMulti with Multi. The array is sized first
        /// and then filled index by index.
        /// </summary>
        public void LoadNormCurveFFMultiSyllabic(XmlNodeList normCurveNodes)
        {
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                normCurve[2] = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[normCurveNodes.Count];

                int i = 0;

                foreach (XmlElement element in normCurveNodes)
                {
                    SetNormValue(i, NormType.FFMulti, WaveSpeechSyllabicTypes.Multi, new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText), XmlConvert.ToDouble((XmlHelper.SelectSingleNode(element, "Y").InnerText))));
                    i++;
                }
            }
        }

        /// <summary>
        /// Same loading pattern for slot 1. The PhoneMulti and Single pair below selects slot 1 in
        /// SetNormValue.
        /// </summary>
        public void LoadNormCurvePhoneSingleSyllabic(XmlNodeList normCurveNodes)
        {
            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                normCurve[1] = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[normCurveNodes.Count];

                int i = 0;

                foreach (XmlElement element in normCurveNodes)
                {
                    SetNormValue(i, NormType.PhoneMulti, WaveSpeechSyllabicTypes.Single, new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText), XmlConvert.ToDouble((XmlHelper.SelectSingleNode(element, "Y").InnerText))));
                    i++;
                }
            }
        }

        /// <summary>
        /// Same loading pattern for slot 0, which is PhoneMulti with Multi. Here i is declared
        /// before the null check, with the same effect.
        /// </summary>
        public void LoadNormCurvePhoneMultiSyllabic(XmlNodeList normCurveNodes)
        {
            int i = 0;

            if (normCurveNodes != null && normCurveNodes.Count > 0)
            {
                normCurve[0] = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[normCurveNodes.Count];

                foreach (XmlElement element in normCurveNodes)
                {
                    SetNormValue(i, NormType.PhoneMulti, WaveSpeechSyllabicTypes.Multi, new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText), XmlConvert.ToDouble((XmlHelper.SelectSingleNode(element, "Y").InnerText))));
                    i++;
                }
            }
        }



        /// <summary>
        /// Writes one point into an allocated slot. The pair picks the slot as in normCurve's field
        /// comment, and any other combination leaves arrayPointer at 0. The slot must be non-null
        /// and longer than index, or the array access throws.
        /// </summary>
        private void SetNormValue(int index, NormType normtype, WaveSpeechSyllabicTypes syllabictype, ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint value)
        {
            int arrayPointer = 0;
            if ((normtype == NormType.PhoneMulti) && (syllabictype == WaveSpeechSyllabicTypes.Multi))
            {
                arrayPointer = 0;
            }
            else if ((normtype == NormType.PhoneMulti) && (syllabictype == WaveSpeechSyllabicTypes.Single))
            {
                arrayPointer = 1;
            }
            else if ((normtype == NormType.FFMulti) && (syllabictype == WaveSpeechSyllabicTypes.Multi))
            {
                arrayPointer = 2;
            }
            else if ((normtype == NormType.FFMulti) && (syllabictype == WaveSpeechSyllabicTypes.Single))
            {
                arrayPointer = 3;
            }

            // Element-level write. The slot array itself is allocated by the LoadNormCurve method
            // that calls this.
            normCurve[arrayPointer][index] = value;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changing its elements changes the
        /// settings. A slot never loaded or set returns a new empty array, so callers never receive
        /// null from here.
        /// </summary>
        public ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[] GetNormValues(NormType normtype, WaveSpeechSyllabicTypes syllabictype)
        {
            int arrayPointer = 0;
            if ((normtype == NormType.PhoneMulti) && (syllabictype == WaveSpeechSyllabicTypes.Multi))
            {
                arrayPointer = 0;
            }
            else if ((normtype == NormType.PhoneMulti) && (syllabictype == WaveSpeechSyllabicTypes.Single))
            {
                arrayPointer = 1;
            }
            else if ((normtype == NormType.FFMulti) && (syllabictype == WaveSpeechSyllabicTypes.Multi))
            {
                arrayPointer = 2;
            }
            else if ((normtype == NormType.FFMulti) && (syllabictype == WaveSpeechSyllabicTypes.Single))
            {
                arrayPointer = 3;
            }

            // The null-coalescing fallback means an unset curve behaves like a curve with no
            // points.
            return normCurve[arrayPointer] ?? new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[0];
        }

        /// <summary>
        /// Finds the X value where the selected norm curve reaches Y equal to 50. It returns a
        /// point's X for an exact 50, interpolates linearly between the last point below 50 and the
        /// first point above it, and returns Double.MinValue when neither is possible.
        /// </summary>
        public double GetNormValueAt50Procent(NormType normtype, WaveSpeechSyllabicTypes syllabictype)
        {
            ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint previousPoint = ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint.MinValue;
            ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint nextPoint = ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint.MinValue;
            ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint matchPoint = ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint.MinValue;

            // Points are taken in stored order. The scan assumes Y rises along the curve, since it
            // looks for lower points before the first higher one.
            ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[] normPoints = GetNormValues(normtype, syllabictype);

            if (normPoints == null)
            {
                return Double.MinValue;
            }

            // The three locals start from XYPoint.MinValue, and the checks below treat a Y of
            // Double.MinValue as not yet found.
            foreach (ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint point in normPoints)
            {
                // An exact 50 is recorded but does not end the loop, so a later point with Y of
                // exactly 50 replaces it before the loop breaks.
                if (point.Y == 50)
                {
                    matchPoint = point;
                }

                // A point above 50 ends the scan only after some point below 50 has been seen.
                // Points above 50 that come before any lower point are skipped.
                if ((previousPoint.Y != Double.MinValue) && (point.Y > 50))
                {
                    nextPoint = point;
                    break;

                }
                // Keeps the last point below 50 seen so far, which becomes the lower end of the
                // interpolation.
                if (point.Y < 50)
                {
                    previousPoint = point;
                }
            }

            // An exact match takes priority over interpolation.
            if (matchPoint.Y != Double.MinValue)
            {
                return matchPoint.X;
            }

            // Without both a lower and an upper point, such as an empty curve or one that never
            // crosses 50, the sentinel Double.MinValue is returned.
            if ((previousPoint.Y == Double.MinValue) || (nextPoint.Y == Double.MinValue))
            {
                return Double.MinValue;
            }
            else
            {
                // Linear interpolation. For previous (40, 30) and next (60, 70) this gives 40 +
                // (50 - 30) * (20 / 40) = 50.
                return previousPoint.X + (50 - previousPoint.Y) * ((nextPoint.X - previousPoint.X) / (nextPoint.Y - previousPoint.Y));
            }

        }

        /// <summary>
        /// Stores the caller's array as the slot, without copying, using the same pair-to-slot
        /// mapping. Passing null clears the slot, after which GetNormValues returns an empty array
        /// and GetSettingsAsXml skips that curve.
        /// </summary>
        public void SetNormValues(NormType normtype, WaveSpeechSyllabicTypes syllabictype, ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[] values)
        {
            int arrayPointer = 0;
            if ((normtype == NormType.PhoneMulti) && (syllabictype == WaveSpeechSyllabicTypes.Multi))
            {
                arrayPointer = 0;
            }
            else if ((normtype == NormType.PhoneMulti) && (syllabictype == WaveSpeechSyllabicTypes.Single))
            {
                arrayPointer = 1;
            }
            else if ((normtype == NormType.FFMulti) && (syllabictype == WaveSpeechSyllabicTypes.Multi))
            {
                arrayPointer = 2;
            }
            else if ((normtype == NormType.FFMulti) && (syllabictype == WaveSpeechSyllabicTypes.Single))
            {
                arrayPointer = 3;
            }

            // A later change to the caller's array shows up in this instance, because the
            // reference itself is kept.
            normCurve[arrayPointer] = values;
        }
        #endregion

        #region Clone
        /// <summary>
        /// MemberwiseClone copies every field, including the override and the strings, which are
        /// immutable. The lists, the keyboard settings and the norm curves are then replaced so the
        /// copy does not share them with this instance.
        /// </summary>
        public Object Clone()
        {
            SpeechSetup clone = (this.MemberwiseClone() as SpeechSetup);

            // A new list per selection, filled with the same enum values, so adding to one
            // instance's list does not change the other.
            clone.selectedSpeechStimulusSDS1 = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType speech in selectedSpeechStimulusSDS1)
            {
                clone.selectedSpeechStimulusSDS1.Add(speech);
            }

            clone.selectedSpeechStimulusSDS2 = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType speech in selectedSpeechStimulusSDS2)
            {
                clone.selectedSpeechStimulusSDS2.Add(speech);
            }

            clone.selectedSpeechStimulusSDS3 = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType speech in selectedSpeechStimulusSDS3)
            {
                clone.selectedSpeechStimulusSDS3.Add(speech);
            }

            clone.selectedSpeechStimulusSRT = new List<WaveSpeechStimulusType>();
            foreach (WaveSpeechStimulusType speech in selectedSpeechStimulusSRT)
            {
                clone.selectedSpeechStimulusSRT.Add(speech);
            }

            // The keyboard settings are copied with their own Clone.
            clone.audiometerKeyboardSettings = (AudiometerKeyboardSettings)audiometerKeyboardSettings.Clone();

            // A fresh four-slot array. Without it the copy would share the slot array with this
            // instance through MemberwiseClone.
            clone.normCurve = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[4][];
            for (int i = 0; i < normCurve.Length; i++)
            {
                // Null and zero-length slots both stay null in the copy. This behaves the same,
                // since GetNormValues returns an empty array for null and GetSettingsAsXml skips
                // both.
                if (normCurve[i] != null && normCurve[i].Length > 0)
                {
                    clone.normCurve[i] = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint[normCurve[i].Length];
                    for (int j = 0; j < normCurve[i].Length; j++)
                    {
                        // Each point is rebuilt from its X and Y, so the copy gets new XYPoint
                        // objects for every entry.
                        clone.normCurve[i][j] = new ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint(normCurve[i][j].X, normCurve[i][j].Y);
                    }
                }
            }

            return clone;
        }
        #endregion
    }
}
