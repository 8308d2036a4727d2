/*
 * Holds one AMTAS result set: quality values and ranks, per-ear pure-tone averages and speech
 * thresholds, classification strings, a set of tone curves and two word-recognition lists. It is
 * built either empty, through the bool constructor, which seeds fixed tone curves, or from XML
 * through LoadData, which sets each field from the AMTAS element or from a default. AddTonePoint
 * sends single thresholds into the matching curve. Clone and CloneAsWritable give shallow copies
 * whose collections are shared with the source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataSets;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    internal class AMTASData : TestData, System.ICloneable
    {
        /// <summary>
        /// Every numeric property starts with this value, and LoadData falls back to it when an
        /// element is absent.
        /// </summary>
        private const double NoData = -32700;

        /// <summary>
        /// String fields use "-" the way numbers use NoData: as the starting value and as the
        /// LoadData fallback.
        /// </summary>
        public string Quality { get; set; } = "-";

        public double AccuracyValue { get; set; } = NoData;

        public double TrialTimeValue { get; set; } = NoData;

        public double FalseAlarmValue { get; set; } = NoData;

        public double TestRetestValue { get; set; } = NoData;

        public double CheckFailValue { get; set; } = NoData;

        public double ABGGreaterThan35Value { get; set; } = NoData;

        public double BAGGreaterThan10Value { get; set; } = NoData;

        public double AccuracyRank { get; set; } = NoData;

        public double TrialTimeRank { get; set; } = NoData;

        public double FalseAlarmRank { get; set; } = NoData;

        public double TestRetestRank { get; set; } = NoData;

        public double CheckFailRank { get; set; } = NoData;

        public double ABGGreaterThan35Rank { get; set; } = NoData;

        public double BAGGreaterThan10Rank { get; set; } = NoData;

        public double MaskerAlertValue { get; set; } = NoData;

        public double MaskerAlertRank { get; set; } = NoData;


        public double PTARight { get; set; } = NoData;

        public double PTALeft { get; set; } = NoData;

        public double SRTRight { get; set; } = NoData;

        public double SRTLeft { get; set; } = NoData;

        public string SeverityClassificationRight { get; set; } = "-";

        public string SeverityClassificationLeft { get; set; } = "-";

        public string LesionClassificationRight { get; set; } = "-";

        public string LesionClassificationLeft { get; set; } = "-";

        public string ConfigurationClassificationRight { get; set; } = "-";

        public string ConfigurationClassificationLeft { get; set; } = "-";

        public string BilateralSymmetry { get; set; } = "-";


        public override TestType TestType { get; } = TestType.AMTAS;

        /// <summary>
        /// Seeds six unaided HL curves, right then left for each of AC, IP and BC, so AddTonePoint
        /// has a target for every ear and conduction pair; the word-recognition lists start empty.
        /// </summary>
        public AMTASData(bool ReadOnly) : base(ReadOnly)
        {
            this.ToneDataSet = new ToneDataSet();
            ToneData td = new ToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL,
                ReadOnly);
            ToneDataSet.Add(td);
            td = new ToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL, ReadOnly);
            ToneDataSet.Add(td);
            td = new ToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.IP, SubMeasurementTypes.HL,
                ReadOnly);
            ToneDataSet.Add(td);
            td = new ToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.IP, SubMeasurementTypes.HL, ReadOnly);
            ToneDataSet.Add(td);
            td = new ToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL,
                ReadOnly);
            ToneDataSet.Add(td);
            td = new ToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL, ReadOnly);
            ToneDataSet.Add(td);

            this.WRRight = new List<AMTASSpeechData>();
            this.WRLeft = new List<AMTASSpeechData>();
        }

        /// <summary>
        /// The tone set and word lists stay unset until LoadData builds them from the AMTAS child
        /// of root; unlike the other constructor, only the curves present in the XML end up in
        /// ToneDataSet.
        /// </summary>
        public AMTASData(XElement root, bool readOnly) : base(readOnly)
        {
            this.LoadData(root);
        }

        /// <summary>
        /// The private setter means only the constructors and LoadData replace the whole set;
        /// callers change the curves inside it.
        /// </summary>
        public ToneDataSet ToneDataSet { get; private set; }


        public List<AMTASSpeechData> WRRight { get; set; }

        public List<AMTASSpeechData> WRLeft { get; set; }


        /// <summary>
        /// Takes the first curve with the given ear and conduction, ignoring condition and
        /// sub-measurement type. If none matches, for example after a load that found no BC curve,
        /// the point is silently dropped through the ?. call.
        /// </summary>
        public void AddTonePoint(TonePoint tonePoint, EarSide earSide, ConductionTypes conductionType)
        {
            ToneData td = this.ToneDataSet.FirstOrDefault(toneData =>
                toneData.Earside == earSide && toneData.Conduction == conductionType);

            td?.AddThreshold(tonePoint);
        }

        public override void LoadData(XElement measuredDataElement)
        {
            // Every read below is relative to this AMTAS child, not to measuredDataElement itself.
            XElement amtasElement = XmlHelper.SelectSingleNode(measuredDataElement, "AMTAS");

            Quality = XmlHelper.ReadValue(amtasElement, "Quality", "-");
            // Each ReadValue call passes its own fallback: NoData for numbers and "-" for strings,
            // the same values the properties start with.
            AccuracyValue = XmlHelper.ReadValue(amtasElement, "AccuracyValue", NoData);
            AccuracyRank = XmlHelper.ReadValue(amtasElement, "AccuracyRank", NoData);
            TrialTimeValue = XmlHelper.ReadValue(amtasElement, "TrialTimeValue", NoData);
            TrialTimeRank = XmlHelper.ReadValue(amtasElement, "TrialTimeRank", NoData);
            FalseAlarmValue = XmlHelper.ReadValue(amtasElement, "FalseAlarmValue", NoData);
            FalseAlarmRank = XmlHelper.ReadValue(amtasElement, "FalseAlarmRank", NoData);
            TestRetestValue = XmlHelper.ReadValue(amtasElement, "TestRetestValue", NoData);
            TestRetestRank = XmlHelper.ReadValue(amtasElement, "TestRetestRank", NoData);
            CheckFailValue = XmlHelper.ReadValue(amtasElement, "CheckFailValue", NoData);
            CheckFailRank = XmlHelper.ReadValue(amtasElement, "CheckFailRank", NoData);
            // The XML names use the _gt_ form (ABG_gt_35Value for ABGGreaterThan35Value), so a
            // property and its element name must be kept in step when either is renamed.
            ABGGreaterThan35Value = XmlHelper.ReadValue(amtasElement, "ABG_gt_35Value", NoData);
            ABGGreaterThan35Rank = XmlHelper.ReadValue(amtasElement, "ABG_gt_35Rank", NoData);
            BAGGreaterThan10Value = XmlHelper.ReadValue(amtasElement, "BAG_gt_10Value", NoData);
            BAGGreaterThan10Rank = XmlHelper.ReadValue(amtasElement, "BAG_gt_10Rank", NoData);
            MaskerAlertValue = XmlHelper.ReadValue(amtasElement, "MaskerAlertValue", NoData);
            MaskerAlertRank = XmlHelper.ReadValue(amtasElement, "MaskerAlertRank", NoData);

            XmlNodeList ToneDataNodes = XmlHelper.SelectNodes(amtasElement, "ToneData");

            // The set is rebuilt rather than appended to, so a second LoadData discards earlier
            // curves; each ToneData parses its own element and gets this object's readOnly flag.
            this.ToneDataSet = new ToneDataSet();
            foreach (XElement el in ToneDataNodes)
            {
                ToneData td = new ToneData(el, readOnly);
                this.ToneDataSet.Add(td);
            }

            PTARight = XmlHelper.ReadValue(amtasElement, "PTARight", NoData);
            PTALeft = XmlHelper.ReadValue(amtasElement, "PTALeft", NoData);

            SeverityClassificationRight =
                XmlHelper.ReadValue(amtasElement, "SeverityClassificationRight", "-");
            SeverityClassificationLeft = XmlHelper.ReadValue(amtasElement, "SeverityClassificationLeft", "-");

            LesionClassificationRight = XmlHelper.ReadValue(amtasElement, "LesionClassificationRight", "-");
            LesionClassificationLeft = XmlHelper.ReadValue(amtasElement, "LesionClassificationLeft", "-");

            ConfigurationClassificationRight =
                XmlHelper.ReadValue(amtasElement, "ConfigurationClassificationRight", "-");
            ConfigurationClassificationLeft =
                XmlHelper.ReadValue(amtasElement, "ConfigurationClassificationLeft", "-");

            BilateralSymmetry = XmlHelper.ReadValue(amtasElement, "BilateralSymmetry", "-");

            SRTRight = XmlHelper.ReadValue(amtasElement, "SRTRight", NoData);
            SRTLeft = XmlHelper.ReadValue(amtasElement, "SRTLeft", NoData);

            // Both lists are replaced before filling, so repeated loads do not pile up entries;
            // one AMTASSpeechData is made for each WRRight or WRLeft element, in document order.
            this.WRRight = new List<AMTASSpeechData>();
            this.WRLeft = new List<AMTASSpeechData>();

            var WRRightNodes = XmlHelper.SelectNodes(amtasElement, "WRRight");
            foreach (XElement wrRNode in WRRightNodes)
            {
                var amtasSpeechData = new AMTASSpeechData();
                amtasSpeechData.LoadData(wrRNode);
                this.WRRight.Add(amtasSpeechData);
            }

            var WRLeftNodes = XmlHelper.SelectNodes(amtasElement, "WRLeft");
            foreach (XElement wrLNode in WRLeftNodes)
            {
                var amtasSpeechData = new AMTASSpeechData();
                amtasSpeechData.LoadData(wrLNode);
                this.WRLeft.Add(amtasSpeechData);
            }
        }

        public override XElement SaveData(XElement root)
        {
            return root;
        }

        /// <summary>
        /// MemberwiseClone copies field values only, so the clone shares ToneDataSet, WRRight and
        /// WRLeft with this instance, and a change made through one shows through the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as AMTASData;
        }

        /// <summary>
        /// Changes only this object's readOnly field; the shared ToneData objects were built with
        /// their own read-only argument and are left as they are.
        /// </summary>
        internal AMTASData CloneAsWritable()
        {
            var clone = (AMTASData) this.Clone();
            clone.readOnly = false;
            return clone;
        }
    }
}
