/*
 * Runs two pressure-based ear tests against the measurement hardware and stores their samples in
 * test data lines, reporting progress through a test observer. ETF1Test drives one tympanometry
 * measurement as three sub-tests in a row, selected by subIndex 0, 1 and 2; it pauses after each
 * one until ContinueTest starts the next, and the pressure held afterwards moves from
 * StartPressure to StopPressure to 0. ETF2Test runs one time-based measurement per ear, recording
 * time/pressure samples and tube open and closed points into a left and a right data line. Each
 * class has a live path and a sync-data path. In the live path, CreateMeasurement wires handlers
 * that update data and notify the observer. In the sync-data path, InitHardwareMeasurements builds
 * separate measurement objects whose handlers only fill data. SetTestSettings must come before
 * InitTest or InitHardwareMeasurements, and test data must be set before RunTest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.Templates.Utilities.Logging;
using ImpSettingsData = ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Titan.Suite.Impedance.LoggingDb;
using ImpSettingsTypes = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.SettingsTypes;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Keeps one live measurement and reuses it for all three sub-tests; testDataLine always points
    /// at the line for the current ear and subIndex.
    /// </summary>
    class ETF1Test : Test
    {
        /// <summary>
        /// Null until SetTestSettings is called; while null, InitMeasurement does nothing.
        /// </summary>
        ImpSettingsData.ETF1Settings testSettings;

        /// <summary>
        /// The line that every handler writes into; it is switched whenever the ear side or
        /// subIndex changes.
        /// </summary>
        ImpTestData.TympanometryTestDataLine testDataLine;
        /// <summary>
        /// Refers to the same object as the inherited measurement, typed so the
        /// tympanometry-specific properties and events can be reached.
        /// </summary>
        ITympMeasurement hwMeas;

        // Backup for taking stop button meaning
        bool IsStopped;

        public ETF1Test()
        {
            testType = TestType.ETF1;
        }

        #region Init
        /// <summary>
        /// Creation must come first, because InitMeasurement returns early while hwMeas is null.
        /// </summary>
        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Applies settings to the live measurement for sub-test 0 and gives the test data a clone
        /// of the settings.
        /// </summary>
        private void InitMeasurement()
        {
            if (testSettings == null || hwMeas == null)
                return;

            hwMeas.StartPressure = testSettings.StartPressure;
            hwMeas.StopPressure = testSettings.StopPressure;
            // Probe frequency and stimulus level are fixed here and are not taken from the
            // settings.
            hwMeas.ProbeFrequency = 226;
            hwMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            hwMeas.StimulusLevel = 85;
            hwMeas.AfterMeasurementPressureType = PressureValueType.Manual;
            // Sub-test 0 returns to StartPressure; ContinueTest changes this value to StopPressure
            // and then to 0 for the later sub-tests.
            hwMeas.PressureAfterMeasurement = testSettings.StartPressure;

            SubIndex = 0;

            if (testData != null)
                testData.SetTestSettings(testSettings.Clone());
        }

        /// <summary>
        /// If the hardware is missing or returns no measurement, hwMeas and measurement stay null
        /// and no handlers are attached.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware == null)
                return;
            hwMeas = hardware.CreateMeasurement<ITympMeasurement>();
            measurement = hwMeas;

            if (measurement == null)
                return;
            hwMeas.NewMeasurement += new NewTympMeasurementDelegate(tympMeas_NewMeasurement);
            hwMeas.TympResult += new TympResultDelegate(hwMeas_TympResult);
            hwMeas.EarVolumeMeasurement += new TympEarVolumeDelegate(hwMeas_EarVolumeMeasurement);
            hwMeas.PressureMeasurement += new TympPressureDelegate(hwMeas_PressureMeasurement);
            // EndMeasurement is subscribed through the base IMeasurement reference, not through
            // hwMeas.
            measurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
        }

        /// <summary>
        /// Builds three independent measurements, one per sub-test, whose handlers fill data
        /// without notifying the observer; testSettings must already be set because it is
        /// dereferenced without a check.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;

            List<IMeasurement> hardwareMeasurements = new List<IMeasurement>();

            int subTests = 3;
            for (int i = 0; i < subTests; i++)
            {
                ITympMeasurement hwMeas = hardware.CreateMeasurement<ITympMeasurement>();
                // A failed creation returns the measurements built so far; for example, a failure
                // at i = 1 returns a list with one item.
                if (hwMeas == null)
                    return hardwareMeasurements;
                hwMeas.NewMeasurement += new NewTympMeasurementDelegate(tympMeas_NewMeasurementFromSyncData);
                hwMeas.TympResult += new TympResultDelegate(hwMeas_TympResultFromSyncData);
                hwMeas.EarVolumeMeasurement += new TympEarVolumeDelegate(hwMeas_EarVolumeMeasurementFromSyncData);
                hwMeas.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);

                hwMeas.TympType = TympType.NoiseReductionTest;
                hwMeas.StartPressure = testSettings.StartPressure;
                hwMeas.StopPressure = testSettings.StopPressure;
                hwMeas.ProbeFrequency = 226;
                hwMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
                hwMeas.StimulusLevel = 85;
                hwMeas.AfterMeasurementPressureType = PressureValueType.Manual;
                hwMeas.AutoStart = testSettings.AutoRun;

                // Matches the live sequence in ContinueTest: index 0 holds StartPressure, 1 holds
                // StopPressure, 2 holds 0.
                if (i == 0)
                    hwMeas.PressureAfterMeasurement = testSettings.StartPressure;
                else if (i == 1)
                    hwMeas.PressureAfterMeasurement = testSettings.StopPressure;
                else if (i == 2)
                    hwMeas.PressureAfterMeasurement = 0;

                // Only the first measurement follows AutoRun; the later ones start on their own so
                // the three run back to back.
                if (i != 0)
                    hwMeas.AutoStart = true;

                hardwareMeasurements.Add(hwMeas);
            }

            subIndex = 0;

            return hardwareMeasurements;
        }
        #endregion

        /// <summary>
        /// Starts the sub-test at the current subIndex. The observer is told to clear, start and
        /// begin the sub-test before the hardware starts; start failures are reported, not
        /// rethrown.
        /// </summary>
        public override void RunTest()
        {
            IsStopped = false;

            InitMeasurement();

            // testData is assumed to be ETF1TestData; the cast throws otherwise, and subIndex must
            // be a valid index into the list.
            if (earSide == EarSide.Left)
                testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[subIndex];
            else
                testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[subIndex];

                ((ETF1TestData)testData).ClearTestDataLines(earSide);

                testObserver.ClearControl(testIndex, (int)ImpOperationType.DataCleared);
                testObserver.StartTest(testIndex,subIndex); 
                testObserver.SubTestStart(testIndex, subIndex);
                try
                {
                    // Only these three exception types are caught and reported; any other
                    // exception propagates to the caller.
                    measurement.Start();
                }
                catch (MeasurementRunningException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.High, ex);
                }
                catch (HardwareErrorException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.High, ex);
                }
                catch (CommandFailedException ex)
                {
                    // Worked example: 0x02020008 & 0x0000FFFF = 0x0008, so an Error is built with
                    // errorCode 3; 0x02010008 gives 4. Any other code whose low word is 8 is
                    // reported without setting errorCode. All other codes go to the generic
                    // unknown-error message along with the code.
                    if ((ex.ErrorCode & 0x0000FFFF) == 0x00000008)
                    {
                        Error err = new Error();
                        err.exception = ex;
                        err.messagePriority = MessagePriority.High;
                        if (ex.ErrorCode == 0x02020008)
                            err.errorCode = 3;

                        else if (ex.ErrorCode == 0x02010008)
                            err.errorCode = 4;

                        MessageHandler.Instance().Report(err);
                    }
                    else
                        MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.High, ex, (int)ex.ErrorCode);
                }       
        }

        public override void SetTestData(TestData td)
        {
            testData = td;
        }

        public override void SetTestDataFromActual(ImpTestData.TestData td)
        {
            if (td.GetTestSettings() != null)
            {
                testData = td;
                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[0];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[0];
                return;

            }
            
            ImpSettingsData.TestSettings ts;
            if (testSettings != null)
                ts = testSettings.Clone();
            else
                ts = new ImpSettingsData.ETF1Settings();

            testData = td;
            testData.SetTestSettings(ts);
            if (earSide == EarSide.Left)
                testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[0];
            else
                testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[0];
  
        }

        public override string ToString()
        {
            return "ETFNonPerforated";
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other settings type; a null ts is accepted
        /// and leaves testSettings null.
        /// </summary>
        public override void SetTestSettings(ImpSettingsData.TestSettings ts)
        {
            testSettings = (ImpSettingsData.ETF1Settings)ts;
        }

        public override void ContinueTest()
        {
            subIndex++;
            if(subIndex == 1)
                hwMeas.PressureAfterMeasurement = testSettings.StopPressure;
            else if(subIndex == 2)
                hwMeas.PressureAfterMeasurement = 0;

            // Once subIndex reaches 3, nothing starts and the observer is not told.
            if (subIndex < 3)
            {
                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[subIndex];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[subIndex];

                testObserver.SubTestStart(testIndex, subIndex);
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.High, ex);
                }
                catch (HardwareErrorException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.High, ex);
                }
                catch (CommandFailedException ex)
                {
                    if ((ex.ErrorCode & 0x0000FFFF) == 0x00000008)
                    {
                        Error err = new Error();
                        err.exception = ex;
                        err.messagePriority = MessagePriority.High;
                        if (ex.ErrorCode == 0x02020008)
                            err.errorCode = 3;

                        else if (ex.ErrorCode == 0x02010008)
                            err.errorCode = 4;

                        MessageHandler.Instance().Report(err);
                    }
                    else
                        MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.High, ex, (int)ex.ErrorCode);
                }
            } 
            
        }

        public override void EndOfSubTest(int testID)
        {
        }

        /// <summary>
        /// On success, a stop or the end of sub-test 2 finishes the whole test and resets subIndex.
        /// Any other success pauses with HalfTestFinished, so the user continues through
        /// ContinueTest. A non-zero code is only reported.
        /// </summary>
        public override void EndMeasurement(int errorCode)
        {
            if (errorCode == 0)
            {
                if (IsStopped || subIndex == 2)
                {
                    testObserver.SubTestDone(subIndex);
                    testObserver.TestDone(testIndex, 0);      // subindex == 2 indicates end of test
                    subIndex = 0;
                }
                else
                {
                    testObserver.DoPause(testIndex, subIndex, (int)ImpOperationType.HalfTestFinished);
                    testObserver.SubTestDone(subIndex);
                }
            }
            else
                MessageHandler.Instance().Report(errorCode);
        }

        /// <summary>
        /// Setting IsStopped makes the EndMeasurement that follows the stop finish the test instead
        /// of pausing; subIndex is reset only when a measurement exists.
        /// </summary>
        public override void Stop()
        {        
            IsStopped = true;
            if (measurement != null)
            {
                measurement.Stop();
                subIndex = 0;
            }
        }

        /// <summary>
        /// Always restarts from sub-test 0, whatever the earlier progress was.
        /// </summary>
        public override void RunManualTest()
        {
            IsStopped = false;
            subIndex = 0;
            RunTest();
        }

        public override void StopManualTest()
        {
            Stop();
        }

        public override ImpSettingsData.TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Copies the result into the current line. Only exceeded == 1 marks the volume invalid;
        /// any other value marks it valid. The observer is given 0 rather than testIndex.
        /// </summary>
        void hwMeas_TympResult(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient, double percentageGradient, int exceeded)
        {
            testDataLine.PeakPressure = peakPressure;
            testDataLine.PeakCompliance = peakCompliance;
            testDataLine.VolumeGradient = volumeGradient;
            testDataLine.PressureGradient = pressureGradient;
            testDataLine.RatioGradient = percentageGradient;
            testDataLine.IsValidVolume = exceeded != 1;
            if (testObserver != null)
                testObserver.DataReady(0);   
        }

        /// <summary>
        /// The casts truncate toward zero, so a pressure of -12.7 is recorded as -12 for both the
        /// actual and the target pressure track.
        /// </summary>
        void tympMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            testDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            testDataLine.ResultData.AddPhase(phase);
            testDataLine.ResultData.NewPressureMeasurement((Int32)pressure, (Int32)pressure);

            if (testObserver != null)
                testObserver.DataReady(0);   
        }

        /// <summary>
        /// Pressure is stored only when an observer exists. Convert.ToInt32 rounds half to even, so
        /// -12.5 becomes -12 and -13.5 becomes -14. The index passed is the last position in the
        /// test data line list.
        /// </summary>
        void hwMeas_PressureMeasurement(double actualPressure, double targetPressure)
        {
            if (testObserver != null)
            {
                testDataLine.ResultData.NewPressureMeasurement(Convert.ToInt32(actualPressure), Convert.ToInt32(targetPressure));
                testObserver.PressureMeasurementReady(testIndex, testData.GetTestDataLineList().Count - 1);
            }
        }

        /// <summary>
        /// Storing the ear volume also clears the curve data and signals StartTest, so the curve
        /// drawn afterwards begins after the volume reading.
        /// </summary>
        void hwMeas_EarVolumeMeasurement(double volume, bool valid)
        {
            this.testDataLine.EarChannelVolume = volume;
            this.testDataLine.IsValidVolume = valid;
            if (testObserver != null)
            {
                testDataLine.ResultData.ClearResultData();
                testObserver.StartTest(testIndex, testData.GetTestDataLineList().Count - 1);
            }
        }

        /// <summary>
        /// Moves to the next line in a cycle on success (0 to 1, 1 to 2, 2 back to 0) for the
        /// current ear, then sets the inherited IsFirstTimeInNMFromSyncData flag.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode == 0)
            {
                subIndex++;
                if (subIndex == 3)
                    subIndex = 0;

                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[subIndex];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[subIndex];

                IsFirstTimeInNMFromSyncData = true;
            }
            else
                MessageHandler.Instance().Report(errorCode);
        }

        /// <summary>
        /// Same copy as hwMeas_TympResult, but without notifying the observer.
        /// </summary>
        private void hwMeas_TympResultFromSyncData(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient, double percentageGradient, int exceeded)
        {
            testDataLine.PeakPressure = peakPressure;
            testDataLine.PeakCompliance = peakCompliance;
            testDataLine.VolumeGradient = volumeGradient;
            testDataLine.PressureGradient = pressureGradient;
            testDataLine.RatioGradient = percentageGradient;
            testDataLine.IsValidVolume = exceeded != 1;
        }

        /// <summary>
        /// Unlike the live handler, this does not update the pressure track.
        /// </summary>
        void tympMeas_NewMeasurementFromSyncData(double pressure, double impedance, double phase)
        {
            testDataLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            testDataLine.ResultData.AddPhase(phase);
        }

        /// <summary>
        /// Only the volume is stored; IsValidVolume is left unchanged.
        /// </summary>
        void hwMeas_EarVolumeMeasurementFromSyncData(double volume, bool valid)
        {
            testDataLine.EarChannelVolume = volume;
        }

        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
            if (testData != null && testSettings != null)
            {
                if (earSide == EarSide.Left)
                    testDataLine = ((ETF1TestData)testData).LeftTympTestDataLineList[0];
                else
                    testDataLine = ((ETF1TestData)testData).RightTympTestDataLineList[0];
                testData.SetTestSettings(testSettings.Clone());
            }
            subIndex = 0;
        }
    }

    /// <summary>
    /// Handles one measurement per ear. subIndex is 0 for the left ear and 1 for the right ear, and
    /// each handler picks the left or right line by the current ear side.
    /// </summary>
    public class ETF2Test : Test
    {
        ImpSettingsData.ETF2Settings testSettings;

        IEtfPerforatedMeasurement hwMeas;

        /// <summary>
        /// Created in the constructor with fixed sides; SetTestDataFromActual replaces them with
        /// the lines found in the given test data.
        /// </summary>
        ETF2TestDataLine testDataLineLeft;
        ETF2TestDataLine testDataLineRight;

        public ETF2Test()
        {
            testType = TestType.ETF2;
            testDataLineLeft = new ETF2TestDataLine();
            testDataLineRight = new ETF2TestDataLine();
            this.testDataLineLeft.earSide = EarSide.Left;
            this.testDataLineRight.earSide = EarSide.Right;
        }

        #region Init

        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// TestDuration is scaled by 1000, so 30 becomes 30000. hwMeas_NewMeasurement divides
        /// sample times by 1000, which keeps the plotted times in the same unit as TestDuration.
        /// </summary>
        private void InitMeasurement()
        {
            if (testSettings == null || hwMeas == null)
                return;

            hwMeas.Duration = testSettings.TestDuration * 1000;
            hwMeas.StartPressure = testSettings.StartPressure;
            // ForcedStart is the inherited value and is copied on every initialisation.
            hwMeas.ForcedStart = ForcedStart;

            if (testData != null)
                testData.SetTestSettings(testSettings.Clone());
        }

        /// <summary>
        /// Wires the live handlers; if the hardware or the created measurement is null, nothing is
        /// subscribed.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware == null)
                return;
            hwMeas = hardware.CreateMeasurement<IEtfPerforatedMeasurement>();
            measurement = hwMeas;

            if (measurement == null)
                return;

            hwMeas.NewMeasurement += new NewEtfPerforatedMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.EustaticTubeOpen += new EustaticTubeOpenDelegate(hwMeas_EustaticTubeOpen);
            hwMeas.EustaticTubeClosed += new EustaticTubeClosedDelegate(hwMeas_EustaticTubeClosed);
            measurement.EndMeasurement += new EndMeasurementDelegate(EndMeasurement);
        }

        /// <summary>
        /// Builds a single measurement for sync data. Its handlers fill whichever line matches the
        /// current ear side; testSettings must already be set.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;

            List<IMeasurement> hardwareMeasurements = new List<IMeasurement>();

            #region Increase/decrease of pressure in left side
            IEtfPerforatedMeasurement hwMeasLeft = hardware.CreateMeasurement<IEtfPerforatedMeasurement>();
            if (hwMeasLeft == null)
                return hardwareMeasurements;
            hwMeasLeft.NewMeasurement += new NewEtfPerforatedMeasurementDelegate(hwMeas_NewMeasurementFromSyncData);
            hwMeasLeft.EustaticTubeOpen += new EustaticTubeOpenDelegate(hwMeas_EustaticTubeOpenFromSyncData);
            hwMeasLeft.EustaticTubeClosed += new EustaticTubeClosedDelegate(hwMeas_EustaticTubeClosedFromSyncData);
            hwMeasLeft.EndMeasurement += new EndMeasurementDelegate(EndMeasurementFromSyncData);

            hwMeasLeft.Duration = testSettings.TestDuration * 1000;
            hwMeasLeft.StartPressure = testSettings.StartPressure;
            hwMeasLeft.AutoStart = testSettings.AutoRun;

            hardwareMeasurements.Add(hwMeasLeft);
            #endregion
            return hardwareMeasurements;
        }


        #endregion

        #region Measurements

        /// <summary>
        /// The argument is ignored; only the start pressure is reapplied to the live measurement.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            if (hwMeas != null && testSettings != null)
            {
                hwMeas.StartPressure = testSettings.StartPressure;
            }
        }

        /// <summary>
        /// Does not start the hardware. It reinitialises, clears this ear's samples and tube
        /// points, sets subIndex from the side, and then pauses with AbleToChangeSide; the
        /// measurement is started later by ContinueTest.
        /// </summary>
        public override void RunTest()
        {
            if (measurement != null && !measurement.Running && testState != TitanTestState.Undefined)
            {

                InitMeasurement();

                int i = 0;
                // Every line in the list is cast to ETF2TestDataLine, so a line of another type
                // throws.
                foreach (ETF2TestDataLine tdl in testData.GetTestDataLineList())
                {
                    if (tdl.earSide == earSide)
                    {
                        tdl.ResultData.ClearResultData();
                        tdl.TubeClosedList.PointList.Clear();
                        tdl.TubeOpenList.PointList.Clear();
                    }
                    i++;
                }
                if (this.EarSide == EarSide.Left)
                {
                    subIndex = 0;
                }
                else if (this.EarSide == EarSide.Right)
                {
                    subIndex = 1;
                }
                testObserver.StartTest(testIndex, subIndex);
                testObserver.DoPause(testIndex, 0, (int)ImpOperationType.AbleToChangeSide);
            }
        }

        /// <summary>
        /// Starts the hardware under the same guard as RunTest; while a measurement is running, the
        /// call does nothing.
        /// </summary>
        public override void ContinueTest()
        {
            if (measurement != null && !measurement.Running && testState != TitanTestState.Undefined)
            {
                try
                {
                    measurement.Start();
                }
                catch (MeasurementRunningException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.High, ex);
                }
                catch (HardwareErrorException ex)
                {
                    MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.High, ex);
                }
                catch (CommandFailedException ex)
                {
                    if ((ex.ErrorCode & 0x0000FFFF) == 0x00000008)
                    {
                        Error err = new Error();
                        err.exception = ex;
                        err.messagePriority = MessagePriority.High;
                        if (ex.ErrorCode == 0x02020008)
                            err.errorCode = 3;

                        else if (ex.ErrorCode == 0x02010008)
                            err.errorCode = 4;

                        MessageHandler.Instance().Report(err);
                    }
                    else
                        MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.High, ex, (int)ex.ErrorCode);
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
        /// Reports completion with subIndex, so the observer can tell which ear finished.
        /// </summary>
        public override void EndMeasurement(int errorCode)
        {
            if (errorCode == 0)
            {
                testObserver.TestDone(testIndex, subIndex);
            }
            else
                MessageHandler.Instance().Report(errorCode);
        }

        /// <summary>
        /// Stops only a running measurement.
        /// </summary>
        public override void Stop()
        {
            if (measurement.Running)
                measurement.Stop();
        }

        public override string ToString()
        {
            return "ETFPerforated";
        }

        /// <summary>
        /// Appends both per-ear lines each time it is called.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            testData = td;
            testData.AddTestDataLine(testDataLineLeft);
            testData.AddTestDataLine(testDataLineRight);
        }

        /// <summary>
        /// Lines are looked up by ear side; a line that is not an ETF2TestDataLine makes the cast
        /// throw.
        /// </summary>
        public override void SetTestDataFromActual(ImpTestData.TestData td)
        {
            if (td.GetTestSettings() != null)
            {
                testData = td;
                testDataLineLeft = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Left);
                testDataLineRight = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Right);
                return;
            }

            ImpSettingsData.TestSettings ts;
            if (testSettings != null)
                ts = testSettings.Clone();
            else
                ts = new ImpSettingsData.ETF2Settings();
            testData = td;
            testData.SetTestSettings(ts);
            testDataLineLeft = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Left);
            testDataLineRight = (ETF2TestDataLine)testData.GetTestDataLine(EarSide.Right);
        }
        #endregion

        public override void SetTestSettings(ImpSettingsData.TestSettings ts)
        {
            testSettings = (ImpSettingsData.ETF2Settings)ts;
        }

        public override ImpSettingsData.TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// The side is ignored; both ears report the same configured duration.
        /// </summary>
        public override string GetTestDuration(EarSide side)
        {
            return testSettings.TestDuration.ToString();
        }

        #region Events

            /// <summary>
            /// Tube points keep the raw time, while curve samples are divided by 1000; a side that
            /// is neither left nor right records nothing.
            /// </summary>
            void hwMeas_EustaticTubeClosed(int time, double pressure)
            {
                XYPoint p = new XYPoint(time, pressure);
                if (EarSide == EarSide.Left)
                    testDataLineLeft.addClosePoint(p);
                if (EarSide == EarSide.Right)
                    testDataLineRight.addClosePoint(p);
            }

            void hwMeas_EustaticTubeOpen(int time, double pressure)
            {
                XYPoint p = new XYPoint(time, pressure);
                if (EarSide == EarSide.Left)
                    testDataLineLeft.addOpenPoint(p);
                if (EarSide == EarSide.Right)
                    testDataLineRight.addOpenPoint(p);
            }

            /// <summary>
            /// Times are scaled, so 2500 becomes 2.5. Any side other than left goes to the right
            /// line.
            /// </summary>
            void hwMeas_NewMeasurement(int time, double pressure)
            {

                if(earSide == EarSide.Left)
                    testDataLineLeft.ResultData.AddXYPoint(new XYPoint(time / 1000d, pressure));
                else
                    testDataLineRight.ResultData.AddXYPoint(new XYPoint(time / 1000d, pressure));

                testObserver.DataReady(testIndex);   
            }
        #endregion

        #region Events from sync data


        /// <summary>
        /// The sync-data versions store the same points but never notify the observer.
        /// </summary>
        void hwMeas_EustaticTubeClosedFromSyncData(int time, double pressure)
        {
            XYPoint p = new XYPoint(time, pressure);
            if (EarSide == EarSide.Left)
                testDataLineLeft.addClosePoint(p);
            if (EarSide == EarSide.Right)
                testDataLineRight.addClosePoint(p);
        }

        void hwMeas_EustaticTubeOpenFromSyncData(int time, double pressure)
        {
            XYPoint p = new XYPoint(time, pressure);
            if (earSide == EarSide.Left)
                testDataLineLeft.addOpenPoint(p);
            if (EarSide == EarSide.Right)
                testDataLineRight.addOpenPoint(p);
        }

        void hwMeas_NewMeasurementFromSyncData(int time, double pressure)
        {
            if (earSide == EarSide.Left)
                testDataLineLeft.ResultData.AddXYPoint(new XYPoint(time / 1000d, pressure));
            else
                testDataLineRight.ResultData.AddXYPoint(new XYPoint(time / 1000d, pressure));

        }

        /// <summary>
        /// A successful end needs no action here; only errors are reported.
        /// </summary>
        public void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
            }
        }

        /// <summary>
        /// Only the side and settings change; no line switch is needed because the handlers choose
        /// the line from the side at each event.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
            if (testData != null && testSettings != null)
            {
                testData.SetTestSettings(testSettings.Clone());
            }
        }
        #endregion
    }

}
