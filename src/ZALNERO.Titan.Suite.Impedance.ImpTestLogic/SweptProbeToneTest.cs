/*
 * Runs a three-stage impedance test on one ear. First a tymp measurement at the pre probe-tone
 * frequency, then a swept probe-tone measurement over the configured frequency range, then a
 * second tymp measurement at the crossover frequency the sweep reports. The shared subIndex (0, 1,
 * 2) picks both the hardware measurement to start next and the data line that incoming points go
 * to; -1 means no stage is active. In a live run, measurement_EndMeasurement chains the stages and
 * reports progress to testObserver. The sync path builds all three measurements up front and only
 * records data, moving subIndex forward as each one ends.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ImpCommon.Properties;
using ImpCommon;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class SweptProbeToneTest : Test
    {
        SweptProbeToneSettings testSettings;
        /// <summary>
        /// SetTestData adds these six lines in the order left pre, right pre, left sweep, right
        /// sweep, left post, right post. SetTestDataFromActual reads them back at indices 0 to 5 in
        /// that same order, so any change to the order must be made in both methods.
        /// </summary>
        TympanometryTestDataLine leftTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine leftPreTympTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine leftPostTympTestDataLine = new TympanometryTestDataLine();

        TympanometryTestDataLine rightTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine rightPreTympTestDataLine = new TympanometryTestDataLine();
        TympanometryTestDataLine rightPostTympTestDataLine = new TympanometryTestDataLine();
        /// <summary>
        /// InitTest creates both objects anew on every run. hwTympMeas serves stage 0 and stage 2;
        /// only its probe frequency changes between the two.
        /// </summary>
        ISweptProbeToneMeasurement hwSPTMeas;
        ITympMeasurement hwTympMeas;

        /// <summary>
        /// Set by Stop and by a failed measurement, and cleared again when a run starts.
        /// </summary>
        bool IsStopped;

        public SweptProbeToneTest()
        {
            // The TympType labels tell apart the pre, sweep and post lines of each ear.
            testType = TestType.SweptProbeTone;
            leftTestDataLine.TympType = "SPT";
            leftPreTympTestDataLine.TympType = "PreTymp";
            leftPostTympTestDataLine.TympType = "PostTymp";
           
            rightTestDataLine.TympType = "SPT";
            rightPreTympTestDataLine.TympType = "PreTymp";
            rightPostTympTestDataLine.TympType = "PostTymp";
        }

        public override void InitTest()
        {
            // Without settings or hardware nothing is created, and the measurement fields keep
            // their earlier values, which are null before the first successful call.
            if (testSettings == null || hardware == null)
                return;
            hwTympMeas = hardware.CreateMeasurement<ITympMeasurement>();
            // Both measurements share measurement_EndMeasurement, which reads subIndex to tell
            // which stage has just ended.
            hwTympMeas.NewMeasurement += new NewTympMeasurementDelegate(hwTympMeas_NewMeasurement);
            hwTympMeas.TympResult += new TympResultDelegate(hwTympMeas_TympResult);
            hwTympMeas.EarVolumeMeasurement += new TympEarVolumeDelegate(hwTympMeas_EarVolumeMeasurement);
            hwTympMeas.EndMeasurement += new EndMeasurementDelegate(measurement_EndMeasurement);

            hwTympMeas.StartPressure = testSettings.StartPressure;
            hwTympMeas.StopPressure = testSettings.StopPressure;
            hwTympMeas.ProbeFrequency = testSettings.PreProbeToneFrequency;
            hwTympMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            // The stimulus level is fixed at 85 for both tymp stages and is not taken from the
            // settings.
            hwTympMeas.StimulusLevel = 85;

            hwSPTMeas = hardware.CreateMeasurement<ISweptProbeToneMeasurement>();
            hwSPTMeas.NewMeasurement += new NewSweptProbeToneMeasurementDelegate(hwSPTMeas_NewMeasurement);
            hwSPTMeas.EndMeasurement += new EndMeasurementDelegate(measurement_EndMeasurement);
            hwSPTMeas.SweptProbeToneResult += new SweptProbeToneResultDelegate(hwSPTMeas_SweptProbeToneResult);

            // Both resolutions get values before the interval check. If the interval matches
            // neither branch, SweepType is left as it was when the measurement object was created.
            hwSPTMeas.OctaveResolution = 6;
            hwSPTMeas.LinearResolution = 50;
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.Linear)
            {
                hwSPTMeas.SweepType = SweepType.Linear;
                hwSPTMeas.LinearResolution = 50;
            }
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.Steps)
            {
                hwSPTMeas.SweepType = SweepType.Octave;
                hwSPTMeas.OctaveResolution = 6;
            }
            hwSPTMeas.StartFrequency = testSettings.StartFreq;
            hwSPTMeas.StopFrequency = testSettings.StopFreq;

            // testData receives a clone of the settings. The ear's lines are cleared so that a
            // rerun starts with empty curves.
            testData.SetTestSettings(testSettings.Clone());
            ((SweptProbeToneTestData)testData).ClearTestDataLine(earSide);
        }

        /// <summary>
        /// Builds the measurement list for a device-sync session: tymp, sweep, tymp, in the same
        /// order as a live run. Each one is wired to the FromSyncData handlers, which only store
        /// data and do not notify the observer. Returns null when there is no hardware.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null)
                return null;

            List<IMeasurement> result = new List<IMeasurement>();
            
            ITympMeasurement tempTympMeas = hardware.CreateMeasurement<ITympMeasurement>();
            tempTympMeas.NewMeasurement += hwTympMeas_NewMeasurementFromSyncData;
            tempTympMeas.TympResult += hwTympMeas_TympResultFromSyncData;
            tempTympMeas.EarVolumeMeasurement += hwTympMeas_EarVolumeMeasurementFromSyncData;
            tempTympMeas.EndMeasurement += measurement_EndMeasurementFromSyncData;

            tempTympMeas.StartPressure = testSettings.StartPressure;
            tempTympMeas.StopPressure = testSettings.StopPressure;
            tempTympMeas.ProbeFrequency = testSettings.PreProbeToneFrequency;
            tempTympMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            tempTympMeas.StimulusLevel = 85;
            // Only the first tymp measurement takes AutoStart from the settings.
            tempTympMeas.AutoStart = testSettings.AutoRun;
            result.Add(tempTympMeas);

            ISweptProbeToneMeasurement tempSPTMeas = hardware.CreateMeasurement<ISweptProbeToneMeasurement>();
            tempSPTMeas.NewMeasurement += hwMeas_NewMeasurementFromSyncData;
            tempSPTMeas.EndMeasurement += hwMeas_EndMeasurementFromSyncData;
            tempSPTMeas.SweptProbeToneResult += hwSPTMeas_SweptProbeToneResultFromSyncData;
            tempSPTMeas.OctaveResolution = 6;
            tempSPTMeas.LinearResolution = 50;
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.Linear)
            {
                tempSPTMeas.SweepType = SweepType.Linear;
                tempSPTMeas.LinearResolution = 50;
            }
            if (testSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.Steps)
            {
                tempSPTMeas.SweepType = SweepType.Octave;
                tempSPTMeas.OctaveResolution = 6;
            }
            tempSPTMeas.StartFrequency = testSettings.StartFreq;
            tempSPTMeas.StopFrequency = testSettings.StopFreq;
            result.Add(tempSPTMeas);

            ITympMeasurement tempTMeas = hardware.CreateMeasurement<ITympMeasurement>();
            tempTMeas.NewMeasurement += hwTympMeas_NewMeasurementFromSyncData;
            tempTMeas.TympResult += hwTympMeas_TympResultFromSyncData;
            tempTMeas.EarVolumeMeasurement += hwTympMeas_EarVolumeMeasurementFromSyncData;
            tempTMeas.EndMeasurement += measurement_EndMeasurementFromSyncData;

            tempTMeas.StartPressure = testSettings.StartPressure;
            tempTMeas.StopPressure = testSettings.StopPressure;
            tempTMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            tempTMeas.StimulusLevel = 85;
            result.Add(tempTMeas);
            // Lines are cleared only when the caller is about to replay data into them.
            // GetProtocolSetup passes false, PrepareSyncData passes true.
            if (createTestDataToSyncData)
                ((SweptProbeToneTestData)testData).ClearTestDataLine(earSide);

            subIndex = 0;
            return result;
        }

        /// <summary>
        /// Moves a live run forward. A non-zero error code aborts: subIndex becomes -1, IsStopped
        /// is set, any running measurement is stopped and the code is reported. Otherwise the
        /// finished stage is marked done and the next one starts. Ending with subIndex 0 sets it to
        /// 1 and starts the sweep. Ending with 1 sets it to 2 and restarts the tymp at
        /// PostProbeToneFrequency. Ending with 2 reports TestDone and sets subIndex to -1.
        /// </summary>
        void measurement_EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                subIndex = -1;
                IsStopped = true;
                if (measurement != null)
                {
                    if (measurement.Running) measurement.Stop();
                }
                MessageHandler.Instance().Report(errorCode);
            }
            else
            {
                // SubTestDone is called before subIndex changes, so it reports the stage that just
                // finished.
                testObserver.SubTestDone(subIndex);
                switch (subIndex)
                {
                    case 0:
                        subIndex++;
                        testObserver.SubTestStart(testIndex, subIndex);
                        // The measurement field tracks the active hardware measurement so that
                        // Stop and the error path can halt it.
                        measurement = hwSPTMeas;
                        try
                        {
                            measurement.Start();
                        }
                        catch (MeasurementRunningException ex)
                        {
                            // A failed start is only reported; subIndex already points at the new
                            // stage.
                            MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Error, ex);
                        }
                        catch (HardwareErrorException ex)
                        {
                            MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Error, ex);

                        }
                        break;
                    case 1:
                        subIndex++;
                        testObserver.SubTestStart(testIndex, subIndex);
                        // hwSPTMeas_SweptProbeToneResult overwrote PostProbeToneFrequency during
                        // stage 1. When the sweep reported a crossover, the post tymp therefore
                        // runs at that frequency.
                        hwTympMeas.ProbeFrequency = testSettings.PostProbeToneFrequency;
                        measurement = hwTympMeas;
                        try
                        {
                            measurement.Start();
                        }
                        catch (MeasurementRunningException ex)
                        {
                            MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Error, ex);
                        }
                        catch (HardwareErrorException ex)
                        {
                            MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Error, ex);

                        }
                        break;

                    case 2:
                        testObserver.TestDone(testIndex, 0);
                        subIndex = -1;
                        break;
                }
            }
        }

        /// <summary>
        /// The volume is written to the line for the current stage and ear; the valid flag is not
        /// stored.
        /// </summary>
        void hwTympMeas_EarVolumeMeasurement(double volume, bool valid)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            tData.GetTestDataLine(subIndex, earSide).EarChannelVolume = volume;
        }

        /// <summary>
        /// Copies the peak and gradient values into the current stage's line, then notifies the
        /// observer. IsValidVolume is false only when exceeded is exactly 1: exceeded = 1 gives
        /// false, while 0 or 2 give true.
        /// </summary>
        void hwTympMeas_TympResult(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient, double percentageGradient, int exceeded)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine currentLine = tData.GetTestDataLine(subIndex, earSide);
            currentLine.PeakPressure = peakPressure;
            currentLine.PeakCompliance = peakCompliance;
            currentLine.VolumeGradient = volumeGradient;
            currentLine.PressureGradient = pressureGradient;
            currentLine.RatioGradient = percentageGradient;
            currentLine.IsValidVolume = !(exceeded == 1);
            testObserver.DataReady(subIndex);
        }

        /// <summary>
        /// Pressure becomes X and impedance Y. Each phase is appended right after its point, so
        /// points and phases stay paired by position.
        /// </summary>
        void hwTympMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            TestDataLine currentLine = tData.GetTestDataLine(subIndex, earSide);
            int index = currentLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            currentLine.ResultData.AddPhase(phase);
            testObserver.DataReady(0);
        }



        /// <summary>
        /// On success, reports TestDone and sets subIndex to -1 once subIndex reaches 2 or after a
        /// stop; for earlier stages it only marks the current stage done.
        /// </summary>
        void hwSPTMeas_EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
            }
            else
            {
                if (subIndex >= 2 || IsStopped)
                {
                    testObserver.TestDone(testIndex, subIndex);
                    subIndex = -1;
                }
                else
                {
                    testObserver.SubTestDone(subIndex);
                }
            }
        }

        /// <summary>
        /// Frequency becomes X and impedance Y. The observer receives the index AddXYPoint
        /// returned, so it can refresh just the new point.
        /// </summary>
        void hwSPTMeas_NewMeasurement(int frequency, double impedance, double phase)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            TestDataLine currentLine = tData.GetTestDataLine(subIndex, earSide);
            int index = currentLine.ResultData.AddXYPoint(new XYPoint(frequency, impedance));
            currentLine.ResultData.AddPhase(phase);
            testObserver.DataReady(index);
        }

        /// <summary>
        /// The crossover is stored as the post probe-tone frequency in two places: in this test's
        /// settings, which the case 1 branch of measurement_EndMeasurement reads when it restarts
        /// the tymp, and in the settings held by testData, which travel with the results.
        /// </summary>
        void hwSPTMeas_SweptProbeToneResult(int crossOverFrequency)
        {
            testSettings.PostProbeToneFrequency = crossOverFrequency;
            ((SweptProbeToneSettings)testData.GetTestSettings()).PostProbeToneFrequency = crossOverFrequency;
        }

        /// <summary>
        /// Calls InitTest first so that freshly created measurements pick up the current settings.
        /// It then announces the test and stage 0 and starts the pre-tymp.
        /// </summary>
        public override void RunTest()
        {
            IsStopped = false;
            InitTest();
            subIndex = 0;
            testObserver.StartTest(testIndex, subIndex);
            testObserver.SubTestStart(testIndex, subIndex);
            measurement = hwTympMeas;
            try
            {
                measurement.Start();
            }
            catch (MeasurementRunningException mRunEx)
            {
                MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Error, mRunEx);
            }
            catch (HardwareErrorException hex)
            {
                MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Error, hex);

            }
        }

        /// <summary>
        /// Appends the six lines in the fixed order that SetTestDataFromActual and the stage
        /// indexing rely on. Calling it twice on the same TestData appends them again.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            testData = td;
            testData.AddTestDataLine(leftPreTympTestDataLine);
            testData.AddTestDataLine(rightPreTympTestDataLine);
            testData.AddTestDataLine(leftTestDataLine);
            testData.AddTestDataLine(rightTestDataLine);
            testData.AddTestDataLine(leftPostTympTestDataLine);
            testData.AddTestDataLine(rightPostTympTestDataLine);


        }

        /// <summary>
        /// Takes over the lines of an existing TestData by position. A line at indices 0 to 5 that
        /// is not a TympanometryTestDataLine makes its cast throw InvalidCastException.
        /// </summary>
        public override void SetTestDataFromActual(TestData td)
        {
            testData = td;
            leftPreTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(0);
            rightPreTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(1);
            leftTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(2);
            rightTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(3);
            leftPostTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(4);
            rightPostTympTestDataLine = (TympanometryTestDataLine)testData.GetTestDataLine(5);
        }

        public override string ToString()
        {
            return "SweptProbeTone";
        }


        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (SweptProbeToneSettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public override void EndOfSubTest(int testID) { }

        /// <summary>
        /// IsStopped is always set, but subIndex is reset to -1 only when a measurement was
        /// actually running.
        /// </summary>
        public override void Stop()
        {
            IsStopped = true;
            if (measurement != null)
            {
                if (measurement.Running)
                {
                    measurement.Stop();
                    subIndex = -1;
                }
            }
        }


        #region Sync

        /// <summary>
        /// Delegates to RunTest, which sets subIndex to 0 and clears IsStopped again before
        /// starting.
        /// </summary>
        public override void RunManualTest()
        {
            subIndex = -1;
            IsStopped = false;
            RunTest();
        }

        public override void StopManualTest()
        {
            Stop();
        }

        /// <summary>
        /// Ignores the error code and only moves subIndex on, so the next measurement's replayed
        /// data goes to the next line.
        /// </summary>
        void measurement_EndMeasurementFromSyncData(int errorCode)
        {
           
            subIndex++;
        }

        void hwTympMeas_EarVolumeMeasurementFromSyncData(double volume, bool valid)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            tData.GetTestDataLine(subIndex, earSide).EarChannelVolume = volume;
        }

        /// <summary>
        /// Same copying as the live handler, including the exceeded == 1 rule, but without
        /// notifying the observer.
        /// </summary>
        void hwTympMeas_TympResultFromSyncData(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient, double percentageGradient, int exceeded)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            TympanometryTestDataLine currentLine = tData.GetTestDataLine(subIndex, earSide);
            currentLine.PeakPressure = peakPressure;
            currentLine.PeakCompliance = peakCompliance;
            currentLine.VolumeGradient = volumeGradient;
            currentLine.PressureGradient = pressureGradient;
            currentLine.RatioGradient = percentageGradient;
            currentLine.IsValidVolume = !(exceeded == 1);
        }

        /// <summary>
        /// Stores the replayed point and phase in the current stage's line without notifying the
        /// observer.
        /// </summary>
        void hwTympMeas_NewMeasurementFromSyncData(double pressure, double impedance, double phase)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            TestDataLine currentLine = tData.GetTestDataLine(subIndex, earSide);
            currentLine.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
            currentLine.ResultData.AddPhase(phase);
        }

        void hwMeas_EndMeasurementFromSyncData(int errorCode)
        {
           
            subIndex++;
        }

        void hwMeas_NewMeasurementFromSyncData(int frequency, double impedance, double phase)
        {
            SweptProbeToneTestData tData = (SweptProbeToneTestData)testData;
            TestDataLine currentLine = tData.GetTestDataLine(subIndex, earSide);
            currentLine.ResultData.AddXYPoint(new XYPoint(frequency, impedance));
            currentLine.ResultData.AddPhase(phase);
        }

        /// <summary>
        /// Updates both settings objects, just like the live handler, so the crossover recorded in
        /// the session ends up in the stored settings.
        /// </summary>
        void hwSPTMeas_SweptProbeToneResultFromSyncData(int crossOverFrequency)
        {
            testSettings.PostProbeToneFrequency = crossOverFrequency;
            ((SweptProbeToneSettings)testData.GetTestSettings()).PostProbeToneFrequency = crossOverFrequency;
        }

        /// <summary>
        /// Changes only earSide; subIndex stays where it is, so later replayed data goes to the
        /// other ear's line at the current stage index.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
        }

        #endregion
    }
}
