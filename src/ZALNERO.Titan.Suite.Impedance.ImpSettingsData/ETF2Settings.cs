/*
 * Holds the settings of an ETF2 test (start pressure, duration, whether instructions are shown,
 * and an embedded PauseSettings that carries the instruction text) and moves them to and from XML.
 * SaveToXML writes a Test element containing TestName and Settings/TypeSettings/Etf2, and
 * SaveSettingsToXML fills that Etf2 element. LoadFromXML checks the Test element and hands its
 * Etf2 element to LoadSettingsFromXML, which reads the same child names back. The nested pause
 * settings and the inherited testView are serialized inside the Etf2 element, so both directions
 * must keep the same child names. Clone and Equals cover the base fields plus the four ETF2
 * fields.
 */
using System;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class ETF2Settings : TestSettings
    {
        private int startPressure;
        private int testDuration;
        private bool displayInstruction;
        private PauseSettings pauseSettings;

        /// <summary>
        /// Defaults are start pressure 300, duration 30 and instructions shown. The embedded pause
        /// step is named "Instructions" and takes its comment from the resource string, so a new
        /// instance already has instruction text before any XML is loaded.
        /// </summary>
        public ETF2Settings()
        {
            this.Testtype = TestType.Etf2;
            this.StartPressure = 300;
            this.testDuration = 30;
            this.displayInstruction = true;
            this.pauseSettings = new PauseSettings();
            this.pauseSettings.TestName = "Instructions";
            this.pauseSettings.Comment = Resources.Str_ETF2_instr;
        }

        public bool DisplayInstruction
        {
            get { return displayInstruction; }
            set { displayInstruction = value; }
        }

        public int StartPressure
        {
            get { return startPressure; }
            set { startPressure = value; }
        }
        public int TestDuration
        {
            get { return this.testDuration; }
            set { testDuration = value; }
        }
        public PauseSettings PauseSettings
        {
            get { return this.pauseSettings; }
            set { pauseSettings = value; }
        }


        public override void LoadFromXML(System.Xml.XmlElement element)
        {
            if (element == null )
                return;

            // The test type is taken from the name of the node under Settings/TypeSettings. A root
            // not named Test fails the check below and throws.
            this.Testtype = (TestType)Enum.Parse(typeof(TestType),XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/Etf2").Name);

            if (element.Name != "Test"
                || this.Testtype != TestType.Etf2)
            {
                throw new Exception("Invalid input");
            }

            this.testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
            var testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/Etf2");

            
            LoadSettingsFromXML(testTypeElement);

        }


        /// <summary>
        /// Expects the Etf2 type element. Each value is found by child name, so child order does
        /// not matter, but no default is given for StartPressure, Duration or ShowInstruction, and
        /// each must hold text XmlConvert accepts, such as "300" or "true".
        /// </summary>
        public override void LoadSettingsFromXML(System.Xml.XmlElement testTypeElement)
        {
            this.startPressure = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "StartPressure").InnerText);
            this.testDuration = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "Duration").InnerText);
            this.displayInstruction = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "ShowInstruction").InnerText);
            // The pause settings are read from the nested Test element that
            // PauseSettings.SaveToXML writes inside the Etf2 element.
            this.pauseSettings.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "Test"));
            this.testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
        }

        public override void SaveToXML(System.Xml.XmlElement parent)
        {
            var testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", this.testName);
            var typeElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(testElement, "Settings"), "TypeSettings"), this.Testtype.ToString());
            SaveSettingsToXML(typeElement);
        }

        public override void SaveSettingsToXML(System.Xml.XmlElement parent)
        {
            XmlHelper.AddElement(parent, "StartPressure", this.startPressure.ToString());
            XmlHelper.AddElement(parent, "Duration", this.testDuration.ToString());
            // The boolean is lowercased because bool.ToString yields "True" or "False", while
            // XmlConvert.ToBoolean on load accepts only "true", "false", "1" or "0".
            XmlHelper.AddElement(parent, "ShowInstruction", this.displayInstruction.ToString().ToLower());
            this.pauseSettings.SaveToXML(parent);
            this.testView.SaveToXML(parent);
        }

        public override TestSettings Clone()
        {
            var clone = new ETF2Settings();
            base.Clone(clone);
            clone.startPressure = this.startPressure;
            clone.testDuration = this.testDuration;
            clone.displayInstruction = this.displayInstruction;
            // The pause settings are cloned rather than shared, so editing the clone's instruction
            // text does not change this instance.
            clone.pauseSettings = (PauseSettings)this.pauseSettings.Clone();
            return clone;
        }


        /// <summary>
        /// obj must not be null, since GetType is called on it, and an instance of a different
        /// runtime type is never equal. Besides the base name, type and autoRun, the four ETF2
        /// fields are compared, with the pause settings going through their own Equals.
        /// </summary>
        public override bool Equals(TestSettings obj)
        {
            if (obj.GetType() != this.GetType())
                return false;
            ETF2Settings settings = (ETF2Settings)obj;
            if (this.testName != settings.testName)
                return false;
            if (this.Testtype != settings.Testtype)
                return false;

            if (this.autoRun != settings.autoRun)
                return false;

            if (this.startPressure != settings.startPressure)
                return false;

            if (this.testDuration != settings.testDuration)
                return false;

            if (this.displayInstruction != settings.displayInstruction)
                return false;

            if (!this.pauseSettings.Equals(settings.pauseSettings))
                return false;
            return true;
        }
    }
}
