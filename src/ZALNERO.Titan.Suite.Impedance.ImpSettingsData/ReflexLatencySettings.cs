/*
 * Holds the settings of a reflex latency test and moves them to and from XML. SaveToXML writes a
 * Test element holding TestName and a Settings/TypeSettings/<test type> branch, and LoadFromXML
 * selects that same path, so both must keep the same layout. The type-specific part, written by
 * SaveSettingsToXML and read by LoadSettingsFromXML, holds six scalar options. They are followed
 * by one SubReflex element per entry of the inherited sub reflex list, and then the test view.
 * Clone and Equals cover the same scalar fields and handle the sub reflex list entry by entry, in
 * order.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.XmlTools;
using System;
using System.Linq;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class ReflexLatencySettings : ReflexSettings
    {
        private bool manualIntensitySelection;
        private bool noPressureCompensation;
        private bool displayPositive;
        private bool displayAs_0_15;
        private bool aGC;
        /// <summary>
        /// Stored as a plain integer under the ShowWarningLevel element; its range is not checked
        /// on load or when set.
        /// </summary>
        private int showWarningLevel;




        /// <summary>
        /// Only displayPositive starts true; the other flags start false and showWarningLevel
        /// starts at 0.
        /// </summary>
        public ReflexLatencySettings()
        {
            Testtype = TestType.ReflexLatency;
            displayPositive = true;
        }
        public override void LoadFromXML(XmlElement element)
        {
            // The type is parsed from the name of the element found at the fixed ReflexLatency
            // path, so whenever that element exists the parse yields ReflexLatency. The check
            // below therefore mainly rejects a root element that is not named Test.
            Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/ReflexLatency").Name);
            if (element.Name != "Test" || Testtype != TestType.ReflexLatency)
                throw new Exception("Invalid input");

            testName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
            XmlElement testTypeElement = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/ReflexLatency");
            LoadSettingsFromXML(testTypeElement);
        }


        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            // These element names must match those written in SaveSettingsToXML exactly, including
            // ManuelIntensitySelection and DesplayPositive, or a saved file cannot be read back.
            showWarningLevel = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(testTypeElement, "ShowWarningLevel").InnerText);
            manualIntensitySelection = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "ManuelIntensitySelection").InnerText);
            noPressureCompensation = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "NoPressureCompensation").InnerText);
            displayPositive = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "DesplayPositive").InnerText);
            displayAs_0_15 = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "DisplayAs015").InnerText);
            aGC = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testTypeElement, "AGC").InnerText);

            // clear the sub reflex list.
            subReflexSettingsList.Clear();

            // The list is cleared before this loop, so loading again replaces the entries instead
            // of appending to them. Each sub reflex is built without start and stop levels, so
            // neither level is read from the XML, and its StopLevel reports the maximum for its
            // output and stimulus.
            foreach (XmlNode node in XmlHelper.SelectNodes(testTypeElement, "SubReflex"))
            {
                SubReflexSettings subReflex = new SubReflexSettings(false);
                subReflex.LoadFromXML((XmlElement)node);
                subReflexSettingsList.Add(subReflex);
            }

            // The test view element is read from under the same test type element as the SubReflex
            // elements, where SaveSettingsToXML writes it.
            testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
        }

        public override void SaveToXML(XmlElement parent)
        {
            // Test element
            XmlElement testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", testName);

            // settings element
            XmlElement settingsElement = XmlHelper.AddElement(testElement, "Settings");

            // type-specific settings element
            XmlElement typeSettingsElement = XmlHelper.AddElement(settingsElement, "TypeSettings");

            // test type element
            XmlElement testTypeElement = XmlHelper.AddElement(typeSettingsElement, Testtype.ToString());

            // The test type element is named from Testtype, which the constructor sets to
            // ReflexLatency. This gives the path that LoadFromXML selects.
            SaveSettingsToXML(testTypeElement);
        }


        public override void SaveSettingsToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "ShowWarningLevel", showWarningLevel.ToString());
            // Booleans are lowercased because bool.ToString yields True or False, which
            // XmlConvert.ToBoolean in LoadSettingsFromXML rejects; it accepts true, false, 1 and
            // 0.
            XmlHelper.AddElement(parent, "ManuelIntensitySelection", manualIntensitySelection.ToString().ToLower());
            XmlHelper.AddElement(parent, "NoPressureCompensation", noPressureCompensation.ToString().ToLower());
            XmlHelper.AddElement(parent, "DesplayPositive", displayPositive.ToString().ToLower());
            XmlHelper.AddElement(parent, "DisplayAs015", displayAs_0_15.ToString().ToLower());
            XmlHelper.AddElement(parent, "AGC", aGC.ToString().ToLower());
            // sub tests
            foreach (SubReflexSettings subTest in subReflexSettingsList)
                subTest.SaveToXML(parent);

            testView.SaveToXML(parent);
        }


        public override TestSettings Clone()
        {
            ReflexLatencySettings reflexLatencySettings = new ReflexLatencySettings();

            // The inherited Clone overload is given the new instance before the fields of this
            // class are copied onto it.
            Clone(reflexLatencySettings);

            reflexLatencySettings.manualIntensitySelection = manualIntensitySelection;
            reflexLatencySettings.noPressureCompensation = noPressureCompensation;
            reflexLatencySettings.displayPositive = displayPositive;
            reflexLatencySettings.displayAs_0_15 = displayAs_0_15;
            reflexLatencySettings.aGC = aGC;
            reflexLatencySettings.showWarningLevel = showWarningLevel;

            // Each sub reflex is cloned rather than shared, so editing the copy's entries leaves
            // the original's entries as they were. Their order is kept, which matters because
            // Equals compares entries by index.
            reflexLatencySettings.TestPressure = TestPressure;
            for (int i = 0; i < subReflexSettingsList.Count; i++)
                reflexLatencySettings.subReflexSettingsList.Add(subReflexSettingsList[i].Clone());


            return reflexLatencySettings;
        }
        public override bool Equals(TestSettings obj)
        {
            // obj must not be null, since GetType is called on it. An instance of a subclass
            // counts as unequal to a plain ReflexLatencySettings even when its fields match.
            if (obj.GetType() != this.GetType())
                return false;

            ReflexLatencySettings rlS = (ReflexLatencySettings)obj;
            if (testName != rlS.testName)
                return false;


            if (this.Testtype != rlS.Testtype)
                return false;


            if (this.autoRun != rlS.autoRun)
                return false;


            if (manualIntensitySelection != rlS.manualIntensitySelection)
                return false;

            if (noPressureCompensation != rlS.noPressureCompensation)
                return false;

            if (displayAs_0_15 != rlS.displayAs_0_15)
                return false;

            if (displayPositive != rlS.displayPositive)
                return false;


            if (aGC != rlS.aGC)
                return false;

            if (showWarningLevel != rlS.showWarningLevel)
                return false;



            // Sub reflexes are compared pairwise by position, so the same entries in a different
            // order make the settings unequal.
            if (subReflexSettingsList.Count != rlS.subReflexSettingsList.Count)
                return false;
            for (int i = 0; i < subReflexSettingsList.Count; i++)
                if (!subReflexSettingsList[i].Equals(rlS.subReflexSettingsList[i]))
                    return false;

            return true;
        }

        /// <summary>
        /// Writes the maximum from StimulusDictionary for each entry's output and stimulus into its
        /// stop level. For entries built without start and stop levels, the StopLevel getter
        /// ignores this stored value.
        /// </summary>
        public void SetStopLevelsToMaxValue()
        {
            foreach (SubReflexSettings subReflexSettings in subReflexSettingsList)
            {
                subReflexSettings.StopLevel = StimulusDictionary.GetMaxLevel(subReflexSettings.Output, subReflexSettings.Stimulus);
            }

        }



        /// <summary>
        /// Get or set if the tympanometer shall be in noPressureCompensation
        /// </summary>
        public bool NoPressureCompensation
        {
            get { return noPressureCompensation; }
            set { noPressureCompensation = value; }
        }



        /// <summary>
        /// Get or set if manualIntensitySelection shall be used
        /// </summary>
        public bool ManualIntensitySelection
        {
            get { return manualIntensitySelection; }
            set { manualIntensitySelection = value; }
        }


        /// <summary>
        /// Get or set if displayPositive
        /// </summary>
        public bool DisplayPositive
        {
            get { return displayPositive; }
            set { displayPositive = value; }
        }


        /// <summary>
        /// Get or set if displayAs_0_15
        /// </summary>
        public bool DisplayAs_0_15
        {
            get { return displayAs_0_15; }
            set { displayAs_0_15 = value; }
        }


        /// <summary>
        /// Get or set if AGC
        /// </summary>
        public bool AGC
        {
            get { return aGC; }
            set { aGC = value; }
        }
        public int ShowWarningLevel
        {
            get { return showWarningLevel; }
            set { showWarningLevel = value; }
        }
    }
}
