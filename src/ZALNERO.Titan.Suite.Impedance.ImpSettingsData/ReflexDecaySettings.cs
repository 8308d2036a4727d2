/*
 * Holds the settings of a reflex decay test (duration, warning level, several display and control
 * flags, plus the sub-reflex list inherited from ReflexSettings) and converts them to and from
 * XML. LoadFromXML checks that the element is a Test whose type element is ReflexDecay.
 * LoadSettingsFromXML then reads each value by child name, rebuilds the sub-reflex list from every
 * SubReflex child and loads the test view. SaveSettingsToXML writes the same child names, so the
 * pair round-trips. Clone copies the list entry by entry, Equals compares it in order, and
 * SetStopLevelsToMaxValue sets each sub-reflex's stop level to the maximum for its output and
 * stimulus.
 */
using System;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class ReflexDecaySettings : ReflexSettings
    {
        private bool manualIntensitySelection;
        private bool noPressureCompensation;
        private int testDuration;
        private bool displayPositive;
        private bool displayAs_0_15;
        private bool aGC;
        private int showWarningLevel;

        public ReflexDecaySettings()
        {
            // Apart from duration 10 and positive display, every flag starts false and
            // ShowWarningLevel starts at 0.
            Testtype = TestType.ReflexDecay;
            this.TestDuration = 10;
            this.displayPositive = true;
        }

        public int TestDuration
        {
            get {return this.testDuration; }
            set { testDuration = value;}
        }



        public bool NoPressureCompensation
        {
            get
            {
                return this.noPressureCompensation;
            }
            set
            {
                noPressureCompensation = value;
            }
        }


        public bool ManualIntensitySelection
        {
            get
            {
                return this.manualIntensitySelection;

            }
            set
            {
                manualIntensitySelection = value;
            }
        }

        public bool DisplayPositive
        {
            get
            {
                return this.displayPositive;
            }
            set
            {
                displayPositive = value;
            }
        }

        public bool DisplayAs_0_15
        {
            get
            {
                return this.displayAs_0_15;
            }
            set
            {
                displayAs_0_15 = value;
            }
        }

        public bool AGC
        {
            get
            {
                return this.aGC;
            }
            set
            {
                aGC = value;
            }
        }



        public int ShowWarningLevel
        {
            get
            {
                return this.showWarningLevel;
            }
            set
            {
                this.showWarningLevel = value;
            }
        }


        public override void LoadFromXML(System.Xml.XmlElement element)
        {
            // element must not be null. The type comes from the name of the ReflexDecay node under
            // TypeSettings, and a root not named Test throws.
            this.Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/ReflexDecay").Name);
            if (element.Name != "Test"
                || this.Testtype != TestType.ReflexDecay)
            {
                throw new Exception("Invalid input");
            }


            this.testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
            var testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/ReflexDecay");

            LoadSettingsFromXML(testTypeElement);
        }


        public override void LoadSettingsFromXML(System.Xml.XmlElement testTypeElement)
        {
            
            // None of these values has a default. Each child must be present and hold text
            // XmlConvert accepts, for example "10" for Duration and "true" or "false" for the
            // flags.
            this.testDuration = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "Duration").InnerText);
            this.showWarningLevel = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "ShowWarningLevel").InnerText);
            // The element names ManuelIntensitySelection and DesplayPositive are spelled the same
            // way in SaveSettingsToXML. Renaming either side alone would stop saved values from
            // loading.
            this.manualIntensitySelection = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "ManuelIntensitySelection").InnerText);
            this.noPressureCompensation = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "NoPressureCompensation").InnerText);
            this.displayPositive = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "DesplayPositive").InnerText);
            this.displayAs_0_15 = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "DisplayAs015").InnerText);
            this.aGC = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "AGC").InnerText);

            // Clearing first makes a reload replace the list rather than append to what the
            // instance already held. SubReflex children are added in document order, which Equals
            // relies on.
            this.subReflexSettingsList.Clear();
            foreach (System.Xml.XmlNode node in XmlHelper.SelectNodes(testTypeElement, "SubReflex"))
            {
                // Entries here are constructed with false, whereas StandardReflexSettings passes
                // true.
                var subReflexSettings = new SubReflexSettings(false);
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
            XmlHelper.AddElement(parent, "Duration", this.testDuration.ToString());
            XmlHelper.AddElement(parent, "ShowWarningLevel", this.showWarningLevel.ToString());
            // Booleans are lowercased so that XmlConvert.ToBoolean can parse them on load, because
            // bool.ToString alone gives "True" or "False".
            XmlHelper.AddElement(parent, "ManuelIntensitySelection", this.manualIntensitySelection.ToString().ToLower());
            XmlHelper.AddElement(parent, "NoPressureCompensation", this.noPressureCompensation.ToString().ToLower());
            XmlHelper.AddElement(parent, "DesplayPositive", this.displayPositive.ToString().ToLower());
            XmlHelper.AddElement(parent, "DisplayAs015", this.displayAs_0_15.ToString().ToLower());
            XmlHelper.AddElement(parent, "AGC", this.aGC.ToString().ToLower());
            // Each sub-reflex writes its own element directly under the type element, matching the
            // SubReflex children that LoadSettingsFromXML collects.
            foreach (SubReflexSettings setting in this.subReflexSettingsList)
            {
                setting.SaveToXML(parent);
            }
            this.testView.SaveToXML(parent);
        }

        public override TestSettings Clone()
        {
            var clone  = new ReflexDecaySettings();
            base.Clone(clone);
            clone.manualIntensitySelection = this.manualIntensitySelection;
            clone.noPressureCompensation = this.noPressureCompensation;
            clone.testDuration = this.testDuration;
            clone.displayPositive = this.displayPositive;
            clone.displayAs_0_15 = this.displayAs_0_15;
            clone.aGC = this.aGC;
            clone.showWarningLevel = this.showWarningLevel;
            // TestPressure is copied here explicitly, in addition to whatever base.Clone copies.
            clone.TestPressure = this.TestPressure;
            // Each sub-reflex is cloned in order, so the clone holds its own copies rather than
            // shared entries.
            for (int i = 0; i < this.subReflexSettingsList.Count; i++)
            {
                clone.subReflexSettingsList.Add(this.subReflexSettingsList[i].Clone());
            }
            return clone;
        }

        public override bool Equals(TestSettings obj)
        {
            if (obj.GetType() !=this.GetType())
                return false;
            var settings = (ReflexDecaySettings)obj;
            if (this.testName != settings.testName)
                return false;
            if (this.Testtype != settings.Testtype)
                return false;
            if (this.autoRun != settings.autoRun)
                return false;
            if (this.manualIntensitySelection != settings.manualIntensitySelection)
                return false;

            if (this.noPressureCompensation != settings.noPressureCompensation)
                return false;

            if (this.testDuration != settings.testDuration)
                return false;

            if (this.displayAs_0_15 != settings.displayAs_0_15)
                return false;

            if (this.displayPositive != settings.displayPositive)
                return false;

            if (this.aGC != settings.aGC)
                return false;


            if (this.showWarningLevel != settings.showWarningLevel)
                return false;

            // Lists of different length are unequal. Otherwise entries are compared pairwise by
            // index, so the same sub-reflexes in another order do not match.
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
        /// For each sub-reflex, StopLevel becomes the maximum level that StimulusDictionary reports
        /// for that entry's Output and Stimulus. An empty list leaves nothing changed.
        /// </summary>
        public void SetStopLevelsToMaxValue()
        {
            foreach (var subReflexSettings in this.subReflexSettingsList)
            {
                subReflexSettings.StopLevel = StimulusDictionary.GetMaxLevel(subReflexSettings.Output, subReflexSettings.Stimulus);
            }

        }
    }
}
