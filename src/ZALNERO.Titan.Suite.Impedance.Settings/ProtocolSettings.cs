/*
 * Models one impedance test protocol (a name and GUID, protocol-level options, an optional
 * combined test view and an ordered list of per-test settings) and moves it to and from XML.
 * LoadFromXML reads the name, guid attribute and region, hands the Settings block to
 * LoadSettingsFromXML, then for each Test element picks a concrete settings class through
 * CreateTest and lets that object load itself. SaveToXML writes the same pieces in the same order.
 * AddTest, RemoveTest, Swap and GetTest work on TestsList by zero-based index and answer
 * out-of-range indexes with false or null instead of throwing.
 */
using ZALNERO.Common.Data;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;


namespace ZALNERO.Titan.Suite.Impedance.Settings
{
    public class ProtocolSettings : IProtocol
    {
        /// <summary>
        /// Optional view shared by the protocol's tests; when it is null, SaveSettingsToXML writes
        /// no TestView and the two flags below are not saved.
        /// </summary>
        public TestView CombinedView;

        /// <summary>
        /// Saved and loaded only together with CombinedView, as children of its TestView element.
        /// </summary>
        public bool RunTestInCombinedView;
        public bool EndWithCombinedView;


        /// <summary>
        /// Not written to or read from XML; Clone copies it and Clear leaves it as it is.
        /// </summary>
        public bool IsNew;

        #region Implement methods

        public Guid Guid
        {
            // Parses the string GUID on every read, so it throws FormatException while GUID holds
            // no valid GUID text, as after Clear until SaveToXML assigns a new value.
            get { return Guid.Parse(this.GUID); }
            set { this.GUID = value.ToString(); }
        }

        /// <summary>
        /// This string form is what SaveToXML writes as the guid attribute; each new instance
        /// starts with a fresh random value.
        /// </summary>
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        public string Name { get; set; } = "";

        public bool ReadOnly { get; set; }

        public TitanSettingState TitanSettingState { get; set; }

        public bool Visible { get; set; } = true;

        public List<TestSettings> TestsList { get; set; }

        public bool FactoryProtocol { get; set; }

        public ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode Region { get; set; }

        /// <summary>
        /// True only when no test is WBT_Absorbance, WBT_Reflexes, WBT_Tymp or ESRT, and an empty
        /// TestsList gives true; e.g. [Tymp, ReflexIpsilateral] gives true, and adding WBT_Tymp
        /// makes it false.
        /// </summary>
        public bool CanRunOnHHU
        {
            get
            {
                foreach(TestSettings test in TestsList)
                {
                    if(test.Testtype == TestType.WBT_Absorbance || test.Testtype == TestType.WBT_Reflexes || test.Testtype == TestType.WBT_Tymp || test.Testtype == TestType.ESRT)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Not supported on this type: both accessors of Temporary and of CurrentProtocol throw
        /// NotSupportedException.
        /// </summary>
        public bool Temporary
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool CurrentProtocol
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string PrintTemplateID { get; set; } = "";

        #endregion

        public ProtocolSettings()
        {
            this.TestsList = new List<TestSettings>();
            Region = ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode.None;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Loads data from XML file. This does not include parameters for each test
        /// </summary>
        /// <param name="elem"></param>
        public void LoadFromXML(XmlElement elem)
        {
            // The element must be named Protocol; an empty element such as <Protocol/> returns at
            // once and leaves every member unchanged.
            if (elem.Name != "Protocol")
            {
                throw new Exception("Invalid input");
            }
            if (elem.IsEmpty)
            {
                return; //Not set yet
            }

            // Reset so that a protocol without a Settings/TestView block does not keep the
            // combined view from an earlier load; LoadSettingsFromXML sets them again only when it
            // finds one.
            CombinedView = null;
            RunTestInCombinedView = false;
            EndWithCombinedView = false;

            //Read name
            this.Name = XmlHelper.SelectSingleNode(elem, "ProtocolName").InnerText;
            this.GUID = XmlHelper.SelectSingleNode(elem, "ProtocolName").GetAttribute("guid");
            // Any exception while reading or parsing Region, such as text that names no RegionCode
            // member, falls back to None instead of failing the load.
            try
            {
                Region = (ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode)Enum.Parse(typeof(ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode),
                    XmlHelper.SelectSingleNode(elem, "Region").InnerText);
            }
            catch (Exception)
            {
                Region = ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode.None;
            }


            LoadSettingsFromXML(elem);


            //Load the tests' settings;
            foreach (XmlElement test in XmlHelper.SelectNodes(elem, "Test"))
            {
                // The test type is the name of the first child under Settings/TypeSettings, e.g.
                // <Tymp> gives TestType.Tymp; Enum.Parse throws ArgumentException for a name that
                // is not a member.
                TestType testType = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(test,
                    @"Settings/TypeSettings").FirstChild.Name);

                TestSettings ts = CreateTest(testType);
                ts.LoadFromXML(test);
                // TestsList is not cleared first, so tests already in the list stay ahead of the
                // loaded ones.
                TestsList.Add(ts);
            }
        }

        public void LoadSettingsFromXML(XmlElement elem)
        {
            // ReadOnly and PrintTemplateID are read straight from their nodes, while
            // TitanSettingState is read with All passed as its default.
            ReadOnly = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(elem, "Settings/ReadOnly").InnerText);
            PrintTemplateID = XmlHelper.SelectSingleNode(elem, "Settings/PrintTemplateID").InnerText;
            TitanSettingState = XmlHelper.ReadValue<TitanSettingState>(elem, "Settings/TitanSettingState", TitanSettingState.All);

            // When there are several TestView elements, each one replaces the previous one, so the
            // last one and its two flags win.
            foreach(XmlElement testView in XmlHelper.SelectNodes(elem, "Settings/TestView"))
            {
                CombinedView = new TestView();
                CombinedView.LoadFromXML(testView);
                RunTestInCombinedView = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testView, "RunTestInCombinedView").InnerText);
                EndWithCombinedView = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(testView, "EndWithCombinedView").InnerText);
            }
        }

