/*
 * Runs a wideband tympanometry measurement on the instrument and turns its streamed events into a
 * result matrix held by the test data. InitTest creates the hardware measurement and subscribes
 * the handlers, and SetTestSettings must come first because InitMeasurement, RunTest and several
 * handlers read testSettings. Each RunTest deselects earlier results for the current ear and
 * appends a fresh WideBandTympTestDataMatrix. It then reconfigures and starts the hardware, and
 * each event handler writes into LastResultData() while holding lockObject. On a successful end
 * the data is cleaned, smoothed and analysed, the observer is told the test is done, and a
 * MATLAB-style .m research file may be written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralHardware.Impedance;
using ImpCommon;
using System.Runtime.CompilerServices;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Test subclass for the wideband tympanometry test type. The inherited fields it uses are
    /// hardware, measurement, testData, testObserver, earSide, testIndex, subIndex and ForcedStart.
    /// </summary>
    public class WideBandTympanometryTest : Test
    {
        /// <summary>
        /// Typed reference to the same object that CreateMeasurement also stores in the inherited
        /// measurement field. It gives access to the WBT-specific properties and events. It stays
        /// null until CreateMeasurement runs with hardware present, and while it is null
        /// InitMeasurement does nothing.
        /// </summary>
        private IWideBandTympMeasurement hwMeas;

        /// <summary>
        /// Settings cast in SetTestSettings. InitMeasurement, InitHardwareMeasurements,
        /// hwMeas_NewTympValues, SaveResearchData and RunTest dereference it, so it must be set
        /// before any of them runs.
        /// </summary>
        private ZALNERO.Titan.Suite.Impedance.Settings.WBT.WideBandTympanometrySettings testSettings;

        /// <summary>
        /// Serialises access to testData and its last result matrix between the hardware event
        /// handlers and RunTest, SetTestData and Stop.
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// Used only by SaveResearchData. Its Frequencies array becomes the REFLECTANCE_FREQUENCIES
        /// row, and its two filter methods reduce the stored reflectance and Z0 calibration data
        /// before they are written.
        /// </summary>
        private readonly ReflectanceOctaveFIlter reflectanceOctaveFilter = new ReflectanceOctaveFIlter();

        /// <summary>
        /// When true, hwMeas_NewMeasurement skips its DataReady notification.
        /// </summary>
        private bool suspendUpdate;

        /// <summary>
        /// When true, SaveResearchData writes its file even when the Save3DTCurve setting is off or
        /// the research license is missing.
        /// </summary>
        public bool SaveForUnitTest { get; set; }

        /// <summary>
        /// testType identifies this test to the base class and the rest of the suite.
        /// </summary>
        public WideBandTympanometryTest()
        {
            testType = TestType.WideBandTympanometry;
        }

        
        /// <summary>
        /// The order matters: CreateMeasurement must create hwMeas before InitMeasurement can
        /// configure it. Without hardware, both calls do nothing.
        /// </summary>
        public override void InitTest()
        {
            CreateMeasurement();
            InitMeasurement();
        }

        
        /// <summary>
        /// Copies the settings, the client age category and the license state onto hwMeas. It runs
        /// from InitTest and again at every RunTest, so changes made between runs reach the
        /// hardware before it starts. It also clears the stored neutral pressure for the current
        /// ear; hwMeas_NewWBTDataValues later refills it.
        /// </summary>
        private void InitMeasurement()
        {
            if (hwMeas != null)
            {
                // All four normative box limits come from the 226 Hz box settings, whatever
                // tympanogram frequency is chosen.
                hwMeas.MaxComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxVolume;
                hwMeas.MaxPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxPressure;
                hwMeas.MinComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinVolume;
                hwMeas.MinPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinPRessure;
                // Octave resolution is fixed to Eighth and is not taken from the settings.
                hwMeas.OctaveResolution = ZALNERO.Common.GeneralHardware.Impedance.WBT.OctaveResolution.Eighth;
                hwMeas.PostMeasurementPressure = 0;
                // After the sweep the pressure is set to 0 with automatic reset.
                hwMeas.PostMeasurementpressureMode = ZALNERO.Common.GeneralHardware.Impedance.WBT.PostMeasurementPressureMode.AutoReset;
                hwMeas.PumpSpeed = ConvertPumpSpeed(testSettings.PumpSpeed);
                hwMeas.SaveCurve = testSettings.Save3DTCurve;
                hwMeas.StartPressure = testSettings.StartPressure;
                hwMeas.StopPressure = testSettings.StopPressure;
                // FrequencyFirstTymp is mapped through ConvertTympFrequency, so Comfort resolves
                // here to 1 kHz or 2 kHz by age category.
                hwMeas.TympFrequency = ConvertTympFrequency(testSettings.FrequencyFirstTymp);

                hwMeas.ForcedStart = ForcedStart;
                ZALNERO.Titan.Suite.Impedance.Enums.AgeCategory  AgeCategory = LogicManager.Instance().GetClientAgeCategory();
                // Child, Early and Plus all map to the hardware's Child age; every other category
                // maps to Adult. ConvertTympFrequency and InitHardwareMeasurements repeat this
                // same grouping.
                if (AgeCategory == AgeCategory.Child || AgeCategory == AgeCategory.Early|| AgeCategory == AgeCategory.Plus)
                {
                    hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Child;
                }
                else
                {
                    hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Adult;
                }
                // This check decides the final SaveCurve value. Save3DTCurve reaches the hardware
                // only when a ResearchLocation license exists; otherwise curve saving is off.
                if (LicenseHolder.Instance().HasLicense(TestType.ResearchLocation))
                {
                    hwMeas.SaveCurve = testSettings.Save3DTCurve;
                }
                else
                {
                    hwMeas.SaveCurve = false;
                }
                // Each run starts at sub-test 0, and RunTest reports that index to the observer.
                subIndex = 0;
                // Only the ear being tested is reset to 0. If earSide is neither left nor right,
                // neither value changes.
                if (earSide == EarSide.EarSideRight)
                {
                    LogicManager.Instance().NeutralTympRight = 0;
                }
                if (earSide == EarSide.EarSideLeft)
                {
                    LogicManager.Instance().NeutralTympLeft = 0;
                }
            }
        }

        
        /// <summary>
        /// Builds a separate, fully configured measurement for the caller and returns it as a
        /// one-element list. The object is not stored in hwMeas and no event handlers are attached
        /// to it. Unlike InitMeasurement, it sets AutoStart from AutoRun and leaves SaveCurve and
        /// ForcedStart unset. It also leaves the neutral pressures alone. It returns null when no
        /// hardware is attached.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (hardware != null)
            {
                List<IMeasurement> list = new List<IMeasurement>();
                IWideBandTympMeasurement wideBandTympMeasurement = hardware.CreateMeasurement<IWideBandTympMeasurement>();
                wideBandTympMeasurement.MaxComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxVolume;
                wideBandTympMeasurement.MaxPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxPressure;
                wideBandTympMeasurement.MinComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinVolume;
                wideBandTympMeasurement.MinPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinPRessure;
                wideBandTympMeasurement.OctaveResolution = ZALNERO.Common.GeneralHardware.Impedance.WBT.OctaveResolution.Eighth;
                wideBandTympMeasurement.PostMeasurementPressure = 0;
                wideBandTympMeasurement.PostMeasurementpressureMode = ZALNERO.Common.GeneralHardware.Impedance.WBT.PostMeasurementPressureMode.AutoReset;
                wideBandTympMeasurement.PumpSpeed = ConvertPumpSpeed(testSettings.PumpSpeed);
                wideBandTympMeasurement.StartPressure = testSettings.StartPressure;
                wideBandTympMeasurement.StopPressure = testSettings.StopPressure;
                wideBandTympMeasurement.TympFrequency = ConvertTympFrequency(testSettings.FrequencyFirstTymp);
                wideBandTympMeasurement.AutoStart = testSettings.AutoRun;
                ZALNERO.Titan.Suite.Impedance.Enums.AgeCategory AgeCategory = LogicManager.Instance().GetClientAgeCategory();
                if (AgeCategory == AgeCategory.Child || AgeCategory == AgeCategory.Early || AgeCategory == AgeCategory.Plus)
                {
                    wideBandTympMeasurement.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Child;
                }
                else
                {
                    wideBandTympMeasurement.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Adult;
                }
                subIndex = 0;
                list.Add(wideBandTympMeasurement);
                return list;
            }
            return null;
        }

        
        /// <summary>
        /// Maps the settings enum to the hardware frequency enum. Comfort picks a frequency from
        /// the client age category: a Child, Early or Plus client gets 2 kHz and any other client
        /// gets 1 kHz. An unlisted value returns default(WideBandTympFrequency), the enum member
        /// whose value is zero.
        /// </summary>
        private WideBandTympFrequency ConvertTympFrequency(ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency tympFrequency)
        {
            switch (tympFrequency)
            {
                case ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq226:
                    return WideBandTympFrequency.Hz226;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq678:
                    return WideBandTympFrequency.Hz678;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq800:
                    return WideBandTympFrequency.Hz800;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq1000:
                    return WideBandTympFrequency.Hz1k;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Freq2000:
                    return WideBandTympFrequency.Hz2k;
                case ZALNERO.Titan.Suite.Impedance.Enums.WBTSingleTympFrequency.Comfort:
                    {
                        ZALNERO.Titan.Suite.Impedance.Enums.AgeCategory AgeCategory = LogicManager.Instance().GetClientAgeCategory();
                        if (AgeCategory == AgeCategory.Child || AgeCategory == AgeCategory.Early || AgeCategory == AgeCategory.Plus)
                        {
                            return WideBandTympFrequency.Hz2k;
                        }
                        return WideBandTympFrequency.Hz1k;
                    }
                default:
                    return default(WideBandTympFrequency);
            }
        }

        
        /// <summary>
        /// Maps the four pump speeds one to one. Any other value falls back to SlowSpeed.
        /// </summary>
        private TympPumpSpeed ConvertPumpSpeed(ZALNERO.Titan.Suite.Impedance.Enums.PumpSpeed pumpSpeed)
        {
            switch (pumpSpeed)
            {
                case ZALNERO.Titan.Suite.Impedance.Enums.PumpSpeed.FastestSpeed:
                    return TympPumpSpeed.FastestSpeed;
                case ZALNERO.Titan.Suite.Impedance.Enums.PumpSpeed.FastSpeed:
                    return TympPumpSpeed.FastSpeed;
                case ZALNERO.Titan.Suite.Impedance.Enums.PumpSpeed.SlowSpeed:
                    return TympPumpSpeed.SlowSpeed;
                case ZALNERO.Titan.Suite.Impedance.Enums.PumpSpeed.SlowestSpeed:
                    return TympPumpSpeed.SlowestSpeed;
                default:
                    return TympPumpSpeed.SlowSpeed;
            }
        }

       
        /// <summary>
        /// Creates the hardware measurement and stores it in both hwMeas and the base measurement
        /// field. RunTest and Stop therefore act, through measurement, on the same object whose
        /// events are handled here. Each call creates a new object and replaces both references.
        /// </summary>
        private void CreateMeasurement()
        {
            if (hardware != null)
            {
                hwMeas = hardware.CreateMeasurement<IWideBandTympMeasurement>();
                measurement = hwMeas;
                // These ten subscriptions are the only route by which measured data enters
                // testData. Each handler writes into whichever result matrix RunTest appended
                // last.
                hwMeas.NewMeasurement += hwMeas_NewMeasurement;
                hwMeas.NewTympValues += hwMeas_NewTympValues;
                hwMeas.EndMeasurement += hwMeas_EndMeasurement;
                hwMeas.EarVolume += hwMeas_EarVolume;
                hwMeas.ClearData += hwMeas_ClearData;
                hwMeas.NewWBTDataValues += hwMeas_NewWBTDataValues;
                hwMeas.NewReflectanceData += HwMeas_NewReflectanceData;
                hwMeas.NewZcCalData += HwMeas_NewZcCalData;
                hwMeas.NewRawClick += hwMeas_NewRawClick;
                hwMeas.NewCalibrationClickData += hwMeas_NewCalibrationClickData;
            }
        }

        /// <summary>
        /// Appends one pressure step's reflectance list to ReflectanceData. The entries accumulate
        /// for the whole run, and SaveResearchData octave-filters them into one output row per
        /// entry.
        /// </summary>
        private void HwMeas_NewReflectanceData(List<Tuple<double, double>> singlePressureReflectance)
        {
            if (testData == null)
            {
                // Events that arrive before SetTestData are dropped.
                return;
            }
            lock (lockObject)
            {
                ((WideBandTympanometryTestData)testData).LastResultData().ReflectanceData.Add(singlePressureReflectance);
            }
        }

        /// <summary>
        /// Replaces ZcCalData rather than appending to it, so only the last calibration set
        /// received during a run is kept and saved.
        /// </summary>
        private void HwMeas_NewZcCalData(List<Tuple<double, double>> zcCalData)
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                ((WideBandTympanometryTestData)testData).LastResultData().ZcCalData = zcCalData;
            }
        }

        /// <summary>
        /// Stores the raw click together with its pressure. SaveResearchData writes them as the
        /// matching RAW_PRESSURE and RAW_CLICK arrays.
        /// </summary>
        private void hwMeas_NewRawClick(int[] click, int pressure)
        {
            if (testData != null)
            {
                lock (lockObject)
                {
                    ((WideBandTympanometryTestData)testData).LastResultData().AddRawClick(click, pressure);
                }
            }
        }

        /// <summary>
        /// Records the probe serial number, firmware version and hardware version, plus the tube
        /// diameter for the given tube size. Every click sample is then added under its long or
        /// short, large or small key. SaveResearchData writes a large or small pair only when that
        /// diameter's long list holds exactly 2048 values.
        /// </summary>
        private void hwMeas_NewCalibrationClickData(int[] clickData, bool largeDiameter, bool longTube, float tubeDiameter, int probeSN, short hwVersion, short fwVersion)
        {
            if (testData != null)
            {
                lock (lockObject)
                {
                    WideBandTympanometryTestData widebandTestData = (WideBandTympanometryTestData)testData;
                    widebandTestData.LastResultData().ProbeSN = probeSN;
                    widebandTestData.LastResultData().FwVersion = fwVersion;
                    widebandTestData.LastResultData().HwVersion = hwVersion;
                    // Only the diameter slot named by largeDiameter is updated, so a large and a
                    // small calibration event are both needed to fill both slots.
                    if (largeDiameter)
                    {
                        widebandTestData.LastResultData().LargeTubeDiameter = tubeDiameter;
                    }
                    else
                    {
                        widebandTestData.LastResultData().SmallTubeDiameter = tubeDiameter;
                    }
                    // Samples are appended one by one. Repeated events for the same key would
                    // therefore make that list grow beyond the length of a single click.
                    foreach (int value in clickData)
                    {
                        widebandTestData.LastResultData().AddCalibrationClickValue(value, longTube, largeDiameter);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the summary values for the current result. When the volume is valid, the
        /// absorbance peak pressure also becomes the neutral pressure of the ear under test. For
        /// example, a left ear with validvolume true and a peak pressure of -25 sets
        /// NeutralTympLeft to -25.
        /// </summary>
        private void hwMeas_NewWBTDataValues(int resonanceFrequency, double earVolume, int absorbancePeakPressure, bool validvolume)
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                WideBandTympanometryTestData widebandTestData = (WideBandTympanometryTestData)testData;
                // This local and the LastResultData() calls below all refer to the same matrix, so
                // SetVolume and the IsValidVolume assignment both store the validity flag.
                WideBandTympTestDataMatrix wideBandTympTestDataMatrix = widebandTestData.LastResultData();
                widebandTestData.LastResultData().SetVolume(earVolume, validvolume);
                widebandTestData.LastResultData().ResonanceFrequency = resonanceFrequency;
                widebandTestData.LastResultData().PeakPressure = absorbancePeakPressure;
                wideBandTympTestDataMatrix.IsValidVolume = validvolume;
                if (validvolume)
                {
                    // Any side other than left writes to the right-ear value.
                    if (earSide == EarSide.EarSideLeft)
                    {
                        LogicManager.Instance().NeutralTympLeft = absorbancePeakPressure;
                    }
                    else
                    {
                        LogicManager.Instance().NeutralTympRight = absorbancePeakPressure;
                    }
                }
            }
        }

        /// <summary>
        /// Sends one frequency's tympanogram analysis into its slot in the result matrix, chosen by
        /// data.TympFrequency. The values 226, 678, 800 and 1000 select the matching
        /// fixed-frequency slots, and 123456 selects the resonance-frequency slot. Any other value
        /// is ignored.
        /// </summary>
        private void hwMeas_NewTympValues(WideBandTymp3DtValues data)
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                WideBandTympTestDataMatrix wideBandTympTestDataMatrix = ((WideBandTympanometryTestData)testData).LastResultData();
                if (data.TympFrequency == 226u)
                {
                    // The gradient type comes from the current settings, not from the hardware.
                    // SaveResearchData later uses it to choose between writing PressureGradient
                    // and VolumeGradient.
                    wideBandTympTestDataMatrix.WbtValues226Hz.Gradient = testSettings.Gradient;
                    wideBandTympTestDataMatrix.WbtValues226Hz.Compliance = data.Compliance;
                    wideBandTympTestDataMatrix.WbtValues226Hz.VolumeGradient = data.GradientVolume;
                    wideBandTympTestDataMatrix.WbtValues226Hz.PressureGradient = data.GradientPressure;
                    wideBandTympTestDataMatrix.WbtValues226Hz.TympPeakPressure = data.PeakPressure;
                    wideBandTympTestDataMatrix.WbtValues226Hz.RatioGradient = data.GradientRatio;
                }
                else if (data.TympFrequency == 678u)
                {
                    wideBandTympTestDataMatrix.WbtValues678Hz.Gradient = testSettings.Gradient;
                    wideBandTympTestDataMatrix.WbtValues678Hz.Compliance = data.Compliance;
                    wideBandTympTestDataMatrix.WbtValues678Hz.VolumeGradient = data.GradientVolume;
                    wideBandTympTestDataMatrix.WbtValues678Hz.PressureGradient = data.GradientPressure;
                    wideBandTympTestDataMatrix.WbtValues678Hz.TympPeakPressure = data.PeakPressure;
                    wideBandTympTestDataMatrix.WbtValues678Hz.RatioGradient = data.GradientRatio;
                }
                else if (data.TympFrequency == 800u)
                {
                    wideBandTympTestDataMatrix.WbtValues800Hz.Gradient = testSettings.Gradient;
                    wideBandTympTestDataMatrix.WbtValues800Hz.Compliance = data.Compliance;
                    wideBandTympTestDataMatrix.WbtValues800Hz.VolumeGradient = data.GradientVolume;
                    wideBandTympTestDataMatrix.WbtValues800Hz.PressureGradient = data.GradientPressure;
                    wideBandTympTestDataMatrix.WbtValues800Hz.TympPeakPressure = data.PeakPressure;
                    wideBandTympTestDataMatrix.WbtValues800Hz.RatioGradient = data.GradientRatio;
                }
                else if (data.TympFrequency == 1000u)
                {
                    wideBandTympTestDataMatrix.WbtValues1000Hz.Gradient = testSettings.Gradient;
                    wideBandTympTestDataMatrix.WbtValues1000Hz.Compliance = data.Compliance;
                    wideBandTympTestDataMatrix.WbtValues1000Hz.VolumeGradient = data.GradientVolume;
                    wideBandTympTestDataMatrix.WbtValues1000Hz.PressureGradient = data.GradientPressure;
                    wideBandTympTestDataMatrix.WbtValues1000Hz.TympPeakPressure = data.PeakPressure;
                    wideBandTympTestDataMatrix.WbtValues1000Hz.RatioGradient = data.GradientRatio;
                }
                else if (data.TympFrequency == 123456u)
                {
                    wideBandTympTestDataMatrix.WbtValuesResonanceFrequency.Gradient = testSettings.Gradient;
                    wideBandTympTestDataMatrix.WbtValuesResonanceFrequency.Compliance = data.Compliance;
                    wideBandTympTestDataMatrix.WbtValuesResonanceFrequency.VolumeGradient = data.GradientVolume;
                    wideBandTympTestDataMatrix.WbtValuesResonanceFrequency.PressureGradient = data.GradientPressure;
                    wideBandTympTestDataMatrix.WbtValuesResonanceFrequency.TympPeakPressure = data.PeakPressure;
                    wideBandTympTestDataMatrix.WbtValuesResonanceFrequency.RatioGradient = data.GradientRatio;
                }
            }
        }

        /// <summary>
        /// Empties the last result and sends DataReady(0) at once so the display shows the cleared
        /// state. The notification is sent while the lock is still held.
        /// </summary>
        private void hwMeas_ClearData()
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                ((WideBandTympanometryTestData)testData).LastResultData().ClearData();
                testObserver.DataReady(0);
            }
        }

        /// <summary>
        /// Volume updates go through SetVolume, the same call that hwMeas_NewWBTDataValues uses, so
        /// whichever event arrives later sets the stored volume.
        /// </summary>
        private void hwMeas_EarVolume(double volume, bool valid)
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                ((WideBandTympanometryTestData)testData).LastResultData().SetVolume(volume, valid);
            }
        }

        /// <summary>
        /// A nonzero error code is only reported. No post-processing, TestDone or file save
        /// follows, and the result keeps its raw, unsmoothed data.
        /// </summary>
        private void hwMeas_EndMeasurement(int errorCode)
        {
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode);
                return;
            }
            lock (lockObject)
            {
                WideBandTympanometryTestData widebandTestData = (WideBandTympanometryTestData)testData;
                // Invalid pressures are removed before smoothing so that they cannot leak into
                // neighbouring points. The analysis then runs on the smoothed data.
                widebandTestData.LastResultData().RemoveInvalidPressures();
                widebandTestData.LastResultData().Smooth();
                // The matrix is first copied into a local because C# cannot pass a method's return
                // value by ref. CalculateAll receives the arguments 500 and 2000.
                var wide = widebandTestData.LastResultData();
                SCDTools.CalculateAll(ref wide, 500, 2000);
                widebandTestData.LastResultData().ReflectanceMaxFrequency = ImpConstants.FlexTympMaxFrequency;
                // Observers hear that the test is done before the research file is written. The
                // save then runs while the lock is still held, so handlers wait until it finishes.
                testObserver.TestDone(testIndex, subIndex);
                SaveResearchData();
            }
        }

        /// <summary>
        /// Adds one pressure step's values at all frequencies, the absorbance data and the bulk
        /// flag to the last result. Each step also stamps the current client age category.
        /// </summary>
        private void hwMeas_NewMeasurement(WideBandTympSinglePressure data)
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                WideBandTympanometryTestData widebandTestData = (WideBandTympanometryTestData)testData;

                widebandTestData.LastResultData().AddNewData(data.Pressure,
                    data.Compliance226Hz,
                    data.Compliance678Hz,
                    data.Compliance800Hz,
                    data.Compliance1000Hz,
                    data.ComplianceResonanceFrequency,
                    data.Phase226Hz,
                    data.Phase678Hz,
                    data.Phase800Hz,
                    data.Phase1000Hz,
                    data.PhaseResonanceFrequency,
                    data.Absorbance226_2k,
                    data.Absorbance795_2k,
                    data.Frequencies,
                    data.Absorbances,
                    data.BulkData,
                    false);
                widebandTestData.LastResultData().AgeCategory = LogicManager.Instance().GetClientAgeCategory();
            }
            // The observer is notified outside the lock. It is skipped for bulk data, so a bulk
            // transfer does not trigger one redraw per point, and also while suspendUpdate is set.
            if (!suspendUpdate && !data.BulkData)
            {
                testObserver.DataReady(0);
            }
        }

        /// <summary>
        /// Writes the last result as a MATLAB-style .m script. Every line assigns one field of a
        /// struct named after the file, for example WB3DT_stamp.PRESSURE = [ ... ];.
        /// </summary>
        private void SaveResearchData()
        {
            // Continues only if SaveForUnitTest is true, or if Save3DTCurve is on and a
            // ResearchLocation license exists. For example, Save3DTCurve on without the license
            // returns here unless SaveForUnitTest is set.
            if (!SaveForUnitTest && (!testSettings.Save3DTCurve || !LicenseHolder.Instance().HasLicense(TestType.ResearchLocation)))
            {
                return;
            }
            string folderPath = testSettings.SaveDirectory;
            // The directory is created before the empty-data check, so it can exist even when no
            // file is written.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            WideBandTympTestDataMatrix resultData = ((WideBandTympanometryTestData)testData).LastResultData();
            // A result with no pressure points produces no file.
            if (resultData.Pressures.Count == 0)
            {
                return;
            }
            DateTime now = DateTime.Now;
            // Each part of the stamp below 10 gets a leading zero, so month 3 becomes "03". The
            // stamp reads year_MM_dd__HH_mm_ss, which makes file names sort by time.
            string month = (now.Month < 10) ? ("0" + now.Month) : now.Month.ToString();
            string hour = (now.Hour < 10) ? ("0" + now.Hour) : now.Hour.ToString();
            string day = (now.Day < 10) ? ("0" + now.Day) : now.Day.ToString();
            string minute = (now.Minute < 10) ? ("0" + now.Minute) : now.Minute.ToString();
            string second = (now.Second < 10) ? ("0" + now.Second) : now.Second.ToString();
            string date = now.Year + "_" + month + "_" + day + "__" + hour + "_" + minute + "_" + second;
            date = date.Replace(':', '_');
            date = date.Replace('-', '_');
            date = date.Replace('\\', '_');
            string fileName = "WB3DT_" + date;
            // The path is SaveDirectory + "\File_WB3DT_<stamp>.m". With append false, an existing
            // file of the same name is overwritten.
            using (StreamWriter stream = new StreamWriter(folderPath + "\\File_" + fileName + ".m", append: false))
            {
                // en-US formatting keeps '.' as the decimal separator on any system culture, so
                // the numbers remain valid script literals.
                CultureInfo ci = new CultureInfo("en-US");
                int i;
                int j;
                int numPressures = resultData.Pressures.Count;
                int numFrequencies = resultData.Frequencies.Count;
                // An unset suite version is written as an empty string literal.
                stream.WriteLine(fileName + ".SOFTWARE_VERSION = '" + ((ImpDefaultValues.SuiteVersion != null) ? ImpDefaultValues.SuiteVersion.ToString() : "") + "';");
                // The client's birth date and current age are written as separate numeric fields.
                Age age = LogicManager.Instance().GetClientAge();
                stream.WriteLine(fileName + ".CLIENT_BIRTH_YEAR = " + age.DateOfBirth.Year + ";");
                stream.WriteLine(fileName + ".CLIENT_BIRTH_MONTH = " + age.DateOfBirth.Month + ";");
                stream.WriteLine(fileName + ".CLIENT_BIRTH_DAY = " + age.DateOfBirth.Day + ";");
                stream.WriteLine(fileName + ".CLIENT_AGE_YEAR = " + age.Year + ";");
                stream.WriteLine(fileName + ".CLIENT_AGE_MONTH = " + age.Month + ";");
                stream.WriteLine(fileName + ".CLIENT_AGE_DAY = " + age.Day + ";");
                stream.WriteLine(fileName + ".SELECTED_AGE_CATEGORY = '" + LogicManager.Instance().GetClientAgeCategory().ToString() + "';");
                stream.WriteLine(fileName + ".EAR_SIDE = '" + resultData.EarSide.ToString() + "';");
                // Vectors are written as n-1 values, each followed by ", ", and then the last
                // value with "];". Pressures [-200, 0, 100] become "[-200, 0, 100];". Pressures
                // use the plain culture format, while most later values use fixed decimals.
                stream.Write(fileName + ".PRESSURE = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Pressures[i].ToString(ci) + ", ");
                }
                if (numPressures > 0)
                {
                    stream.Write(resultData.Pressures[numPressures - 1].ToString(ci) + "];\n");
                }
                // ABSORBANCE is a matrix with one row per pressure and one column per frequency,
                // written to three decimals. Two pressures and two frequencies give "[[a, b],
                // \n[c, d]\n];". The whole block is left out when there are no frequencies.
                if (numFrequencies > 0)
                {
                    stream.Write(fileName + ".FREQ = [");
                    for (i = 0; i < numFrequencies - 1; i++)
                    {
                        stream.Write(resultData.Frequencies[i].ToString("F2", ci) + ", ");
                    }
                    stream.Write(resultData.Frequencies[numFrequencies - 1].ToString("F2", ci) + "];\n");
                    stream.Write(fileName + ".ABSORBANCE = [");
                    for (i = 0; i < numPressures; i++)
                    {
                        stream.Write("[");
                        for (j = 0; j < numFrequencies - 1; j++)
                        {
                            stream.Write(resultData.Absorbances[i][j].ToString("F3", ci) + ", ");
                        }
                        if (i == numPressures - 1)
                        {
                            stream.Write(resultData.Absorbances[i][numFrequencies - 1].ToString("F3", ci) + "]\n");
                        }
                        else
                        {
                            stream.Write(resultData.Absorbances[i][numFrequencies - 1].ToString("F3", ci) + "], \n");
                        }
                    }
                    stream.Write("];\n");
                }
                // The summary values set by hwMeas_NewWBTDataValues and hwMeas_EarVolume are
                // written next.
                stream.WriteLine(fileName + ".EQUIVALENT_EAR_VOLUME = " + resultData.EarVolume.ToString(ci) + ";");
                stream.WriteLine(fileName + ".RESONANCE_FREQUENCY = " + resultData.ResonanceFrequency.ToString(ci) + ";");
                stream.WriteLine(fileName + ".PEAK_PRESSURE = " + resultData.PeakPressure.ToString(ci) + ";");
                // The per-pressure compliance and phase vectors below are indexed up to
                // numPressures - 1. Each must therefore hold at least as many entries as
                // Pressures.
                stream.Write(fileName + ".TYMP_Y_226_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Compliance226Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Compliance226Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.Write(fileName + ".TYMP_PHASE_226_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Phase226Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Phase226Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.WriteLine(fileName + ".COMPLIANCE_226_Hz = " + resultData.WbtValues226Hz.Compliance.ToString(ci) + ";");
                // The gradient type is written as text, and the single GRADIENT value after it is
                // the pressure gradient or the volume gradient to match that type. The same
                // pattern repeats for 678 Hz, 800 Hz, 1000 Hz, the resonance frequency and
                // absorbance.
                stream.WriteLine(fileName + ".GRADIENT_TYPE_226_Hz = '" + resultData.WbtValues226Hz.Gradient.ToString() + "';");
                if (resultData.WbtValues226Hz.Gradient == Gradient.PressureGradient)
                {
                    stream.WriteLine(fileName + ".GRADIENT_226_Hz = " + resultData.WbtValues226Hz.PressureGradient.ToString(ci) + ";");
                }
                else
                {
                    stream.WriteLine(fileName + ".GRADIENT_226_Hz = " + resultData.WbtValues226Hz.VolumeGradient.ToString(ci) + ";");
                }
                stream.WriteLine(fileName + ".PEAK_PRESSURE_226_Hz = " + resultData.WbtValues226Hz.TympPeakPressure.ToString(ci) + ";");
                stream.WriteLine(fileName + ".VOLUME_226_Hz = " + resultData.WbtValues226Hz.Volume.ToString(ci) + ";");
                stream.Write(fileName + ".TYMP_Y_678_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Compliance678Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Compliance678Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.Write(fileName + ".TYMP_PHASE_678_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Phase678Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Phase678Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.WriteLine(fileName + ".COMPLIANCE_678_Hz = " + resultData.WbtValues678Hz.Compliance.ToString(ci) + ";");
                stream.WriteLine(fileName + ".GRADIENT_TYPE_678_Hz = '" + resultData.WbtValues678Hz.Gradient.ToString() + "';");
                if (resultData.WbtValues678Hz.Gradient == Gradient.PressureGradient)
                {
                    stream.WriteLine(fileName + ".GRADIENT_678_Hz = " + resultData.WbtValues678Hz.PressureGradient.ToString(ci) + ";");
                }
                else
                {
                    stream.WriteLine(fileName + ".GRADIENT_678_Hz = " + resultData.WbtValues678Hz.VolumeGradient.ToString(ci) + ";");
                }
                stream.WriteLine(fileName + ".PEAK_PRESSURE_678_Hz = " + resultData.WbtValues678Hz.TympPeakPressure.ToString(ci) + ";");
                stream.WriteLine(fileName + ".VOLUME_678_Hz = " + resultData.WbtValues678Hz.Volume.ToString(ci) + ";");
                stream.Write(fileName + ".TYMP_Y_800_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Compliance800Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Compliance800Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.Write(fileName + ".TYMP_PHASE_800_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Phase800Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Phase800Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.WriteLine(fileName + ".COMPLIANCE_800_Hz = " + resultData.WbtValues800Hz.Compliance.ToString(ci) + ";");
                stream.WriteLine(fileName + ".GRADIENT_TYPE_800_Hz = '" + resultData.WbtValues800Hz.Gradient.ToString() + "';");
                if (resultData.WbtValues800Hz.Gradient == Gradient.PressureGradient)
                {
                    stream.WriteLine(fileName + ".GRADIENT_800_Hz = " + resultData.WbtValues800Hz.PressureGradient.ToString(ci) + ";");
                }
                else
                {
                    stream.WriteLine(fileName + ".GRADIENT_800_Hz = " + resultData.WbtValues800Hz.VolumeGradient.ToString(ci) + ";");
                }
                stream.WriteLine(fileName + ".PEAK_PRESSURE_800_Hz = " + resultData.WbtValues800Hz.TympPeakPressure.ToString(ci) + ";");
                stream.WriteLine(fileName + ".VOLUME_800_Hz = " + resultData.WbtValues800Hz.Volume.ToString(ci) + ";");
                stream.Write(fileName + ".TYMP_Y_1000_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Compliance1000Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Compliance1000Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.Write(fileName + ".TYMP_PHASE_1000_Hz = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.Phase1000Hz[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.Phase1000Hz[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.WriteLine(fileName + ".COMPLIANCE_1000_Hz = " + resultData.WbtValues1000Hz.Compliance.ToString(ci) + ";");
                stream.WriteLine(fileName + ".GRADIENT_TYPE_1000_Hz = '" + resultData.WbtValues1000Hz.Gradient.ToString() + "';");
                if (resultData.WbtValues1000Hz.Gradient == Gradient.PressureGradient)
                {
                    stream.WriteLine(fileName + ".GRADIENT_1000_Hz = " + resultData.WbtValues1000Hz.PressureGradient.ToString(ci) + ";");
                }
                else
                {
                    stream.WriteLine(fileName + ".GRADIENT_1000_Hz = " + resultData.WbtValues1000Hz.VolumeGradient.ToString(ci) + ";");
                }
                stream.WriteLine(fileName + ".PEAK_PRESSURE_1000_Hz = " + resultData.WbtValues1000Hz.TympPeakPressure.ToString(ci) + ";");
                stream.WriteLine(fileName + ".VOLUME_1000_Hz = " + resultData.WbtValues1000Hz.Volume.ToString(ci) + ";");
                stream.Write(fileName + ".TYMP_Y_RESONANCE = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.ComplianceResonanceFrequency[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.ComplianceResonanceFrequency[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.Write(fileName + ".TYMP_PHASE_RESONANCE = [");
                for (i = 0; i < numPressures - 1; i++)
                {
                    stream.Write(resultData.PhaseResonanceFrequency[i].ToString("F3", ci) + ", ");
                }
                stream.Write(resultData.PhaseResonanceFrequency[numPressures - 1].ToString("F3", ci) + "];\n");
                stream.WriteLine(fileName + ".COMPLIANCE_RESONANCE = " + resultData.WbtValuesResonanceFrequency.Compliance.ToString(ci) + ";");
                stream.WriteLine(fileName + ".GRADIENT_TYPE_RESONANCE = '" + resultData.WbtValuesResonanceFrequency.Gradient.ToString() + "';");
                if (resultData.WbtValuesResonanceFrequency.Gradient == Gradient.PressureGradient)
                {
                    stream.WriteLine(fileName + ".GRADIENT_RESONANCE = " + resultData.WbtValuesResonanceFrequency.PressureGradient.ToString(ci) + ";");
                }
                else
                {
                    stream.WriteLine(fileName + ".GRADIENT_RESONANCE = " + resultData.WbtValuesResonanceFrequency.VolumeGradient.ToString(ci) + ";");
                }
                stream.WriteLine(fileName + ".PEAK_PRESSURE_RESONANCE = " + resultData.WbtValuesResonanceFrequency.TympPeakPressure.ToString(ci) + ";");
                stream.WriteLine(fileName + ".VOLUME_RESONANCE = " + resultData.WbtValuesResonanceFrequency.Volume.ToString(ci) + ";");
                // The absorbance block follows testSettings.AgeCategory. Child, Early and Plus use
                // the 795 Hz to 2 kHz band and the child values; every other category uses the 226
                // Hz to 2 kHz band and the adult values. Both blocks use the same field names.
                if (testSettings.AgeCategory == AgeCategory.Child || testSettings.AgeCategory == AgeCategory.Early || testSettings.AgeCategory == AgeCategory.Plus)
                {
                    stream.Write(fileName + ".TYMP_ABSORBANCE = [");
                    for (i = 0; i < numPressures - 1; i++)
                    {
                        stream.Write(resultData.Absorbance795To2K[i].ToString("F3", ci) + ", ");
                    }
                    stream.Write(resultData.Absorbance795To2K[numPressures - 1].ToString("F3", ci) + "];\n");
                    stream.WriteLine(fileName + ".COMPLIANCE_ABSORBANCE = " + resultData.WbtValuesChild.Compliance.ToString(ci) + ";");
                    stream.WriteLine(fileName + ".GRADIENT_TYPE_ABSORBANCE = '" + resultData.WbtValuesChild.Gradient.ToString() + "';");
                    if (resultData.WbtValuesChild.Gradient == Gradient.PressureGradient)
                    {
                        stream.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + resultData.WbtValuesChild.PressureGradient.ToString(ci) + ";");
                    }
                    else
                    {
                        stream.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + resultData.WbtValuesChild.VolumeGradient.ToString(ci) + ";");
                    }
                    stream.WriteLine(fileName + ".PEAK_PRESSURE_ABSORBANCE = " + resultData.WbtValuesChild.TympPeakPressure.ToString(ci) + ";");
                    stream.WriteLine(fileName + ".VOLUME_ABSORBANCE = " + resultData.WbtValuesChild.Volume.ToString(ci) + ";");
                }
                else
                {
                    stream.Write(fileName + ".TYMP_ABSORBANCE = [");
                    for (i = 0; i < numPressures - 1; i++)
                    {
                        stream.Write(resultData.Absorbance226To2K[i].ToString("F3", ci) + ", ");
                    }
                    stream.Write(resultData.Absorbance226To2K[numPressures - 1].ToString("F3", ci) + "];\n");
                    stream.WriteLine(fileName + ".COMPLIANCE_ABSORBANCE = " + resultData.WbtValuesAdult.Compliance.ToString(ci) + ";");
                    stream.WriteLine(fileName + ".GRADIENT_TYPE_ABSORBANCE = '" + resultData.WbtValuesAdult.Gradient.ToString() + "';");
                    if (resultData.WbtValuesAdult.Gradient == Gradient.PressureGradient)
                    {
                        stream.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + resultData.WbtValuesAdult.PressureGradient.ToString(ci) + ";");
                    }
                    else
                    {
                        stream.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + resultData.WbtValuesAdult.VolumeGradient.ToString(ci) + ";");
                    }
                    stream.WriteLine(fileName + ".PEAK_PRESSURE_ABSORBANCE = " + resultData.WbtValuesAdult.TympPeakPressure.ToString(ci) + ";");
                    stream.WriteLine(fileName + ".VOLUME_ABSORBANCE = " + resultData.WbtValuesAdult.Volume.ToString(ci) + ";");
                }
                // ABS_PEAK and ABS_AMBIENT hold one value per frequency, so they are sized by
                // numFrequencies rather than by the pressure count.
                stream.Write(fileName + ".ABS_PEAK = [");
                for (i = 0; i < numFrequencies - 1; i++)
                {
                    stream.Write(resultData.AbsorbancePeakPressure[i].ToString("F3", ci) + ", ");
                }
                if (numFrequencies > 0)
                {
                    stream.Write(resultData.AbsorbancePeakPressure[numFrequencies - 1].ToString("F3", ci) + "];\n");
                }
                stream.Write(fileName + ".ABS_AMBIENT = [");
                for (i = 0; i < numFrequencies - 1; i++)
                {
                    stream.Write(resultData.AbsorbanceZeroPressure[i].ToString("F3", ci) + ", ");
                }
                if (numFrequencies > 0)
                {
                    stream.Write(resultData.AbsorbanceZeroPressure[numFrequencies - 1].ToString("F3", ci) + "];\n");
                }
                // The probe and version fields come from the latest hwMeas_NewCalibrationClickData
                // event and are written whether or not calibration click arrays follow.
                stream.WriteLine(fileName + ".PROBE_SN = " + resultData.ProbeSN.ToString(ci) + ";");
                stream.WriteLine(fileName + ".FIRMWARE_VERSION = " + resultData.FwVersion.ToString(ci) + ";");
                stream.WriteLine(fileName + ".HARDWARE_VERSION = " + resultData.HwVersion.ToString(ci) + ";");
                // numPressures is reused here as the raw click count. RawPressures is indexed in
                // parallel, so it must be at least as long as RawClicks.
                numPressures = resultData.RawClicks.Count;
                if (numPressures > 0)
                {
                    stream.Write(fileName + ".RAW_PRESSURE = [");
                    for (i = 0; i < numPressures - 1; i++)
                    {
                        stream.Write(resultData.RawPressures[i].ToString("F2", ci) + ", ");
                    }
                    stream.Write(resultData.RawPressures[numPressures - 1].ToString("F2", ci) + "];\n");
                    stream.Write(fileName + ".RAW_CLICK = [");
                    // Each raw click becomes one matrix row, and its length can vary per click.
                    // Rows are separated by "], \n" and the last row ends with "]\n".
                    for (i = 0; i < numPressures; i++)
                    {
                        int clickLength = resultData.RawClicks[i].Count;
                        stream.Write("[");
                        for (j = 0; j < clickLength - 1; j++)
                        {
                            stream.Write(resultData.RawClicks[i][j].ToString("F3", ci) + ", ");
                        }
                        if (i == numPressures - 1)
                        {
                            stream.Write(resultData.RawClicks[i][clickLength - 1].ToString("F3", ci) + "]\n");
                        }
                        else
                        {
                            stream.Write(resultData.RawClicks[i][clickLength - 1].ToString("F3", ci) + "], \n");
                        } 
                    }
                    stream.Write("];\n");
                }

                // calibration click
                if (resultData.CalibrationClick(longClick: true, largeDiameter: true).Count == 2048)
                {
                    int clickCount = resultData.CalibrationClick(longClick: true, largeDiameter: true).Count;
                    stream.Write(fileName + ".CALIBRATION_CLICK_LONG_LARGE = [");
                    for (i = 0; i < clickCount - 1; i++)
                    {
                        stream.Write(resultData.CalibrationClick(longClick: true, largeDiameter: true)[i].ToString(ci) + ", ");
                    }
                    stream.Write(resultData.CalibrationClick(longClick: true, largeDiameter: true)[clickCount - 1].ToString(ci) + "];\n");
                    clickCount = resultData.CalibrationClick(longClick: false, largeDiameter: true).Count;
                    stream.Write(fileName + ".CALIBRATION_CLICK_SHORT_LARGE = [");
                    for (i = 0; i < clickCount - 1; i++)
                    {
                        stream.Write(resultData.CalibrationClick(longClick: false, largeDiameter: true)[i].ToString(ci) + ", ");
                    }
                    stream.Write(resultData.CalibrationClick(longClick: false, largeDiameter: true)[clickCount - 1].ToString(ci) + "];\n");
                }
                // Small diameter, checked the same way as the large diameter above.
                if (resultData.CalibrationClick(longClick: true, largeDiameter: false).Count == 2048)
                {
                    int clickCount = resultData.CalibrationClick(longClick: true, largeDiameter: false).Count;
                    stream.Write(fileName + ".CALIBRATION_CLICK_LONG_SMALL = [");
                    for (i = 0; i < clickCount - 1; i++)
                    {
                        stream.Write(resultData.CalibrationClick(longClick: true, largeDiameter: false)[i].ToString(ci) + ", ");
                    }
                    stream.Write(resultData.CalibrationClick(longClick: true, largeDiameter: false)[clickCount - 1].ToString(ci) + "];\n");
                    clickCount = resultData.CalibrationClick(longClick: false, largeDiameter: false).Count;
                    stream.Write(fileName + ".CALIBRATION_CLICK_SHORT_SMALL = [");
                    for (i = 0; i < clickCount - 1; i++)
                    {
                        stream.Write(resultData.CalibrationClick(longClick: false, largeDiameter: false)[i].ToString(ci) + ", ");
                    }
                    stream.Write(resultData.CalibrationClick(longClick: false, largeDiameter: false)[clickCount - 1].ToString(ci) + "];\n");
                }

                //reflectance
                stream.Write(fileName + ".REFLECTANCE_FREQUENCIES = [");
                // The header row lists the filter's fixed frequencies, comma separated without
                // spaces.
                for (i = 0; i < reflectanceOctaveFilter.Frequencies.Length; i++)
                {
                    stream.Write(reflectanceOctaveFilter.Frequencies[i].ToString(ci));
                    if (i < reflectanceOctaveFilter.Frequencies.Length - 1)
                    {
                        stream.Write(", ");
                    }
                }
                stream.Write("];\r\n");
                stream.Write(fileName + ".REFLECTANCE = [");
                // Each filtered row is a list of complex values stored as (real, imaginary)
                // tuples, one row per stored reflectance entry.
                var reflectance = reflectanceOctaveFilter.ReflectanceOctaveFilter(resultData.ReflectanceData);
                for (i = 0; i < reflectance.Count; i++)
                {
                    stream.Write("[");
                    for (j = 0; j < reflectance[i].Count; j++)
                    {
                        stream.Write(reflectance[i][j].Item1.ToString("F6", ci));
                        // A "+" is added only for a non-negative imaginary part, because a
                        // negative value already prints with "-". The tuple (0.5, -0.25) becomes
                        // "0.500000-0.250000i" and (0.5, 0.25) becomes "0.500000+0.250000i".
                        if (reflectance[i][j].Item2 >= 0)
                        {
                            stream.Write("+");
                        }
                        stream.Write(reflectance[i][j].Item2.ToString("F6", ci) + "i");
                        // The last value of the last row closes with "]\n", the last value of any
                        // other row closes with "],\n", and values inside a row are separated by
                        // ",".
                        if (j == reflectance[i].Count - 1 && i == reflectance.Count - 1)
                        {
                            stream.Write("]\n");
                        }
                        else if (j == reflectance[i].Count - 1)
                        {
                            stream.Write("],\n");
                        }
                        else
                        {
                            stream.Write(",");
                        }
                    }
                }
                stream.Write("];\r\n");
                //  z0 calibration
                stream.Write(fileName + ".Z0_CALIBRATION = [");
                // The Z0 calibration is a single complex row, formatted the same way as a
                // reflectance row.
                var z0Calibration = reflectanceOctaveFilter.SinglePressureOctaveFilter(resultData.ZcCalData);
                for (i = 0; i < z0Calibration.Count; i++)
                {
                    stream.Write(z0Calibration[i].Item1.ToString("F6", ci));
                    if (z0Calibration[i].Item2 >= 0)
                    {
                        stream.Write("+");
                    }
                    stream.Write(z0Calibration[i].Item2.ToString("F6", ci) + "i");
                    if (i < z0Calibration.Count - 1)
                    {
                        stream.Write(",");
                    }
                }
                stream.Write("];\n");
                stream.Close();
            }
        }

        
        /// <summary>
        /// A settings object of any other type makes the cast throw InvalidCastException. This must
        /// run before InitTest, SetTestData and RunTest.
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (ZALNERO.Titan.Suite.Impedance.Settings.WBT.WideBandTympanometrySettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        
        /// <summary>
        /// Gives the test data the current settings so that RunTest can read Start and Stop
        /// pressure from it. SetTestSettings should therefore be called first. The lock keeps
        /// handlers from seeing a half-swapped testData.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            lock (lockObject)
            {
                testData = td;
                testData.SetTestSettings(testSettings);
            }
        }

        
        /// <summary>
        /// Without test data nothing starts. Otherwise it appends a new result, reconfigures the
        /// hardware through InitMeasurement, notifies the observer and starts the measurement.
        /// Start failures are reported through MessageHandler and are not rethrown.
        /// </summary>
        public override void RunTest()
        {
            if (testData == null)
            {
                return;
            }
            lock (lockObject)
            {
                // Earlier results for the same ear are deselected, and results for the other ear
                // keep their selection.
                foreach (WideBandTympTestDataMatrix data in ((WideBandTympanometryTestData)testData).Results)
                {
                    if (data.EarSide == earSide)
                    {
                        data.Deselect();
                    }
                }
                WideBandTympanometryTestData widebandTestData = (WideBandTympanometryTestData)testData;
                WideBandTympTestDataMatrix resultData = new WideBandTympTestDataMatrix();
                var filter = new WideBandAbsorbanceAndFrequencyConverter();
                // 24 is passed to the octave-averaging calculation, and the number of frequencies
                // it returns sets the matrix's frequency dimension. The second size argument is
                // 122, and the pressure range comes from the settings held by the test data.
                int numOctaves = 24;
                filter.CalculateFrequenciesForOctaveAveraging(numOctaves, out double[] frequencies);
                resultData.Initialize(frequencies.Length, 122, ((ZALNERO.Titan.Suite.Impedance.Settings.WBT.WideBandTympanometrySettings)widebandTestData.GetTestSettings()).StartPressure,
                                      ((ZALNERO.Titan.Suite.Impedance.Settings.WBT.WideBandTympanometrySettings)widebandTestData.GetTestSettings()).StopPressure);
                resultData.EarSide = earSide;
                resultData.ForcedStart = ForcedStart;
                // The license flags are captured per result, so each stored result keeps the
                // license state it was measured under.
                resultData.Has3DTLicense = LicenseHolder.Instance().HasLicense(TestType.WideBandTympanometry);
                resultData.HasWBALicense = LicenseHolder.Instance().HasLicense(TestType.WBAbsorbance);
                widebandTestData.HasSelectFrequencyLicense = LicenseHolder.Instance().HasLicenseToSelectFrequency;
                resultData.HasSelectFrequencyLicense = widebandTestData.HasSelectFrequencyLicense;
                resultData.QualityIndicatoVisible = testSettings.QualityIndicatorVisible;
                // From here on, LastResultData() returns this matrix, so every handler writes into
                // it.
                widebandTestData.AddNewResult(resultData);
            }
            // InitMeasurement runs outside the lock and before the observer is notified. The
            // hardware therefore has the current settings and has reset the neutral pressure
            // before Start.
            InitMeasurement();
            // The observer gets both start notifications before Start, so they are sent even if
            // Start then throws.
            testObserver.StartTest(testIndex, subIndex);
            testObserver.SubTestStart(testIndex, subIndex);
            try
            {
                measurement.Start();
            }
            catch (MeasurementRunningException ex)
            {
                MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.str_MeasurementRunning, MessagePriority.Error, ex);
            }
            catch (HardwareErrorException ex2)
            {
                MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.str_HardwareError, MessagePriority.Error, ex2);
            }
            catch (ZALNERO.Common.StandardCommunication.CommandFailedException ex3)
            {
                // If the low 16 bits equal 8, two exact full codes are reported with errorCode 3
                // or 4. Any other code in this group is reported with errorCode left at its
                // default.
                if ((ex3.ErrorCode & 0xFFFFu) == 8u)
                {
                    Error err = new Error
                    {
                        exception = ex3,
                        messagePriority = MessagePriority.Error
                    };
                    if (ex3.ErrorCode == 33685512u)
                    {
                        err.errorCode = 3;
                    }
                    else if (ex3.ErrorCode == 33619976u)
                    {
                        err.errorCode = 4;
                    }
                    MessageHandler.Instance().Report(err);
                }
                else if ((ex3.ErrorCode & 0xFFFF0000u) == 67502080u || (ex3.ErrorCode & 0xFFFF0000u) == 67436544u || (ex3.ErrorCode & 0xFFFF0000u) == 67567616u)
                {
                    Error err2 = new Error
                    {
                        exception = ex3,
                        messagePriority = MessagePriority.Error,
                        errorCode = 8
                    };
                    MessageHandler.Instance().Report(err2);
                }
                else
                {
                    // Any remaining code goes out as an unknown error, with the raw code cast to
                    // int.
                    MessageHandler.Instance().Report(global::ImpCommon.Properties.Resources.str_Unknow_Error, MessagePriority.Error, ex3, (int)ex3.ErrorCode);
                }
            }
        }

        
        /// <summary>
        /// Returns a fixed name that is the same for every instance.
        /// </summary>
        public override string ToString()
        {
            return "WideBandTympLogic";
        }

        
        /// <summary>
        /// Acts only while a measurement exists and is running. The result is flagged
        /// PrematureStopped under the lock before measurement.Stop is called.
        /// </summary>
        public override void Stop()
        {
            if (measurement != null && measurement.Running)
            {
                if (testData != null)
                {
                    lock (lockObject)
                    {
                        ((WideBandTympanometryTestData)testData).LastResultData().PrematureStopped = true;
                    }
                }
                measurement.Stop();
            }
        }

        /// <summary>
        /// Resets the sub-test index and then runs the normal test path.
        /// </summary>
        public override void RunManualTest()
        {
            subIndex = 0;
            RunTest();
        }

        /// <summary>
        /// Manual stop goes through the same path as Stop.
        /// </summary>
        public override void StopManualTest()
        {
            Stop();
        }
    }
}
