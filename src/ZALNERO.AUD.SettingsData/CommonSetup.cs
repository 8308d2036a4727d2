/*
 * Holds the general audiometer settings as private fields behind get/set properties, gives them
 * defaults in the constructor, and reads and writes them as child elements of one XML parent.
 * LoadSettings looks up each element by name; newer elements are optional and fall back to
 * defaults or to values derived from older elements, while the older ones are read without a
 * presence check. GetSettingsAsXml always writes the newest form, so a file loaded through a
 * legacy element is saved in the new layout. Three nested setup objects load and save themselves
 * from the same parent after these fields, and Clone copies them and the button array so the copy
 * can be edited on its own.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.AUDCommon.Model;
using ZALNERO.Common.ProtocolModel;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.SettingsData
{
    public class CommonSetup : ICloneable
    {
        private TestType startScreen;
        private IntensitySteps intensitySteps;
        /// <summary>
        /// One field behind the set-only DefaultIntensityWhenChangingOutput and the per-test
        /// COMMON, TONE, SPEECH, ANL, SISI, KNASTER and WEBER properties, so setting any one of
        /// them changes what all of them return.
        /// </summary>
        private IntensityLevels defaultIntendityWhenChangingOutput;
        private IntensityLevels ch2StartIntensity;
        private BoneMasking boneMaskingOutput;
        private int defaultTalkForwardLevel;
        private int talkForwardInputLevel;
        private bool allowTalkFwdInFF;
        private bool ch2OppositeCh1Output;
        private bool boneMaskingInsertMasking;
        private bool offsetBCSymbolsOnScreen;
        private bool showMaximumIntensities;
        private bool useBSASymbols;
        private int singlePulseLength;
        private int multiPulseLength;
        /// <summary>
        /// Four slots, indexed 0 to 3 by load, save and Clone; slot i is stored under element
        /// DirectAccessButtons{i+1}.
        /// </summary>
        TestTypesForSettings[] directAccessButtons = new TestTypesForSettings[4];  
        /// <summary>
        /// Backs DefaultIntensityWhenChangingFrequencyCh2. Int32.MinValue is what LoadSettings maps
        /// the legacy NoMasking choice to; 0, 5 and 10 come from Equal and the two StartAt choices.
        /// </summary>
        private int maskingCh;
        private bool allowMonitorOnLiveVoiceSpeech;
        private bool activteExtendedRangeAutomatic;
        private bool onlyShowInputOutputOnMouseOver;

        /// <summary>
        /// Private setters let Clone swap in copies, while callers can change only the objects'
        /// contents.
        /// </summary>
        public AmbientNoiseSetup AmbientNoiseSetup { get; private set; } = new AmbientNoiseSetup();

        public QualityAssuranceSetup QualityAssuranceSetup { get; private set; } = new QualityAssuranceSetup();

        public MandatoryCommentsSetup MandatoryCommentsSetup { get; private set; } = new MandatoryCommentsSetup();

        /// <summary>
        /// Fields not set here keep the language defaults: false for the bools and the zero value
        /// for the enum fields. Of the fields LoadSettings touches, only the button slots and
        /// ActivateExtendedRangeAutomatic keep these values when their elements are absent.
        /// </summary>
        public CommonSetup()
        {
            startScreen = TestType.Audiometry;
            defaultTalkForwardLevel = 50;
            talkForwardInputLevel = 0;
            singlePulseLength = 1000;
            multiPulseLength = 200;
            intensitySteps = IntensitySteps.Intensity2;
            maskingCh = Int32.MinValue;

            directAccessButtons[0] = TestTypesForSettings.PureTone;
            directAccessButtons[1] = TestTypesForSettings.Speech;
            directAccessButtons[2] = TestTypesForSettings.ABLB;
            directAccessButtons[3] = TestTypesForSettings.None;
        }

        public TestType StartScreen
        {
            get { return startScreen; }
            set { startScreen = value; }
        }

        public IntensitySteps IntensitySteps
        {
            get { return intensitySteps; }
            set { intensitySteps = value; }
        }

        /// <summary>
        /// Set-only; the stored value is read back through the per-test properties below, and
        /// GetSettingsAsXml reads the field directly.
        /// </summary>
        public IntensityLevels DefaultIntensityWhenChangingOutput
        {
            set { this.defaultIntendityWhenChangingOutput = value; }
        }

        public IntensityLevels DefaultIntensityWhenChangingOutputCOMMON
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }

        public IntensityLevels DefaultIntensityWhenChangingOutputTONE
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }

        public IntensityLevels DefaultIntensityWhenChangingOutputSPEECH
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }

        public IntensityLevels DefaultIntensityWhenChangingOutputANL
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }

        public IntensityLevels DefaultIntensityWhenChangingOutputSISI
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }

        public IntensityLevels DefaultIntensityWhenChangingOutputKNASTER
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }
        public IntensityLevels DefaultIntensityWhenChangingOutputWEBER
        {
            get { return defaultIntendityWhenChangingOutput; }
            set { defaultIntendityWhenChangingOutput = value; }
        }

        /// <summary>
        /// HLS, MHA and MLD return fixed levels, ignore the stored field and cannot be set.
        /// </summary>
        public IntensityLevels DefaultIntensityWhenChangingOutputHLS
        {
            get { return IntensityLevels._30; }
        }
        public IntensityLevels DefaultIntensityWhenChangingOutputMHA
        {
            get { return IntensityLevels._30; }
        }
        public IntensityLevels DefaultIntensityWhenChangingOutputMLD
        {
            get { return IntensityLevels._60; }
        }
        public IntensityLevels Ch2StartIntensity
        {
            get { return ch2StartIntensity; }
            set { ch2StartIntensity = value; }
        }

        public BoneMasking BoneMaskingOutput
        {
            get { return boneMaskingOutput; }
            set { boneMaskingOutput = value; }
        }

        public bool AllowTalkFwdInFF
        {
            get { return allowTalkFwdInFF; }
            set { allowTalkFwdInFF = value; }
        }

        public bool Ch2OppositeCh1Output
        {
            get { return ch2OppositeCh1Output; }
            set { ch2OppositeCh1Output = value; }
        }

        public bool BoneMaskingInsertMasking
        {
            get { return boneMaskingInsertMasking; }
            set { boneMaskingInsertMasking = value; }
        }

        public bool OffsetBCSymbolsOnScreen
        {
            get { return offsetBCSymbolsOnScreen; }
            set { offsetBCSymbolsOnScreen = value; }
        }

        public bool ShowMaximumIntensities
        {
            get { return showMaximumIntensities; }
            set { showMaximumIntensities = value; }
        }

        public bool UseBSASymbols
        {
            get { return useBSASymbols; }
            set { useBSASymbols = value; }
        }

        public int DefaultTalkForwardLevel
        {
            get { return defaultTalkForwardLevel; }
            set { defaultTalkForwardLevel = value; }
        }

        public int TalkForwardInputLevel
        {
            get { return talkForwardInputLevel; }
            set { talkForwardInputLevel = value; }
        }

        public int SinglePulseLength
        {
            get { return singlePulseLength; }
            set { singlePulseLength = value; }
        }

        public int MultiPulseLength
        {
            get { return multiPulseLength; }
            set { multiPulseLength = value; }
        }                
        /// <summary>
        /// Stored in maskingCh and saved as MaskingChannelIntensityAtFrequencyChange, where
        /// Int32.MinValue round-trips as its decimal text.
        /// </summary>
        public int DefaultIntensityWhenChangingFrequencyCh2
        {
            get { return maskingCh; }
            set { this.maskingCh = value; }
        }

        public bool AllowMonitorOnLiveVoiceSpeech
        {
            get { return allowMonitorOnLiveVoiceSpeech; }
            set { allowMonitorOnLiveVoiceSpeech = value; }
        }

        public bool ActivteExtendedRangeAutomatic
        {
            get { return activteExtendedRangeAutomatic; }
            set { activteExtendedRangeAutomatic = value; }
        }

        public bool OnlyShowInputOutputOnMouseOver
        {
            get { return onlyShowInputOutputOnMouseOver; }
            set { onlyShowInputOutputOnMouseOver = value; }
        }
        /// <summary>
        /// The setter stores the caller's array itself; load, save and Clone index slots 0 to 3, so
        /// an assigned array needs at least four entries or those calls throw
        /// IndexOutOfRangeException.
        /// </summary>
        public TestTypesForSettings[] DirectAccessButton
        {
            get { return directAccessButtons; }
            set { directAccessButtons = value; }
        }

        /// <summary>
        /// Loads the settings from a xml node.
        /// </summary>
        public void LoadSettings(XmlElement parent)
        {
            // Elements read here without a null check are expected to be present; Enum.Parse needs
            // the member name in the form ToString writes in GetSettingsAsXml.
            this.StartScreen = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(parent, "StartScreen").InnerText);
            this.IntensitySteps = (IntensitySteps)Enum.Parse(typeof(IntensitySteps), XmlHelper.SelectSingleNode(parent, "IntensitySteps").InnerText);
            this.DefaultIntensityWhenChangingOutput = (IntensityLevels)Enum.Parse(typeof(IntensityLevels), XmlHelper.SelectSingleNode(parent, "DefaultIntensityWhenChangingOutput").InnerText);
            this.Ch2StartIntensity = (IntensityLevels)Enum.Parse(typeof(IntensityLevels), XmlHelper.SelectSingleNode(parent, "Ch2StartIntensity").InnerText);
            // Boolean.Parse accepts true and false in any letter case, so both the lower-case text
            // written on save and capitalised values load.
            this.AllowTalkFwdInFF = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "AllowTalkFwdInFF").InnerText);
            this.Ch2OppositeCh1Output = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "Ch2OppositeCh1Output").InnerText);
            this.BoneMaskingInsertMasking = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "BoneMaskingInsertMasking").InnerText);
            this.OffsetBCSymbolsOnScreen = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "OffsetBCSymbolsOnScreen").InnerText);
            this.ShowMaximumIntensities = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ShowMaximumIntensities").InnerText);

            // Optional element: absent means false rather than keeping the current value.
            if (XmlHelper.SelectSingleNode(parent, "UseBSASymbols") != null)
                this.UseBSASymbols = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "UseBSASymbols").InnerText);
            else
                this.UseBSASymbols = false;
            this.DefaultTalkForwardLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkForwardLevel").InnerText);
            this.TalkForwardInputLevel = Int32.Parse(XmlHelper.SelectSingleNode(parent, "TalkForwardInputLevel").InnerText);
            this.SinglePulseLength = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SinglePulseLength").InnerText);
            this.MultiPulseLength = Int32.Parse(XmlHelper.SelectSingleNode(parent, "MultiPulseLength").InnerText);

            // The newer element holds the integer directly and wins when present; otherwise the
            // older enum element MaskingChannel is mapped to an integer. Example: MaskingChannel
            // StartAt10dBMasking with no newer element loads as 10, and the next save writes
            // MaskingChannelIntensityAtFrequencyChange 10 and no MaskingChannel element.
            XmlElement masikngIntensityElement = XmlHelper.SelectSingleNode(parent, "MaskingChannelIntensityAtFrequencyChange");
            if (masikngIntensityElement != null) //new setting
            {
                this.DefaultIntensityWhenChangingFrequencyCh2 = XmlConvert.ToInt32(masikngIntensityElement.InnerText);
            }
            else //old setting
            {
                DefaultIntensitiesCh2 defaultIntensityCh2 = (DefaultIntensitiesCh2)Enum.Parse(typeof(DefaultIntensitiesCh2),
                                XmlHelper.SelectSingleNode(parent, "MaskingChannel").InnerText);
                switch (defaultIntensityCh2)
                {
                    case DefaultIntensitiesCh2.NoMasking:
                        this.DefaultIntensityWhenChangingFrequencyCh2 = Int32.MinValue; break;
                    case DefaultIntensitiesCh2.Equal:
                        this.DefaultIntensityWhenChangingFrequencyCh2 = 0; break;
                    case DefaultIntensitiesCh2.StartAt5dBMasking:
                        this.DefaultIntensityWhenChangingFrequencyCh2 = 5; break;
                    case DefaultIntensitiesCh2.StartAt10dBMasking:
                        this.DefaultIntensityWhenChangingFrequencyCh2 = 10; break;
                    default:
                        // Any enum value other than the four handled ones stops the load here,
                        // after the fields above have already been assigned.
                        throw new ArgumentOutOfRangeException();
                }
            }

            this.AllowMonitorOnLiveVoiceSpeech = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "AllowMonitorOnLiveVoiceSpeech").InnerText);

            // Must follow the BoneMaskingInsertMasking read above: when BoneMaskingPoutput is
            // absent, true maps to Std and false to DoNotMask.
            XmlElement boneMaskingOutputElement = XmlHelper.SelectSingleNode(parent, "BoneMaskingPoutput");
            if (boneMaskingOutputElement != null)
            {
                this.BoneMaskingOutput = (BoneMasking)Enum.Parse(typeof(BoneMasking), boneMaskingOutputElement.InnerText);
            }
            else
            {
                this.BoneMaskingOutput = this.BoneMaskingInsertMasking ? BoneMasking.Std : BoneMasking.DoNotMask;
            }

            // The element name has a lower-case "over", matching what GetSettingsAsXml writes;
            // absent means false.
            XmlElement onlyShowInputOutputOnMouseOverElement = XmlHelper.SelectSingleNode(parent, "OnlyShowInputOutputOnMouseover");
            onlyShowInputOutputOnMouseOver = onlyShowInputOutputOnMouseOverElement != null
                && XmlConvert.ToBoolean(onlyShowInputOutputOnMouseOverElement.InnerText);

            // Unlike the other optional elements, an absent one leaves the current value, which is
            // false on a newly constructed object. XmlConvert.ToBoolean accepts only true, false,
            // 1 and 0.
            XmlElement xelActivteExtendedRangeAutomatic = XmlHelper.SelectSingleNode(parent, "ActivateExtendedRangeAutomatic");
            if (xelActivteExtendedRangeAutomatic != null)
            { 
                activteExtendedRangeAutomatic = XmlConvert.ToBoolean(xelActivteExtendedRangeAutomatic.InnerText);
            }

            // Each slot is replaced only when its element exists, so a file without these keeps
            // the constructor's PureTone, Speech, ABLB, None layout.
            if (XmlHelper.SelectSingleNode(parent, "DirectAccessButtons1") != null)
                this.directAccessButtons[0] = (TestTypesForSettings)Enum.Parse(typeof(TestTypesForSettings), XmlHelper.SelectSingleNode(parent, "DirectAccessButtons1").InnerText);

            if (XmlHelper.SelectSingleNode(parent, "DirectAccessButtons2") != null)
                this.directAccessButtons[1] = (TestTypesForSettings)Enum.Parse(typeof(TestTypesForSettings), XmlHelper.SelectSingleNode(parent, "DirectAccessButtons2").InnerText);

            if (XmlHelper.SelectSingleNode(parent, "DirectAccessButtons3") != null)
                this.directAccessButtons[2] = (TestTypesForSettings)Enum.Parse(typeof(TestTypesForSettings), XmlHelper.SelectSingleNode(parent, "DirectAccessButtons3").InnerText);

            if (XmlHelper.SelectSingleNode(parent, "DirectAccessButtons4") != null)
                this.directAccessButtons[3] = (TestTypesForSettings)Enum.Parse(typeof(TestTypesForSettings), XmlHelper.SelectSingleNode(parent, "DirectAccessButtons4").InnerText);

            // Nested setups read from the same parent, after every field above has loaded.
            this.AmbientNoiseSetup.LoadSettings(parent);
            this.QualityAssuranceSetup.LoadSettings(parent);
            this.MandatoryCommentsSetup.LoadSettings(parent);
        }

        /// <summary>
        /// Writes the settings stored in this object into the given xml node.
        /// </summary>
        /// <returns>
        /// The given node holding the settings stored within this.
        /// </returns>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Appends one child per setting to parent and returns that same element; the names
            // must match the ones LoadSettings looks up.
            XmlHelper.AddElement(parent, "StartScreen", this.StartScreen.ToString());
            XmlHelper.AddElement(parent, "IntensitySteps", this.IntensitySteps.ToString());
            XmlHelper.AddElement(parent, "DefaultTalkForwardLevel", this.DefaultTalkForwardLevel.ToString());
            XmlHelper.AddElement(parent, "TalkForwardInputLevel", this.TalkForwardInputLevel.ToString());
            // Reads the field because the property of this name has no getter.
            XmlHelper.AddElement(parent, "DefaultIntensityWhenChangingOutput", this.defaultIntendityWhenChangingOutput.ToString());
            XmlHelper.AddElement(parent, "Ch2StartIntensity", this.Ch2StartIntensity.ToString());
            // Booleans are lower-cased because some reads in LoadSettings use
            // XmlConvert.ToBoolean, which rejects True and False.
            XmlHelper.AddElement(parent, "AllowTalkFwdInFF", this.AllowTalkFwdInFF.ToString().ToLower());
            XmlHelper.AddElement(parent, "Ch2OppositeCh1Output", this.Ch2OppositeCh1Output.ToString().ToLower());
            XmlHelper.AddElement(parent, "BoneMaskingInsertMasking", this.BoneMaskingInsertMasking.ToString().ToLower());
            XmlHelper.AddElement(parent, "OffsetBCSymbolsOnScreen", this.OffsetBCSymbolsOnScreen.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowMaximumIntensities", this.ShowMaximumIntensities.ToString().ToLower());
            XmlHelper.AddElement(parent, "UseBSASymbols", this.UseBSASymbols.ToString().ToLower());
            XmlHelper.AddElement(parent, "SinglePulseLength", this.SinglePulseLength.ToString());
            XmlHelper.AddElement(parent, "MultiPulseLength", this.MultiPulseLength.ToString());
            XmlHelper.AddElement(parent, "MaskingChannelIntensityAtFrequencyChange", this.DefaultIntensityWhenChangingFrequencyCh2.ToString()); //use new setting 
            XmlHelper.AddElement(parent, "AllowMonitorOnLiveVoiceSpeech", this.AllowMonitorOnLiveVoiceSpeech.ToString().ToLower());
            XmlHelper.AddElement(parent, "BoneMaskingPoutput", this.BoneMaskingOutput.ToString());
            XmlHelper.AddElement(parent, "ActivateExtendedRangeAutomatic", activteExtendedRangeAutomatic.ToString().ToLower());
            XmlHelper.AddElement(parent, "OnlyShowInputOutputOnMouseover", onlyShowInputOutputOnMouseOver.ToString().ToLower());
            // An empty ReportTemplates element is added; LoadSettings here does not read it.
            XmlHelper.AddElement(parent, "ReportTemplates");
            XmlHelper.AddElement(parent, "DirectAccessButtons1", this.directAccessButtons[0].ToString());
            XmlHelper.AddElement(parent, "DirectAccessButtons2", this.directAccessButtons[1].ToString());
            XmlHelper.AddElement(parent, "DirectAccessButtons3", this.directAccessButtons[2].ToString());
            XmlHelper.AddElement(parent, "DirectAccessButtons4", this.directAccessButtons[3].ToString());

            this.AmbientNoiseSetup.SaveSettings(parent);
            this.QualityAssuranceSetup.SaveSettings(parent);
            this.MandatoryCommentsSetup.SaveSettings(parent);

            return parent;

        }

        /// <summary>
        /// MemberwiseClone leaves the button array and the nested setup objects shared with the
        /// original, so those are replaced: a fresh four-slot array with copied values, and each
        /// nested setup through its own Clone. The remaining fields are enums, ints and bools,
        /// copied by value.
        /// </summary>
        public object Clone()
        {
            CommonSetup copy = this.MemberwiseClone() as CommonSetup;
            copy.directAccessButtons = new TestTypesForSettings[4];
            copy.directAccessButtons[0] = this.directAccessButtons[0];
            copy.directAccessButtons[1] = this.directAccessButtons[1];
            copy.directAccessButtons[2] = this.directAccessButtons[2];
            copy.directAccessButtons[3] = this.directAccessButtons[3];
            copy.QualityAssuranceSetup = this.QualityAssuranceSetup.Clone() as QualityAssuranceSetup;
            copy.AmbientNoiseSetup = this.AmbientNoiseSetup.Clone() as AmbientNoiseSetup;
            copy.MandatoryCommentsSetup = this.MandatoryCommentsSetup.Clone() as MandatoryCommentsSetup;
            return copy;
        }
    }
}
