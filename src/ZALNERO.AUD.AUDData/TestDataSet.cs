/*
 * Holds one result collection per audiometric test kind for a session and merges their change
 * notifications into a single DataChanged event. Each collection is created with the object and is
 * never reassigned in this class: property setters copy another set in with RestoreData rather
 * than swapping the instance, so the constructor's subscriptions stay attached. Load methods read
 * "Measured" children of a recorded XML element into the matching set, and Save methods write a
 * Data/RecordedData branch under a document's root element. Lookup helpers scan the sets by ear,
 * frequency or measurement keys, and Clone and CloneAsWritable build a separate object filled with
 * copied results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.AUD.AUDData.DataSets;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ConductionTypes = ZALNERO.Common.AudiogramSuiteAndModuleInterface.ConductionTypes;
using Ch2EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.Ch2EarSide;
using EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide;
using XYPoint = ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// Aggregate of all per-test result sets; ICloneable is met by Clone, which returns a new
    /// TestDataSet with copied results.
    /// </summary>
    public class TestDataSet : ICloneable
    {
        /// <summary>
        /// These sixteen holders are built once per object and are only refilled in place by the
        /// setters, loaders and clone methods, so outside references to them and the handlers wired
        /// in the constructor stay valid for the object's lifetime.
        /// </summary>
        ToneDecayData toneDecayData = new ToneDecayData(false);
        ToneDataSet toneDataSet = new ToneDataSet();
        ANLDataSet anlDataSet = new ANLDataSet();
        SpeechDataSet speechDataSet = new SpeechDataSet();
        MldDataSet mldDataSet = new MldDataSet();
        SisiDataSet sisiDataSet = new SisiDataSet();
        WeberDataSet weberDataSet = new WeberDataSet();
        QuickSinDataSet quicksinDataList = new QuickSinDataSet();
        VDBExpressDataSet vdbExpressDataList = new VDBExpressDataSet();
        HoertechOldenburgerDataSet hoertechOldenburgerDataSet = new HoertechOldenburgerDataSet();
        /// <summary>
        /// Hughson-Westlake and Bekesy results share the AutoDataSet type;
        /// LoadHughsonWestlakeAndBekesy decides which of these two receives each loaded entry by
        /// its IsBekesy flag.
        /// </summary>
        AutoDataSet hughsonWestlakeDataSet = new AutoDataSet();
        AutoDataSet bekesyDataSet = new AutoDataSet();
        TinnitusDataSet tinnitusDataSet = new TinnitusDataSet();
        SpeechPerceptionDataSet speechPerceptionDataSet = new SpeechPerceptionDataSet();
        SpeechPerceptionInNoiseDataSet speechPerceptionInNoiseDataSet = new SpeechPerceptionInNoiseDataSet();
        AMTASDataSet amtasDataSet = new AMTASDataSet();


        public TestDataSet()
        {
            // Wires every child set's DataSetChanged to FireDataChanged, so a change in any set
            // surfaces as this object's DataChanged event. This must happen before any data
            // arrives, which is why it sits in the constructor.
            toneDecayData.DataSetChanged += FireDataChanged;
            toneDataSet.DataSetChanged += FireDataChanged;
            anlDataSet.DataSetChanged += FireDataChanged;
            speechPerceptionDataSet.DataSetChanged += FireDataChanged;
            speechPerceptionInNoiseDataSet.DataSetChanged += FireDataChanged;
            speechDataSet.DataSetChanged += FireDataChanged;
            mldDataSet.DataSetChanged += FireDataChanged;
            sisiDataSet.DataSetChanged += FireDataChanged;
            weberDataSet.DataSetChanged += FireDataChanged;
            quicksinDataList.DataSetChanged += FireDataChanged;
            vdbExpressDataList.DataSetChanged += FireDataChanged;
            hoertechOldenburgerDataSet.DataSetChanged += FireDataChanged;
            hughsonWestlakeDataSet.DataSetChanged += FireDataChanged;
            bekesyDataSet.DataSetChanged += FireDataChanged;
            tinnitusDataSet.DataSetChanged += FireDataChanged;
            speechPerceptionDataSet.DataSetChanged += FireDataChanged;
            speechPerceptionInNoiseDataSet.DataSetChanged += FireDataChanged;
            amtasDataSet.DataSetChanged += FireDataChanged;
        }

        /// <summary>
        /// Relays a child notification outward; the null-conditional call means a change with no
        /// DataChanged subscriber is simply dropped instead of throwing.
        /// </summary>
        void FireDataChanged()
        {
            DataChanged?.Invoke();
        }

        /// <summary>
        /// True as soon as any one set reports content; checks run in order and stop at the first
        /// hit. Most sets are tested by Count, tinnitus, QuickSIN and VDB Express by HasData, and
        /// the two speech perception sets by UnsavedData, so for those two only what UnsavedData
        /// reports counts here.
        /// </summary>
        public bool ContainData
        {
            get
            {
                if (ToneDataSet.Count != 0)
                    return true;

                if (SpeechDataSet.Count != 0)
                    return true;

                if (MLDDataSet.Count != 0)
                    return true;

                if (SisiDataSet.Count != 0)
                    return true;

                if (WeberDataSet.Count != 0)
                    return true;

                if (HoertechOldenburgerDataSet.DataSet.Count != 0)
                    return true;

                if (hughsonWestlakeDataSet.Count != 0)
                    return true;

                if (bekesyDataSet.Count != 0)
                    return true;

                if (toneDecayData.GetList().Count != 0)
                    return true;

                if (tinnitusDataSet.HasData())
                    return true;

                if (ANLDataSet.Count != 0)
                    return true;

                if (SpeechPerceptionDataSet.UnsavedData())
                    return true;

                if (SpeechPerceptionInNoiseDataSet.UnsavedData())
                    return true;

                if (amtasDataSet.Count != 0)
                    return true;

                if (quicksinDataList.HasData())
                    return true;

                if (vdbExpressDataList.HasData())
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Assigning copies the given set's contents into the existing instance through
        /// RestoreData; the reference returned by the getter never changes, and the same holds for
        /// the other settable set properties below.
        /// </summary>
        public TinnitusDataSet TinnitusData { get => tinnitusDataSet; set => tinnitusDataSet.RestoreData(value); }

        public ToneDecayData ToneDecayData { get => toneDecayData; 
            set => toneDecayData.RestoreData(value);
        }

        public ToneDataSet ToneDataSet { get => toneDataSet;
            set => toneDataSet.RestoreData(value);
        }

        public ANLDataSet ANLDataSet { get => anlDataSet; 
            set => anlDataSet.RestoreData(value);
        }

        public AMTASDataSet AMTASDataSet { get => amtasDataSet; 
            set => amtasDataSet.RestoreData(value);
        }

        #region Threshold

        public MldDataSet MLDDataSet { get => mldDataSet; 
            set => mldDataSet.RestoreData(value);
        }

        public SisiDataSet SisiDataSet { get => sisiDataSet; 
            set => sisiDataSet.RestoreData(value);
        }

        public SpeechDataSet SpeechDataSet { get => speechDataSet; 
            set => speechDataSet.RestoreData(value);
        }

        public WeberDataSet WeberDataSet { get => weberDataSet; 
            set => weberDataSet.RestoreData(value);
        }

        public QuickSinDataSet QuickSinDataList { get => quicksinDataList; 
            set => quicksinDataList.RestoreData(value);
        }

        public VDBExpressDataSet VDBExpressDataList { get => vdbExpressDataList; set => vdbExpressDataList.RestoreData(value); }
        #endregion
        /// <summary>
        /// Read-only: the Hoertech set is never restored as a whole, and its entries are added or
        /// read through its inner DataSet list, as the load, save and clone methods do.
        /// </summary>
        public HoertechOldenburgerDataSet HoertechOldenburgerDataSet
        {
            get => hoertechOldenburgerDataSet;
        }

        public AutoDataSet HughsonWestlakeDataSet
        {
            get =>hughsonWestlakeDataSet;
            set => hughsonWestlakeDataSet.RestoreData(value);
        }

        public AutoDataSet BekesyDataSet
        {
            get => bekesyDataSet;
            set => bekesyDataSet.RestoreData(value);
        }

        public SpeechPerceptionDataSet SpeechPerceptionDataSet
        {
            get => speechPerceptionDataSet;
            set => speechPerceptionDataSet.RestoreData(value);
        }

        public SpeechPerceptionInNoiseDataSet SpeechPerceptionInNoiseDataSet
        {
            get => speechPerceptionInNoiseDataSet;
            set => speechPerceptionInNoiseDataSet.RestoreData(value);
        }

        /// <summary>
        /// Returns the set for a test kind as a plain IEnumerable so callers can iterate any kind
        /// the same way. Tone decay yields its point list from GetList and Hoertech yields its
        /// inner DataSet; any test type without a case here returns null, so callers must check for
        /// it.
        /// </summary>
        public IEnumerable DataList(TestType type)
        {
            switch (type)
            {
                case TestType.ToneDecay:
                    return toneDecayData.GetList();
                case TestType.ToneThreshold:
                    return toneDataSet;
                case TestType.ANL:
                    return anlDataSet;
                case TestType.Mld:
                    return mldDataSet;
                case TestType.Sisi:
                    return sisiDataSet;
                case TestType.Speech:
                    return speechDataSet;
                case TestType.Weber:
                    return weberDataSet;
                case TestType.QuickSIN:
                    return quicksinDataList;
                case TestType.SpeechPerception:
                    return speechPerceptionDataSet;
                case TestType.SpeechPerceptionInNoise:
                    return speechPerceptionInNoiseDataSet;
                case TestType.HoertestElectroSystem:
                    return hoertechOldenburgerDataSet.DataSet;
                case TestType.Amtas:
                    return amtasDataSet;
                case TestType.VDBExpress:
                    return vdbExpressDataList;
                default:
                    return null;
            }
        }

        #region ANL
        /// <summary>
        /// The AMTAS, ANL and speech perception load and save pairs simply forward to the set's own
        /// Load and Save, which decide the XML layout themselves.
        /// </summary>
        public void LoadAMTASData(XmlElement recordedElement)
        {
            amtasDataSet.Load(recordedElement);
        }

        public void SaveAMTASData(XmlDocument xmlDoc)
        {
            amtasDataSet.Save(xmlDoc);
        }


        public void LoadANLData(XmlElement recordedElement)
        {
            anlDataSet.Load(recordedElement);
        }

        public void SaveANLData(XmlDocument xmlDoc)
        {
            anlDataSet.Save(xmlDoc);
        }
        #endregion

        #region Speech Perception
        public void LoadSpeechPerceptionData(XmlElement recordedElement)
        {
            speechPerceptionDataSet.Load(recordedElement);
        }

        public void SaveSpeechPerceptionData(XmlDocument xmlDoc)
        {
            speechPerceptionDataSet.Save(xmlDoc);
        }

        /// <summary>
        /// Writes each speech perception result as a speech-format "Measured" entry tagged with a
        /// Source of SIQ, so speech consumers can read it. LoadSpeechData skips any Measured node
        /// that has a Source child, so these converted entries are not read back into the speech
        /// set.
        /// </summary>
        public void SaveSIQAsSpeech(XmlElement elm)
        {
            foreach (var spData in speechPerceptionDataSet)
            {
                var m = XmlHelper.AddElement(elm, "Measured");
                XmlHelper.AddElement(m, "Source", "SIQ");
                // Copies ear, channel, condition, conduction and measurement type fields one to
                // one; the trailing true matches what LoadSpeechData passes when it builds
                // SpeechData.
                SpeechData data = new SpeechData(spData.EarSide, spData.EarSideInCh1, spData.EarSideInCh2,
                    spData.Ch2EarSide, spData.THCondition,spData.Conduction, spData.ConductionCh2,
                    spData.Measurementtype, spData.SubMeasurementType, true);
                data.SignalType = InputTypes.InnerEar;
                data.SignalTypeMasking = InputTypes.InnerEar;
               
                // The single threshold point carries the SRT rounded with Math.Round's default
                // to-even mode, so 42.5 becomes 42 and 43.5 becomes 44; masked intensity, word
                // count and status are carried over as they are.
                SpeechPoint pt = new SpeechPoint(Math.Round(spData.SRT), spData.IntensityMasked, 0, spData.WordCount, spData.Status);
                data.AddThreshold(pt);
                data.SaveData(m);
            }
        }


        /// <summary>
        /// True when at least one speech entry is an SRT measurement; an empty speech set gives
        /// false.
        /// </summary>
        public bool HasSRTSpeechData()
        {
            if (speechDataSet.Any(n => n.Measurementtype == SpeechMeasurementTypes.Srt))
                return true;
            return false;
        }
        #endregion

        #region Speech Perception In Noise

        public void LoadSpeechPerceptionInNoiseData(XmlElement recordedElement)
        {
            speechPerceptionInNoiseDataSet.Load(recordedElement);
        }

        public void SaveSpeechPerceptionInNoiseData(XmlDocument xmlDoc)
        {
            speechPerceptionInNoiseDataSet.Save(xmlDoc);
        }

        /// <summary>
        /// Same conversion as SaveSIQAsSpeech but tagged SIN, and the masking signal type is
        /// Headphone instead of InnerEar.
        /// </summary>
        public void SaveSINAsSpeech(XmlElement elm)
        {
            foreach (var spData in speechPerceptionInNoiseDataSet)
            {
                var m = XmlHelper.AddElement(elm, "Measured");
                XmlHelper.AddElement(m, "Source", "SIN");
                SpeechData data = new SpeechData(spData.EarSide, spData.EarSideInCh1, spData.EarSideInCh2,
                    spData.Ch2EarSide, spData.THCondition,spData.Conduction, spData.ConductionCh2,
                    spData.Measurementtype, spData.SubMeasurementType, true);
                data.SignalType = InputTypes.InnerEar;
                data.SignalTypeMasking = InputTypes.Headphone;

                SpeechPoint pt = new SpeechPoint(Math.Round(spData.SRT), spData.IntensityMasked, 0, spData.WordCount, spData.Status);
                data.AddThreshold(pt);
                data.SaveData(m);
            }
        }
        #endregion

        /// <summary>
        /// Returns the first tone entry matching all four keys exactly, or null when none does;
        /// later entries with the same keys are never reached.
        /// </summary>
        public ToneData GetToneData(EarSide side, THCondidtion condition, ConductionTypes conduction, SubMeasurementTypes measurementtype)
        {
            foreach (ToneData td in toneDataSet)
            {
                if (td.Earside == side &&
                    td.THCondition == condition &&
                    td.Conduction == conduction &&
                    td.SubMeasurementtype == measurementtype
                    )
                {
                    return td;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds tone entries holding a threshold at the given frequency and intensity. An entry
        /// for Both matches any requested ear, and asking for Both matches every ear, so a Left
        /// query returns Left and Both entries. The result is an empty list, not null, when nothing
        /// matches.
        /// </summary>
        public IList<ToneData> GetToneData(EarSide earside, double frequency, double intensity)
        {
            XYPoint pt = new XYPoint(frequency, intensity);
            return toneDataSet.Where(td =>  (td.Earside == earside || td.Earside == EarSide.Both || earside == EarSide.Both) && null != td.FindThreshold(pt)).ToList();
        }



        #region Tone

        /// <summary>
        /// Appends one ToneData per "Measured" child without clearing the set first, so loading the
        /// same element twice leaves duplicate entries.
        /// </summary>
        public void LoadToneData(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured"))
            {
                this.ToneDataSet.Add(new ToneData((XmlElement)node, true));
            }
        }

        /// <summary>
        /// Creates Data/RecordedData under the document's root with an empty Settings element, then
        /// one Measured element per tone entry in set order; the other Save methods for list-based
        /// sets follow this same layout.
        /// </summary>
        public void SaveToneData(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (ToneData td in toneDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                td.SaveData(measuredElement);
            }
        }
        #endregion


        #region MLD

        /// <summary>
        /// The loop does not stop at a hit, so when several MLD entries share a frequency the last
        /// one wins; frequencies are compared with exact double equality and null means no match.
        /// </summary>
        public MLDData GetMLDData(double frequency)
        {
            MLDData rc = null;
            foreach (MLDData mld in mldDataSet)
            {
                if (mld.Frequency == frequency)
                    rc = mld;
            }
            return rc;
        }

        /// <summary>
        /// Each "Measured" node becomes its own MLDData and is appended to the existing set.
        /// </summary>
        public void LoadMLDData(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured"))
            {
                MLDData mldData = new MLDData(true);
                mldData.LoadData((XmlElement)node);
                this.MLDDataSet.Add(mldData);
            }
        }

        public void SaveMLDData(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (MLDData mld in MLDDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                mld.SaveData(measuredElement);
            }
        }
        #endregion

        #region Speech

        /// <summary>
        /// Like the five-key GetSpeechData below but ignores the threshold condition, returning the
        /// first entry that matches ear, conduction, type and subtype, or null.
        /// </summary>
        public SpeechData GetSpeechDataForTableUse(EarSide side, ConductionTypes conduction, SpeechMeasurementTypes measurementtype, SubMeasurementTypes measurementsubtype)
        {
            foreach (SpeechData sd in speechDataSet)
            {
                if (sd.EarSide == side &&
                    sd.Conduction == conduction &&
                    sd.Measurementtype == measurementtype &&
                    sd.SubMeasurementType == measurementsubtype
                    )
                {
                    return sd;
                }
            }
            return null;
        }

        /// <summary>
        /// First entry matching all five keys exactly, or null.
        /// </summary>
        public SpeechData GetSpeechData(EarSide side, THCondidtion condition, ConductionTypes conduction, SpeechMeasurementTypes measurementtype, SubMeasurementTypes measurementsubtype)
        {
            foreach (SpeechData sd in speechDataSet)
            {
                if (sd.EarSide == side &&
                    sd.THCondition == condition &&
                    sd.Conduction == conduction &&
                    sd.Measurementtype == measurementtype &&
                    sd.SubMeasurementType == measurementsubtype
                    )
                {
                    return sd;
                }
            }
            return null;
        }

        /// <summary>
        /// The intensity is truncated by the int cast, so 42.7 is searched as 42. FindPoint
        /// returning int.MinValue means the point is absent. The list is created lazily, so the
        /// method returns null, not an empty list, when no entry on that ear holds the point.
        /// </summary>
        public IList<SpeechData> GetSpeechData(EarSide earside, double intensity, int score)
        {
            List<SpeechData> lst = null;
            foreach(var sd in speechDataSet.Where(td => (td.EarSide == earside && td.FindPoint((int)intensity, score) != int.MinValue)))
            {
                if (lst == null)
                    lst = new List<SpeechData>();
                lst.Add(sd);
            }
            return lst;
        }        

        /// <summary>
        /// Searches every ear, letting FindPoint accept points within the given intensity and score
        /// margins; like the overload above it returns null when nothing matches.
        /// </summary>
        public IList<SpeechData> GetSpeechData(double intensity, int score, int intensityMargin, int scoreMargin)
        {
            List<SpeechData> lst = null;
            foreach(var sd in speechDataSet.Where(td => td.FindPoint((int)intensity, score, intensityMargin, scoreMargin) != int.MinValue))
            {
                if (lst == null)
                    lst = new List<SpeechData>();
                lst.Add(sd);
            }
            return lst;
        }

        /// <summary>
        /// Only Measured nodes without a Source child are read, which skips entries written by
        /// SaveSIQAsSpeech and SaveSINAsSpeech.
        /// </summary>
        public void LoadSpeechData(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured"))
            {
                if (XmlHelper.SelectSingleNode((XmlElement)node, "Source") == null)
                {
                    // Earside, THCondidtion and ConductionTypes under Speech are required; a
                    // missing node or a text that is not an enum name makes this load throw.
                    EarSide side = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/Earside").InnerText);
                    THCondidtion condition = (THCondidtion)Enum.Parse(typeof(THCondidtion), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/THCondidtion").InnerText);
                    ConductionTypes conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/ConductionTypes").InnerText);
                    // The channel-2 ear side and the two per-channel ear sides are optional; when
                    // absent they stay at the out-of-range value -1 cast to the enum rather than
                    // any named member.
                    Ch2EarSide ch2EarSide = (Ch2EarSide)(-1);
                    if (null != XmlHelper.SelectSingleNode((XmlElement)node, "Speech/Ch2Earside"))
                    {
                        ch2EarSide = (Ch2EarSide)Enum.Parse(typeof(Ch2EarSide), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/Ch2Earside").InnerText);
                    }
                    EarSide earside = (EarSide)(-1);
                    if (null != XmlHelper.SelectSingleNode((XmlElement)node, "Speech/EarsideInCh1"))
                    {
                        earside = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/EarsideInCh1").InnerText);
                    }
                    EarSide earside2 = (EarSide)(-1);
                    if (null != XmlHelper.SelectSingleNode((XmlElement)node, "Speech/EarsideInCh2"))
                    {
                        earside2 = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/EarsideInCh2").InnerText);
                    }

                    // An absent channel-2 conduction defaults to Air.
                    ConductionTypes conductionCh2 = ConductionTypes.Air;
                    if (null != XmlHelper.SelectSingleNode((XmlElement)node, "Speech/ConductionTypesCh2"))
                    {
                        conductionCh2 = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode((XmlElement)node, "Speech/ConductionTypesCh2").InnerText);
                    }
                    
                    // SRT and the Default subtype are only the values passed to the constructor;
                    // LoadData then reads the rest of the node into the new entry.
                    SpeechMeasurementTypes measurementType = SpeechMeasurementTypes.Srt;
                    SubMeasurementTypes subType = SubMeasurementTypes.Default;
                    SpeechData sd = new SpeechData(side, earside, earside2, ch2EarSide, condition, conduction, conductionCh2, measurementType, subType, true);
                    sd.LoadData((XmlElement)node);
                    speechDataSet.Add(sd);
                }
            }
        }

        public void SaveSpeechData(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (SpeechData sd in speechDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                sd.SaveData(measuredElement);
            }
        }
        #endregion

        #region SISI

        /// <summary>
        /// Like GetMLDData, keeps the last entry matching both frequency and ear, or null.
        /// </summary>
        public SisiData GetSISIData(double frequency, EarSide side)
        {
            SisiData rc = null;
            foreach (SisiData sisi in sisiDataSet.Where(sd => sd.Frequency == frequency && sd.EarSide == side))
            {
                rc = sisi;
            }
            return rc;
        }

        /// <summary>
        /// Produces 22 strings: results for the eleven listed frequencies on the left ear, then the
        /// same frequencies on the right. A missing result leaves an empty string so positions stay
        /// fixed; for example the right ear at 1000 Hz is always index 15, that is 11 plus position
        /// 4.
        /// </summary>
        public List<string> GetSISIDataForPrint()
        {
            int[] freqs = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
            List<string> lst = new List<string>();
            foreach (var freq in freqs)
            {
                SisiData sisi = sisiDataSet.FirstOrDefault(q => q.Frequency == freq && q.EarSide == EarSide.Left);
                lst.Add(sisi != null ? sisi.Result.ToString() : string.Empty);
            }
            foreach (var freq in freqs)
            {
                SisiData sisi = sisiDataSet.FirstOrDefault(q => q.Frequency == freq && q.EarSide == EarSide.Right);
                lst.Add(sisi != null ? sisi.Result.ToString() : string.Empty);
            }

            return lst;
        }

        /// <summary>
        /// Removes only the first entry at that frequency whatever its ear, so with both ears
        /// stored one call removes one of them; returns false and changes nothing when no entry
        /// matches.
        /// </summary>
        public bool RemoveSISIData(double frequency)
        {
            SisiData sisiData = sisiDataSet.FirstOrDefault(sd => sd.Frequency == frequency);
            if (sisiData == null)
                return false;

            SisiDataSet.Remove(sisiData);
            return true;
        }

        /// <summary>
        /// Each "Measured" node becomes a separate SisiData appended to the existing set.
        /// </summary>
        public void LoadSISIData(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured"))
            {
                SisiData sisiData = new SisiData(false);
                sisiData.LoadData((XmlElement)node);
                this.SisiDataSet.Add(sisiData);
            }
        }

        public void SaveSISIData(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (SisiData sisi in SisiDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                sisi.SaveData(measuredElement);
            }
        }
        #endregion

        #region Weber

        /// <summary>
        /// Unlike the other loaders, all Measured nodes are fed into a single WeberData and one
        /// entry is added; with no Measured nodes nothing is added at all.
        /// </summary>
        public void LoadWeberData(XmlElement recordedElement)
        {
            XmlNodeList nodes = XmlHelper.SelectNodes(recordedElement, "Measured");
            if (nodes.Count == 0)
            {
                return;
            }
            WeberData weberData = new WeberData(true);
            foreach (XmlNode node in nodes)
            {
                weberData.LoadData((XmlElement)node);
            }
            this.WeberDataSet.Add(weberData);
        }

        public void SaveWeberData(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (WeberData wd in weberDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                wd.SaveData(measuredElement);
            }
        }
        #endregion

        #region QuickSIN

        /// <summary>
        /// True when any QuickSIN entry reports data; entries that exist but hold nothing do not
        /// count.
        /// </summary>
        public bool HasQuickSinData()
        {
            foreach (QuickSinData data in quicksinDataList)
            {
                if (data.HasData)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same test limited to one ear.
        /// </summary>
        public bool HasQuickSin(EarSide earSide)
        {
            foreach (QuickSinData data in quicksinDataList)
            {
                if (data.EarSide == earSide && data.HasData)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when an entry for that ear contains the named track.
        /// </summary>
        public bool HasQuickSinTrack(EarSide earside, string trackName)
        {
            foreach (QuickSinData qsData in quicksinDataList)
            {
                if (qsData.EarSide == earside && qsData.Has(trackName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the existing entry for the ear, or creates an empty one and adds it to the set,
        /// so repeated calls for one ear return the same object rather than new ones.
        /// </summary>
        public QuickSinData GetQuickSinData(EarSide earSide)
        {
            foreach (QuickSinData qsData in quicksinDataList)
            {
                if (qsData.EarSide == earSide)
                    return qsData;
            }

            QuickSinData rc = new QuickSinData(earSide, false);
            quicksinDataList.Add(rc);
            return rc;
        }

        /// <summary>
        /// Reads "Measured/QuickSin" nodes; each needs an Earside child naming an EarSide member,
        /// or the load throws.
        /// </summary>
        public void LoadQuickSinData(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured/QuickSin"))
            {
                QuickSinData qsData = new QuickSinData((EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode((XmlElement)node, "Earside").InnerText), true);
                qsData.LoadData((XmlElement)node);
                this.QuickSinDataList.Add(qsData);
            }
        }

        /// <summary>
        /// Unlike the list-based savers, all QuickSIN entries share one Measured and one Calculated
        /// element. Entries without data are skipped, so empty placeholders created by
        /// GetQuickSinData are never written.
        /// </summary>
        public void SaveQuickSinData(XmlDocument xmlDoc)
        {
            XmlElement dataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");
            XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
            XmlElement calculatedElement = XmlHelper.AddElement(dataElement, "Calculated");
            foreach (QuickSinData qsData in quicksinDataList)
            {
                if (qsData.HasData)
                    qsData.SaveData(measuredElement, calculatedElement);
            }
        }

        #endregion

        #region VDB Express

        /// <summary>
        /// The VDB Express methods mirror the QuickSIN ones: the same per-ear checks, get-or-create
        /// lookup and shared Measured and Calculated save layout.
        /// </summary>
        public bool HasVDBExpressData()
        {
            foreach (VDBExpressData data in vdbExpressDataList)
            {
                if (data.HasData)
                    return true;
            }
            return false;
        }

        public bool HasVDBExpress(EarSide earSide)
        {
            foreach (VDBExpressData data in VDBExpressDataList)
            {
                if (data.EarSide == earSide && data.HasData)
                    return true;
            }
            return false;
        }

        public bool HasVDBExpressTrack(EarSide earside, string trackName)
        {
            foreach (VDBExpressData vdbData in vdbExpressDataList)
            {
                if (vdbData.EarSide == earside && vdbData.Has(trackName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Creates and adds an empty entry when the ear has none, so the returned object is always
        /// part of the set.
        /// </summary>
        public VDBExpressData GetVDBExpressData(EarSide earSide)
        {
            foreach (VDBExpressData vdbData in vdbExpressDataList)
            {
                if (vdbData.EarSide == earSide)
                    return vdbData;
            }

            VDBExpressData rc = new VDBExpressData(earSide, false);
            vdbExpressDataList.Add(rc);
            return rc;
        }

        /// <summary>
        /// Reads "Measured/VDBExpress" nodes, each with a required Earside child.
        /// </summary>
        public void LoadVDBExpressData(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured/VDBExpress"))
            {
                VDBExpressData qsData = new VDBExpressData((EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode((XmlElement)node, "Earside").InnerText), true);
                qsData.LoadData((XmlElement)node);
                this.VDBExpressDataList.Add(qsData);
            }
        }

        public void SaveVDBData(XmlDocument xmlDoc)
        {
            XmlElement dataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");
            XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
            XmlElement calculatedElement = XmlHelper.AddElement(dataElement, "Calculated");
            foreach (VDBExpressData data in vdbExpressDataList)
            {
                if (data.HasData)
                    data.SaveData(measuredElement, calculatedElement);
            }
        }
        #endregion

        /// <summary>
        /// Each Measured node is parsed once and routed by its IsBekesy flag, so a single recorded
        /// element can fill both automatic-test sets.
        /// </summary>
        public void LoadHughsonWestlakeAndBekesy(XmlElement recordedElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(recordedElement, "Measured"))
            {
                AutoData data = new AutoData((XmlElement)node, true);
                if (!data.IsBekesy)
                    hughsonWestlakeDataSet.Add(data);
                else
                    bekesyDataSet.Add(data);
            }
        }
        
        /// <summary>
        /// Hughson-Westlake and Bekesy are saved separately, each into its own Data/RecordedData
        /// branch of the document passed in.
        /// </summary>
        public void SaveHughsonWestlake(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (AutoData ad in HughsonWestlakeDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                ad.SaveData(measuredElement);
            }
        }

        public void SaveBekesy(XmlDocument xmlDoc)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (AutoData ad in bekesyDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                ad.SaveData(measuredElement);
            }
        }

        /// <summary>
        /// Reads "Measured/HoertechOldenburger" nodes into the existing inner list without clearing
        /// it.
        /// </summary>
        public void LoadHoertechOldenburgerData(XmlElement xmlElement)
        {
            foreach (XmlNode node in XmlHelper.SelectNodes(xmlElement, "Measured/HoertechOldenburger"))
            {
                HoertechOldenburgerData hodata = new HoertechOldenburgerData(true);
                hodata.LoadData((XmlElement) node);
                HoertechOldenburgerDataSet.DataSet.Add(hodata);
            }
        }

        public void SaveHoertechOldenburgerData(XmlDocument xmlDocument)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDocument.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            foreach (HoertechOldenburgerData hod in HoertechOldenburgerDataSet.DataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
                hod.SaveData(measuredElement);
            }
        }


        #region Tone Decay
        /// <summary>
        /// Builds a fresh ToneDecayData from the element and copies it in through the property
        /// setter, which restores into the existing instance.
        /// </summary>
        public void LoadToneDecayData(XmlElement xmlElement)
        {
            ToneDecayData data = new ToneDecayData(true);
            data.LoadData(xmlElement);
            this.ToneDecayData = data;
        }

        /// <summary>
        /// Tone decay writes Data/RecordedData/Measured and leaves out the Settings element the
        /// other savers add.
        /// </summary>
        public void SaveToneDecayData(XmlDocument xmlDocument)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(xmlDocument.DocumentElement, "Data"), "RecordedData"), "Measured");
            ToneDecayData.SaveData(recordedDataElement);
        }
        #endregion

        #region Tinnitus

        /// <summary>
        /// Only the first "Measured" child is read; the loaded set is then restored into the
        /// existing tinnitus instance through the setter.
        /// </summary>
        public void LoadTinnitusData(XmlElement xmlElement)
        {
            TinnitusDataSet data = new TinnitusDataSet();
            XmlElement measuredElement = XmlHelper.SelectSingleNode(xmlElement, "Measured");
            data.Loadxml(measuredElement);
            this.TinnitusData = data;
        }

        /// <summary>
        /// The tinnitus set writes itself into a single Measured element under the usual
        /// Data/RecordedData and Settings layout.
        /// </summary>
        public void SaveTinnitusData(XmlDocument xmlDocument)
        {
            XmlElement recordedDataElement = XmlHelper.AddElement(XmlHelper.AddElement(xmlDocument.DocumentElement, "Data"), "RecordedData");
            XmlHelper.AddElement(recordedDataElement, "Settings");
            XmlElement measuredElement = XmlHelper.AddElement(recordedDataElement, "Measured");
            TinnitusData.Savexml(measuredElement);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Restores empty sets into the copy's existing instances and fills them with cloned results. The
        /// tone decay points are added through AddToneDacayPoint.
        /// </summary>
        public object Clone()
        {
            // The new object's constructor has already subscribed its own sets, so the copy raises
            // its own DataChanged and none of this object's handlers.
            TestDataSet tds = new TestDataSet();
            tds.ToneDataSet = new ToneDataSet();
            foreach(ToneData td in ToneDataSet)
            {
                tds.toneDataSet.Add((ToneData)td.Clone());
            }
            tds.ANLDataSet = new ANLDataSet();
            foreach (ANLData td in ANLDataSet)
            {
                tds.anlDataSet.Add((ANLData)td.Clone());
            }
            tds.AMTASDataSet = new AMTASDataSet();
            foreach (AMTASData td in AMTASDataSet)
            {
                tds.amtasDataSet.Add((AMTASData)td.Clone());
            }
            tds.SpeechPerceptionDataSet = new SpeechPerceptionDataSet();
            foreach (SpeechPerceptionData td in SpeechPerceptionDataSet)
            {
                tds.speechPerceptionDataSet.Add((SpeechPerceptionData)td.Clone());
            }
            tds.SpeechPerceptionInNoiseDataSet = new SpeechPerceptionInNoiseDataSet();
            foreach (SpeechPerceptionData td in SpeechPerceptionInNoiseDataSet)
            {
                tds.speechPerceptionInNoiseDataSet.Add((SpeechPerceptionData)td.Clone());
            }
            tds.SpeechDataSet = new SpeechDataSet();
            foreach (SpeechData td in SpeechDataSet)
            {
                tds.speechDataSet.Add((SpeechData)td.Clone());
            }
            tds.MLDDataSet = new MldDataSet();
            foreach (MLDData td in MLDDataSet)
            {
                tds.mldDataSet.Add((MLDData)td.Clone());
            }
            tds.SisiDataSet = new SisiDataSet();
            foreach (SisiData td in SisiDataSet)
            {
                tds.sisiDataSet.Add((SisiData)td.Clone());
            }
            tds.WeberDataSet = new WeberDataSet();
            foreach (WeberData td in WeberDataSet)
            {
                tds.weberDataSet.Add((WeberData)td.Clone());
            }
            tds.QuickSinDataList = new QuickSinDataSet();
            foreach (QuickSinData td in QuickSinDataList)
            {
                tds.quicksinDataList.Add((QuickSinData)td.Clone());
            }
            tds.VDBExpressDataList = new VDBExpressDataSet();
            foreach (VDBExpressData td in VDBExpressDataList)
            {
                tds.vdbExpressDataList.Add((VDBExpressData)td.Clone());
            }
            // The Hoertech inner list has no setter to reset, so clones are added straight into
            // the new object's list, which starts empty.
            foreach (HoertechOldenburgerData td in HoertechOldenburgerDataSet.DataSet)
            {
                tds.hoertechOldenburgerDataSet.DataSet.Add((HoertechOldenburgerData)td.Clone());
            }
            tds.HughsonWestlakeDataSet = new AutoDataSet();
            foreach (AutoData td in HughsonWestlakeDataSet)
            {
                tds.hughsonWestlakeDataSet.Add((AutoData)td.Clone());
            }
            tds.BekesyDataSet = new AutoDataSet();
            foreach (AutoData td in BekesyDataSet)
            {
                tds.bekesyDataSet.Add((AutoData)td.Clone());
            }
            tds.ToneDecayData = new ToneDecayData(true);
            foreach(ToneDecayPoint td in toneDecayData.GetList())
            {
                tds.ToneDecayData.AddToneDacayPoint(td, td.Frequency);
            }
            // Tinnitus is copied by the tinnitus set's own Clone method, passed this object's set
            // as the source.
            tds.TinnitusData = new TinnitusDataSet();
            tds.TinnitusData.Clone(tinnitusDataSet);
            return tds;
        }

        /// <summary>
        /// Fills new sets with writable copies and restores them into the copy's existing
        /// instances, so the copy keeps its own constructor subscriptions. QuickSIN, VDB Express and
        /// Hoertech results are copied with Clone rather than CloneAsWritable.
        /// </summary>
        public TestDataSet CloneAsWritable()
        {
            // Each set is first collected into a separate temporary set and then restored in one
            // step, rather than added to the target item by item as Clone does.
            TestDataSet newtds = new TestDataSet();
            ToneDataSet td = new ToneDataSet();
            foreach(ToneData toneData in ToneDataSet)
            {
                td.Add(toneData.CloneAsWritable());
            }
            newtds.toneDataSet.RestoreData(td);
            ANLDataSet ad = new ANLDataSet();
            foreach(ANLData atd in ANLDataSet)
            {
                ad.Add(atd.CloneAsWritable());
            }
            newtds.ANLDataSet.RestoreData(ad);
            AMTASDataSet amd = new AMTASDataSet();
            foreach (AMTASData atd in AMTASDataSet)
            {
                amd.Add(atd.CloneAsWritable());
            }
            newtds.amtasDataSet.RestoreData(amd);
            SpeechPerceptionDataSet spd = new SpeechPerceptionDataSet();
            foreach (SpeechPerceptionData std in SpeechPerceptionDataSet)
            {
                spd.Add(std.CloneAsWritable());
            }
            newtds.SpeechPerceptionDataSet.RestoreData(spd);
            SpeechPerceptionInNoiseDataSet spdn = new SpeechPerceptionInNoiseDataSet();
            foreach (SpeechPerceptionData std in SpeechPerceptionInNoiseDataSet)
            {
                spdn.Add(std.CloneAsWritable());
            }
            newtds.speechPerceptionInNoiseDataSet.RestoreData(spdn);
            SpeechDataSet sd = new SpeechDataSet();
            foreach (SpeechData std in SpeechDataSet)
            {
                sd.Add(std.CloneAsWritable());
            }
            newtds.speechDataSet.RestoreData(sd);
            MldDataSet mdast = new MldDataSet();
            foreach (MLDData mld in MLDDataSet)
            {
                mdast.Add(mld.CloneAsWritable());
            }
            newtds.mldDataSet.RestoreData(mdast);
            SisiDataSet tsd = new SisiDataSet();
            foreach (SisiData ssd in SisiDataSet)
            {
                tsd.Add(ssd.CloneAsWritable());
            }
            newtds.sisiDataSet.RestoreData(tsd);
            WeberDataSet ssd1 = new WeberDataSet();
            foreach (WeberData swd in WeberDataSet)
            {
                ssd1.Add(swd.CloneAsWritable());
            }
            newtds.weberDataSet.RestoreData(ssd1);

            QuickSinDataSet qsd1 = new QuickSinDataSet();
            foreach (QuickSinData qsd in QuickSinDataList)
            {
                qsd1.Add((QuickSinData)qsd.Clone());
            }
            newtds.quicksinDataList.RestoreData(qsd1);

            VDBExpressDataSet vdbData = new VDBExpressDataSet();
            foreach (VDBExpressData vdbd in VDBExpressDataList)
            {
                vdbData.Add((VDBExpressData)vdbd.Clone());
            }
            newtds.vdbExpressDataList.RestoreData(vdbData);

            foreach (HoertechOldenburgerData hod in HoertechOldenburgerDataSet.DataSet)
            {
                newtds.hoertechOldenburgerDataSet.DataSet.Add((HoertechOldenburgerData)hod.Clone());
            }

            AutoDataSet hwds = new AutoDataSet();
            foreach (AutoData swd in HughsonWestlakeDataSet)
            {
                hwds.Add(swd.CloneAsWritable());
            }
            newtds.hughsonWestlakeDataSet.RestoreData(hwds);

            AutoDataSet bkds = new AutoDataSet();
            foreach (AutoData swd in BekesyDataSet)
            {
                bkds.Add(swd.CloneAsWritable());
            }
            newtds.BekesyDataSet.RestoreData(bkds);

            // Tone decay points are collected into a temporary ToneDecayData built with false,
            // unlike Clone, which uses true, and then restored into the copy.
            ToneDecayData abc = new ToneDecayData(false);
            foreach (ToneDecayPoint swd in toneDecayData.GetList())
            {
                abc.AddToneDacayPoint(swd, swd.Frequency);
            }
            newtds.ToneDecayData.RestoreData(abc);

            newtds.TinnitusData = new TinnitusDataSet();
            newtds.TinnitusData.Clone(tinnitusDataSet);

            return newtds;
        }

        #endregion

        /// <summary>
        /// Raised by FireDataChanged whenever any subscribed child set reports a change.
        /// </summary>
        public event DataChangedDelegate DataChanged;


        /// <summary>
        /// Calls ResetEvents on thirteen of the held sets: tone decay, tone, ANL, AMTAS, both
        /// speech perception sets, speech, MLD, SISI, Weber, QuickSIN, VDB Express and tinnitus.
        /// This object's own DataChanged subscribers are left as they are.
        /// </summary>
        public void ResetEvets()
        {
            toneDecayData.ResetEvents();
            toneDataSet.ResetEvents();
            anlDataSet.ResetEvents();
            amtasDataSet.ResetEvents();
            speechPerceptionDataSet.ResetEvents();
            speechPerceptionInNoiseDataSet.ResetEvents();
            speechDataSet.ResetEvents();
            mldDataSet.ResetEvents();
            sisiDataSet.ResetEvents();
            weberDataSet.ResetEvents();
            quicksinDataList.ResetEvents();
            vdbExpressDataList.ResetEvents();
            tinnitusDataSet.ResetEvents();

        }
    }
}
