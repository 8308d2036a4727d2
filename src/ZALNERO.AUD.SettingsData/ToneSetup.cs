/*
 * Holds the configuration of the audiometer measurement screen as one mutable object: output and
 * input channels, presentation and pulse modes, masking flags, display toggles, frequency lists
 * and several nested setup objects. LoadSettings fills it from the child elements of one XML
 * element, and GetSettingsAsXml writes the same values back as child elements of a given element,
 * so the two must keep matching element names and value formats. A fresh instance carries
 * constructor defaults until LoadSettings runs. Clone gives a copy whose lists are rebuilt and
 * whose nested setups are replaced by the results of their own Clone methods. Setting
 * ShowOnlyMaskedThresholdsToggel notifies subscribers through
 * NotifyShowOnlyMaskedThresholdsChange.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;

using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Settings container in which most properties are direct field accessors; the ones with extra
    /// logic are IgnoreMouseOverTouchSwitch, ShowOnlyMaskedThresholdsToggel, ShowSpeechBanana and
    /// ShowSpeechBananaGUI.
    /// </summary>
    public class ToneSetup : ICloneable
    {
        private OutputChannel outputChannel1;
        private OutputChannel outputChannel2;
        private InputChannel inputChannel1;
        private InputChannel inputChannel2;
        private PresentationState presentationStateChannel1;
        private PulseType pulseTypeChannel1;
        private PresentationState presentationStateChannel2;
        private JumpStrategy jumpStrategy;
        private ButterflyReturnToValue butterflyReturnToValue;
        private IntensityDecreseFrequencySteps intensityDecreseFrequencySteps;
        private SubMeasurementTypes measurementTypes;
        private int monitorIndexLevel;
        private int defaultTalkBackLevel;
        private int warbleFrequency;
        private bool talkBack;
        private bool monitorChannel1;
        private bool monitorChannel2;
        private bool aided;
        private bool synchrone;
        private bool binaural;
        private bool storeMaskedThresholdsInSeperateCurve;
        private bool storeMaskingInformationOnScreen;
        private bool showCh1andCh2InSingleAudiogram;
        private bool showMaskingCursor;
        private bool swapIntensityKeysOnPCKeyboard;
        private bool swapArrowsOnIntensityButtons;
        private bool showHearingLossndexOnAudiogram;
        private bool showFletcherACIndex;
        private bool showFletcherBCIndex;
        private bool hideUnselectedFrequencies;
        private bool ignoreMouseOverTouchSwitch;
        private bool jumpToOneKHzByOutputChange;
        /// <summary>
        /// Frequency lists of plain int values such as 125 to 20000. LoadSettings clears and
        /// refills the first two, while the two Fletcher lists are filled by appending.
        /// </summary>
        private List<int> toneAudiometriHLMCL;
        private List<int> toneAudiometriUCL;
        private List<int> fletcherFrequenciesAC;
        private List<int> fletcherFrequenciesBC;
        private int pTAAddition;
        private int pTABCAddition;
        private Masking maskingTypes;
        private bool showOnlyMaskedThresholds;
        private bool showOnlyMaskedThresholdsToggel;

        /// <summary>
        /// Built from null XML so a fresh instance has a usable object; LoadSettings replaces it
        /// with one built from the ClassificationsAreas element.
        /// </summary>
        private ClassificationSetup classificationData = new ClassificationSetup(null);

        private InterauralAttenuationSetup interauralAttenuationData = new InterauralAttenuationSetup();
        private AudiometerKeyboardSettings audiometerKeyboardSettings;
        /// <summary>
        /// The delegate takes no arguments, so handlers learn only that the toggle was set and must
        /// read ShowOnlyMaskedThresholdsToggel themselves.
        /// </summary>
        public delegate void ChangedDelegate();
        public event ChangedDelegate NotifyShowOnlyMaskedThresholdsChange;

        /// <summary>
        /// Tri-state override for IgnoreMouseOverTouchSwitch: -1 means the stored flag is used, 0
        /// forces false and any other value forces true. LoadSettings never reads or writes it.
        /// </summary>
        private int ignoreMouseOverTouchSwitchOverride = -1;
        private SpeechBananaSetup speechBananaData = new SpeechBananaSetup(null);
        private PhonemesSoundOverlaySetup phonemesSoundOverlayData = new PhonemesSoundOverlaySetup(null);
        /// <summary>
        /// Both the HL/MCL and the UCL lists get the same 18 ascending values from 125 to 20000,
        /// and both Fletcher lists start empty.
        /// </summary>
        public ToneSetup()
        {
            
            toneAudiometriHLMCL = new List<int>();
            toneAudiometriHLMCL.Add(125);
            toneAudiometriHLMCL.Add(250);
            toneAudiometriHLMCL.Add(500);
            toneAudiometriHLMCL.Add(750);
            toneAudiometriHLMCL.Add(1000);
            
            toneAudiometriHLMCL.Add(1500);
            toneAudiometriHLMCL.Add(2000);
            toneAudiometriHLMCL.Add(3000);
            toneAudiometriHLMCL.Add(4000);
            toneAudiometriHLMCL.Add(6000);
            toneAudiometriHLMCL.Add(8000);
            toneAudiometriHLMCL.Add(9000);
            toneAudiometriHLMCL.Add(10000);
            toneAudiometriHLMCL.Add(11200);
            toneAudiometriHLMCL.Add(14000);
            
            toneAudiometriHLMCL.Add(16000);
            toneAudiometriHLMCL.Add(18000);
            toneAudiometriHLMCL.Add(20000);

            toneAudiometriUCL = new List<int>();
            toneAudiometriUCL.Add(125);
            toneAudiometriUCL.Add(250);
            toneAudiometriUCL.Add(500);
            toneAudiometriUCL.Add(750);
            toneAudiometriUCL.Add(1000);

            toneAudiometriUCL.Add(1500);
            toneAudiometriUCL.Add(2000);
            toneAudiometriUCL.Add(3000);
            toneAudiometriUCL.Add(4000);
            toneAudiometriUCL.Add(6000);
            toneAudiometriUCL.Add(8000);
            toneAudiometriUCL.Add(9000);
            toneAudiometriUCL.Add(10000);
            toneAudiometriUCL.Add(11200);
            toneAudiometriUCL.Add(14000);

            toneAudiometriUCL.Add(16000);
            toneAudiometriUCL.Add(18000);
            toneAudiometriUCL.Add(20000);


            fletcherFrequenciesAC = new List<int>();
            fletcherFrequenciesBC = new List<int>();

            // Enum fields not assigned here, such as presentationStateChannel2, jumpStrategy and
            // butterflyReturnToValue, keep their type's zero value until LoadSettings sets them.
            outputChannel1 = OutputChannel.Channel_1;
            outputChannel2 = OutputChannel.Channel_15;
            inputChannel1 = InputChannel.Mic_1;
            inputChannel2 = InputChannel.Mic_2;
            presentationStateChannel1 = PresentationState.Continuous;
            pulseTypeChannel1 = PulseType.Pulsed;
            talkBack = false;
            defaultTalkBackLevel = 0;
            warbleFrequency = 1;
            maskingTypes = Masking.None;
            // Created for TestType.Audiometer; LoadSettings later loads into this same instance
            // instead of replacing it.
            audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.Audiometer);
            interauralAttenuationData = new InterauralAttenuationSetup();
        }
        public bool ShowMaskingCurve
        {
            get { return showMaskingCurve; }
            set { showMaskingCurve = value; }
        }
        bool showMaskingCurve;
        public bool ShowMaskingCurveIpsi
        {
            get { return showMaskingCurveIpsi; }
            set { showMaskingCurveIpsi = value; }
        }
        bool showMaskingCurveIpsi;

        public PhonemesSoundOverlaySetup PhonemesSoundOverlay
        {
            get { return phonemesSoundOverlayData; }
            set { phonemesSoundOverlayData = value; }
        }
        public InterauralAttenuationSetup InterauralAttenuationData
        {
            get { return interauralAttenuationData; }
            set { interauralAttenuationData = value; }
        }
        public bool ShowOnlyMaskedThresholds
        {
            get { return showOnlyMaskedThresholds; }
            set { showOnlyMaskedThresholds = value; }
        }
        /// <summary>
        /// The event fires on every set, even when the value does not change. LoadSettings writes
        /// the backing field directly, so loading never raises it.
        /// </summary>
        public bool ShowOnlyMaskedThresholdsToggel
        {
            get { return showOnlyMaskedThresholdsToggel; }
            set
            {
                showOnlyMaskedThresholdsToggel = value;
                if (NotifyShowOnlyMaskedThresholdsChange != null)
                    NotifyShowOnlyMaskedThresholdsChange();
            }
        }
        public SpeechBananaSetup SpeechBananaData
        {
            get { return speechBananaData; }
            set { speechBananaData = value; }
        }
        public ClassificationSetup ClassificationsAreasList
        {
            get { return classificationData; }
            set { classificationData = value; }
        }
        public int WarbleFrequency
        {
            get { return warbleFrequency; }
            set { warbleFrequency = value; }
        }
        public ButterflyReturnToValue ButterflyReturnToValue
        {
            get { return butterflyReturnToValue; }
            set { butterflyReturnToValue = value; }
        }
        public OutputChannel OutputChannel1
        {
            get { return outputChannel1; }
            set { outputChannel1 = value; }
        }
        public OutputChannel OutputChannel2
        {
            get { return outputChannel2; }
            set { outputChannel2 = value; }
        }
        public InputChannel InputChannel1
        {
            get { return inputChannel1; }
            set { inputChannel1 = value; }
        }
        public InputChannel InputChannel2
        {
            get { return inputChannel2; }
            set { inputChannel2 = value; }
        }
        public PresentationState PresentationStateChannel1
        {
            get { return presentationStateChannel1; }
            set { presentationStateChannel1 = value; }
        }
        public PresentationState PresentationStateChannel2
        {
            get { return presentationStateChannel2; }
            set { presentationStateChannel2 = value; }
        }
        public PulseType PulseTypeChannel1
        {
            get { return pulseTypeChannel1; }
            set { pulseTypeChannel1 = value; }
        }

        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }
        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }
        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }
        /// <summary>
        /// TalkBack is On/Off in Audiogram
        /// </summary>
        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }
        /// <summary>
        /// Playing Channel 1 and Channel 2 synchrone
        /// </summary>
        public bool Synchrone
        {
            get { return synchrone; }
            set { synchrone = value; }
        }
        public bool Aided
        {
            get { return aided; }
            set { aided = value; }
        }

        public bool Binaural
        {
            get { return binaural; }
            set { binaural = value; }
        }

        public SubMeasurementTypes MeasurementTypes
        {
            get { return measurementTypes; }
            set { measurementTypes = value; }
        }
        /// <summary>
        /// The override takes precedence over the stored flag. For example, with the override at 0
        /// the getter returns false even if the stored flag is true, and with it at 1 or 2 it
        /// returns true. Only -1 lets the stored flag through.
        /// </summary>
        public bool IgnoreMouseOverTouchSwitch
        {
            get {
                if (IgnoreMouseOverTouchSwitchOverride != -1)
                {
                    if (IgnoreMouseOverTouchSwitchOverride == 0)
                        return false;
                    else
                        return true;
                }

                return ignoreMouseOverTouchSwitch; 
                    
                }
            // Writes only the stored flag; while the override is not -1, a new value here has no
            // visible effect until the override is set back to -1.
            set { ignoreMouseOverTouchSwitch = value; }
        }
        /// <summary>
        /// -1 keine Auswirkung / 0 = false / 1 = true;
        /// </summary>
        public int IgnoreMouseOverTouchSwitchOverride
        {
            get { return ignoreMouseOverTouchSwitchOverride; }
            set { ignoreMouseOverTouchSwitchOverride = value; }
        }

        public bool JumpToOneKHzByOutputChange
        {
            get { return jumpToOneKHzByOutputChange; }
            set { jumpToOneKHzByOutputChange = value; }
        }

        public JumpStrategy JumpStrategy
        {
            get { return jumpStrategy; }
            set { jumpStrategy = value; }
        }

        public int PTAAddition
        {
            get { return pTAAddition; }
            set { pTAAddition = value; }
        }

        public int PTABCAddition
        {
            get { return pTABCAddition; }
            set { pTABCAddition = value; }
        }
        public IntensityDecreseFrequencySteps IntensityDecreseFrequencySteps
        {
            get { return intensityDecreseFrequencySteps; }
            set { intensityDecreseFrequencySteps = value; }
        }

        public bool StoreMaskedThresholdsInSeperateCurve
        {
            get { return storeMaskedThresholdsInSeperateCurve; }
            set { storeMaskedThresholdsInSeperateCurve = value; }
        }
        public bool StoreMaskingInformationOnScreen
        {
            get { return storeMaskingInformationOnScreen; }
            set { storeMaskingInformationOnScreen = value; }
        }

        public Masking MaskingTypes
        {
            get { return maskingTypes; }
            set { maskingTypes = value; }
        }
        public bool ShowCh1andCh2InSingleAudiogram
        {
            get { return showCh1andCh2InSingleAudiogram; }
            set { showCh1andCh2InSingleAudiogram = value; }
        }
        public bool ShowMaskingCursor
        {
            get { return showMaskingCursor; }
            set { showMaskingCursor = value; }
        }
        public bool SwapIntensityKeysOnPCKeyboard
        {
            get { return swapIntensityKeysOnPCKeyboard; }
            set { swapIntensityKeysOnPCKeyboard = value; }
        }
        public bool SwapArrowsOnIntensityButtons
        {
            get { return swapArrowsOnIntensityButtons; }
            set { swapArrowsOnIntensityButtons = value; }
        }

        public bool ShowCPTAMAindexOnAudiogram
        {
            get { return showHearingLossndexOnAudiogram; }
            set { showHearingLossndexOnAudiogram = value; }
        }

        public bool ShowFletcherACIndexOnAudiogram
        {
            get { return showFletcherACIndex; }
            set { showFletcherACIndex = value; }
        }

        public bool ShowFletcherBCIndexOnAudiogram
        {
            get { return showFletcherBCIndex; }
            set { showFletcherBCIndex = value; }
        }
        public AudiometerKeyboardSettings AudiometerKeyboardSetup
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }

        public bool HideUnselectedFrequencies
        {
            get { return hideUnselectedFrequencies; }
            set { hideUnselectedFrequencies = value; }
        }

        public List<int> ToneAudiometriHLMCL
        {
            get { return toneAudiometriHLMCL; }
            set { toneAudiometriHLMCL = value; }
        }
        public List<int> ToneAudiometriUCL
        {
            get { return toneAudiometriUCL; }
            set { toneAudiometriUCL = value; }
        }
        public List<int> FletcherFrequencies_AC
        {
            get { return fletcherFrequenciesAC; }
            set { fletcherFrequenciesAC = value; }
        }
        public List<int> FletcherFrequencies_BC
        {
            get { return fletcherFrequenciesBC; }
            set { fletcherFrequenciesBC = value; }
        }
        /// <summary>
        /// Reports true when no speech banana setup exists; otherwise both getter and setter pass
        /// through to the nested SpeechBananaSetup.
        /// </summary>
        public bool ShowSpeechBanana
        {
            get { return (speechBananaData == null || SpeechBananaData.ShowSpeechBanana); }
            set { speechBananaData.ShowSpeechBanana = value; }
        }
        public bool ShowSpeechBananaGUI
        {
            get { return (speechBananaData == null || SpeechBananaData.ShowSpeechBananaGUI); }
            set { speechBananaData.ShowSpeechBananaGUI = value; }

        }
        /// <summary>
        /// These start false. LoadSettings changes SwitchOffMaskingAtStore and ShowRoser only when
        /// their elements exist, and otherwise keeps the current value. EnableMaskingLogic falls
        /// back to true when its element is missing.
        /// </summary>
        public bool SwitchOffMaskingAtStore { get; set; }
        public bool EnableMaskingLogic { get; set; }
        
        public bool ShowRoser { get; set; }

        /// <summary>
        /// Reads each setting from a child element of parent, selected by name. Enums are parsed
        /// case-sensitively by member name, ints use int.Parse, and bools use bool.Parse or
        /// Convert.ToBoolean. Elements tested against null first are optional and get a default or
        /// keep the current value; the rest are read directly. Nested setups are rebuilt from XML,
        /// except the keyboard settings, which are loaded into the existing object.
        /// </summary>
        public void LoadSettings(XmlElement parent)
        {
            OutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel1").InnerText, false);
            OutputChannel2 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "OutputChannel2").InnerText, false);
            InputChannel1 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel1").InnerText, false);
            InputChannel2 = (InputChannel)Enum.Parse(typeof(InputChannel), XmlHelper.SelectSingleNode(parent, "InputChannel2").InnerText, false);
            PresentationStateChannel1 = (PresentationState)Enum.Parse(typeof(PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel1").InnerText, false);
            PresentationStateChannel2 = (PresentationState)Enum.Parse(typeof(PresentationState), XmlHelper.SelectSingleNode(parent, "PresentationStateChannel2").InnerText, false);
            PulseTypeChannel1 = (PulseType)Enum.Parse(typeof(PulseType), XmlHelper.SelectSingleNode(parent, "PulseTypeChannel1").InnerText, false);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            // Synchrone is optional and becomes false when the element is absent.
            if (XmlHelper.SelectSingleNode(parent, "Synchrone") != null)
                Synchrone = bool.Parse(XmlHelper.SelectSingleNode(parent, "Synchrone").InnerText);
            else Synchrone = false;
            Aided = bool.Parse(XmlHelper.SelectSingleNode(parent, "Aided").InnerText);
            Binaural = bool.Parse(XmlHelper.SelectSingleNode(parent, "Binaural").InnerText);
            MeasurementTypes = (SubMeasurementTypes)Enum.Parse(typeof(SubMeasurementTypes), XmlHelper.SelectSingleNode(parent, "MeasurementTypes").InnerText, false);
            IgnoreMouseOverTouchSwitch = bool.Parse(XmlHelper.SelectSingleNode(parent, "IgnoreMouseOverTouchSwitch").InnerText);

            JumpToOneKHzByOutputChange = bool.Parse(XmlHelper.SelectSingleNode(parent, "JumpToOneKHzByOutputChange").InnerText);
            JumpStrategy = (JumpStrategy)Enum.Parse(typeof(JumpStrategy), XmlHelper.SelectSingleNode(parent, "JumpStrategy").InnerText, false);

            WarbleFrequency = int.Parse(XmlHelper.SelectSingleNode(parent, "WarbleFrequency").InnerText);

            IntensityDecreseFrequencySteps = (IntensityDecreseFrequencySteps)Enum.Parse(typeof(IntensityDecreseFrequencySteps), XmlHelper.SelectSingleNode(parent, "IntensityDecreseFrequencySteps").InnerText, false);
            StoreMaskedThresholdsInSeperateCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "StoreMaskedThresholdsInSeperateCurve").InnerText);

            // MaskingTypes may appear several times, and each occurrence is OR-ed into the flags.
            // For example, two elements with Ipsilateral and Contralateral yield
            // Masking.Ipsilateral | Masking.Contralateral, and no element leaves Masking.None.
            XmlNodeList maskingtypes = XmlHelper.SelectNodes(parent, "MaskingTypes");
            Masking masking = Masking.None;
            foreach (XmlElement maskingtype in maskingtypes)
            {
                masking |= (Masking)Enum.Parse(typeof(Masking), maskingtype.InnerText, false);
            }
            MaskingTypes = masking;
            StoreMaskingInformationOnScreen = bool.Parse(XmlHelper.SelectSingleNode(parent, "StoreMaskingInformationOnScreen").InnerText);
            ShowCh1andCh2InSingleAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowCh1andCh2InSingleAudiogram").InnerText);
            ShowMaskingCursor = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowMaskingCursor").InnerText);
            SwapIntensityKeysOnPCKeyboard = bool.Parse(XmlHelper.SelectSingleNode(parent, "SwapIntensityKeysOnPCKeyboard").InnerText);
            SwapArrowsOnIntensityButtons = bool.Parse(XmlHelper.SelectSingleNode(parent, "SwapArrowsOnIntensityButtons").InnerText);
            // The element names differ from the property names here: ShowCPTAMAindexOnAudiogram is
            // stored as ShowHearingLossndexOnAudiogram, and ShowFletcherACIndexOnAudiogram as
            // ShowFletcherIndexOnAudiogram. GetSettingsAsXml uses the same names, and both sides
            // must change together for saved files to keep loading.
            ShowCPTAMAindexOnAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowHearingLossndexOnAudiogram").InnerText);
            ShowFletcherACIndexOnAudiogram = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowFletcherIndexOnAudiogram").InnerText);
            // The BC index element is optional; when it is absent the property keeps its current
            // value, which is false on a fresh instance.
            var showFletcherBCIndex = XmlHelper.SelectSingleNode(parent, "ShowFletcherBCIndexOnAudiogram"); // Backwards compatibility
            if(showFletcherBCIndex != null)
                ShowFletcherBCIndexOnAudiogram = bool.Parse(showFletcherBCIndex.InnerText);
            // The XML holds the negation of the property. An element text of true sets
            // HideUnselectedFrequencies to false, and GetSettingsAsXml negates again, so a save
            // and load round trip returns the same value.
            HideUnselectedFrequencies = !bool.Parse(XmlHelper.SelectSingleNode(parent, "HideUnselectedFrequencies").InnerText);

            ButterflyReturnToValue = (ButterflyReturnToValue)Enum.Parse(typeof(ButterflyReturnToValue), XmlHelper.SelectSingleNode(parent, "ButterflyReturnToValue").InnerText, false);

            PTAAddition = int.Parse(XmlHelper.SelectSingleNode(parent, "PTAAddition").InnerText);
            // PTABCAddition is optional and becomes 0 when its element is absent.
            if (XmlHelper.SelectSingleNode(parent, "PTABCAddition") != null)
                PTABCAddition = int.Parse(XmlHelper.SelectSingleNode(parent, "PTABCAddition").InnerText);
            else
                PTABCAddition = 0;


            // The HL/MCL list is replaced entirely. If the XML has no Frequency children, the list
            // ends empty rather than falling back to the constructor's values; the UCL list below
            // behaves the same way.
            toneAudiometriHLMCL.Clear();
            foreach (XmlNode frequency in XmlHelper.SelectNodes(parent, "ToneAudiometriHLMCL/Frequency"))
            {
                toneAudiometriHLMCL.Add(int.Parse(frequency.InnerText));
            }

            toneAudiometriUCL.Clear();
            foreach (XmlNode frequency in XmlHelper.SelectNodes(parent, "ToneAudiometriUCL/Frequency"))
            {
                toneAudiometriUCL.Add(int.Parse(frequency.InnerText));
            }

            // The AC values are appended without clearing first. Any existing entries stay in
            // front; a fresh instance starts empty, so it ends with exactly the stored values.
            foreach (XmlNode frequency in XmlHelper.SelectNodes(parent, "FletcherFrequencies/Frequency"))
            {
                FletcherFrequencies_AC.Add(int.Parse(frequency.InnerText));
            }

            // When no BC frequencies are stored, 500, 1000, 2000 and 4000 are appended instead.
            // The AC list has no such fallback.
            XmlNodeList nodesForBoneConduction = XmlHelper.SelectNodes(parent, "FletcherFrequenciesBC/Frequency");
            if (nodesForBoneConduction.Count > 0)
            {
                foreach (XmlNode frequency in nodesForBoneConduction)
                    FletcherFrequencies_BC.Add(int.Parse(frequency.InnerText));
            }
            else
            {
                FletcherFrequencies_BC.Add(500);
                FletcherFrequencies_BC.Add(1000);
                FletcherFrequencies_BC.Add(2000);
                FletcherFrequencies_BC.Add(4000);
            }

            // The speech banana setup is built from parent itself, not from a child element, so it
            // reads its own elements at this same level.
            SpeechBananaData = new SpeechBananaSetup(parent);
            classificationData = new ClassificationSetup(XmlHelper.SelectSingleNode(parent, "ClassificationsAreas"));
            // The chained assignment gives the field and the toggle the same value without raising
            // the change event. The element name starts with a lowercase letter, and an absent
            // element gives false for both.
            showOnlyMaskedThresholds = showOnlyMaskedThresholdsToggel = XmlHelper.SelectSingleNode(parent, "showOnlyMaskedThresholds") != null ? Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "showOnlyMaskedThresholds").InnerText) : false;

            phonemesSoundOverlayData = new PhonemesSoundOverlaySetup(XmlHelper.SelectSingleNode(parent, "PhonemesSoundOverlay"));

            // Reads from the same parent element; the keyboard settings object created in the
            // constructor is kept and filled in place.
            audiometerKeyboardSettings.Load(parent);
            if (XmlHelper.SelectSingleNode(parent, "SwitchOffMaskingAtStore") != null)
            {
                this.SwitchOffMaskingAtStore = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "SwitchOffMaskingAtStore").InnerText);
            }

            // EnableMaskingLogic is stored under the element name SetChannel2ToMasking and
            // defaults to true when that element is missing.
            if (XmlHelper.SelectSingleNode(parent, "SetChannel2ToMasking") != null)
            {
                this.EnableMaskingLogic = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "SetChannel2ToMasking").InnerText);
            }
            else
            {
                this.EnableMaskingLogic = true;
            }
            // The masking curve flags are assigned through their fields and keep their current
            // values when their elements are absent.
            if (XmlHelper.SelectSingleNode(parent, "ShowMaskingCurve") != null)
            {
                this.showMaskingCurve = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "ShowMaskingCurve").InnerText);

            }
            if (XmlHelper.SelectSingleNode(parent, "ShowMaskingCurveIpsi") != null)
            {
                this.showMaskingCurveIpsi = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "ShowMaskingCurveIpsi").InnerText);

            }
            if (XmlHelper.SelectSingleNode(parent, "ShowRoser") != null)
            {
                this.ShowRoser = Convert.ToBoolean(XmlHelper.SelectSingleNode(parent, "ShowRoser").InnerText);
            }
            // A new setup is created on every load, so a missing InterauralAttenuationSetupData
            // element resets the interaural data to defaults and discards the previously held
            // values.
            InterauralAttenuationSetup setup = new InterauralAttenuationSetup();
            if (XmlHelper.SelectSingleNode(parent, "InterauralAttenuationSetupData") != null)
            {
                setup.LoadSettings(XmlHelper.SelectSingleNode(parent, "InterauralAttenuationSetupData"));
            }
            interauralAttenuationData = setup;
        }

        public void LoadSpeechBananCurve(XmlNodeList curveNodes, ref XYPoint[] curve)
        {
            int index = 0;
            if ((curveNodes != null) && (curveNodes.Count > 0))
            {
                curve = new XYPoint[curveNodes.Count];
                foreach (XmlElement curveNode in curveNodes)
                {
                    curve[index] = new XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(curveNode, "X").InnerText),
                                                                            XmlConvert.ToDouble(XmlHelper.SelectSingleNode(curveNode, "Y").InnerText));
                    ++index;
                }
            }
        }

        /// <summary>
        /// Appends the settings as child elements of parent and returns parent itself. Bools are
        /// written lowercase as true or false, and enums by member name, so LoadSettings can parse
        /// them back. overrideProtocol only changes where the phonemes overlay comes from. Null
        /// nested setups are replaced with defaults and stored in this instance, so saving can
        /// modify it.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent, bool includeImages, Protocol overrideProtocol)
        {
            XmlHelper.AddElement(parent, "OutputChannel1", OutputChannel1.ToString());
            XmlHelper.AddElement(parent, "OutputChannel2", OutputChannel2.ToString());
            XmlHelper.AddElement(parent, "InputChannel1", InputChannel1.ToString());
            XmlHelper.AddElement(parent, "InputChannel2", InputChannel2.ToString());
            XmlHelper.AddElement(parent, "PresentationStateChannel1", PresentationStateChannel1.ToString());
            XmlHelper.AddElement(parent, "PresentationStateChannel2", PresentationStateChannel2.ToString());
            XmlHelper.AddElement(parent, "PulseTypeChannel1", PulseTypeChannel1.ToString());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "Synchrone", Synchrone.ToString().ToLower());
            XmlHelper.AddElement(parent, "Aided", Aided.ToString().ToLower());
            XmlHelper.AddElement(parent, "Binaural", Binaural.ToString().ToLower());
            XmlHelper.AddElement(parent, "MeasurementTypes", MeasurementTypes.ToString());
            // Writes the getter's result, so an active override is saved as the plain flag. An
            // instance loaded from this XML then carries that value with its override at -1.
            XmlHelper.AddElement(parent, "IgnoreMouseOverTouchSwitch", IgnoreMouseOverTouchSwitch.ToString().ToLower());

            XmlHelper.AddElement(parent, "JumpToOneKHzByOutputChange", JumpToOneKHzByOutputChange.ToString().ToLower());
            XmlHelper.AddElement(parent, "JumpStrategy", JumpStrategy.ToString());

            XmlHelper.AddElement(parent, "WarbleFrequency", WarbleFrequency.ToString());

            XmlHelper.AddElement(parent, "IntensityDecreseFrequencySteps", IntensityDecreseFrequencySteps.ToString());
            XmlHelper.AddElement(parent, "StoreMaskedThresholdsInSeperateCurve", StoreMaskedThresholdsInSeperateCurve.ToString().ToLower());
            XmlHelper.AddElement(parent, "StoreMaskingInformationOnScreen", StoreMaskingInformationOnScreen.ToString().ToLower());
            // Writes one MaskingTypes element for each flag that is set, checked in the order
            // Ipsilateral, Contralateral, BoneConductionOverload, InSitu. For example,
            // Contralateral | InSitu gives two elements, matching the OR loop in LoadSettings.
            // Only these four flags are written.
            if ((int)(maskingTypes & Masking.Ipsilateral) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.Ipsilateral.ToString());
            if ((int)(maskingTypes & Masking.Contralateral) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.Contralateral.ToString());
            if ((int)(maskingTypes & Masking.BoneConductionOverload) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.BoneConductionOverload.ToString());
            if ((int)(maskingTypes & Masking.InSitu) != 0)
                XmlHelper.AddElement(parent, "MaskingTypes", Masking.InSitu.ToString());

            XmlHelper.AddElement(parent, "ShowMaskingCursor", ShowMaskingCursor.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowCh1andCh2InSingleAudiogram", ShowCh1andCh2InSingleAudiogram.ToString().ToLower());
            XmlHelper.AddElement(parent, "SwapIntensityKeysOnPCKeyboard", SwapIntensityKeysOnPCKeyboard.ToString().ToLower());
            XmlHelper.AddElement(parent, "SwapArrowsOnIntensityButtons", SwapArrowsOnIntensityButtons.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowHearingLossndexOnAudiogram", ShowCPTAMAindexOnAudiogram.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowFletcherIndexOnAudiogram", ShowFletcherACIndexOnAudiogram.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowFletcherBCIndexOnAudiogram", ShowFletcherBCIndexOnAudiogram.ToString().ToLower());
            // Negated again to mirror the inversion in LoadSettings.
            XmlHelper.AddElement(parent, "HideUnselectedFrequencies", (!HideUnselectedFrequencies).ToString().ToLower());

            XmlHelper.AddElement(parent, "ButterflyReturnToValue", ButterflyReturnToValue.ToString());

            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());

            XmlHelper.AddElement(parent, "PTAAddition", PTAAddition.ToString());
            XmlHelper.AddElement(parent, "PTABCAddition", PTABCAddition.ToString());

            // Each list is written as a container element with one Frequency child per entry in
            // list order. This matches the paths LoadSettings selects, such as
            // ToneAudiometriHLMCL/Frequency. The AC list is stored under FletcherFrequencies.
            XmlElement hlmclNode = XmlHelper.AddElement(parent, "ToneAudiometriHLMCL");
            foreach (int frequency in toneAudiometriHLMCL)
                XmlHelper.AddElement(hlmclNode, "Frequency", frequency.ToString());
            XmlElement uclNode = XmlHelper.AddElement(parent, "ToneAudiometriUCL");
            foreach (int frequency in toneAudiometriUCL)
                XmlHelper.AddElement(uclNode, "Frequency", frequency.ToString());

            XmlElement fletcherFrequencyNodeAC = XmlHelper.AddElement(parent, "FletcherFrequencies");
            foreach (int frequency in FletcherFrequencies_AC)
                XmlHelper.AddElement(fletcherFrequencyNodeAC, "Frequency", frequency.ToString());


            // The BC container is written even when the list is empty; on load, an empty container
            // produces the 500, 1000, 2000, 4000 fallback.
            XmlElement fletcherFrequencyNodeBC = XmlHelper.AddElement(parent, "FletcherFrequenciesBC");
            foreach (int frequency in FletcherFrequencies_BC)
                XmlHelper.AddElement(fletcherFrequencyNodeBC, "Frequency", frequency.ToString());

            // Unlike the classification and overlay setups, a null speech banana setup is skipped
            // rather than replaced by a default.
            if (SpeechBananaData != null)
                SpeechBananaData.SaveToXML(parent);

            

            // A default classification setup is created and kept in the field, so later reads see
            // it too.
            if (classificationData == null)
                classificationData = new ClassificationSetup(null);
            classificationData.SaveDataXML(parent);


            XmlHelper.AddElement(parent, "showOnlyMaskedThresholds", ShowOnlyMaskedThresholds.ToString().ToLower());
            // With an override protocol, the overlay written comes from that protocol's
            // ToneSettings, and this instance's own overlay is left untouched. Without one, this
            // instance's overlay is used, with a default created and stored if it is null.
            if (overrideProtocol == null)
            {
                if (phonemesSoundOverlayData == null)
                    phonemesSoundOverlayData = new PhonemesSoundOverlaySetup(null);
                phonemesSoundOverlayData.SaveDataXML(parent, true);
            }
            else
            {
                PhonemesSoundOverlaySetup setup;
                if (overrideProtocol.ToneSettings.PhonemesSoundOverlay == null)
                    setup = new PhonemesSoundOverlaySetup((XmlElement)null);
                else
                    setup = overrideProtocol.ToneSettings.PhonemesSoundOverlay;
                setup.SaveDataXML(parent, true);
            }
            
            audiometerKeyboardSettings.Save(parent);

            // These elements correspond to the optional ones that LoadSettings tests for presence.
            XmlHelper.AddElement(parent, "SwitchOffMaskingAtStore", SwitchOffMaskingAtStore.ToString().ToLower());
            XmlHelper.AddElement(parent, "SetChannel2ToMasking", EnableMaskingLogic.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowMaskingCurve", showMaskingCurve.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowMaskingCurveIpsi", showMaskingCurveIpsi.ToString().ToLower());

            if (interauralAttenuationData == null) interauralAttenuationData = new InterauralAttenuationSetup();
            // Interaural data is nested under its own child element, the same one LoadSettings
            // looks for.
            interauralAttenuationData.GetSettingsAsXml(XmlHelper.AddElement(parent, "InterauralAttenuationSetupData"));

            XmlHelper.AddElement(parent, "ShowRoser", ShowRoser.ToString().ToLower());
            return parent;
        }

        /// <summary>
        /// Copies this instance so that the frequency lists and nested setups of the copy can be
        /// changed without touching the original. speechBananaData, classificationData,
        /// phonemesSoundOverlayData, interauralAttenuationData and audiometerKeyboardSettings are
        /// dereferenced directly, so they must be non-null here.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies all value fields, auto-properties and the event's delegate.
            // Handlers subscribed to the original therefore also run when the clone's toggle is
            // set.
            ToneSetup clone = MemberwiseClone() as ToneSetup;
            // The four frequency lists are rebuilt element by element, so adding to or clearing a
            // list on either object does not affect the other.
            clone.toneAudiometriHLMCL = new List<int>();
            foreach (int frequency in toneAudiometriHLMCL)
                clone.toneAudiometriHLMCL.Add(frequency);
            clone.toneAudiometriUCL = new List<int>();
            foreach (int frequency in toneAudiometriUCL)
                clone.toneAudiometriUCL.Add(frequency);
            clone.fletcherFrequenciesAC = new List<int>();
            foreach (int frequency in fletcherFrequenciesAC)
                clone.fletcherFrequenciesAC.Add(frequency);
            clone.fletcherFrequenciesBC = new List<int>();
            foreach (int frequency in fletcherFrequenciesBC)
                clone.fletcherFrequenciesBC.Add(frequency);

            // Each nested setup is replaced by the result of its own Clone method. The interaural
            // data is assigned through its property and the keyboard settings through their field.
            clone.speechBananaData = speechBananaData.Clone();

            clone.classificationData = classificationData.Clone();
            clone.phonemesSoundOverlayData = phonemesSoundOverlayData.Clone();
            clone.InterauralAttenuationData = (InterauralAttenuationSetup)interauralAttenuationData.Clone();
            clone.audiometerKeyboardSettings = (AudiometerKeyboardSettings)audiometerKeyboardSettings.Clone();
            return clone;
        }
    }
}
