/*
 * Turns protocol settings into the runtime tests and their test data, one pair per entry in
 * TestsList, paired by list position. CreateSystem and ChangeToManualMode rebuild both managers
 * from scratch. CreateTemporarySystem rebuilds the tests but keeps the existing test data.
 * GetProtocolSetup registers each test's hardware measurements with a protocol and saves the
 * settings as XML. PrepareSyncData attaches measurements to the entries of a recorded session.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ImpCommon.Properties;
using ImpCommon;


namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class SystemCreator
    {
        /// <summary>
        /// Clears both managers and the auto-run list, then creates each test and its matching test
        /// data in settings order.
        /// </summary>
        public void CreateSystem(ProtocolSettings pSettings, ref TestManager testManager, ref TestDataManager testDataManager)
        {
            testDataManager.ClearAll();
            testManager.ClearAll();
            int index = 0;
            testManager.AutoRunList.Clear();
            foreach (TestSettings tSettings in pSettings.TestsList)
            {
                // TestID is the position in TestsList, so it also serves as the index into the
                // data and auto-run lists.
                Test test = TestManager.CreateTest(tSettings.Testtype);
                test.SetTestSettings(tSettings.Clone());
                test.TestID = index;
                test.TestObserver = TestObserver.Instance;
                testManager.TestList.Add(test);
                testDataManager.AddTestData(TestDataManager.CreateTestData(tSettings.Testtype));
                testManager.AutoRunList.Add(tSettings.AutoRun);

                index++;
            }
            // Runs after all data exists: test i gets data i. This relies on the first loop adding
            // exactly one test and one data entry per settings entry.
            for (int i = 0; i < testManager.TestList.Count; i++)
            {
                testManager.TestList[i].SetTestData(testDataManager.GetTestData(i));
            }
        }

        /// <summary>
        /// Rebuilds the tests but keeps the test data already held, reusing it by position. For
        /// example, with 3 existing data entries and 4 tests, the first three are reused and only
        /// the fourth is created. The types of reused entries are not checked.
        /// </summary>
        public void CreateTemporarySystem(ref ProtocolSettings pSettings, ref TestManager testManager, ref TestDataManager testDataManager)
        {
            testManager.ClearAll();
            testManager.AutoRunList.Clear();
            int index = 0;
            foreach (TestSettings tSettings in pSettings.TestsList)
            {
                Test test = TestManager.CreateTest(tSettings.Testtype);
                test.SetTestSettings(tSettings.Clone());
                test.TestID = index;
                test.TestObserver = TestObserver.Instance;
                testManager.TestList.Add(test);
                if (testDataManager.GetTestDataList().Count < testManager.TestList.Count)
                {
                    testDataManager.AddTestData(TestDataManager.CreateTestData(tSettings.Testtype));
                }
                testManager.AutoRunList.Add(tSettings.AutoRun);

                index++;
            }
            for (int i = 0; i < testManager.TestList.Count; i++)
            {
                testManager.TestList[i].SetTestData(testDataManager.GetTestData(i));
            }
        }

        /// <summary>
        /// Performs the same steps as CreateSystem, clearing and rebuilding both managers.
        /// </summary>
        public void ChangeToManualMode(ProtocolSettings pSettings, ref TestManager testManager, ref TestDataManager testDataManager)
        {
            testDataManager.ClearAll();
            testManager.ClearAll();
            int index = 0;
            testManager.AutoRunList.Clear();
            foreach (TestSettings tSettings in pSettings.TestsList)
            {
                Test test = TestManager.CreateTest(tSettings.Testtype);
                test.SetTestSettings(tSettings.Clone());
                test.TestID = index;
                test.TestObserver = TestObserver.Instance;
                testManager.TestList.Add(test);
                testDataManager.AddTestData(TestDataManager.CreateTestData(tSettings.Testtype));
                testManager.AutoRunList.Add(tSettings.AutoRun);

                index++;
            }
            for (int i = 0; i < testManager.TestList.Count; i++)
            {
                testManager.TestList[i].SetTestData(testDataManager.GetTestData(i));
            }
        }

        /// <summary>
        /// Does nothing unless both hardware and protocol are given. Each test is created with the
        /// hardware, its measurements are registered in a new protocol test setup, and the whole
        /// protocol is saved under a "Protocol" element. License gaps are collected into one
        /// warning.
        /// </summary>
        public void GetProtocolSetup(string protocolName, IProtocol protocol, IGeneralHardware hardware)
        {
            string license_message = Resources.str_NoLicense;
            bool license_bTrue = true;
            bool setFirst = true;
            if (hardware != null && protocol != null)
            {
                int index = 0;

                ProtocolSettings protocolSettings = ProtocolSettingsHolder.Instance().GetProtocolSettings(protocolName);
                protocolSettings.Name = protocolName;

                foreach (TestSettings tSettings in protocolSettings.TestsList)
                {
                    // Only the first entry's AutoRun is overwritten, set to true for advanced
                    // settings and false otherwise. The change is made on the settings object from
                    // the holder, so it also appears in the XML saved below.
                    if (setFirst == true)
                    {
                        if (protocolSettings.TitanSettingState == TitanSettingState.AdvancedSettings)
                        {
                            tSettings.AutoRun = true;
                        }
                        else
                        {
                            tSettings.AutoRun = false;
                        }
                        setFirst = false;
                    }
                    Test test = TestManager.CreateTest(tSettings.Testtype);
                    test.SetTestSettings(tSettings.Clone());
                    test.Hardware = hardware;
                    test.TestID = index;
                    test.TestObserver = TestObserver.Instance;
                    // Passing false leaves test data untouched; these tests have no test data
                    // assigned here.
                    List<ZALNERO.Common.GeneralHardware.IMeasurement> measurements = test.InitHardwareMeasurements(false);
                    ITestSetup setup = protocol.AddTest((int)tSettings.Testtype);
                    // Distortion tests, and tests that return no measurements, are registered with
                    // an empty measurement list.
                    if (measurements == null || tSettings.Testtype == TestType.Distortion)
                    {
                        setup.SetHardwareMeasurements();
                    }
                    else if (tSettings.Testtype != TestType.Distortion)
                    {
                        IMeasurement[] array = new IMeasurement[measurements.Count];
                        for (int i = 0; i < measurements.Count; i++)
                        {
                            array[i] = measurements[i];
                        }
                        setup.SetHardwareMeasurements(array);
                    }
                    else if (tSettings.Testtype == TestType.Distortion)
                    {
                        setup.SetHardwareMeasurements();
                    }
                    // The check applies only when the PC-control license is held. Each unlicensed
                    // test type is appended to the message, and one warning is reported after the
                    // loop.
                    if (LicenseHolder.Instance().HasLicenseToPcControl && !LicenseHolder.Instance().HasLicense(tSettings.Testtype))
                    {
                        license_bTrue = false;
                        license_message = license_message + " " + tSettings.Testtype.ToString() + " ";
                    }

                    index++;
                }

                // Saved after the loop, so the XML includes the AutoRun change made to the first
                // entry.
                XmlElement protocolElement = XmlHelper.AddElement(protocol.Setup, "Protocol");
                protocolSettings.SaveToXML(protocolElement);

                if (!license_bTrue)
                {
                    MessageHandler.Instance().Report(license_message, MessagePriority.Warn);
                }
            }
        }

        /// <summary>
        /// Returns silently when there is no hardware or when the session's test count differs from
        /// the manager's. It throws when the type at any position does not match, so a session
        /// built from a different protocol is rejected before any measurement is attached.
        /// </summary>
        public void PrepareSyncData(ISession session, ref TestManager testManager, IGeneralHardware hardware)
        {
            if (hardware == null)
                return;
            if (session.TestData.Count != testManager.TestList.Count)
                return;
            int index = 0;
            foreach (Test test in testManager.TestList)
            {
                if (session.TestData[index].TestId != (int)test.GetTestSettings().Testtype)
                    throw new Exception("SyncData Error ");
                // Passing true makes each test clear its data lines for the current ear before the
                // recorded data is replayed.
                List<IMeasurement> measurements = test.InitHardwareMeasurements(true);
                // A session entry with no recorded measurements gets an empty list, even though
                // the test has just created its own.
                if (session.TestData[index].HardwareMeasurementsCount == 0 || measurements == null)
                {
                    session.TestData[index].SetHardwareMeasurements();
                }
                else
                {
                    IMeasurement[] array = new IMeasurement[measurements.Count];
                    for (int i = 0; i < measurements.Count; i++)
                    {
                        array[i] = measurements[i];
                    }
                    session.TestData[index].SetHardwareMeasurements(array);
                    
                }
                index++;
            }
        }
    }
}
