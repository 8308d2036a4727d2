/*
 * Runs one ETF3 test against a hardware measurement and stores its samples as time/compliance
 * points in a left or right TestDataLine. SetTestSettings should come before InitTest, because
 * InitMeasurement does nothing while settings or the measurement are null. InitTest creates the
 * measurement and hooks its events. RunTest clears the current side, notifies the observer and
 * pauses; the hardware is started only by ContinueTest. Hardware callbacks append points to the
 * line chosen by earSide, and the end callback reports TestDone or an error.
 * InitHardwareMeasurements builds a separate measurement whose callbacks fill the same lines
 * without observer calls, and PrepareSyncDataChangeSide switches the side it writes to.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;

using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ImpCommon;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class ETF3Test : Test
    {
        /// <summary>
        /// Set only by SetTestSettings through a cast, so any other settings type throws
        /// InvalidCastException there.
        /// </summary>
        private ETF3Settings testSettings;

        /// <summary>
        /// Also stored in the base measurement field, which RunTest and ContinueTest check.
        /// </summary>
        private IEtfPatulousMeasurement hwMeas;

        /// <summary>
        /// Created here but replaced by the lines found in the data passed to
        /// SetTestDataFromActual.
        /// </summary>
        private TestDataLine testDataLineLeft;
        private TestDataLine testDataLineRight;

        public ETF3Test()
        {
            testType = ZALNERO.Titan.Suite.Impedance.Enums.TestType.ETF3;

            testDataLineLeft = new TestDataLine();
            testDataLineRight = new TestDataLine();

            testDataLineLeft.earSide = EarSide.Left;
            testDataLineRight.earSide = EarSide.Right;
        }

        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        private void InitMeasurement()
        {
            if (testSettings == null || hwMeas == null)
            {
                return;
            }

            // The duration is scaled by 1000: a TestDuration of 5 gives 5000.
            hwMeas.Duration = testSettings.TestDuration * 1000;
            // Passes a Clone() result rather than the settings field itself; this is skipped when
            // testData is null.
            testData?.SetTestSettings(testSettings.Clone());
        }

        private void CreateMeasurement()
        {
            if (hardware == null)
            {
                return;
            }

            // If hardware has no measurement of this type, hwMeas and measurement stay as they
            // were and no handlers are attached.
            hwMeas = hardware.CreateMeasurement<IEtfPatulousMeasurement>();

            if(hwMeas == null)
            {
                return;
            }

            hwMeas.NewMeasurement += new NewEtfPatulousMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
            hwMeas.EtfPatulousMeasurementStart += hwMeas_EtfPatulousMeasurementStart;

            // RunTest and ContinueTest work through this base field, so they do nothing until this
            // line has run.
            measurement = hwMeas;
        }

        /// <summary>
        /// Clears only the active side, so the other ear's results stay when one side is measured
        /// again.
        /// </summary>
        void hwMeas_EtfPatulousMeasurementStart()
        {
            if(earSide == EarSide.Left)
            {
                testDataLineLeft.ResultData.ClearResultData();
            }
            else
            {
                testDataLineRight.ResultData.ClearResultData();
            }
            testObserver?.StartTest(testIndex, subIndex);
        }

        /// <summary>
        /// Returns null when there is no hardware, and an empty list when the measurement cannot be
        /// created. testSettings is read without a null check.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
            {
                return null;
            }

            List<IMeasurement> hwMeasurementList = new List<IMeasurement>();

            IEtfPatulousMeasurement hwMeasManual = hardware.CreateMeasurement<IEtfPatulousMeasurement>();

            if (hwMeasManual == null)
            {
                return hwMeasurementList;
            }

            // These handlers fill the same left/right lines as the live path but never notify the
            // observer.
            hwMeasManual.NewMeasurement += new NewEtfPatulousMeasurementDelegate(hwMeas_NewMeasurementFromSyncData);
            hwMeasManual.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);
            hwMeasManual.Duration = testSettings.TestDuration * 1000;
            hwMeasManual.AutoStart = testSettings.AutoRun;

            hwMeasurementList.Add(hwMeasManual);

            return hwMeasurementList;
        }

        public override void RunTest()
        {
            // Returns early if there is no measurement, the hardware is already running, or the
            // state is NotTested.
            if (measurement == null || measurement.Running == true || testState == TitanTestState.NotTested)
            {
                return;
            }

            // Reapplies the duration in case the settings changed after InitTest.
            InitMeasurement();

            // Clears every line in testData whose side matches, which can include lines besides
            // the two held in fields.
            foreach(var testLine in testData.GetTestDataLineList())
            {
                if(testLine.earSide != earSide)
                {
                    continue;
                }
                else
                {
                    testLine.ResultData.ClearResultData();
                }
            }

            // subIndex identifies the side to the observer: 0 for Left, 1 for Right. It keeps its
            // previous value for any other side.
            if (EarSide == EarSide.Left)
            {
                subIndex = 0;
            }
            if (EarSide == EarSide.Right)
            {
                subIndex = 1;
            }

            testObserver.StartTest(testIndex, subIndex);
            // Pauses right after start; the measurement runs only when ContinueTest is called.
            testObserver.DoPause(testIndex, subIndex, 0);
        }

        public override void ContinueTest()
        {
            if (measurement != null && measurement.Running == false && testState != TitanTestState.NotTested)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException e)
                {
                    MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_MeasurementRunning, MessagePriority.MEDIUM, e);
                }
                catch (HardwareErrorException herror)
                {
                    MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_HardwareError, MessagePriority.MEDIUM, herror);
                }
                catch (CommandFailedException com)
                {
                    // Only the low 16 bits are compared. For example, 0x02020008 & 0xFFFF gives
                    // 0x0008, so it takes this branch and maps to errorCode 3.
                    if ((com.ErrorCode & 0xFFFF) == 0x0008)
                    {
                        Error error = new Error();
                        error.exception = com;
                        error.messagePriority = MessagePriority.MEDIUM;

                        // A code with low bits 0x0008 that matches neither full value is still
                        // reported, with errorCode left at its default.
                        if (com.ErrorCode == (0x02020008))
                        {
                            error.errorCode = 3;
                        }
                        else if (com.ErrorCode == (0x02010008))
                        {
                            error.errorCode = 4;
                        }
                        MessageHandler.Instance().Report(error);
                    }
                    else
                    {
                        MessageHandler.Instance().Report(ImpCommon.Properties.Resources.str_Unknow_Error, MessagePriority.MEDIUM, com, (int)com.ErrorCode);
                    }
                }
            }
        }

        public override void RunManualTest()
        {
            RunTest();
        }

        public override void StopManualTest()
        {
            Stop();
        }

        /// <summary>
        /// A nonzero code is reported and TestDone is skipped, so the observer gets no completion
        /// call.
        /// </summary>
        public override void EndMeasurement(int errorCode)
        {
            if(errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
                return;
            }

            testObserver.TestDone(testIndex, subIndex);
        }

        /// <summary>
        /// Both lines are added to the given data. Calling this twice adds them twice.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            testData = td;
            testData.AddTestDataLine(testDataLineLeft);
            testData.AddTestDataLine(testDataLineRight);

        }

        /// <summary>
        /// If td already has settings, they are kept. Otherwise td gets a clone of the current
        /// settings, or new ETF3Settings when none are set. Both branches take the side lines from
        /// td.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            if (td.GetTestSettings() != null)
            {
                testData = td;

                testDataLineLeft = testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = testData.GetTestDataLine(EarSide.Right);
            }
            else
            {
                TestSettings ts = testSettings != null ? testSettings.Clone() : new ETF3Settings();

                testData = td;
                testData.SetTestSettings(ts);

                testDataLineLeft = testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = testData.GetTestDataLine(EarSide.Right);

            }
        }

        public override string ToString()
        {
            return "ETFTube";
        }

        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (ETF3Settings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }
        public override String GetTestDuration(EarSide side)
        {
            // The side argument is not used; both ears report the same duration.
            return testSettings.TestDuration.ToString();
        }

        #region Napojeni mereni na ResultData
        /// <summary>
        /// Time is divided by 1000.0, so a time of 2500 becomes x = 2.5, on the same scale as
        /// TestDuration.
        /// </summary>
        void hwMeas_NewMeasurement(int time, double compliance)
        {
            // Any side other than Left falls to the right line.
            if(earSide == EarSide.Left)
            {
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(time / 1000.0, compliance));
            }
            else
            {
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(time / 1000.0, compliance));
            }

            testObserver?.DataReady(testIndex);
        }

        private void hwMeas_NewMeasurementFromSyncData(int time, double compliance)
        {
            if (earSide == EarSide.Left)
            {
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(time / 1000.0, compliance));
            }
            else
            {
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(time / 1000.0, compliance));
            }
        }
        /// <summary>
        /// Errors are only reported; no completion is signalled to the observer.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
        }
        #endregion

        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // Later sync callbacks write to the line for this side.
            earSide = eSide;

            if (testData != null && testSettings != null)
            {
                testData.SetTestSettings(testSettings.Clone());
            }
        }
    }
}
