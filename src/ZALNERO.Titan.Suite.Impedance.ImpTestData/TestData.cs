/*
 * Stores the results of one impedance test as a list of TestDataLine objects, together with its
 * TestType and a TestSettings object, and moves them to and from a Test XML element. Saving writes
 * TestName, then Settings/TypeSettings/<type name> with the settings inside, then
 * Data/RecordedData holding a copy of the settings and one Measured element per line. Loading
 * reads the type back from the name of that TypeSettings child, picks the settings class and line
 * class for it, and rebuilds the list. Pause tests carry only settings. SweptProbeToneTestData
 * replaces the XML handling with its own layout.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.WBT;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// Common base class for different types of test data.
    /// </summary>
    public class TestData : XmlInterface
    {

        /// <summary>
        /// Lines are kept in insertion order. The accessors below hand out the objects themselves,
        /// so callers share them with this instance.
        /// </summary>
        private readonly List<TestDataLine> dataLineList = new List<TestDataLine>();
        protected TestSettings testSettings;
        /// <summary>
        /// Starts undefined; LoadFromXML changes it only when it finds a TypeSettings child.
        /// </summary>
        protected TestType Testtype = TestType.TESTTYPE_UNDEFINED;

        public TestData()
        {
            Export = false;
        }

        public TestData(TestType type)
        {
            Export = false;
            Testtype = type;
        }

        public TestType TestType
        {
            get => Testtype;
            set => Testtype = value;
        }

        /// <summary>
        /// Set by TestDataManager.Save before each save; nothing in this class reads it.
        /// </summary>
        public bool Export { get; set; }

        /// <summary>
        /// Only the test settings
        /// </summary>
        /// <param name="ts"></param>
        public void SetTestSettings(TestSettings ts)
        {
            // Stores the reference as given, so later changes made through ts show up in this
            // test's saves.
            testSettings = ts;
        }

        /// <summary>
        /// May return null, for example on a new instance, or after loading a type that has no
        /// settings class in LoadFromXML.
        /// </summary>
        public TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Returns true if there is data for the specified ear side in this test data object.
        /// </summary>
        /// <returns></returns>
        public virtual bool HasData(EarSide side)
        {
            // ES_Left matches left lines and ES_Right matches right lines; any other side value,
            // such as ES_Undefined, matches lines of both ears. For example, HasData(ES_Undefined)
            // is true once a right line's GetCount returns 2. Lines whose own side is neither left
            // nor right never count.
            foreach (TestDataLine tdLine in dataLineList)
            {
                if (((tdLine.earSide == EarSide.ES_Left) && (side != EarSide.ES_Right))
                    || ((tdLine.earSide == EarSide.ES_Right) && (side != EarSide.ES_Left)))
                {
                    // If the data line has nothing in it, it's just an empty baseline.
                    // Don't count it as data. Otherwise it can get cluttering.
                    if (tdLine.ResultData.GetCount() > 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void AddTestDataLine(TestDataLine tdLine)
        {
            dataLineList.Add(tdLine);
        }

        public void RemoveAt(int testDataLineIndex)
        {
            // Indices outside 0..Count-1 are ignored instead of throwing.
            if ((0 <= testDataLineIndex) && (testDataLineIndex < dataLineList.Count))
                dataLineList.RemoveAt(testDataLineIndex);
        }

        public void Remove(TestDataLine testDataLine)
        {
            dataLineList.Remove(testDataLine);
        }

        public virtual void ClearAll()
        {
            dataLineList.Clear();
        }
        public void ClearSideData(EarSide side)
        {
            // Matches are gathered first and removed afterwards, because removing from
            // dataLineList inside the foreach over it would make the enumerator throw
            // InvalidOperationException.
            List<TestDataLine> linesToRemove = new List<TestDataLine>();
            foreach(TestDataLine line in dataLineList)
            {
                if (side == line.earSide)
                    linesToRemove.Add(line);
            }
            
            foreach(TestDataLine line in linesToRemove)
            {
                dataLineList.Remove(line);
            }
        }

        /// <summary>
        /// Returns the TestDataLine object, not a copy. Care should be taken when modifying
        /// the result.
        /// Returns null if the index is outside the list.
        /// </summary>
        /// <param name="index"></param>
        public TestDataLine GetTestDataLine(int index)
        {
            if ((index >= 0) && index < dataLineList.Count)
                return dataLineList[index];

            return null;
        }

        /// <summary>
        /// Returns the last added data line.
        /// </summary>
        /// <returns></returns>
        public TestDataLine GetLastDataLine()
        {
            if (0 < dataLineList.Count)
                return dataLineList[dataLineList.Count - 1];

            return null;
        }

        /// <summary>
        /// Returns the test data line that corresponds to the specified ear side.
        /// Returns null if no such test data line exists.
        /// </summary>
        /// <param name="side"></param>
        /// <returns></returns>
        public TestDataLine GetTestDataLine(EarSide side)
        {
            // Returns the first matching line in list order; later lines of the same side are
            // reached only through the index accessors or the list.
            foreach (TestDataLine tdLine in dataLineList)
            {
                if (side == tdLine.earSide)
                    return tdLine;
            }
            return null;
        }

        /// <summary>
        /// Same first-match search as GetTestDataLine(EarSide).
        /// </summary>
        public TestDataLine GetTestDataLineEarSide(EarSide side)
        {
            foreach (TestDataLine tdLine in dataLineList)
            {
                if (side == tdLine.earSide)
                    return tdLine;
            }
            return null;
        }

        /// <summary>
        /// Returns the internal list so they can be updated or otherwise manipulated.
        /// </summary>
        public List<TestDataLine> GetTestDataLineList()
        {
            return dataLineList;
        }

        /// <summary>
        /// To be overridden where research data is saved
        /// </summary>
        /// <param name="dateString"></param>
        /// <param name="client"></param>
        public virtual void SaveResearchData(string dateString, IPatient client)
        {
        }

        public virtual void LoadFromXML(XmlElement element)
        {
            // The list is emptied before validation, so a failed load leaves no lines behind.
            dataLineList.Clear();

            // A Session root is copied into a new Test element of the same document, so the name
            // check below accepts it; all later lookups run against the copy.
            if (element.Name == "Session")
            {
                XmlElement xele = element.OwnerDocument.CreateElement("Test");
                XmlHelper.Copy(element, xele);
                element = xele;
            }

            if (element == null || (element.Name != "Test"))
                throw new Exception("Invalid input");

            // The type is the name of the first child under Settings/TypeSettings, as SaveToXML
            // writes it. Enum.Parse throws if that name is not a TestType member, and if there is
            // no such child the current type is kept.
            var typeNode = XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]");
            if (typeNode != null)
                Testtype = (TestType)Enum.Parse(typeof(TestType), typeNode.Name);

            // Pause tests load only their name and settings and keep an empty line list.
            if (TestType == TestType.TESTTYPE_PAUSE)
            {
                testSettings = new PauseSettings();
                testSettings.TestName = (XmlHelper.SelectSingleNode(element, "TestName")).InnerText;
                testSettings.LoadFromXML(element);
                return;
            }

            // Each RecordedData node rebuilds the settings and adds its Measured children, so the
            // lines of several RecordedData nodes end up in one list.
            XmlNodeList recordedDataNodeList = XmlHelper.SelectNodes(element, "Data/RecordedData");

            if (recordedDataNodeList.Count > 0)//old saves were differet, no new one
            {
                foreach (XmlNode recDataNode in recordedDataNodeList)
                {
                    // Types without a case here keep the current testSettings; when that is null,
                    // the name and settings are not read.
                    if (Testtype == TestType.TESTTYPE_TYMPANOMETRY)
                    {
                        testSettings = new TympanometrySettings();
                    }

                    if (Testtype == TestType.TESTTYPE_ETF1)
                        testSettings = new ETF1Settings();

                    if (Testtype == TestType.TESTTYPE_ETF2)
                        testSettings = new ETF2Settings();

                    if (Testtype == TestType.TESTTYPE_ETF3)
                        testSettings = new ETF3Settings();

                    if (Testtype == TestType.TESTTYPE_SWEPTPROBETONE)
                        testSettings = new SweptProbeToneSettings();

                    if (Testtype == TestType.TESTTYPE_WIDEBANDABSORBANCE)
                        testSettings = new WideBandAbsorbanceSettings();

                    if (testSettings != null)
                    {
                        testSettings.TestName = (XmlHelper.SelectSingleNode(element, "TestName")).InnerText;
                        testSettings.LoadFromXML(element);
                    }

                    XmlNodeList nodeList = XmlHelper.SelectNodes((XmlElement)recDataNode, "Measured");

                    foreach (XmlElement node in nodeList)
                    {
                        TestDataLine tdLine = null;

                        // Tympanometry, ETF1 and swept probe tone share the tympanometry line
                        // class, ETF2 has its own line class, and every other type uses the base
                        // line.
                        if (Testtype == TestType.TESTTYPE_TYMPANOMETRY || Testtype == TestType.TESTTYPE_ETF1 || Testtype == TestType.TESTTYPE_SWEPTPROBETONE)
                        {
                            tdLine = new TympanometryTestDataLine();
                        }
                        else
                            if (Testtype == TestType.TESTTYPE_ETF2)
                            {
                                tdLine = new ETF2TestDataLine();
                            }
                            else
                            {
                                tdLine = new TestDataLine();
                            }

                        tdLine.LoadFromXML(node);
                        dataLineList.Add(tdLine);
                    }
                }
            }
            else //new format
            {
                // Without RecordedData, only the settings are restored and the line list stays
                // empty.
                if (Testtype == TestType.TESTTYPE_TYMPANOMETRY)
                {
                    testSettings = new TympanometrySettings();
                }

                if (Testtype == TestType.TESTTYPE_ETF1)
                    testSettings = new ETF1Settings();

                if (Testtype == TestType.TESTTYPE_ETF2)
                    testSettings = new ETF2Settings();

                if (Testtype == TestType.TESTTYPE_ETF3)
                    testSettings = new ETF3Settings();

                if (Testtype == TestType.TESTTYPE_SWEPTPROBETONE)
                    testSettings = new SweptProbeToneSettings();

                if (Testtype == TestType.TESTTYPE_WIDEBANDABSORBANCE)
                    testSettings = new WideBandAbsorbanceSettings();

                if (testSettings != null)
                {
                    testSettings.TestName = (XmlHelper.SelectSingleNode(element, "TestName")).InnerText;
                    testSettings.LoadFromXML(element);
                }
            }
        }

        public virtual void SaveToXML(XmlElement parent)
        {
            // Pause tests write the name, then the settings under a TypeSettings child named by
            // the settings' own Testtype, then an empty Data element, but no lines.
            if (TestType == TestType.TESTTYPE_PAUSE)
            {
                XmlHelper.AddElement(parent, "TestName", testSettings.TestName);

                XmlElement settingsElement = XmlHelper.AddElement(parent, "Settings");
                XmlElement typeElement = XmlHelper.AddElement(settingsElement, "TypeSettings");
                XmlElement settingsTypeElement = XmlHelper.AddElement(typeElement, testSettings.Testtype.ToString());
                testSettings.SaveSettingsToXML(settingsTypeElement);

                XmlHelper.AddElement(parent, "Data");
                return;
            }

            // Data and RecordedData are created first, so the settings copy and the Measured
            // elements below can be added to them.
            XmlElement dataElement = XmlHelper.AddElement(parent, "Data");
            XmlElement recordedData = XmlHelper.AddElement(dataElement, "RecordedData");

            // When settings are written, a clone of Settings also goes into RecordedData, so a
            // reader finds the type under either Settings/TypeSettings or
            // Data/RecordedData/Settings/TypeSettings. Without settings, no Settings element is
            // written at all, and LoadFromXML then keeps its current type.
            if ((testSettings != null) && (testSettings.testView != null)) //some settings may not be specified
            {
                XmlHelper.AddElement(parent, "TestName", testSettings.TestName);

                XmlElement settingsElement = XmlHelper.AddElement(parent, "Settings");
                XmlElement typeElement = XmlHelper.AddElement(settingsElement, "TypeSettings");
                XmlElement settingsTypeElement = XmlHelper.AddElement(typeElement, testSettings.Testtype.ToString());
                testSettings.SaveSettingsToXML(settingsTypeElement);

                recordedData.AppendChild(settingsElement.Clone());
            }
            else
            {
                XmlHelper.AddElement(parent, "TestName", "");
            }

            // Lines are written in list order, which LoadFromXML keeps when it adds them back.
            foreach (TestDataLine tdLine in dataLineList)
            {
                XmlElement tmpTest = XmlHelper.AddElement(recordedData, "Measured");
                tdLine.SaveToXML(tmpTest);
            }
        }


        /// <summary>
        /// To be overloaded in ReflexTestData, for temporary saving of ActualTestData, because of reflex single stimulus data
        /// </summary>
        /// <param name="parent"></param>
        public virtual void SaveTempToXML(XmlElement parent)
        {
            //intentionally void only for reflex tests
        }
    }
}
