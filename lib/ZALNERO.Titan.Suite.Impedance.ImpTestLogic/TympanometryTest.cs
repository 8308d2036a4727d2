using System;
using System.Collections.Generic;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The tympanometry test: a pressure sweep from the start to the stop pressure at the probe
    /// tone of the settings (and, when the settings ask, a second sweep back), each sweep a new
    /// tympanogram line of the tested ear with its curve, ear-canal volume and the instrument's
    /// results (peak pressure and compliance, gradient). The peak pressure of the ear's last
    /// tympanogram is its neutral pressure, at which the reflex tests measure. Under manual control
    /// the operator moves the pressure and records the curve; its peak is found from the recorded
    /// points.
    /// </summary>
    public class TympanometryTest : Test
    {
        private readonly object lockObject = new object();
        private TympanometrySettings testSettings;
        private ITympMeasurement hwMeas;
        private IManualTympMeasurement manualMeas;
        private TympanometryTestDataLine testDataLine;
        private bool reversedSweepDone;
        private bool stopped;
        private bool isRecording;
        private double desiredManualPressure;

        public TympanometryTest()
        {
            testType = TestType.Tympanometry;
        }

        /// <summary>
        /// The pressure the operator asked for under manual control, in daPa.
        /// </summary>
        public double DesiredManualPressure
        {
            get { return desiredManualPressure; }
        }

        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (TympanometrySettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public override TestSettings GetTestSettings(EarSide side)
        {
            return testSettings;
        }

        public override void SetTestData(TestData td)
        {
            lock (lockObject)
            {
                testData = td;
                testData?.SetTestSettings(testSettings);
            }
        }

        public override void SetTestDataFromActual(TestData td)
        {
            lock (lockObject)
            {
                testData = td;
                if (testData != null && testData.GetTestSettings() == null)
                {
                    testData.SetTestSettings(testSettings);
                }
            }
        }

        public override string ToString()
        {
            return "Tympanometry";
        }

        #region automatic sweep

        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement(testSettings.StartPressure, testSettings.StopPressure);
        }

        private void CreateMeasurement()
        {
            if (hardware == null)
            {
                return;
            }
            hwMeas = hardware.CreateMeasurement<ITympMeasurement>();
            measurement = hwMeas;
            if (hwMeas == null)
            {
                return;
            }
            hwMeas.NewMeasurement += HwMeas_NewMeasurement;
            hwMeas.TympResult += HwMeas_TympResult;
            hwMeas.EarVolumeMeasurement += HwMeas_EarVolumeMeasurement;
            hwMeas.PressureMeasurement += HwMeas_PressureMeasurement;
            hwMeas.EndMeasurement += EndMeasurement;
        }

        private void InitMeasurement(double startPressure, double stopPressure)
        {
            if (hwMeas == null || testSettings == null)
            {
                return;
            }
            hwMeas.TympType = TympType.Clinical;
            hwMeas.ProbeFrequency = testSettings.ProbeToneFrequency;
            hwMeas.StimulusLevel = GetStimulusLevel(testSettings.ProbeToneFrequency);
            hwMeas.StartPressure = startPressure;
            hwMeas.StopPressure = stopPressure;
            hwMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            hwMeas.AfterMeasurementPressureType = PressureValueType.AbsolutePressure;
            hwMeas.PressureAfterMeasurement = 0;
            hwMeas.ForcedStart = ForcedStart;
        }

        /// <summary>
        /// One preconfigured measurement for the instrument's own protocol, without data handling.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware == null || testSettings == null)
            {
                return null;
            }
            ITympMeasurement syncMeasurement = hardware.CreateMeasurement<ITympMeasurement>();
            syncMeasurement.TympType = TympType.Clinical;
            syncMeasurement.ProbeFrequency = testSettings.ProbeToneFrequency;
            syncMeasurement.StimulusLevel = GetStimulusLevel(testSettings.ProbeToneFrequency);
            syncMeasurement.StartPressure = testSettings.StartPressure;
            syncMeasurement.StopPressure = testSettings.StopPressure;
            syncMeasurement.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            syncMeasurement.AutoStart = testSettings.AutoRun;
            if (createTestDataToSyncData)
            {
                syncMeasurement.NewMeasurement += HwMeas_NewMeasurement;
                syncMeasurement.TympResult += HwMeas_TympResult;
                syncMeasurement.EarVolumeMeasurement += HwMeas_EarVolumeMeasurement;
                syncMeasurement.EndMeasurement += EndMeasurementFromSyncData;
                StartNewLine();
            }
            return new List<IMeasurement> { syncMeasurement };
        }

        /// <summary>
        /// Starts a sweep: a new tympanogram line of the ear, which becomes the ear's selected one.
        /// </summary>
        public override void RunTest()
        {
            if (testData == null || measurement == null)
            {
                return;
            }
            stopped = false;
            reversedSweepDone = false;
            StartNewLine();
            StartSweep();
        }

        private void StartSweep()
        {
            testObserver?.StartTest(testIndex, 0);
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
            catch (GeneralHardwareException ex)
            {
                MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Error, ex, 1);
            }
        }

        private void StartNewLine()
        {
            lock (lockObject)
            {
                foreach (TympanometryTestDataLine line in testData.GetTestDataLineList())
                {
                    if (line.earSide == earSide)
                    {
                        line.Deselect();
                    }
                }
                testDataLine = new TympanometryTestDataLine
                {
                    earSide = earSide,
                    ForcedStart = ForcedStart,
                    ProbeFrequcncy = testSettings.ProbeToneFrequency,
                    GradientType = testSettings.Gradient
                };
                testDataLine.Select();
                testData.AddTestDataLine(testDataLine);
            }
        }

        public override void EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
            }
            // A second sweep back from the stop to the start pressure follows when the settings
            // ask for it, unless the test was stopped or failed.
            if (errorCode == 0 && !stopped && !isManualMode && testSettings.AddReversedSweep && !reversedSweepDone && hwMeas != null)
            {
                reversedSweepDone = true;
                StartNewLine();
                InitMeasurement(testSettings.StopPressure, testSettings.StartPressure);
                StartSweep();
                return;
            }
            testObserver?.TestDone(testIndex, 0);
        }

        private void EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
            }
        }

        public override void Stop()
        {
            stopped = true;
            if (measurement != null && measurement.Running)
            {
                measurement.Stop();
                testObserver?.TestDone(testIndex, 0);
            }
        }

        private void HwMeas_NewMeasurement(double pressure, double impedance, double phase)
        {
            TympanometryTestDataLine line = testDataLine;
            if (line == null)
            {
                return;
            }
            // Between manual recordings the point is only shown (the views take the line's last
            // point as the live one); the line keeps the recorded points alone.
            bool live = isManualMode && !isRecording;
            lock (lockObject)
            {
                line.ResultData.AddXYPoint(new XYPoint(pressure, impedance));
                line.ResultData.AddPhase(phase);
                line.ResultData.NewPressureMeasurement((int)pressure, (int)pressure);
            }
            testObserver?.DataReady(testIndex);
            if (live)
            {
                lock (lockObject)
                {
                    line.ResultData.DataList.RemoveAt(line.ResultData.DataList.Count - 1);
                    line.ResultData.GetPhase().RemoveAt(line.ResultData.GetPhase().Count - 1);
                }
            }
        }

        private void HwMeas_EarVolumeMeasurement(double volume, bool valid)
        {
            TympanometryTestDataLine line = testDataLine;
            if (line == null)
            {
                return;
            }
            line.EarChannelVolume = volume;
            line.IsValidVolume = valid;
        }

        private void HwMeas_PressureMeasurement(double actualPressure, double targetPressure)
        {
            TympanometryTestDataLine line = testDataLine;
            if (line == null)
            {
                return;
            }
            line.ResultData.NewPressureMeasurement(Convert.ToInt32(actualPressure), Convert.ToInt32(targetPressure));
            testObserver?.PressureMeasurementReady(testIndex, testData.GetTestDataLineList().Count - 1);
        }

        /// <summary>
        /// The instrument's results of the sweep; an exceeded value of 1 marks an ear-canal volume
        /// out of range.
        /// </summary>
        private void HwMeas_TympResult(double peakPressure, double peakCompliance, double volumeGradient, double pressureGradient, double percentageGradient, int exceeded)
        {
            TympanometryTestDataLine line = testDataLine;
            if (line == null)
            {
                return;
            }
            line.PeakPressure = peakPressure;
            line.PeakCompliance = peakCompliance;
            line.VolumeGradient = volumeGradient;
            line.PressureGradient = pressureGradient;
            line.RatioGradient = percentageGradient;
            line.IsValidVolume = exceeded != 1;
            SetNeutralPressure(peakPressure);
            testObserver?.DataReady(testIndex);
        }

        private void SetNeutralPressure(double peakPressure)
        {
            if (double.IsNaN(peakPressure))
            {
                return;
            }
            if (earSide == EarSide.Left)
            {
                LogicManager.Instance().NeutralTympLeft = peakPressure;
            }
            else
            {
                LogicManager.Instance().NeutralTympRight = peakPressure;
            }
        }

        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            earSide = eSide;
            if (testData != null)
            {
                StartNewLine();
            }
        }

        #endregion

        #region manual control

        /// <summary>
        /// Starts manual control: the pressure follows the operator, and points are kept while
        /// recording. An ear without a line yet gets an empty one to show the live points on; the
        /// first recording fills it, and it goes again when manual control ends with it empty.
        /// </summary>
        public override void RunManualTest()
        {
            if (hardware == null || testSettings == null)
            {
                return;
            }
            stopped = false;
            isRecording = false;
            manualMeas = hardware.CreateMeasurement<IManualTympMeasurement>();
            measurement = manualMeas;
            if (manualMeas == null)
            {
                return;
            }
            manualMeas.NewMeasurement += HwMeas_NewMeasurement;
            manualMeas.PressureMeasurement += HwMeas_PressureMeasurement;
            manualMeas.EndMeasurement += ManualMeas_EndMeasurement;
            manualMeas.ProbeFrequency = testSettings.ProbeToneFrequency;
            manualMeas.StimulusLevel = GetStimulusLevel(testSettings.ProbeToneFrequency);
            manualMeas.MinPressure = testSettings.ManualModeMinPressure;
            manualMeas.MaxPressure = testSettings.ManualModeMaxPressure;
            manualMeas.PumpSpeed = ConvertPumpSpeedToHWEnum(testSettings.PumpSpeed);
            manualMeas.ForcedStart = ForcedStart;
            desiredManualPressure = 0;
            manualMeas.DesiredPressure = 0;
            if (testData != null && testData.GetTestDataLine(earSide) == null)
            {
                StartNewLine();
            }
            StartSweep();
        }

        public override void StopManualTest()
        {
            stopped = true;
            if (isRecording)
            {
                FinishRecording();
            }
            if (manualMeas != null && manualMeas.Running)
            {
                manualMeas.Stop();
            }
            if (testDataLine != null && testDataLine.ResultData.GetCount() == 0)
            {
                testData?.Remove(testDataLine);
                testDataLine = null;
            }
        }

        private void ManualMeas_EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
            }
            testObserver?.TestDone(testIndex, 0);
        }

        /// <summary>
        /// A manual step: the pressure to go to (kept within the manual range of the settings), and
        /// the start (a new line) or the end of a recording. A step that starts or ends a
        /// recording (the record and stop buttons) leaves the pressure where it is.
        /// </summary>
        public override void SetManualTestInfo(object obj)
        {
            if (!(obj is ManualTympTestInfo info) || testSettings == null)
            {
                return;
            }
            double pressure = Math.Max(testSettings.ManualModeMinPressure, Math.Min(testSettings.ManualModeMaxPressure, info.desiredPressure));
            if (info.isRecording == isRecording)
            {
                desiredManualPressure = pressure;
            }
            if (manualMeas != null)
            {
                manualMeas.DesiredPressure = desiredManualPressure;
            }
            if (info.isRecording && !isRecording)
            {
                if (testDataLine == null || testDataLine.earSide != earSide || (info.clearData && testDataLine.ResultData.GetCount() > 0))
                {
                    StartNewLine();
                }
                isRecording = true;
            }
            else if (!info.isRecording && isRecording)
            {
                FinishRecording();
            }
        }

        private void FinishRecording()
        {
            isRecording = false;
            TympanometryTestDataLine line = testDataLine;
            if (line == null)
            {
                return;
            }
            lock (lockObject)
            {
                FindPeak(line.ResultData.DataList, out double peakPressure, out double peakCompliance);
                line.PeakPressure = peakPressure;
                line.PeakCompliance = peakCompliance;
            }
            SetNeutralPressure(line.PeakPressure);
        }

        /// <summary>
        /// The peak of a tympanogram: the pressure of the highest admittance, and its height above
        /// the admittance at the highest pressure measured (the ear canal). Of equal highest
        /// points the first wins. NaN for both without points.
        /// </summary>
        public static void FindPeak(IList<XYPoint> points, out double peakPressure, out double peakCompliance)
        {
            peakPressure = double.NaN;
            peakCompliance = double.NaN;
            if (points == null || points.Count == 0)
            {
                return;
            }
            XYPoint peak = points[0];
            XYPoint canal = points[0];
            foreach (XYPoint point in points)
            {
                if (point.Y > peak.Y)
                {
                    peak = point;
                }
                if (point.X > canal.X)
                {
                    canal = point;
                }
            }
            peakPressure = peak.X;
            peakCompliance = peak.Y - canal.Y;
        }

        #endregion
    }
}