        /// <summary>
        /// Writes ProtocolName with its guid attribute, then Region, then Settings, and then lets
        /// each test write its own block directly under thisElement, which is where LoadFromXML
        /// looks for Test children.
        /// </summary>
        public void SaveToXML(XmlElement thisElement)
        {
            XmlElement protocolName = XmlHelper.AddElement(thisElement, "ProtocolName", this.Name);

            // If Guid was not set for some reason
            if (GUID == "")
            {
                GUID = Guid.NewGuid().ToString();
            }

            XmlHelper.AddAttribute(protocolName, "guid", this.GUID);
            XmlHelper.AddElement(thisElement, "Region", Region.ToString());

            XmlElement settings = XmlHelper.AddElement(thisElement, "Settings");
            SaveSettingsToXML(settings);

            //Add the tests' settings
            foreach (TestSettings ts in TestsList)
            {
                ts.SaveToXML(thisElement);
            }
        }

        public void SaveSettingsToXML(XmlElement thisElement)
        {
            // Booleans are lower-cased because XmlConvert.ToBoolean on load accepts "true" and
            // "false" but rejects the "True" and "False" that bool.ToString gives.
            XmlHelper.AddElement(thisElement, "ReadOnly", this.ReadOnly.ToString().ToLower());
            XmlHelper.AddElement(thisElement, "PrintTemplateID", this.PrintTemplateID);
            XmlHelper.WriteValue(thisElement, "TitanSettingState", TitanSettingState);

            if (CombinedView != null)
            {
                // Save the combined view settings
                XmlElement combinedView = CombinedView.SaveToXML(thisElement);
                // The flags go inside the returned TestView element, which is where
                // LoadSettingsFromXML reads them back.
                XmlHelper.AddElement(combinedView, "RunTestInCombinedView", RunTestInCombinedView.ToString().ToLower());
                XmlHelper.AddElement(combinedView, "EndWithCombinedView", EndWithCombinedView.ToString().ToLower());
            }
        }

