/*
 * Holds swept probe tone test settings and moves most of them to and from XML: a pressure range,
 * pump speed, pre and post probe tone frequencies, a start and stop frequency with an interval,
 * and a run-post flag. SaveToXML writes a Test element with a TestName and a
 * Settings/TypeSettings/<Testtype> child, and SaveSettingsToXML fills that child with the values
 * and then the view. LoadFromXML walks the same path back, checks the element and hands the type
 * element to LoadSettingsFromXML. Clone and Equals work field by field, and the base class handles
 * the shared fields.
 */
using System;
using System.Xml;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class SweptProbeToneSettings : TestSettings
    {
        public SweptProbeToneSettings()
            : base()
        {
            // The base constructor has already set an empty name, autoRun true and a new TestView.
            // The defaults here sweep pressure from 200 down to -400, with probe tone 226 and
            // frequency 200 to 2000, and show only the two Y graphs. postProbeToneFrequency stays
            // 0, and posttympanometTest and the G and B graph flags stay false as field defaults.
            this.Testtype = TestType.SweptProbeTone;
            this.startPressure = 200;
            this.stopPressure = -400;
            this.pumpSpeed = PumpSpeed.Slow;
            this.preProbeToneFrequency = 226;
            this.startFreq = 200;
            this.stopFreq = 2000;
            this.tympanometryTestYGraph = true;
            this.sweepedProbeToneYGraph = true;
            this.sweptProbeToneFreqInterval = SweptProbeToneFreqInterval.Norm;
        }
        int startPressure;
        public int StartPressure { get { return this.startPressure; } set { this.startPressure = value; } }
        int stopPressure;
        public int StopPressure { get { return this.stopPressure; } set { this.stopPressure = value; } }
        PumpSpeed pumpSpeed;
        public PumpSpeed PumpSpeed { get { return this.pumpSpeed; } set { this.pumpSpeed = value; } }
        int preProbeToneFrequency;
        public int PreProbeToneFrequency { get { return this.preProbeToneFrequency; } set { this.preProbeToneFrequency = value; } }
        int postProbeToneFrequency;
        public int PostProbeToneFrequency { get { return this.postProbeToneFrequency; } set { this.postProbeToneFrequency = value; } }
        bool posttympanometTest;
        public bool PosttympanometTest { get { return this.posttympanometTest; } set { this.posttympanometTest = value; } }
        bool tympanometryTestYGraph;
        public bool TympanometryTestYGraph { get { return this.tympanometryTestYGraph; } set { this.tympanometryTestYGraph = value; } }
        bool tympanometryTestGGraph;
        public bool TympanometryTestGGraph { get { return this.tympanometryTestGGraph; } set { this.tympanometryTestGGraph = value; } }
        bool tympanometryTestBGraph;
        public bool TympanometryTestBGraph { get { return this.tympanometryTestBGraph; } set { this.tympanometryTestBGraph = value; } }
        bool sweepedProbeToneYGraph;
        public bool SweepedProbeToneYGraph { get { return this.sweepedProbeToneYGraph; } set { this.sweepedProbeToneYGraph = value; } }
        bool sweepedProbeToneGGraph;
        public bool SweepedProbeToneGGraph { get { return this.sweepedProbeToneGGraph; } set { this.sweepedProbeToneGGraph = value; } }
        bool sweepedProbeToneBGraph;
        public bool SweepedProbeToneBGraph { get { return this.sweepedProbeToneBGraph; } set { this.sweepedProbeToneBGraph = value; } }
        int startFreq;
        public int StartFreq { get { return startFreq; } set { this.startFreq = value; } }
        int stopFreq;
        public int StopFreq { get { return this.stopFreq; } set { this.stopFreq = value; } }
        private SweptProbeToneFreqInterval sweptProbeToneFreqInterval;
        public SweptProbeToneFreqInterval SweptProbeToneFreqInterval { get { return this.sweptProbeToneFreqInterval; } set { this.sweptProbeToneFreqInterval = value; } }


        public override void LoadFromXML(XmlElement element)
        {
            // The type comes from the name of the element at Settings/TypeSettings/SweptProbeTone,
            // the path SaveToXML builds from Testtype.ToString(). A save followed by a load
            // therefore only finds it when Testtype was SweptProbeTone.
            this.Testtype = (TestType)Enum.Parse(typeof(TestType),
                                XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/SweptProbeTone").Name);
            // Anything that is not a Test element is rejected with a plain Exception carrying
            // "Invalid input". The check runs before testName is read, so a rejected element
            // leaves testName and all type settings unchanged.
            if (element.Name != "Test" || this.Testtype != TestType.SweptProbeTone)
                throw new Exception("Invalid input");
            this.testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
            // The type element is looked up again by the same path, and every per-type value is
            // read from it rather than from element.
            XmlElement testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/SweptProbeTone");
            this.LoadSettingsFromXML(testTypeElement);
        }
        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            // No value read here has a fallback. A missing or malformed element stops the load
            // with an exception partway through, and the fields assigned before it keep their new
            // values. XmlConvert.ToInt32 parses culture-independently, so "-400" reads back as
            // -400.
            this.preProbeToneFrequency = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "PreTympFrequency").InnerText);
            this.postProbeToneFrequency = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "PostTympFrequency").InnerText);
            this.startPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StartPressure").InnerText);
            this.stopPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StopPressure").InnerText);
            // Enum.Parse is case-sensitive and matches the member names that SaveSettingsToXML
            // writes with ToString(). A name that is not a member throws ArgumentException.
            this.pumpSpeed = (PumpSpeed)Enum.Parse(typeof(PumpSpeed), XmlHelper.SelectSingleNode(testTypeElement, "PumpSpeed").InnerText);
            this.startFreq = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "SPTStartFrequency").InnerText);
            this.stopFreq = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "SPTStopFrequency").InnerText);
            this.sweptProbeToneFreqInterval = (SweptProbeToneFreqInterval)Enum.Parse(typeof(SweptProbeToneFreqInterval),
                XmlHelper.SelectSingleNode(testTypeElement, "SPTFrequencyInterval").InnerText);
            // XmlConvert.ToBoolean accepts only "true", "false", "1" or "0". That is why the save
            // side lowercases bool.ToString(): "True" would throw FormatException here.
            this.posttympanometTest = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "RunPostTymp").InnerText);
            // The view is restored from a TestView child of the type element, where
            // SaveSettingsToXML appends it.
            this.testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));


        }
        public override void SaveToXML(XmlElement parent)
        {
            // Builds Test/TestName and Test/Settings/TypeSettings/<Testtype>. The innermost
            // element is named by the enum's ToString(), which must match the fixed path
            // LoadFromXML searches.
            XmlElement testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", this.testName);
            XmlElement testTypeElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(testElement, "Settings"),
                "TypeSettings"), this.Testtype.ToString());
            this.SaveSettingsToXML(testTypeElement);
        }
        /// <summary>
        /// Element names here must stay in step with LoadSettingsFromXML. Renaming one on either
        /// side makes the load throw because the element is missing.
        /// </summary>
        public override void SaveSettingsToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "PreTympFrequency", preProbeToneFrequency.ToString());
            XmlHelper.AddElement(parent, "PostTympFrequency", postProbeToneFrequency.ToString());
            XmlHelper.AddElement(parent, "PumpSpeed", this.PumpSpeed.ToString());
            XmlHelper.AddElement(parent, "StartPressure", startPressure.ToString());
            XmlHelper.AddElement(parent, "StopPressure", stopPressure.ToString());
            XmlHelper.AddElement(parent, "SPTStartFrequency", startFreq.ToString());
            XmlHelper.AddElement(parent, "SPTStopFrequency", stopFreq.ToString());
            XmlHelper.AddElement(parent, "SPTFrequencyInterval", sweptProbeToneFreqInterval.ToString());
            // bool.ToString() gives "True" or "False". It is lowercased to "true" or "false" so
            // that XmlConvert.ToBoolean accepts it on load.
            XmlHelper.AddElement(parent, "RunPostTymp", posttympanometTest.ToString().ToLower());
            this.testView.SaveToXML(parent);

        }

        public override TestSettings Clone()
        {
            // The constructor defaults are set first, and base Clone(ts) then copies name, type,
            // autoRun and a cloned view. Every local field is overwritten afterwards, so changing
            // the copy, including its view, leaves the source intact.
            SweptProbeToneSettings ts = new SweptProbeToneSettings();
            Clone(ts);

            ts.startFreq = this.startFreq;
            ts.stopFreq = this.stopFreq;
            ts.startPressure = this.startPressure;
            ts.stopPressure = this.stopPressure;
            ts.posttympanometTest = this.posttympanometTest;
            ts.pumpSpeed = this.pumpSpeed;
            ts.preProbeToneFrequency = this.preProbeToneFrequency;
            ts.postProbeToneFrequency = this.postProbeToneFrequency;
            ts.tympanometryTestYGraph = this.tympanometryTestYGraph;
            ts.tympanometryTestBGraph = this.tympanometryTestBGraph;
            ts.tympanometryTestGGraph = this.tympanometryTestGGraph;
            ts.sweepedProbeToneBGraph = this.sweepedProbeToneBGraph;
            ts.sweepedProbeToneGGraph = this.sweepedProbeToneGGraph;
            ts.sweepedProbeToneYGraph = this.sweepedProbeToneYGraph;
            ts.sweptProbeToneFreqInterval = this.sweptProbeToneFreqInterval;

            return ts;
        }

        /// <summary>
        /// Field-by-field value comparison. obj must not be null, because GetType is called on it.
        /// testView is not compared, so settings differing only there count as equal.
        /// </summary>
        public override bool Equals(TestSettings obj)
        {
            if (obj.GetType() != this.GetType())
                return false;
            SweptProbeToneSettings ts = (SweptProbeToneSettings)obj;
            // String != compares by value, so two separately loaded names with the same text count
            // as equal.
            if (this.testName != ts.testName)
                return false;
            if (this.Testtype != ts.Testtype)
                return false;
            if (this.autoRun != ts.autoRun)
                return false;
            if (this.startFreq != ts.startFreq)
                return false;
            if (this.stopFreq != ts.stopFreq)
                return false;
            if (this.startPressure != ts.startPressure)
                return false;
            if (this.stopPressure != ts.stopPressure)
                return false;
            if (this.posttympanometTest != ts.posttympanometTest)
                return false;
            if (this.tympanometryTestYGraph != ts.tympanometryTestYGraph)
                return false;
            if (this.tympanometryTestBGraph != ts.tympanometryTestBGraph)
                return false;
            if (this.tympanometryTestGGraph != ts.tympanometryTestGGraph)
                return false;
            if (this.sweepedProbeToneYGraph != ts.sweepedProbeToneYGraph)
                return false;
            if (this.sweepedProbeToneBGraph != ts.sweepedProbeToneBGraph)
                return false;
            if (this.sweepedProbeToneGGraph != ts.sweepedProbeToneGGraph)
                return false;
            if (this.sweptProbeToneFreqInterval != ts.sweptProbeToneFreqInterval)
                return false;
            if (this.pumpSpeed != ts.pumpSpeed)
                return false;
            if (this.preProbeToneFrequency != ts.preProbeToneFrequency)
                return false;
            if (this.postProbeToneFrequency != ts.postProbeToneFrequency)
                return false;


            return true;
        }
    }
}
