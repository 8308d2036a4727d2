/*
 * Holds the settings of a standard reflex test, either a plain Reflex or a ReflexAutoSearch test,
 * together with advanced settings, level step, stop criteria and the inherited sub-reflex list and
 * test view. Every scalar is read through XmlHelper.ReadValue with a default, so a type element
 * missing a child still loads, falling back to the constructor's values. LoadFromXML accepts
 * whichever element comes first under TypeSettings and checks its name, and SaveToXML writes
 * Testtype as that element's name, so the chosen variant survives a round trip. SetTestType keeps
 * Testtype within the two accepted values.
 */
using System;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class StandardReflexSettings: ReflexSettings
    {

        public ReflexAdvancedSettings ReflexAdvancedSettings { get; set; }

        public int LevelIncrease { get; set; }

        public StopCriteria Stopcriteria { get; set; }

        public TestStopCriteria TestStopCriteria { get; set; }

        /// <summary>
        /// The constructor does not set this, so a new instance holds the enum's default value
        /// until loaded. LoadSettingsFromXML falls back to None when the element is absent.
        /// </summary>
        public TestStopCriteria ReflexAutoSearchTestStopCriteria { get; set; }

        public bool ReduceNumberOfGraphsPrinted { get; set; }


        /// <summary>
        /// The type is routed through SetTestType, so any value other than Reflex or
        /// ReflexAutoSearch becomes Reflex.
        /// </summary>
        public StandardReflexSettings(TestType testType)
        {
            this.ReflexAdvancedSettings = new ReflexAdvancedSettings();
            this.LevelIncrease = 5;
            this.TestStopCriteria = TestStopCriteria.Default;
            this.Stopcriteria = StopCriteria.LevelAndDuration;
            this.ReduceNumberOfGraphsPrinted = true;
            this.SetTestType(testType);
        }

        public override void LoadFromXML(System.Xml.XmlElement element)
        {
            // *[1] selects the first child of TypeSettings whatever its name, so both a Reflex and
            // a ReflexAutoSearch element are accepted. Its name is parsed as the test type and
            // checked below.
            this.Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]").Name);
            if (element.Name != "Test"
                || ((this.Testtype != TestType.Reflex) && this.Testtype != TestType.ReflexAutoSearch))
            {
                throw new Exception("Invalid input");
            }
            // A missing TestName element falls back to "Reflex".
            this.testName = XmlHelper.ReadValue(element, "TestName","Reflex");
            var testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]");
            LoadSettingsFromXML(testTypeElement);
        }


        public override void LoadSettingsFromXML(System.Xml.XmlElement testTypeElement)
        {

            // Each default matches the constructor's value: LevelIncrease 5, TestStopCriteria
            // Default, StopCriteria LevelAndDuration and ReduceNumberOfGraphsPrinted true.
            // AutoSearchStopCriteria falls back to None.
            this.LevelIncrease = XmlHelper.ReadValue<int>(testTypeElement,"LevelIncrease",5);
            this.TestStopCriteria = XmlHelper.ReadValue<TestStopCriteria>(testTypeElement, "TestStopCriteria", TestStopCriteria.Default);
            this.ReflexAutoSearchTestStopCriteria = XmlHelper.ReadValue<TestStopCriteria>(testTypeElement, "AutoSearchStopCriteria", TestStopCriteria.None);
            this.Stopcriteria = XmlHelper.ReadValue<StopCriteria>(testTypeElement, "StopCriteria", StopCriteria.LevelAndDuration);
            this.ReduceNumberOfGraphsPrinted = XmlHelper.ReadValue<bool>(testTypeElement, "ReduceNumberOfGraphsPrinted", true);


            this.ReflexAdvancedSettings.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "AdvancedReflex"));
            // Clearing first makes a reload replace the sub-reflex list. Entries are added in
            // document order, the same order Equals compares them in.
            this.subReflexSettingsList.Clear();
            foreach (System.Xml.XmlNode node in XmlHelper.SelectNodes(testTypeElement, "SubReflex"))
            {
                var subReflexSettings = new SubReflexSettings(true);
                subReflexSettings.LoadFromXML((System.Xml.XmlElement)node);
                this.subReflexSettingsList.Add(subReflexSettings);
            }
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
            // These WriteValue calls use the same element names as the ReadValue calls in
            // LoadSettingsFromXML, so the saved values read back.
            XmlHelper.WriteValue(parent, "LevelIncrease", this.LevelIncrease);
            XmlHelper.WriteValue(parent, "TestStopCriteria", this.TestStopCriteria);
            XmlHelper.WriteValue(parent, "AutoSearchStopCriteria", this.ReflexAutoSearchTestStopCriteria);
            XmlHelper.WriteValue(parent, "StopCriteria", this.Stopcriteria);
            XmlHelper.WriteValue(parent, "ReduceNumberOfGraphsPrinted", this.ReduceNumberOfGraphsPrinted);


            this.ReflexAdvancedSettings.SaveToXML(parent);
            foreach (SubReflexSettings setting in this.subReflexSettingsList)
            {
                setting.SaveToXML(parent);
            }
            this.testView.SaveToXML(parent);
        }

        public override TestSettings Clone()
        {
            // Passing this.Testtype keeps the Reflex or ReflexAutoSearch variant, and the advanced
            // settings are cloned rather than shared.
            var clone = new  StandardReflexSettings(this.Testtype)
            {
                ReflexAdvancedSettings = this.ReflexAdvancedSettings.Clone(),
                LevelIncrease = this.LevelIncrease,
                TestStopCriteria = this.TestStopCriteria,
                Stopcriteria = this.Stopcriteria,
                ReduceNumberOfGraphsPrinted = this.ReduceNumberOfGraphsPrinted,
                TestPressure = this.TestPressure,
                ReflexAutoSearchTestStopCriteria = this.ReflexAutoSearchTestStopCriteria
            
            };
            // This is the overload taking the target instance, which the other classes call as
            // base.Clone. It runs after the initializer has set the derived properties.
            Clone(clone);

            foreach (SubReflexSettings setting in this.subReflexSettingsList)
            {
                clone.subReflexSettingsList.Add(setting.Clone());
            }
            return clone;

        }

        /// <summary>
        /// obj must not be null, and runtime types must match exactly. Besides name, type and
        /// autoRun, the comparison covers the advanced settings, LevelIncrease, TestStopCriteria,
        /// Stopcriteria, the graph flag and the sub-reflex list taken in order.
        /// </summary>
        public override bool Equals(TestSettings obj)
        {
            if (obj.GetType() != this.GetType())
                return false;
            var settings = (StandardReflexSettings)obj;
            if (this.testName != settings.testName)
                return false;
            if (this.Testtype != settings.Testtype)
                return false;
            if (this.autoRun != settings.autoRun)
                return false;

            if (!this.ReflexAdvancedSettings.Equals(settings.ReflexAdvancedSettings))
                return false;
            
            if (this.LevelIncrease != settings.LevelIncrease)
                return false;

            if (this.TestStopCriteria != settings.TestStopCriteria)
                return false;

            if (this.Stopcriteria != settings.Stopcriteria)
                return false;

            if (this.ReduceNumberOfGraphsPrinted != settings.ReduceNumberOfGraphsPrinted)
                return false;

            if (this.subReflexSettingsList.Count != settings.subReflexSettingsList.Count)
                return false;

            for (int i = 0; i < this.subReflexSettingsList.Count; i++)
            {
                if (!this.subReflexSettingsList[i].Equals(settings.subReflexSettingsList[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Example: SetTestType(TestType.ReflexDecay) stores Reflex, while ReflexAutoSearch is kept
        /// as given.
        /// </summary>
        public void SetTestType(TestType testType)
        {
            if (testType == TestType.Reflex || testType == TestType.ReflexAutoSearch)
                this.Testtype = testType;
            else
                this.Testtype = TestType.Reflex;
        }

        /// <summary>
        /// Returns a fixed name rather than any setting value.
        /// </summary>
        public override string ToString()
        {
            return "StandardReflexSettings";
        }
    }
}
