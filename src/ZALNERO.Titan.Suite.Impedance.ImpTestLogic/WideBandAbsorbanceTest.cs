/*
 * Runs a wideband absorbance measurement on the hardware and collects its results into the
 * WideBandAbsorbanceTestDataLine held in measurementList. InitTest builds the hardware measurement
 * and subscribes the handlers. RunTest then adds a fresh data line, configures the measurement
 * through InitMeasurement and starts it, after which hardware events fill the line with
 * absorbance, admittance, raw time blocks, calibration clicks and reflectance. Four flags record
 * which kinds of data have arrived, and at the end of the measurement SaveResearchData writes them
 * to a .m file when the settings, the flags and a research license allow it. SetTestSettings has
 * to come before InitTest, RunTest and SetTestData, because they all read testSettings. A second
 * path, InitHardwareMeasurements with the FromSyncData handlers, builds further measurements whose
 * absorbance goes into the data line for the current ear side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Logging;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.WBT;

using ImpCommon;
using ImpCommon.Properties;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Perform a WBA test.
    /// </summary>
    public class WideBandAbsorbanceTest : Test
    {
        /// <summary>
        /// Hardware measurement made by CreateMeasurement. It is also stored in the base field
        /// measurement, so RunTest's Start and Stop act on this same object.
        /// </summary>
        private IWideBandAbsorbanceMeasurement hwMeas;
        private WideBandAbsorbanceSettings testSettings;
        private WideBandAbsorbanceTestDataLine measurementList;
        /// <summary>
        /// Completeness flags for absorbance, admittance, time and calibration click data.
        /// SaveResearchData writes a file only when all four are true, unless SaveForUnitTest is
        /// set.
        /// </summary>
        private bool absData = false;
        private bool admData = false;
        private bool timeData = false;
        private bool clickData = false;
        /// <summary>
        /// Pressure sent to the hardware: the stored neutral tympanometry pressure for the current
        /// ear when testing at peak pressure, otherwise 0.
        /// </summary>
        private double testPressure;
        /// <summary>
        /// When true, SaveResearchData skips its settings, flag and license checks and always
        /// writes the file.
        /// </summary>
        public bool SaveForUnitTest { get; set; } = false;
        /// <summary>
        /// Guards the appends of time blocks and reflectance sets, which arrive through separate
        /// hardware events.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// Supplies the reflectance frequency list and the filtered reflectance that
        /// SaveResearchData exports.
        /// </summary>
        private ReflectanceOctaveFIlter reflectanceOctaveFilter = new ReflectanceOctaveFIlter();
        
        /// <summary>
        /// Symmetric 5x5 weight table indexed by offset plus 2. Smooth2D reads only the middle
        /// column, which gives the weights 5, 12, 15, 12, 5 for offsets -2 to +2.
        /// </summary>
        private readonly double[,] factors = new double[,]
                                                 {
                                                     { 2.0, 4.0, 5.0, 4.0, 2.0 },
                                                     { 4.0, 9.0, 12.0, 9.0, 4.0 },
                                                     { 5.0, 12.0, 15.0, 12.0, 5.0 },
                                                     { 4.0, 9.0, 12.0, 9.0, 4.0 },
                                                     { 2.0, 4.0, 5.0, 4.0, 2.0 }
                                                 };

        /// <summary>
        /// Constructor.
        /// </summary>
        public WideBandAbsorbanceTest()
        {
            testType = TestType.WideBandAbsorbance;
        }

        /// <summary>
        /// Initialize the WBA test by creating a measurment and registering callback methods.
        /// </summary>
        public override void InitTest()
        {
            // The measurement has to exist before InitMeasurement, which returns without doing
            // anything while hwMeas is null.
            CreateMeasurement();
            InitMeasurement();
        }

        private void InitMeasurement()
        {
            // Without hardware no measurement was created, so there is nothing to configure.
            if (hwMeas == null)
            {
                return;
            }

            // Clears the flags so that data from an earlier run cannot count toward saving this
            // run.
            absData = false;
            admData = false;
            timeData = false;
            clickData = false;

            hwMeas.StartFrequency = testSettings.StartFrequency;
            hwMeas.StopFrequency = testSettings.StopFrequency;
            hwMeas.ForcedStart = ForcedStart;
            // Peak-pressure mode uses the neutral pressure stored for whichever ear TestManager
            // reports. Any side other than right falls back to the left value.
            if (testSettings.RunTestAtPeakPressure)
            {
                if (TestManager.Instance().EarSide == EarSide.ES_RIGHT)
                {
                    testPressure = LogicManager.Instance().NeutralTympRight;
                }
                else
                {
                    testPressure = LogicManager.Instance().NeutralTympLeft;
                }
            }
            else
            {
                testPressure = 0;
            }

            hwMeas.Pressure = testPressure;

            // The three youngest age categories select the infant setting, and every other
            // category, including unknown values, selects adult.
            switch (LogicManager.Instance().GetClientAgeCategory())
            {
                case AgeCategory.ageCategory060Months:
                case AgeCategory.ageCategory6MonthsTo2Years5Months:
                case AgeCategory.ageCategory2YearsTo4Years11Months:
                    // Set age to infant.
                    hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Infant;
                    break;
                default:
                    // Set age to adult.
                    hwMeas.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Adult;
                    break;
            }

            // Curve saving is switched on in the hardware only with a research tool license.
            // Without one it is forced off, whatever the settings say.
            if (LicenseHolder.Instance().HasLicense(TestType.ResearchTool))
            {
                hwMeas.SaveCurve = testSettings.SaveAbsorbanceCurve;
            }
            else
            {
                hwMeas.SaveCurve = false;
            }

            // Each run starts at sub-test 0, which is the index passed to StartTest, SubTestStart
            // and TestDone.
            subIndex = 0;
        }

        private void CreateMeasurement()
        {
            // With no hardware, hwMeas stays as it was, and the later InitMeasurement call then
            // does nothing.
            if (hardware == null)
            {
                return;
            }

            absData = false;
            admData = false;
            timeData = false;
            clickData = false;

            // The same object goes into hwMeas for the WBA-specific properties and into the base
            // measurement field for the generic Start, Stop and Running.
            hwMeas = hardware.CreateMeasurement<IWideBandAbsorbanceMeasurement>();
            measurement = hwMeas;
            // Every handler writes into measurementList. For this reason RunTest sets
            // measurementList before it starts the measurement.
            hwMeas.NewMeasurement += hwMeas_NewMeasurement;
            hwMeas.EndMeasurement += hwMeas_EndMeasurement;
            hwMeas.NewAdmittanceData += hwMeas_NewAdmittanceData;
            hwMeas.NewTimeData += hwMeas_NewTimeData;
            hwMeas.NewCalibrationClickData += hwMeas_NewCalibrationClickData;
            hwMeas.ReflexPressureLevel += hwMeas_ReflexPressureLevel;
            hwMeas.NewReflectanceData += HwMeas_NewReflectanceData;
        }

        private void hwMeas_ReflexPressureLevel(double pressureLevel)
        {
            if (NewPressureLevelEvent != null)
            {
                // The pressure level is truncated to an int before listeners receive it, so for
                // example 12.7 becomes 12.
                NewPressureLevelEvent((int)pressureLevel);
            }
        }

        private void hwMeas_NewCalibrationClickData(int[] newClickData, bool largeDiameter, bool longTube, float tubeDiameter, int probeSN, short hwVersion, short fwVersion)
        {
            // Probe identity and versions are kept with the result so that SaveResearchData can
            // export them.
            measurementList.WBAResultData.ProbeSN = probeSN;
            measurementList.WBAResultData.FwVersion = fwVersion;
            measurementList.WBAResultData.HwVersion = hwVersion;

            // A single event carries one tube diameter, which is stored in either the large or the
            // small slot.
            if (largeDiameter)
            {
                measurementList.WBAResultData.LargeTubeDiameter = tubeDiameter;
            }
            else
            {
                measurementList.WBAResultData.SmallTubeDiameter = tubeDiameter;
            }

            foreach (int click in newClickData)
            {
                // Each sample is appended to the click list chosen by tube length and diameter, so
                // one list can be filled across several events.
                measurementList.WBAResultData.AddCalibrationClickValue(click, longTube, largeDiameter);
            }

            // Click data counts as complete once both the long and the short tube lists of the
            // same diameter hold exactly 2048 samples. A mixed pair, such as long-large with
            // short-small, does not count.
            if ((measurementList.WBAResultData.CalibrationClick(true, true).Count == 2048 && measurementList.WBAResultData.CalibrationClick(false, true).Count == 2048)
                ||
                (measurementList.WBAResultData.CalibrationClick(true, false).Count == 2048 && measurementList.WBAResultData.CalibrationClick(false, false).Count == 2048))
            {
                clickData = true;
            }
        }

        private void hwMeas_NewTimeData(int[] newTimeData)
        {
            // The lock keeps the append and the count check together while another event thread
            // may also be writing.
            lock (lockObject)
            {
                measurementList.WBAResultData.AddTimeData(newTimeData);
                // Time data is complete once exactly 32 blocks are stored, and the flag stays true
                // if more arrive.
                if (measurementList.WBAResultData.TimeData.Count == 32)
                {
                    timeData = true;
                }
            }
        }

        private void hwMeas_NewAdmittanceData(double[] magnitude, double[] angle)
        {
            // Admittance is replaced on every event, not accumulated, so only the latest magnitude
            // and phase arrays are kept.
            measurementList.WBAResultData.ClearAdmittanceData();
            foreach (double y in magnitude)
            {
                measurementList.WBAResultData.AddY(y);
            }

            foreach (double phase in angle)
            {
                measurementList.WBAResultData.AddPhase(phase);
            }
            admData = true;
        }

        private void hwMeas_EndMeasurement(int errorCode)
        {
            // A non-zero error code is only reported. The observer is told the test is done only
            // on success, and then the listeners' pressure display is reset to 0.
            if (errorCode != (int)ErrorCode.None)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
            else
            {
                testObserver.TestDone(testIndex, subIndex);
                if (NewPressureLevelEvent != null)
                {
                    NewPressureLevelEvent(0);
                }
            }

            // Absorbance is marked complete whether or not an error occurred, and a save is then
            // attempted. The checks inside SaveResearchData decide whether anything is written.
            absData = true;
            SaveResearchData();
        }

        private void HwMeas_NewReflectanceData(List<Tuple<double, double>> reflectance)
        {
            lock (lockObject)
            {
                // The null-conditional chain drops reflectance that arrives before RunTest has
                // assigned a data line.
                measurementList?.WBAResultData?.ReflectanceData?.Add(reflectance);
            }
        }

        private void SaveResearchData()
        {
            if (!SaveForUnitTest)
            {
                // The file is written only when curve saving is enabled, all four kinds of data
                // have arrived and a research tool license is present.
                if (!testSettings.SaveAbsorbanceCurve || !absData || !admData || !timeData || !clickData || !LicenseHolder.Instance().HasLicense(TestType.ResearchTool))
                {
                    return;
                }
            }

            string TABEXPORTDIR = testSettings.SaveDirectory;
            // The export folder is created on demand, so a new SaveDirectory value needs no setup.
            if (!Directory.Exists(TABEXPORTDIR))
            {
                Directory.CreateDirectory(TABEXPORTDIR);
            }

            DateTime current = DateTime.Now;
            string idMonth;
            // Each date and time part below 10 gets a leading '0', giving two digits. For example,
            // month 3 becomes "03" and minute 7 becomes "07".
            if (current.Month < 10)
            {
                idMonth = '0' + current.Month.ToString();
            }
            else
            {
                idMonth = current.Month.ToString();
            }

            string idHour;    
            if (current.Hour < 10)
            {
                idHour = '0' + current.Hour.ToString();
            }
            else
            {
                idHour = current.Hour.ToString();
            }

            string idDay;
            if (current.Day < 10)
            {
                idDay = '0' + current.Day.ToString();
            }
            else
            {
                idDay = current.Day.ToString();
            }

            string idMin;
            if (current.Minute < 10)
            {
                idMin = '0' + current.Minute.ToString();
            }
            else
            {
                idMin = current.Minute.ToString();
            }

            string idSecond;
            if (current.Second < 10)
            {
                idSecond = '0' + current.Second.ToString();
            }
            else
            {
                idSecond = current.Second.ToString();
            }

            // Builds year_MM_DD__HH_mm_ss from the padded parts, with a double underscore between
            // the date and the time.
            string idDate = current.Year.ToString() + '_' + idMonth + '_' + idDay + "__" + idHour + '_' + idMin + '_' + idSecond;
            // These replacements turn any ':', '-', '\' or '/' into '_', so that the id works both
            // as part of a file name and as an identifier.
            idDate = idDate.Replace(':', '_');
            idDate = idDate.Replace('-', '_');
            idDate = idDate.Replace('\\', '_');
            idDate = idDate.Replace("/", "_");

            // testID names the file and also serves as the struct prefix of every assignment
            // written to it.
            string testID = "WBA_" + idDate;

            // Opening with append set to false overwrites any file that already has the same name,
            // for example from a save within the same second.
            using (StreamWriter w = new StreamWriter(TABEXPORTDIR + "\\File_" + testID + ".m", false))
            {
                // en-US formatting guarantees a '.' decimal separator, so the numbers stay
                // parseable as array literals whatever the machine's culture is.
                CultureInfo usCulture = new CultureInfo("en-US");
                int i;
                // Each exported list needs at least one element, because its last element is
                // written after the loop without a trailing comma.
                int count = measurementList.WBAResultData.DataList.Count;
                w.WriteLine(testID + ".SOFTWARE_VERSION = '" + ImpDefaultValues.SuiteVersion?.ToString() + "';");
                // Birth date and age come from the current client in LogicManager, not from the
                // data line.
                Age age = LogicManager.Instance().GetClientAge();
                w.WriteLine(testID + ".CLIENT_BIRTH_YEAR = " + age.DateOfBirth.Year.ToString() + ";");
                w.WriteLine(testID + ".CLIENT_BIRTH_MONTH = " + age.DateOfBirth.Month.ToString() + ";");
                w.WriteLine(testID + ".CLIENT_BIRTH_DAY = " + age.DateOfBirth.Day.ToString() + ";");
                w.WriteLine(testID + ".CLIENT_AGE_YEAR = " + age.Year.ToString() + ";");
                w.WriteLine(testID + ".CLIENT_AGE_MONTH = " + age.Month.ToString() + ";");
                w.WriteLine(testID + ".CLIENT_AGE_DAY = " + age.Day.ToString() + ";");
                w.WriteLine(testID + ".SELECTED_AGE_CATEGORY = '" + LogicManager.Instance().GetClientAgeCategory().ToString() + "';");
                w.WriteLine(testID + ".EARSIDE = '" + measurementList.EarSide.ToString() + "';");
                // Frequencies are written with two decimals and absorbance values with three, in
                // the same order, so that the two arrays line up.
                w.Write(testID + ".FREQ = [");
                for (i = 0; i < count - 1; i++)
                {
                    w.Write(measurementList.WBAResultData.DataList[i].X.ToString("F2", usCulture) + ", ");
                }

                w.Write(measurementList.WBAResultData.DataList[count - 1].X.ToString("F2", usCulture) + "];\n");

                w.Write(testID + ".ABS = [");
                for (i = 0; i < count - 1; i++)
                {
                    w.Write(measurementList.WBAResultData.DataList[i].Y.ToString("F3", usCulture) + ", ");
                }

                w.Write(measurementList.WBAResultData.DataList[count - 1].Y.ToString("F3", usCulture) + "];\n");

                // The admittance count also bounds the phase loop, so Phase has to hold at least
                // as many entries as YAdmittance.
                count = measurementList.WBAResultData.YAdmittance.Count;
                w.Write(testID + ".ADMITTANCE_MAG = [");
                for (i = 0; i < count - 1; i++)
                {
                    w.Write(measurementList.WBAResultData.YAdmittance[i].ToString("F3", usCulture) + ", ");
                }

                w.Write(measurementList.WBAResultData.YAdmittance[count - 1].ToString("F3", usCulture) + "];\n");
                w.Write(testID + ".ADMITTANCE_ANGLE = [");
                for (i = 0; i < count - 1; i++)
                {
                    w.Write(measurementList.WBAResultData.Phase[i].ToString("F3", usCulture) + ", ");
                }

                w.Write(measurementList.WBAResultData.Phase[count - 1].ToString("F3", usCulture) + "];\n");
                w.WriteLine(testID + ".PROBE_SN = " + measurementList.WBAResultData.ProbeSN.ToString(usCulture) + ";");
                w.WriteLine(testID + ".FIRMWARE_VERSION = " + measurementList.WBAResultData.FwVersion.ToString(usCulture) + ";");
                w.WriteLine(testID + ".HARDWARE_VERSION = " + measurementList.WBAResultData.HwVersion.ToString(usCulture) + ";");

                // The measured pressure is exported only in peak-pressure mode, truncated to an
                // int. Otherwise 0 is written.
                int pressure = testSettings.RunTestAtPeakPressure ? (int)measurementList.WBAResultData.Pressure : 0;
                w.WriteLine(testID + ".PEAK_PRESSURE_ABSORBANCE = " + pressure + ";");

                // Each stored time block becomes its own array, named RAW_CLICK_0, RAW_CLICK_1 and
                // so on.
                for (int j = 0; j < measurementList.WBAResultData.TimeData.Count; j++)
                {
                    count = measurementList.WBAResultData.GetTimeData(j).Count;
                    w.Write(testID + ".RAW_CLICK_" + j + " = [");
                    for (i = 0; i < count - 1; i++)
                    {
                        w.Write(measurementList.WBAResultData.GetTimeData(j)[i].ToString(usCulture) + ", ");
                    }

                    w.Write(measurementList.WBAResultData.GetTimeData(j)[count - 1].ToString(usCulture) + "];\n");
                }

                // Calibration clicks.
                if (measurementList.WBAResultData.CalibrationClick(true, true).Count == 2048)
                {
                    // Long large tube.
                    w.WriteLine(testID + ".LARGE_DIAMETER = " + measurementList.WBAResultData.LargeTubeDiameter.ToString("F5", usCulture) + ";");
                    // This branch runs when the long large-tube click has 2048 samples, and it
                    // writes the large diameter with the long and short large-tube clicks.
                    // Otherwise the else branch writes the small-tube pair.
                    count = measurementList.WBAResultData.CalibrationClick(true, true).Count;
                    w.Write(testID + ".CALIBRATION_CLICK_LONG_LARGE = [");
                    for (i = 0; i < count - 1; i++)
                    {
                        w.Write(measurementList.WBAResultData.CalibrationClick(true, true)[i].ToString(usCulture) + ", ");
                    }

                    w.Write(measurementList.WBAResultData.CalibrationClick(true, true)[count - 1].ToString(usCulture) + "];\n");

                    // Short large tube.
                    count = measurementList.WBAResultData.CalibrationClick(false, true).Count;
                    w.Write(testID + ".CALIBRATION_CLICK_SHORT_LARGE = [");
                    for (i = 0; i < count - 1; i++)
                    {
                        w.Write(measurementList.WBAResultData.CalibrationClick(false, true)[i].ToString(usCulture) + ", ");
                    }

                    w.Write(measurementList.WBAResultData.CalibrationClick(false, true)[count - 1].ToString(usCulture) + "];\n");
                }
                else
                {
                    // Long small tube.
                    w.WriteLine(testID + ".SMALL_DIAMETER = " + measurementList.WBAResultData.SmallTubeDiameter.ToString("F5", usCulture) + ";");
                    // Small-tube branch, written whenever the long large-tube list does not hold
                    // 2048 samples.
                    count = measurementList.WBAResultData.CalibrationClick(true, false).Count;
                    w.Write(testID + ".CALIBRATION_CLICK_LONG_SMALL = [");
                    for (i = 0; i < count - 1; i++)
                    {
                        w.Write(measurementList.WBAResultData.CalibrationClick(true, false)[i].ToString(usCulture) + ", ");
                    }

                    w.Write(measurementList.WBAResultData.CalibrationClick(true, false)[count - 1].ToString(usCulture) + "];\n");

                    // Short small tube.
                    count = measurementList.WBAResultData.CalibrationClick(false, false).Count;
                    w.Write(testID + ".CALIBRATION_CLICK_SHORT_SMALL = [");
                    for (i = 0; i < count - 1; i++)
                    {
                        w.Write(measurementList.WBAResultData.CalibrationClick(false, false)[i].ToString(usCulture) + ", ");
                    }

                    w.Write(measurementList.WBAResultData.CalibrationClick(false, false)[count - 1].ToString(usCulture) + "];\n");
                }

                // Writes the filter's frequency list, with a comma after every entry except the
                // last.
                w.Write(testID + ".REFLECTANCE_FREQUENCIES = [");
                for (var j = 0; j < reflectanceOctaveFilter.Frequencies.Length; j++)
                {
                    w.Write(reflectanceOctaveFilter.Frequencies[j].ToString(usCulture));
                    if (j < reflectanceOctaveFilter.Frequencies.Length - 1)
                    {
                        w.Write(", ");
                    }
                }

                w.Write("];\r\n");

                w.Write(testID + ".REFLECTANCE = [");
                // The filter turns all the stored reflectance sets into rows of complex values,
                // where Item1 is the real part and Item2 the imaginary part.
                var reflectance = reflectanceOctaveFilter.ReflectanceOctaveFilter(measurementList.WBAResultData.ReflectanceData);
                for (var j = 0; j < reflectance.Count; j++)
                {
                    w.Write("[");
                    for (var k = 0; k < reflectance[j].Count; k++)
                    {
                        w.Write(reflectance[j][k].Item1.ToString("F6", usCulture));
                        // Negative imaginary parts bring their own '-', so a '+' is added only for
                        // values of zero or more. For example, (0.5, 0.25) gives
                        // "0.500000+0.250000i" and (0.5, -0.25) gives "0.500000-0.250000i".
                        if (reflectance[j][k].Item2 >= 0)
                        {
                            w.Write("+");
                        }

                        w.Write(reflectance[j][k].Item2.ToString("F6", usCulture) + "i");
                        // Each row closes with "]," followed by a new line, except the last row,
                        // which closes with "]" so that the outer array ends cleanly.
                        if (k == reflectance[j].Count - 1 && j == reflectance.Count - 1)
                        {
                            w.Write("]\n");
                        }
                        else if (k == reflectance[j].Count - 1)
                        {
                            w.Write("],\n");
                        }
                        else
                        {
                            w.Write(",");
                        }
                    }
                }

                w.Write("];\r\n");
                // The explicit Close is followed by Dispose from the using block, which is
                // harmless for a StreamWriter.
                w.Close();
            }
        }

        /// <summary>
        /// Weighted moving average over up to five neighbours. The caller must supply smooth with
        /// at least as many elements as original.
        /// </summary>
        private void Smooth2D(double[] original, ref double[] smooth)
        {
            for (int i = 0; i < original.Length; i++)
            {
                // Near the ends the window is cut off at the array bounds instead of padded.
                int jmin = Math.Max(0, i - 2);
                int jmax = Math.Min(i + 2, original.Length - 1);
                double sum = 0;
                double fac;
                double cumfac = 0;
                for (int j = jmin; j <= jmax; j++)
                {
                    fac = AverageFactor(j - i, 0);
                    cumfac += fac;
                    sum += (fac * original[j]);
                }

                // Dividing by the sum of the weights actually used keeps the edge values unbiased.
                // At i = 0 the weights are 15, 12 and 5, so smooth[0] = (15*o0 + 12*o1 + 5*o2) /
                // 32.
                smooth[i] = sum / cumfac;
            }
        }

        private double AverageFactor(int i, int j)
        {
            // The offsets must lie between -2 and +2. Anything outside that range indexes past the
            // table.
            return factors[i + 2, j + 2];
        }

        private void hwMeas_NewMeasurement(double[] frequencies, double[] absorbance, double measuredPressure, int measuredClicks, int rejectedClicks, int pressureDifference)
        {
            if (NewPressureLevelEvent != null)
            {
                // The pressure difference goes to listeners before the data is stored.
                NewPressureLevelEvent(pressureDifference);
            }

            // Locks the data line itself while its result data is replaced.
            lock (measurementList)
            {
                // Each event replaces the previous curve and click counts instead of adding to
                // them.
                measurementList.WBAResultData.ClearResultData();
                measurementList.WBAResultData.Pressure = measuredPressure;
                measurementList.WBAResultData.MeasuredClicks = measuredClicks;
                measurementList.WBAResultData.RejectedClicks = rejectedClicks;
                // Add the new measurement.
                for (int i = 0; i < frequencies.Length; i++)
                {
                    // Only points inside the configured range, bounds included, are kept. With a
                    // range of 250 to 8000, a point at 200 is dropped and a point at 8000 is kept.
                    if (frequencies[i] >= testSettings.StartFrequency && frequencies[i] <= testSettings.StopFrequency)
                    {
                        measurementList.WBAResultData.AddXYPoint(new XYPoint(frequencies[i], absorbance[i]));
                    }
                }
            }

            // Tells the observer that a new curve is ready, using index 0.
            testObserver.DataReady(0);
        }

        /// <summary>
        /// Set the test settings.
        /// </summary>
        /// <param name="ts">Test settings for the WBA test.</param>
        public override void SetTestSettings(TestSettings ts)
        {
            // The cast requires WideBandAbsorbanceSettings and throws InvalidCastException for any
            // other settings type.
            testSettings = (WideBandAbsorbanceSettings)ts;
        }

        /// <summary>
        /// Get the test settings.
        /// </summary>
        /// <returns>The test settings.</returns>
        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Set the test data the WBA test will business the result with.
        /// </summary>
        /// <param name="td">Test data that the result set in the WBA testwill use.</param>
        public override void SetTestData(TestData td)
        {
            testData = td;
            // The data object receives the current settings, so SetTestSettings must have been
            // called first.
            testData.SetTestSettings(testSettings);
        }

        /// <summary>
        /// Set pressure test info.
        /// </summary>
        /// <param name="obj">Pressure test info.</param>
        public override void SetTestInfo(object obj)
        {
            // The object's ToString has to return exactly "PressureTestInfo" before the type check
            // is even made.
            if (obj.ToString() != "PressureTestInfo")
            {
                return;
            }

            if (obj is PressureTestInfo)
            {
                PressureTestInfo pti = (PressureTestInfo)obj;

                // "Add" first clears both events, so afterwards only this info object's delegates
                // are subscribed.
                if (pti.TaskDescription == "Add")
                {
                    NewPressureLevelEvent = null;
                    StartPressureLevelEvent = null;

                    NewPressureLevelEvent += pti.NewLevelDe;
                    StartPressureLevelEvent += pti.StartLevelDe;
                }
                else
                {
                    // Any other task description removes this info object's delegates and leaves
                    // other subscribers in place.
                    if (NewPressureLevelEvent != null)
                    {
                        NewPressureLevelEvent -= pti.NewLevelDe;
                    }
                    if (StartPressureLevelEvent != null)
                    {
                        StartPressureLevelEvent -= pti.StartLevelDe;
                    }
                }
            }
        }

        /// <summary>
        /// Store new level event.
        /// </summary>
        public event NewLevelDelegate NewPressureLevelEvent;

        /// <summary>
        /// Store start level event.
        /// </summary>
        public event StartLevelDelegate StartPressureLevelEvent;

        /// <summary>
        /// Run the WBA test.
        /// </summary>
        public override void RunTest()
        {
            // Every run gets a new data line, so results from earlier runs stay in the test data.
            var measList = new WideBandAbsorbanceTestDataLine();

            ((WideBandAbsorbanceTestData)testData).AddTestDataLine(measList);

            // Deselects the existing lines for the current ear side so that only the new line ends
            // up selected.
            foreach (WideBandAbsorbanceTestDataLine wTestData in ((WideBandAbsorbanceTestData)testData).WideBandTestDataLineList)
            {
                if (wTestData.earSide == earSide)
                {
                    wTestData.Deselect();
                }
            }

            // The handlers write into measurementList, so it must point at the new line before the
            // measurement starts.
            measurementList = measList;
            measurementList.Select();
            measurementList.EarSide = earSide;
            // Re-applies the settings, pressure, age and flags for this run, because they may have
            // changed since InitTest.
            InitMeasurement();
            testObserver.StartTest(testIndex, subIndex);
            testObserver.SubTestStart(testIndex, subIndex);

            try
            {
                // Relies on InitTest having created the measurement, since measurement is assigned
                // only in CreateMeasurement.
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
            catch (CommandFailedException ex)
            {
                // The low 16 bits of the error code pick the misalignment case. The two exact
                // codes then decide between misalignment and abort by user.
                if ((ex.ErrorCode & 0xFFFF) == (uint)HardwareToErrorCode.clientMisalignment)
                {
                    Error err = new Error();
                    err.exception = ex;
                    err.messagePriority = MessagePriority.Error;
                    // A code whose low bits match but that equals neither value is reported with
                    // the errorCode of a newly created Error.
                    if (ex.ErrorCode == 33685512)
                    {
                        err.errorCode = (int)ErrorCode.ClientMisalignment;
                    }
                    else if (ex.ErrorCode == 33619976)
                    {
                        err.errorCode = (int)ErrorCode.AbortedByUser;
                    }

                    MessageHandler.Instance().Report(err);
                }
                else if ((ex.ErrorCode & 0xFFFF0000) == 0x4060000
                    || (ex.ErrorCode & 0xFFFF0000) == 0x4050000
                    || (ex.ErrorCode & 0xFFFF0000) == 0x4070000)
                {
                    // A code whose high 16 bits match any of the three listed values is reported
                    // as a probe fit problem.
                    Error err = new Error();
                    err.exception = ex;
                    err.messagePriority = MessagePriority.Error;
                    err.errorCode = (int)ErrorCode.ProbeTight;
                    MessageHandler.Instance().Report(err);
                }
                else
                {
                    // Any other failure is reported as an unknown error, with the raw hardware
                    // code attached.
                    MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Error, ex, (int)ex.ErrorCode);
                }
            }
        }

        /// <summary>
        /// For debugging output the name.
        /// </summary>
        /// <returns>The name.</returns>
        public override string ToString()
        {
            return "WideBandAbsorbanceLogic";
        }

        /// <summary>
        /// Stop the ongoing WBA measurment.
        /// </summary>
        public override void Stop()
        {
            // Stop is sent only while a measurement exists and is running, so calling it when idle
            // has no effect.
            if (measurement != null && measurement.Running)
            {
                measurement.Stop();
            }
        }

        /// <summary>
        /// Run a manual WBA test.
        /// </summary>
        public override void RunManualTest()
        {
            // A manual run resets the sub-test index and then follows the normal RunTest path.
            subIndex = 0;
            RunTest();
        }

        /// <summary>
        /// Abort the WBA test.
        /// </summary>
        public override void StopManualTest()
        {
            Stop();
        }

        /// <summary>
        /// Create and initialize an WBA hardware measurement for syncronized data.
        /// </summary>
        /// <param name="createTestDataToSyncData">False for all tests except WBA.</param>
        /// <returns>The measurements for the WBA test.</returns>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Returns null, not an empty list, when no hardware is available.
            if (hardware == null)
            {
                return null;
            }

            var measList = new List<IMeasurement>();
            // This measurement is separate from hwMeas. It is not stored, and only the two
            // FromSyncData handlers are attached to it.
            var hrdwMeasurement = hardware.CreateMeasurement<IWideBandAbsorbanceMeasurement>();

            // Register new measurement event handler.
            hrdwMeasurement.NewMeasurement += hwMeasurement_NewMeasurementFromSyncData;
            hrdwMeasurement.EndMeasurement += hwMeas_EndMeasurementFromSyncData;

            // Configure the hardware measurement.
            hrdwMeasurement.StartFrequency = testSettings.StartFrequency;
            hrdwMeasurement.StopFrequency = testSettings.StopFrequency;
            // AutoStart comes from the settings, so the hardware may start this measurement
            // without a Start call.
            hrdwMeasurement.AutoStart = testSettings.AutoRun;
            if (testSettings.RunTestAtPeakPressure)
            {
                if (TestManager.Instance().EarSide == EarSide.ES_RIGHT)
                {
                    testPressure = LogicManager.Instance().NeutralTympRight;
                }
                else
                {
                    testPressure = LogicManager.Instance().NeutralTympLeft;
                }
            }
            else
            {
                // With peak pressure off, the measurement's pressure is set to 0.
                hrdwMeasurement.Pressure = 0;
            }

            // The age here comes from the settings' category, not from the current client as in
            // InitMeasurement.
            switch (testSettings.AgeCategory)
            {
                case AgeCategory.ageCategory060Months:
                case AgeCategory.ageCategory6MonthsTo2Years5Months:
                case AgeCategory.ageCategory2YearsTo4Years11Months:
                    // Set age to infant.
                    hrdwMeasurement.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Infant;
                    break;
                default:
                    // Set age to adult.
                    hrdwMeasurement.ClientAge = ZALNERO.Common.GeneralHardware.Impedance.WBT.Age.Adult;
                    break;
            }

            subIndex = 0;

            measList.Add(hrdwMeasurement);
            return measList;
        }

        private void hwMeas_EndMeasurementFromSyncData(int errorCode)
        {
            // Errors are only reported here. No completion is signalled to the observer and no
            // research file is saved.
            if (errorCode != (int)ErrorCode.None)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
        }

        private void hwMeasurement_NewMeasurementFromSyncData(double[] frequencies, double[] absorbance,
                double measuredPressure,
                int measuredClicks, int rejectedClicks, int pressureDifference)
        {
            // Looks up the existing line for the current ear side. Points are appended to it
            // without clearing earlier ones first.
            measurementList = ((WideBandAbsorbanceTestData)testData).GetWideBandTestDataLineEarSide(earSide);

            measurementList.WBAResultData.Pressure = measuredPressure;

            for (int i = 0; i < frequencies.Length; i++)
            {
                if (frequencies[i] >= testSettings.StartFrequency && frequencies[i] <= testSettings.StopFrequency)
                {
                    measurementList.WBAResultData.AddXYPoint(new XYPoint(frequencies[i], absorbance[i]));
                }
            }

            // A line is selected only if this event carried frequencies. An empty event deselects
            // it.
            if (frequencies.Length > 0)
            {
                measurementList.Select();
            }
            else
            {
                measurementList.Deselect();
            }
        }

        /// <summary>
        /// Switch side for the data that is measured.
        /// </summary>
        /// <param name="eSide">New ear side.</param>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // The side and sub-test index are changed before the new line is created for that
            // side.
            earSide = eSide;
            subIndex = 0;

            measurementList = new WideBandAbsorbanceTestDataLine { earSide = EarSide };
            // The test data gets a copy of the settings, so later changes to testSettings do not
            // alter the settings stored with this data.
            testData.SetTestSettings(testSettings.Clone());
            ((WideBandAbsorbanceTestData)testData).AddTestDataLine(measurementList);
        }
    }
}