        //Check for equality
        public bool Equals(ProtocolSettings ps)
        {
            // Compares type, test count, PrintTemplateID, the two combined-view flags and then
            // each test pairwise; Name, GUID, Region, ReadOnly and CombinedView itself take no
            // part.
            if (ps.GetType() != this.GetType())
            {
                return false;
            }

            //Check for test list consistency
            if (this.TestsList.Count != ps.TestsList.Count)
            {
                return false;
            }

            //Check for printer template
            if (this.PrintTemplateID != ps.PrintTemplateID)
            {
                return false;
            }

            if(RunTestInCombinedView != ps.RunTestInCombinedView)
            {
                return false;
            }

            if(EndWithCombinedView != ps.EndWithCombinedView)
            {
                return false;
            }

            //Check for test list
            for (int i = 0; i < this.TestsList.Count; i++)
            {
                if (!this.TestsList[i].Equals(ps.TestsList[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public ProtocolSettings Clone()
        {
            // Tests are cloned one by one, so edits to the copy's tests don't reach this instance;
            // CombinedView goes through TestView.Clone, which keeps the same Panel object.
            ProtocolSettings p = new ProtocolSettings
            {
                CombinedView = this.CombinedView?.Clone(),
                EndWithCombinedView = this.EndWithCombinedView ,
                RunTestInCombinedView = this.RunTestInCombinedView,
                ReadOnly = this.ReadOnly,
                Visible = this.Visible,
                TitanSettingState = this.TitanSettingState,
                IsNew = this.IsNew,

                GUID = this.GUID,
                PrintTemplateID = this.PrintTemplateID,
                FactoryProtocol = this.FactoryProtocol,
                Name = this.Name,
                Region = this.Region
            };

            foreach (TestSettings ts in this.TestsList)
            {
                p.TestsList.Add(ts.Clone());
            }

            return p;
        }

        public TestSettings AddTest(TestType testType)
        {
            //Create a new test (default settings will be applied)
            TestSettings ts = CreateTest(testType);
            // CreateTest returns null for any TestType outside its switch; then nothing is added
            // and the caller gets null.
            if (ts != null)
            {
                TestsList.Add(ts);
            }
            return ts;
        }

        public bool RemoveTest(int index)
        {
            // A negative index, or any index on an empty list, returns false and leaves the list
            // unchanged.
            if (0 <= index && index < TestsList.Count)
            {
                TestsList.RemoveAt(index);
                return true;
            }
            return false;
        }

        public bool Swap(int firstIndex, int secondIndex)
        {
            // Both indexes must be in range; swapping an index with itself returns true and
            // changes nothing.
            if (0 <= firstIndex && firstIndex < TestsList.Count &&
                0 <= secondIndex && secondIndex < TestsList.Count)
            {
                TestSettings temp = TestsList[firstIndex];
                TestsList[firstIndex] = TestsList[secondIndex];
                TestsList[secondIndex] = temp;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reflex types also get default sub-reflex settings: true is passed for threshold,
        /// ipsilateral and wideband reflexes, and false for decay and latency.
        /// </summary>
        private TestSettings CreateTest(TestType testType)
        {
            switch (testType)
            {
                case TestType.Tymp:
                    return new TympanometrySettings();
                case TestType.ETF_1000:
                    return new ETF1Settings();
                case TestType.ETF_1250:
                    return new ETF2Settings();
                case TestType.ETF_500:
                    return new ETF3Settings();
                case TestType.Pause:
                    return new PauseSettings();
                case TestType.ReflexDecay:
                    ReflexDecaySettings reflexDecaySettings = new ReflexDecaySettings();
                    reflexDecaySettings.InitDefaultSubReflexSettings(false);
                    return reflexDecaySettings;
                case TestType.ReflexLatency:
                    ReflexLatencySettings refLatSettings = new ReflexLatencySettings();
                    refLatSettings.InitDefaultSubReflexSettings(false);
                    return refLatSettings;
                case TestType.ReflexStapedialThreshold:
                {
                        StandardReflexSettings reflexThresholdSettings = new StandardReflexSettings(testType) ;
                        reflexThresholdSettings.InitDefaultSubReflexSettings(true);
                        return reflexThresholdSettings;
                    }
                case TestType.ReflexIpsilateral:
                {
                        StandardReflexSettings reflexThresholdSettings = new StandardReflexSettings(testType);
                        reflexThresholdSettings.InitDefaultSubReflexSettings(true);
                        return reflexThresholdSettings;
                    }
                case TestType.ESRT:
                    return new ESRTSettings();
                case TestType.SweptProbeTone:
                    return new SweptProbeToneSettings();
                case TestType.WBT_Tymp:
                    return new Settings.WBT.WideBandTympanometrySettings();
                case TestType.WBT_Absorbance:
                    return new WideBandAbsorbanceSettings();
                case TestType.WBT_Reflexes:
                {
                        WideBandReflexSettings wideBandReflexSettings = new WideBandReflexSettings();
                        wideBandReflexSettings.InitDefaultSubReflexSettings(true);
                        return wideBandReflexSettings;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// testId is a zero-based position in TestsList, not a stored id; out of range gives null.
        /// </summary>
        public TestSettings GetTest(int testId)
        {
            if (0 <= testId && testId < TestsList.Count)
            {
                return TestsList[testId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Leaves an empty, editable, visible protocol; GUID is emptied so that the next SaveToXML
        /// assigns a new one, while TitanSettingState and IsNew keep their values.
        /// </summary>
        public void Clear()
        {
            TestsList.Clear();
            CombinedView = null;
            ReadOnly = false;
            Visible = true;
            FactoryProtocol = false;
            GUID = "";
            PrintTemplateID = "";
            RunTestInCombinedView = false;
            EndWithCombinedView = false;

            Name = "";
            Region = ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode.None;
        }
    }
}
