/*
 * Holds one speech perception measurement: a list of scored words (the curve), channel, conduction
 * and intensity settings, and a speech reception threshold derived from the curve. AddThreshold
 * appends a word, recomputes SRT through UpdateSrtValue, counts played words and raises change
 * events. Clear removes every word with matching events and resets the counts. LoadData and
 * SaveData read and write the same child elements under a node named from the test type, so
 * testType must be set before either runs. Clone builds a copy with its own word copies, and
 * CompareTo reports only equal or not equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.AUDCommon;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralHardware.Audiometer;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData
{
    public partial class SpeechPerceptionData : TestData, ISpeechPoint, IComparable, ICloneable
    {
        /// <summary>
        /// Set once the first Correct word arrives and kept until Clear; until then AddThreshold
        /// does not count words as played.
        /// </summary>
        bool wordHasScoredCorrect = false;
        string cdName = "";
        string trackName = "";
        /// <summary>
        /// -10000 marks SRT and SNR as having no value; UpdateSrtValue and LoadData fall back to
        /// the same number.
        /// </summary>
        double srt = -10000;
        double snr = -10000;
        private TestType testType;
        /// <summary>
        /// Raised once per word, with Added by AddThreshold and with Removed by Clear; ResetEvent
        /// drops its subscribers.
        /// </summary>
        public event SpeechPerceptionDataChangedDelegate SpeechPerceptionDataChanged;
        /// <summary>
        /// Raised by UpdateSrtValue after each recomputation, with the new SRT and the number of
        /// words from the first Correct one onward.
        /// </summary>
        public event SrtSpeechPerceptionChangedDelegate SrtChanged;
        /// <summary>
        /// Raised by UpdateSnrValue, which runs on every SNR assignment (LoadData included) and
        /// after each AddThreshold and Clear, whether or not the value changed.
        /// </summary>
        public event SnrSpeechPerceptionChangedDelegate SnrChanged;
        /// <summary>
        /// Make a new speech data
        /// </summary>
        /// <param name="earSide"></param>
        /// <param name="earSideInCh1"></param>
        /// <param name="earSideInCh2"></param>
        /// <param name="thCondidtion"></param>
        /// <param name="conduction"></param>
        public SpeechPerceptionData(EarSide earSide, EarSide earSideInCh1, EarSide earSideInCh2, Ch2EarSide ch2EarSide, THCondidtion thCondidtion, ConductionTypes conduction, ConductionTypes conductionCh2, SubMeasurementTypes subMeasurementTypes, bool readOnly, TestType testType)
            : base(readOnly)
        {
            this.Ch2EarSide=ch2EarSide;
            this.EarSide = earSide;
            this.EarSideInCh1 = earSideInCh1;
            this.EarSideInCh2 = earSideInCh2;
            this.THCondition=thCondidtion;
            this.Conduction = conduction;
            this.ConductionCh2=conductionCh2;
            // Measurementtype is get-only, so it can be assigned only in a constructor; the other
            // constructors leave it at its default, which is also 0.
            this.Measurementtype = 0;
            this.SubMeasurementType=subMeasurementTypes;
            this.testType=testType;
        }
        /// <summary>
        /// Only SpeechPerceptionDataChanged loses its subscribers; SrtChanged, SnrChanged and the
        /// ISpeechPoint events keep theirs.
        /// </summary>
        internal void ResetEvent()
        {
             this.SpeechPerceptionDataChanged=null;
        }

        /// <summary>
        /// The contructor for creating a speech object from xml
        /// </summary>
        /// <param name="root"></param>
        public SpeechPerceptionData(XmlElement root, bool readOnly, TestType testType)
            : base(readOnly)
        {
            // testType must be set before LoadData because the XML node prefix comes from
            // TestType.
            this.testType=testType;
            LoadData(root);
        }

        /// <summary>
        /// Clone uses this; the bool goes to the base constructor as the read-only flag, as in the
        /// other constructors.
        /// </summary>
        private SpeechPerceptionData(bool earSide )
            : base(earSide)
        {

        }

        public string CdName {
            get { return cdName; }
            set { cdName = value; }
        }

        public string TrackName {
            get { return trackName; }
            set { trackName = value; }
        }

        public ConductionTypes Conduction { get; set; }
        public int NumberOfWordsInList { get; set; }

        public int NumberOfWordsPlayed { get; set; }
        public double SRT {
            get { return srt; }
            set { srt = value; }
        }
        public double SNR {
            get { return snr;}
            set { snr = value; UpdateSnrValue(); }
        }
        public bool SRTValueValidated { get; set; }
        public SpeechMeasurementTypes Measurementtype { get; }
        public EarSide EarSide { get; set; } = EarSide.NULL;
        public EarSide EarSideInCh1 { get; set; } = EarSide.NULL;
        public EarSide EarSideInCh2 { get; set; } = EarSide.NULL;
        public THCondidtion THCondition { get; set; } = THCondidtion.NULL;
        /// <summary>
        /// Both start at double.MinValue; LoadData, SaveData and Clone do not touch them.
        /// </summary>
        public double PTA_AC { get; set; } = double.MinValue;
        public double PTA_BC { get; set; } = double.MinValue;
        /// <summary>
        /// Size of the trailing window that UpdateSrtValue averages; at the default 0 the window is
        /// empty and SRT comes out -10000.
        /// </summary>
        public int WordsUsedForSTRCalculation { get; set; }
        /// <summary>
        /// Minimum number of words, counted from the first Correct one, for SRTValueValidated to
        /// become true.
        /// </summary>
        public int WordsBeforeValidSTRCalculation { get; set; }

        public Ch2EarSide Ch2EarSide { get; set; } = Ch2EarSide.NULL;
        public ConductionTypes ConductionCh2 { get; set; } = ConductionTypes.NULL;

        /// <summary>
        /// Holds words in play order; UpdateSrtValue and CompareTo depend on that order, and
        /// UpdateSrtValue and Clear cast entries to SpeechPerceptionWord.
        /// </summary>
        public List<ISpeechWord> Curve { get; set; } = new List<ISpeechWord>();

        /// <summary>
        /// Get-only, so it can be set only in a constructor; the XML and clone constructors leave
        /// it NULL.
        /// </summary>
        public SubMeasurementTypes SubMeasurementType { get; } = SubMeasurementTypes.NULL;
        public InputTypes SignalTypeMasking { get; set; } = InputTypes.NULL;
        
        /// <summary>
        /// Used only for SPEECHREVERSE: LoadData and SaveData handle it for that test type alone,
        /// and the value 2 makes UpdateSrtValue report IntensityCh1 as SRT.
        /// </summary>
        public int AdaptiveChannel { get; set; } = 1;
        public bool IsAutoTestPoint { get; set; } = true;

        /// <summary>
        /// Load data from xml
        /// </summary>
        /// <param name="root"></param>
        public override void LoadData(XmlElement root)
        {
            // The prefix names the child element that SaveData creates, so data saved under one
            // test type loads only under that same type.
            string prefix = TestType.GetAsText();
            this.TrackName = XmlHelper.ReadValue(root, prefix + "/TrackName", "");
            this.CdName = XmlHelper.ReadValue(root, prefix + "/CdName", "");
            this.Curve = new List<ISpeechWord>();
            // Each word element becomes a SpeechPerceptionWord tagged with the current track name,
            // which is why TrackName is read first.
            foreach (XmlElement word in XmlHelper.SelectSingleNode(root, prefix + "/Words").ChildNodes)
            {
                SpeechPerceptionWord Word = new SpeechPerceptionWord(word);
                Word.Wordlist = this.TrackName;
                this.Curve.Add(Word);
            }
            NumberOfWordsInList = XmlHelper.ReadValue<int>(root, prefix + "/NumberOfWordsInList", 0);
            NumberOfWordsPlayed = XmlHelper.ReadValue<int>(root, prefix + "/NumberOfWordsPlayed", 0);
            SRT = XmlHelper.ReadValue<double>(root, prefix + "/SRT", -10000d);
            // Assigning SNR raises SnrChanged to any subscribers already attached.
            SNR = XmlHelper.ReadValue<double>(root, prefix + "/SNR", -10000d);
            EarSide = XmlHelper.ReadValue<EarSide>(root, prefix + "/EarSide", EarSide.NULL);
            // THCondidtion is optional and parsed by name; when it is absent the current value
            // stays, which is NULL for an object built from XML.
            if(XmlHelper.SelectSingleNode(root, prefix+"/THCondidtion")!=null)
            {
                THCondition=(THCondidtion)Enum.Parse(typeof(THCondidtion), XmlHelper.SelectSingleNode(root, prefix+"/THCondidtion").InnerText);
            }
            Conduction = XmlHelper.ReadValue<ConductionTypes>(root, prefix + "/ConductionType", ConductionTypes.NULL);
            this.LevelMode = XmlHelper.ReadValue<LevelMode>(root, prefix + "/LevelMode", LevelMode.E);

            SignalTypeMasking = XmlHelper.ReadValue<InputTypes>(root, prefix + "/SignalTypeMasking", InputTypes.NULL);
            // Read only when the element exists, so a missing element keeps the previous value
            // rather than taking the int.MinValue fallback.
            if (XmlHelper.SelectSingleNode(root, prefix+"/IntensityMasked")!=null)
            {
                IntensityMasked = XmlHelper.ReadValue<double>(root, prefix + "/IntensityMasked", int.MinValue);
            }

            // XmlConvert parses without regard to culture; other test types keep the default
            // channel 1.
            if (this.TestType == TestType.SPEECHREVERSE && XmlHelper.SelectSingleNode(root, prefix+"/AdaptiveChannel") != null)
            {
                this.AdaptiveChannel = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(root, prefix+"/AdaptiveChannel").InnerText);
            }
        }
        
        /// <summary>
        /// Save data to xml
        /// </summary>
        /// <param name="measuredElement"></param>
        /// <returns></returns>
        public override XmlElement SaveData(XmlElement measuredElement)
        {
            string prefix =TestType.GetAsText();
        

            // Element names and spellings here must match LoadData exactly, THCondidtion and
            // ConductionType included, or saved values are not restored.
            XmlElement measuredDataElement = XmlHelper.AddElement(measuredElement, prefix);
            XmlHelper.WriteValue(measuredDataElement, "TrackName", TrackName);
            XmlHelper.WriteValue(measuredDataElement, "CdName", CdName);
            XmlElement word = XmlHelper.AddElement(measuredDataElement, "Words");
            foreach (ISpeechWord w in this.Curve)
            {
                w.SaveToXml(word);
            }

            XmlHelper.WriteValue(measuredDataElement, "NumberOfWordsInList", NumberOfWordsInList);
            XmlHelper.WriteValue(measuredDataElement, "NumberOfWordsPlayed", NumberOfWordsPlayed);
            XmlHelper.WriteValue(measuredDataElement, "SRT", SRT);
            XmlHelper.WriteValue(measuredDataElement, "SNR", SNR);



            XmlHelper.WriteValue(measuredDataElement, "EarSide", EarSide);
            XmlHelper.WriteValue(measuredDataElement, "THCondidtion", THCondition.ToString());
            XmlHelper.WriteValue(measuredDataElement, "ConductionType", Conduction);
            XmlHelper.WriteValue(measuredDataElement, "LevelMode", LevelMode);
            XmlHelper.WriteValue(measuredDataElement, "SignalTypeMasking", SignalTypeMasking);
            // Always written, while LoadData reads it only when present.
            XmlHelper.WriteValue(measuredDataElement, "IntensityMasked", IntensityMasked);

            // Mirrors LoadData, so AdaptiveChannel appears in the XML only for SPEECHREVERSE.
            if(this.TestType == TestType.SPEECHREVERSE)
            {
                XmlHelper.WriteValue(measuredDataElement, "AdaptiveChannel", AdaptiveChannel);
            }
            // Returns the parent that was passed in, not the new child element.
            return measuredElement;
        }

        public override TestType TestType
        {
            get 
            {
                return testType;
            }
        }

        //ICloneable implementation
        public object Clone()
        {
            // The copy gets the same read-only flag; CloneAsWritable clears it afterwards.
            SpeechPerceptionData newClone = new SpeechPerceptionData(readOnly);
            newClone.testType=testType;
            newClone.CdName = CdName;
            newClone.TrackName = TrackName;
            newClone.Curve = new List<ISpeechWord>();
            // Words are cloned one by one, so the copy's curve can change without affecting this
            // one; the cast requires each word clone to be a SpeechPerceptionWord.
            foreach (ISpeechWord w in Curve)
            {
                newClone.Curve.Add((SpeechPerceptionWord)w.Clone());
            }

            // Properties not assigned here, such as Comment, Ch2EarSide and THCondition, start
            // from their defaults in the copy, and no event subscribers are carried over.
            newClone.NumberOfWordsPlayed = NumberOfWordsPlayed;
            newClone.NumberOfWordsInList = NumberOfWordsInList;
            newClone.SRT = SRT;
            newClone.SNR = SNR;
            newClone.LevelMode = LevelMode;
            newClone.EarSide = EarSide;
            newClone.Conduction = Conduction;
            newClone.SignalTypeMasking = SignalTypeMasking;
            newClone.IntensityMasked = IntensityMasked;
            newClone.AdaptiveChannel = AdaptiveChannel;
            newClone.IntensityCh1 = IntensityCh1;

            return newClone;
        }

        /// <summary>
        /// Returns 0 when all the listed fields and the word sequence match and 1 otherwise, never
        /// a negative number, so it tells equality rather than order; an argument of another type
        /// throws InvalidCastException.
        /// </summary>
        public int CompareTo(object Obj)
        {
            SpeechPerceptionData mng = (SpeechPerceptionData)Obj;

            if (testType == mng.testType &&
                CdName == mng.CdName &&
                TrackName == mng.TrackName &&
                WordsEqualTo(mng.Curve) &&
                NumberOfWordsPlayed == mng.NumberOfWordsPlayed &&
                NumberOfWordsInList == mng.NumberOfWordsInList &&
                SRT == mng.SRT &&
                EarSide == mng.EarSide &&
                Conduction == mng.Conduction)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Compares words with Equals position by position, so the same words in another order
        /// count as different; two null lists count as equal.
        /// </summary>
        private bool WordsEqualTo(List<ISpeechWord> list)
        {
            if (list == null && Curve == null)
            {
                return true;
            }
            else if (list == null || Curve == null)
            {
                return false;
            }
            else if (list.Count != Curve.Count)
            {
                return false;
            }

            for (int i = 0; i < Curve.Count; i++)
            {
                if (!Curve[i].Equals(list[i]))
                {
                    return false;
                }
            }

            return true;
        }

        //make a readonly object which is writable
        internal SpeechPerceptionData CloneAsWritable()
        {
            SpeechPerceptionData clone = (SpeechPerceptionData)this.Clone();
            clone.readOnly = false;
            return clone;
        }

        /// <summary>
        /// Subscribers see each word as Removed while it is still in the curve; after clearing,
        /// UpdateSrtValue finds no words and sets SRT to -10000.
        /// </summary>
        public void Clear()
        {
            if (SpeechPerceptionDataChanged != null)
            {
                foreach (SpeechPerceptionWord word in this.Curve)
                {
                    SpeechPerceptionDataChanged(this,SpeechPerceptionDataChangeType.Removed, word);
                }
            }
            Curve.Clear();
            UpdateSrtValue();
            UpdateSnrValue();
            NumberOfWordsPlayed = 0;
            NumberOfWordsInList = 0;
            wordHasScoredCorrect = false;
        }

        /// <summary>
        /// A null word is ignored and no event is raised.
        /// </summary>
        public void AddThreshold(SpeechPerceptionWord threshold)
        {
            if (threshold == null)
            {
                return;
            }

            // SRT is recomputed after the append so it includes the new word. A word counts as
            // played only after some word has scored Correct, so the scores Incorrect, Incorrect,
            // Correct, Incorrect leave NumberOfWordsPlayed at 2.
            threshold.Wordlist = this.TrackName;
            this.Curve.Add(threshold);
            UpdateSrtValue();
            UpdateSnrValue();
            if (threshold.Score == ScoreType.Correct)
            {
                wordHasScoredCorrect = true;
            }
            if (wordHasScoredCorrect)
            {
                NumberOfWordsPlayed++;
            }
            // Listeners are told after SRT and SNR are updated, so they read the new values.
            if (SpeechPerceptionDataChanged != null)
                SpeechPerceptionDataChanged(this, SpeechPerceptionDataChangeType.Added, threshold);
            
            if (SpeechWordScoreChanged != null)
                SpeechWordScoreChanged(this, threshold);
        }



        /// <summary>
        /// Averages intensities over the last WordsUsedForSTRCalculation words, never starting
        /// before the first Correct word, and rounds the result to one decimal.
        /// </summary>
        private void UpdateSrtValue()
        {
            // first starts past the end, so a curve with no Correct word gives an empty window and
            // an SRT of -10000.
            int first = this.Curve.Count;
            for (int j = 0; j < this.Curve.Count; j++)
            {
                if (((SpeechPerceptionWord)this.Curve[j]).Score == ScoreType.Correct)
                {
                    first = j;
                    break;
                }
            }

            int wordsUsed = this.Curve.Count - first;
            // wordsUsed counts from the first Correct word and ignores the window size.
            this.SRTValueValidated = wordsUsed >= this.WordsBeforeValidSTRCalculation;

            // Example: scores Incorrect, Correct, Correct, Incorrect at 40, 35, 30 and 35 give
            // first 1 and wordsUsed 3; with a window of 2, first moves to 2 and SRT is (30 + 35) /
            // 2 = 32.5.
            if (this.Curve.Count - this.WordsUsedForSTRCalculation > first)
            {
                first = this.Curve.Count - this.WordsUsedForSTRCalculation;
            }


            double tempValue = 0;
            for (int j = first; j < this.Curve.Count; j++)
            {
                tempValue += ((SpeechPerceptionWord)this.Curve[j]).Intensity;
            }
            double numberOfWords = this.Curve.Count - first;
            SRT = numberOfWords.IsNaN() || numberOfWords.Equals(0) ? -10000 : tempValue / numberOfWords;
            SRT = Math.Round(SRT, 1, MidpointRounding.AwayFromZero);

            // For the second adaptive channel in reverse tests, the averaged value is dropped and
            // the channel-1 intensity is reported instead.
            if (this.TestType == TestType.SPEECHREVERSE && this.AdaptiveChannel == 2)
            {
                this.SRT = this.IntensityCh1;
            }

            if (this.SrtChanged != null)
            {
                // Passes wordsUsed, the count from the first Correct word, rather than the number
                // of words averaged.
                this.SrtChanged(this, this.SRT, wordsUsed);
            }
        }

        private void UpdateSnrValue()
        {
            if (this.SnrChanged != null)
            {
                this.SnrChanged(this, this.SNR);
            }
        }


        public void AddWord(ISpeechWord word)
        {
        }



        #region ISpeechPoint Members


        /// <summary>
        /// ISF440ListName and WordList are aliases for CdName and TrackName.
        /// </summary>
        public string ISF440ListName
        {
            get { return CdName; }
            set { CdName = value; }
        }

        public string WordList
        {
            get { return TrackName; }
            set { TrackName = value; }
        }

        public string Comment { get; set; }

        public double Intensity { get; set; }

        public double IntensityCh1 { get; set; }

        public double IntensityCh2 { get; set; }

        public double IntensityMasked { get; set; }

        public int Score { get; set; }

        public int WordCount { get; set; }

        public ThresholdStatus Status { get; set; }

        public bool HasMaskedThreshold { get; }

        public bool OldData {get; set;}

        /// <summary>
        /// Returns the live Curve list, so words added through it skip AddThreshold's SRT update
        /// and events.
        /// </summary>
        public IList<ISpeechWord> SpeechWords { get { return this.Curve; } }

        public event SpeechWordAddedDelegate SpeechWordAdded;

        public event SpeechWordScoreChangedDelegate SpeechWordScoreChanged;

        public LevelMode LevelMode { get; set; }

        #endregion
    }
}
