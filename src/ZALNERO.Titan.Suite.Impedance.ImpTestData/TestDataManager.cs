/*
 * Keeps the ordered list of impedance TestData objects for the current session in one lazily
 * created, process-wide instance. Load reads each stored test's bytes as XML, finds its TestType
 * from the name of the TypeSettings child, builds the matching object with CreateTestData and lets
 * that object parse itself. Save walks the list the other way, serializing each object into a new
 * ITest with a name and an ear side code. A second list can hold a snapshot of the current tests
 * and put it back later. Callers share one list through GetTestDataList, so changes made there
 * affect every later Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.WBT;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public sealed class TestDataManager : ISessionAutoSave
    {
        #region ATTRIBUTES

        private static readonly Object syncRoot = new Object();
        /// <summary>
        /// Declared volatile so a thread that reads it outside the lock sees a fully set reference.
        /// </summary>
        private static volatile TestDataManager instance;
        private readonly List<TestData> testData;
        /// <summary>
        /// Null until SavedActualSessionTestData runs; the restore method and the history check
        /// treat null as nothing saved.
        /// </summary>
        private List<TestData> savedActualSessiontestData;

        #endregion

        #region PROPERTIES & ACCESSORS

        public IHardwareInfo HardwareInfo { get; set; }
        public ISession iSession { get; private set; }

        #endregion

        public DateTime Created { get; set; }

        public string Report { get; set; } = "";

        public string LocaCopyOfsessionReport { get; set; } = "";

        #region CONSTRUCTORS & STATIC ACCESSING METHOD

        /// <summary>
        /// Stays -1 until something assigns it; nothing in this class reads it.
        /// </summary>
        public int CurrentTestIndex { get; set; } = -1;

        private TestDataManager()
        {
            testData = new List<TestData>();
        }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two threads that both saw null from creating two managers.
        /// </summary>
        public static TestDataManager Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new TestDataManager();
                }
            }
            return instance;
        }

        #endregion

        public void AddTestData(TestData td)
        {
            testData.Add(td);
        }


        /// <summary>
        /// Builds a fixed-decimals format that uses the current culture's separator. Decimals 2
        /// gives "{0:0.00}", so 3.14159 becomes "3.14"; decimals 0 gives "{0:0}". Math.Round throws
        /// for decimals below 0 or above 15.
        /// </summary>
        public static String GetString(double value, int decimals)
        {
            double buffer = Math.Round(value, decimals);
            String format = "{0:0";

            for (int i = 0; i < decimals; i++)
            {
                if (i == 0) { format += "."; }
                format += "0";
            }

            format += "}";

            return String.Format(format, buffer);
        }

        public TestData GetTestData(int testIndex)
        {
            // Returns null for any index outside the list instead of throwing.
            if ((testIndex < 0) || (testIndex > (testData.Count - 1)))
                return null;

            return testData[testIndex];
        }

        public List<TestData> GetTestDataList()
        {
            return testData;
        }

        /// <summary>
        /// Drops the TestData objects themselves; CleanAll below keeps them and asks each one to
        /// clear its own data.
        /// </summary>
        public void ClearAll()
        {
            testData.Clear();
        }

        public void CleanAll()
        {
            foreach (TestData td in testData)
            {
                td.ClearAll();
            }
        }

        /// <summary>
        /// True when any test reports data on either ear.
        /// </summary>
        public bool HasData()
        {
            foreach (TestData td in testData)
            {
                if (td.HasData(EarSide.ES_Right))
                    return true;
                if (td.HasData(EarSide.ES_Left))
                    return true;
            }

            return false;
        }

        public void Load(ISession session)
        {
            // The session is stored and the list emptied even when the method returns early, so a
            // null session, one without tests, or one of another module leaves an empty list.
            iSession = session;
            testData.Clear();
            if (session?.Tests == null)
            {
                return;
            }
            if (session.ModuleId != ModuleId.Impedance.ToGuid())
            {
                return;
            }

            foreach (ITest test in session.Tests)
            {
                XmlDocument doc = new XmlDocument();
                MemoryStream ms = new MemoryStream(test.Data);
                doc.Load(ms);

                XmlElement xele = doc.DocumentElement;
                if (xele != null)
                {
                    TestType xt;

                    // The RecordedData copy of the settings is checked before the top-level one.
                    // In either place, the child's name must be a TestType member or Enum.Parse
                    // throws.
                    if (XmlHelper.SelectSingleNode(xele, "Data/RecordedData/Settings/TypeSettings/*") != null)
                    {
                        xt = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(xele, "Data/RecordedData/Settings/TypeSettings/*").Name);
                    }
                    else if (XmlHelper.SelectSingleNode(xele, "Settings/TypeSettings/*") != null)
                    {
                        xt = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(xele, "Settings/TypeSettings/*").Name);
                    }
                    else
                    {
                        // A test whose type cannot be found aborts the whole load, and the tests
                        // read before it stay in the list.
                        throw new ArgumentException("element is not a valid test");
                    }

                    // A Session root is copied into a Test element of the same document, as the
                    // TestData loaders expect.
                    if (xele.Name == "Session")
                    {
                        XmlElement xele2 = doc.CreateElement("Test");
                        XmlHelper.Copy(xele, xele2);
                        xele = xele2;
                    }

                    // CreateTestData picks the subclass, so that object's own LoadFromXML override
                    // reads the XML.
                    TestData td = CreateTestData(xt);
                    td.LoadFromXML(xele);

                    testData.Add(td);
                }
            }
        }


        public List<TestType> GetTypeList()
        {
            return testData.Select(td => td.TestType).ToList();
        }

        public List<TestSettings> GetTestSettings()
        {
            List<TestSettings> returnList = new List<TestSettings>();
            foreach (TestData td in testData)
            {
                // Reflex types keep their settings on the left reflex matrix, so those settings
                // are returned; entries for other tests may be null when a test has no settings.
                if (td.TestType == TestType.TESTTYPE_ACOUSTIC_REFLEX || td.TestType == TestType.TESTTYPE_REFLEX_T || td.TestType == TestType.TESTTYPE_REFLEX_I || td.TestType == TestType.TESTTYPE_REFLEX_D)
                {
                    returnList.Add(((ReflexTestData)td).ReflexMatrixDataLeft.GetTestSettings());
                    continue;
                }

                if (td.TestType == TestType.TESTTYPE_WIDEBANDREFLEX)
                {
                    returnList.Add(((WideBandReflexTestData)td).ReflexMatrixDataLeft.GetTestSettings());
                    continue;
                }

                returnList.Add(td.GetTestSettings());
            }
            return returnList;
        }

        /// <summary>
        /// see function: Save of class TestDataManager
        /// determines EarsideId based on content of TestData object
        /// </summary>
        /// <param name="testDataSingle"></param>
        /// <returns></returns>
        private static int GetEarsideId(TestData testDataSingle)
        {
            // Codes are 4 for both ears, 3 for right only, 2 for left only and 1 for neither; each
            // check uses the test's own HasData rule.
            if (testDataSingle.HasData(EarSide.ES_Left) && testDataSingle.HasData(EarSide.ES_Right)) return 4;
            if (testDataSingle.HasData(EarSide.ES_Right)) return 3;
            if (testDataSingle.HasData(EarSide.ES_Left)) return 2;
            return 1;
        }

        /// <summary>
        /// Writes every test of the manager into the given session.
        /// </summary>
        /// <param name="session"></param>
        public void Save(ISession session, bool export = false)
        {
            // Created records the save time even when nothing is written.
            Created = DateTime.Now;

            //saving plenty of empty TestData in the database not necessary
            bool hasData = HasData();
            

            // hasData is computed once for all tests: if no test has data nothing is written, and
            // if any test has data every test is written, including empty ones.
            foreach (TestData td in testData)
            {
                //saving plenty of empty TestData in the database not necessary
                if (hasData == true)
                {
                    td.Export = export;

                    // The document's root Test element is passed to SaveToXML, so base TestData
                    // writes its children straight into it.
                    XmlDocument testDoc = XmlHelper.CreateDocument("Test");
                    td.SaveToXML((XmlElement)testDoc.FirstChild);

                    ITest dbTest = session.GetInstance<ITest>();
                    using (MemoryStream ms = new MemoryStream())
                    {
                        testDoc.Save(ms);
                        // ToArray copies only the written XML, not the unused rest of the
                        // internal buffer.
                        dbTest.Data = ms.ToArray();
                    }
                    dbTest.EarSideId = GetEarsideId(td);

                    // The name defaults to "empty"; reflex types without direct settings take the
                    // test name from the left reflex matrix's settings.
                    string testName = "empty";
                    if (td.GetTestSettings() != null)
                        testName = td.GetTestSettings().TestName;

                    else if (td.TestType == TestType.TESTTYPE_REFLEX_T || td.TestType == TestType.TESTTYPE_REFLEX_I || td.TestType == TestType.TESTTYPE_ACOUSTIC_REFLEX || td.TestType == TestType.TESTTYPE_REFLEX_D)
                        testName = ((ReflexTestData)td).ReflexMatrixDataLeft.GetTestSettings().TestName;
                    else if (td.TestType == TestType.TESTTYPE_WIDEBANDREFLEX)
                        testName = ((WideBandReflexTestData)td).ReflexMatrixDataLeft.GetTestSettings().TestName;
                    dbTest.Name = testName;

                    // test the data
                    testDoc.Save(new MemoryStream(dbTest.Data));
                }
            }
        }

        public void SavedActualSessionTestData()
        {
            // A new list holding the same TestData references: later adds to or clears of the main
            // list don't touch it, but changes made inside those objects show in both.
            savedActualSessiontestData = new List<TestData>();
            foreach (TestData td in testData)
            {
                savedActualSessiontestData.Add(td);
            }
        }

        public void LoadSavedActualSessiontestData()
        {
            // Without a snapshot, the current list is left untouched.
            if (savedActualSessiontestData == null)
            {
                return;
            }

            testData.Clear();
            foreach (TestData td in savedActualSessiontestData)
            {
                testData.Add(td);
            }
        }

        public bool CurrentSessionHasDataInHistoric()
        {
            if (savedActualSessiontestData == null)
                return false;

            // ES_Undefined is passed as the side; under the base HasData rule it counts lines of
            // either ear.
            return savedActualSessiontestData.Any(td => td.HasData(EarSide.ES_Undefined));
        }

        /// <summary>
        /// Creates a corresponding test data object for the specified test type.
        /// </summary>
        /// <param name="testType"></param>
        /// <returns></returns>
        public static TestData CreateTestData(TestType testType)
        {
            // Types without a case return null. ETF2, ETF3 and pause tests use the base TestData.
            // The reflex types get their type through the constructor, while the rest set it
            // through the TestType property.
            switch (testType)
            {
                case TestType.TESTTYPE_TYMPANOMETRY:
                    TympanometryTestData tyTestData = new TympanometryTestData() { TestType = TestType.TESTTYPE_TYMPANOMETRY };
                    return tyTestData;

                case TestType.TESTTYPE_ACOUSTIC_REFLEX:
                    return new ReflexTestData(TestType.TESTTYPE_ACOUSTIC_REFLEX);

                case TestType.TESTTYPE_REFLEX_T:
                    return new ReflexTestData(TestType.TESTTYPE_REFLEX_T);

                case TestType.TESTTYPE_REFLEX_I:
                    return new ReflexTestData(TestType.TESTTYPE_REFLEX_I);

                case TestType.TESTTYPE_REFLEX_D:
                    return new ReflexTestData(TestType.TESTTYPE_REFLEX_D);

                case TestType.TESTTYPE_ETF1:
                    ETF1TestData etf1TestData = new ETF1TestData() { TestType = TestType.TESTTYPE_ETF1 };
                    return etf1TestData;

                case TestType.TESTTYPE_ETF2:
                    return new TestData() { TestType = TestType.TESTTYPE_ETF2 };

                case TestType.TESTTYPE_ETF3:
                    return new TestData() { TestType = TestType.TESTTYPE_ETF3 };

                case TestType.TESTTYPE_SWEPTPROBETONE:
                    SweptProbeToneTestData sweptProbeToneTestData = new SweptProbeToneTestData() { TestType = TestType.TESTTYPE_SWEPTPROBETONE };
                    return sweptProbeToneTestData;

                case TestType.TESTTYPE_PAUSE:
                    return new TestData() { TestType = TestType.TESTTYPE_PAUSE };

                case TestType.TESTTYPE_WIDEBANDTYMPANOMETRY:
                    WideBandTympanometryTestData wbtTestData = new WideBandTympanometryTestData() { TestType = TestType.TESTTYPE_WIDEBANDTYMPANOMETRY };
                    return wbtTestData;

                case TestType.TESTTYPE_WIDEBANDABSORBANCE:
                    WideBandAbsorbanceTestData wbaTestData = new WideBandAbsorbanceTestData() { TestType = TestType.TESTTYPE_WIDEBANDABSORBANCE };
                    return wbaTestData;

                case TestType.TESTTYPE_WIDEBANDREFLEX:
                    WideBandReflexTestData wbReflexTestData = new WideBandReflexTestData { TestType = TestType.TESTTYPE_WIDEBANDREFLEX };
                    return wbReflexTestData;

                case TestType.TESTTYPE_ClassificationPredictors:
                    ClassificationPredictorsTestData classificationPredictorsTestData = new ClassificationPredictorsTestData { TestType = TestType.TESTTYPE_ClassificationPredictors };
                    return classificationPredictorsTestData;

                case TestType.TESTTYPE_ESRT:
                    ESRTTestData esrtTestData = new ESRTTestData() { TestType = TestType.TESTTYPE_ESRT };
                    return esrtTestData;
            }

            return null;
        }

        /// <summary>
        /// Part of ISessionAutoSave; this class only stores the value.
        /// </summary>
        public bool IsAutoSaved { get; set; }
    }
}
