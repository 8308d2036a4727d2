/*
 * Holds tympanometry test settings and converts most of them to and from XML: probe tone
 * frequency, pressure sweep range and pump speed, gradient, terminology, reversed-sweep flag and
 * manual-mode pressure limits. It also holds a normative box with pressure and volume bounds and
 * Y, G and B graph flags. SaveToXML nests the values under Test/Settings/TypeSettings/<Testtype>
 * through SaveSettingsToXML, and LoadFromXML finds the Tympanometry element on that path and
 * passes it to LoadSettingsFromXML. Clone copies the base part through the base helper and then
 * each local field, and Equals compares them one by one after an exact type check.
 */
using System;
using System.Xml;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using System.Globalization;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class TympanometrySettings : TestSettings
    {
        public TympanometrySettings()
            : base()
        {
            // Default pressures sweep from 200 to -400, allow -600 to 300 in manual mode, and
            // place the normative box at -100 to 50 with volume 0.5 to 2.0. Graph Y is on, while G
            // and B stay off as field defaults.
            this.Testtype = TestType.Tympanometry;
            this.graphY = true;
            this.probeToneFrequency = 226;
            this.gradient = Gradient.Car80;
            this.tympTerminoligy = TympViewTerm.Compliance;
            this.compensated = true;
            this.pumpSpeed = PumpSpeed.Slow;
            this.startPressure = 200;
            this.stopPressure = -400;
            this.addReversedSweep = false;
            this.manualModeMinPressure = -600;
            this.manualModeMaxPressure = 300;
            this.normativeBoxVisable = true;
            this.NormativeBoxMinPRessure = -100;
            this.NormativeBoxMaxPressure = 50;
            this.NormativeBoxMinVolume = 0.5;
            this.NormativeBoxMaxVolume = 2.0;
        }

        int probeToneFrequency;
        public int ProbeToneFrequency { get { return this.probeToneFrequency; } set { this.probeToneFrequency = value; } }
        int startPressure;
        public int StartPressure { get { return this.startPressure; } set { this.startPressure = value; } }
        int stopPressure;
        public int StopPressure { get { return this.stopPressure; } set { this.stopPressure = value; } }
        Gradient gradient;
        public Gradient Gradient { get { return this.gradient; } set { this.gradient = value; } }
        TympViewTerm tympTerminoligy;
        public TympViewTerm TympViewTerm { get { return this.tympTerminoligy; } set { this.tympTerminoligy = value; } }
        PumpSpeed pumpSpeed;
        public PumpSpeed PumpSpeed { get { return this.pumpSpeed; } set { this.pumpSpeed = value; } }
        bool graphY;
        public bool GraphY { get { return this.graphY; } set { this.graphY = value; } }
        /// <summary>
        /// The false initializer runs first and the constructor then sets true, so new instances
        /// start compensated.
        /// </summary>
        bool compensated = false;
        public bool Compensated { get { return compensated; } set { this.compensated = value; } }

        bool graphB;
        public bool GraphB { get { return this.graphB; } set { this.graphB = value; } }
        bool graphG;
        public bool GraphG { get { return this.graphG; } set { this.graphG = value; } }
        bool addReversedSweep;
        public bool AddReversedSweep { get => addReversedSweep; set => addReversedSweep = value; }
        int manualModeMinPressure;
        public int ManualModeMinPressure { get => manualModeMinPressure; set => manualModeMinPressure = value; }
        int manualModeMaxPressure;
        public int ManualModeMaxPressure { get => manualModeMaxPressure; set => manualModeMaxPressure = value; }
        int normativeBoxMaxPressure;
        public int NormativeBoxMaxPressure { get => normativeBoxMaxPressure; set => normativeBoxMaxPressure = value; }
        int normativeBoxMinPRessure;
        public int NormativeBoxMinPRessure { get => normativeBoxMinPRessure; set => normativeBoxMinPRessure = value; }
        double normativeBoxMaxVolume;
        public double NormativeBoxMaxVolume { get => normativeBoxMaxVolume; set => normativeBoxMaxVolume = value; }
        double normativeBoxMinVolume;
        public double NormativeBoxMinVolume { get => normativeBoxMinVolume; set => normativeBoxMinVolume = value; }

        bool normativeBoxVisable;
        public bool NormativeBoxVisable { get => normativeBoxVisable; set => normativeBoxVisable = value; }

        /// <summary>
        /// These public flags start false. Clone, Equals and the XML methods never touch them, so a
        /// clone has both false and a load leaves them as they were.
        /// </summary>
        public bool isRecording;
        public bool clearManualTest;

        public override void LoadFromXML(XmlElement element)
        {
            // A null element returns with every setting unchanged instead of throwing.
            if(element == null)
                return;

            // The type is taken from the name of the element at
            // Settings/TypeSettings/Tympanometry. That element only exists when the document was
            // saved with Testtype Tympanometry, because SaveToXML names it from
            // Testtype.ToString().
            this.Testtype = (TestType)Enum.Parse(typeof(TestType),
                                            XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/Tympanometry").Name);
            // Anything that is not a Test element is rejected before testName is read, leaving
            // testName and the type settings unchanged.
            if (element.Name != "Test" || this.Testtype != TestType.Tympanometry)
                throw new Exception("Invalid input");
            this.testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
            XmlElement testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/Tympanometry");
            this.LoadSettingsFromXML(testTypeElement);
        }
        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            // Apart from TympViewTerm and the graph flags, no value here has a fallback. A missing
            // or malformed element throws partway through, and the fields already assigned keep
            // their new values.
            this.probeToneFrequency = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "Frequency").InnerText);
            this.pumpSpeed = (PumpSpeed)Enum.Parse(typeof(PumpSpeed), XmlHelper.SelectSingleNode(testTypeElement, "PumpSpeed").InnerText);
            this.gradient = (Gradient)Enum.Parse(typeof(Gradient), XmlHelper.SelectSingleNode(testTypeElement, "Gradient").InnerText);
            // If TympViewTerm is absent, ?. yields null and ?? substitutes "Compliance", so the
            // term falls back to Compliance. A present element with an unknown name still makes
            // Enum.Parse throw ArgumentException.
            this.tympTerminoligy = (TympViewTerm)Enum.Parse(typeof(TympViewTerm), XmlHelper.SelectSingleNode(testTypeElement, "TympViewTerm")?.InnerText ?? TympViewTerm.Compliance.ToString());
            this.startPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StartPressure").InnerText);
            this.stopPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StopPressure").InnerText);
            // XmlConvert.ToBoolean needs "true", "false", "1" or "0". The save side lowercases
            // bool.ToString() so that its output is accepted here.
            this.addReversedSweep = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "ReverseSweep").InnerText);
            this.manualModeMinPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "ManualModeMinPressure").InnerText);
            this.manualModeMaxPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "ManualModeMaxPressure").InnerText);
            this.normativeBoxVisable = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxVisable").InnerText);
            this.normativeBoxMinPRessure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMinPressure").InnerText);
            this.normativeBoxMaxPressure = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMaxPressure").InnerText);
            this.normativeBoxMinVolume = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMinVolume").InnerText);
            this.normativeBoxMaxVolume = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(testTypeElement, "NormativeBoxMaxVolume").InnerText);
            // Only GraphY's presence is tested. Without it, all three flags keep their current
            // values, which for a new object means Y on and G and B off. With it, GraphG and
            // GraphB are read as well.
            if (XmlHelper.SelectSingleNode(testTypeElement, "GraphY") != null)
            {
                this.graphY = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "GraphY").InnerText);
                this.graphG = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "GraphG").InnerText);
                this.graphB = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "GraphB").InnerText);
            }
            // The view is restored from the TestView child that SaveSettingsToXML appends.
            testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
        }
        public override void SaveToXML(XmlElement parent)
        {
            XmlElement testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", this.testName);
            // The innermost element is named by Testtype.ToString(). If Testtype is not
            // Tympanometry, LoadFromXML will not find the element on its fixed path.
            XmlElement testTypeElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(testElement, "Settings"), 
                "TypeSettings"), this.Testtype.ToString());
            this.SaveSettingsToXML(testTypeElement);
        }
        public override void SaveSettingsToXML(XmlElement parent)
        {
            // Element names here must match those LoadSettingsFromXML reads. Renaming one on
            // either side makes the load throw.
            XmlHelper.AddElement(parent, "Frequency", this.probeToneFrequency.ToString());
            XmlHelper.AddElement(parent, "PumpSpeed", this.PumpSpeed.ToString());
            XmlHelper.AddElement(parent, "Gradient", this.Gradient.ToString());
            // TympViewTerm is always written, so documents saved here never need the Compliance
            // fallback on load.
            XmlHelper.AddElement(parent, "TympViewTerm", this.tympTerminoligy.ToString());
            XmlHelper.AddElement(parent, "StartPressure", this.startPressure.ToString());
            XmlHelper.AddElement(parent, "StopPressure", this.stopPressure.ToString());
            // Lowercased so that XmlConvert.ToBoolean accepts "true" or "false" on load, where
            // "True" would throw.
            XmlHelper.AddElement(parent, "ReverseSweep", this.addReversedSweep.ToString().ToLower());
            XmlHelper.AddElement(parent, "ManualModeMinPressure", this.manualModeMinPressure.ToString());
            XmlHelper.AddElement(parent, "ManualModeMaxPressure", this.manualModeMaxPressure.ToString());
            XmlHelper.AddElement(parent, "NormativeBoxVisable", this.normativeBoxVisable.ToString().ToLower());
            XmlHelper.AddElement(parent, "NormativeBoxMinPressure", this.normativeBoxMinPRessure.ToString());
            XmlHelper.AddElement(parent, "NormativeBoxMaxPressure", this.NormativeBoxMaxPressure.ToString());
            XmlHelper.AddElement(parent, "NormativeBoxMinVolume", this.normativeBoxMinVolume.ToString(CultureInfo.InvariantCulture));
            XmlHelper.AddElement(parent, "NormativeBoxMaxVolume", this.normativeBoxMaxVolume.ToString(CultureInfo.InvariantCulture));
            // All three graph flags are always written. The load's GraphY presence test then finds
            // GraphG and GraphB as well.
            XmlHelper.AddElement(parent, "GraphY", this.graphY.ToString().ToLower());
            XmlHelper.AddElement(parent, "GraphG", this.graphG.ToString().ToLower());
            XmlHelper.AddElement(parent, "GraphB", this.graphB.ToString().ToLower());
            testView.SaveToXML(parent);
        }



        public override TestSettings Clone()
        {
            TympanometrySettings ts = new TympanometrySettings();
            // The constructor defaults are set first, and base Clone(ts) then copies name, type,
            // autoRun and a cloned view. The lines below overwrite every local field, including
            // compensated.
            Clone(ts);

            ts.probeToneFrequency = this.probeToneFrequency;
            ts.startPressure = this.startPressure;
            ts.stopPressure = this.stopPressure;
            ts.graphB = this.graphB;
            ts.graphG = this.graphG;
            ts.graphY = this.graphY;
            ts.pumpSpeed = this.pumpSpeed;
            ts.gradient = this.gradient;
            ts.tympTerminoligy = this.tympTerminoligy;
            ts.compensated = this.compensated;
            ts.addReversedSweep = this.addReversedSweep;
            ts.manualModeMinPressure = this.manualModeMinPressure;
            ts.manualModeMaxPressure = this.manualModeMaxPressure;
            ts.normativeBoxVisable = this.normativeBoxVisable;
            ts.normativeBoxMinPRessure = this.normativeBoxMinPRessure;
            ts.normativeBoxMaxPressure = this.normativeBoxMaxPressure;
            ts.normativeBoxMinVolume = this.normativeBoxMinVolume;
            ts.normativeBoxMaxVolume = this.normativeBoxMaxVolume;

            return ts;
        }

        public override bool Equals(TestSettings obj)
        {
            // GetType is called on obj, so a null argument throws NullReferenceException. A
            // subclass instance with equal fields still compares unequal.
            if (obj.GetType() != this.GetType())
                return false;
            TympanometrySettings ts = (TympanometrySettings)obj;
            if (this.testName != ts.testName)
                return false;
            if (this.Testtype != ts.Testtype)
                return false;
            if (this.autoRun != ts.autoRun)
                return false;
            if (this.probeToneFrequency != ts.probeToneFrequency)
                return false;
            if (this.startPressure != ts.startPressure)
                return false;
            if (this.stopPressure != ts.stopPressure)
                return false;
            if (this.graphB != ts.graphB)
                return false;
            if (this.graphG != ts.graphG)
                return false;
            if (this.graphY != ts.graphY)
                return false;
            if (this.pumpSpeed != ts.pumpSpeed)
                return false;
            if (this.gradient != ts.gradient)
                return false;
            if (this.tympTerminoligy != ts.tympTerminoligy)
                return false;
            if (this.compensated != ts.compensated)
                return false;
            if (this.addReversedSweep != ts.addReversedSweep)
                return false;
            if (this.manualModeMinPressure != ts.manualModeMinPressure)
                return false;
            if (this.manualModeMaxPressure != ts.manualModeMaxPressure)
                return false;
            // The normative box values of ts are read through its properties, which return the
            // same fields.
            if (this.normativeBoxVisable != ts.NormativeBoxVisable)
                return false;
            if (this.normativeBoxMinPRessure != ts.NormativeBoxMinPRessure)
                return false;
            if (this.normativeBoxMaxPressure != ts.NormativeBoxMaxPressure)
                return false;
            // The volumes are doubles compared exactly, so two values that differ only in their
            // last bits count as different.
            if (this.normativeBoxMinVolume != ts.NormativeBoxMinVolume)
                return false;
            if (this.normativeBoxMaxVolume != ts.NormativeBoxMaxVolume)
                return false;

            return true;
        }
    }
}
