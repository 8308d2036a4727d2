/*
 * Exercises the impedance rules through the suite's own classes: peak finding on tympanogram
 * curves built from pressure and admittance pairs, the threshold lookup over reflexes recorded in
 * the shared LogicManager singleton, the level columns a reflex test's data takes from its
 * settings, and the volume a manual tympanometry test reports from simulated hardware. Detected
 * reflexes live in that singleton, so the constructor and Dispose clear it around each test, and
 * each test starts without records left by the one before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.WBT;

namespace Tests.Impedance
{
    /// <summary>
    /// The rules the impedance results rest on: where a tympanogram peaks, which reflex counts as
    /// the threshold later tests start from, and the levels a reflex growth test steps through.
    /// </summary>
    public class ImpedanceRulesTests : IDisposable
    {
        public ImpedanceRulesTests()
        {
            LogicManager.Instance().ClearAll();
        }

        public void Dispose()
        {
            LogicManager.Instance().ClearAll();
        }

        /// <summary>
        /// Takes a flat list of pressure, admittance pairs in argument order, so Curve(200, 0.4,
        /// 100, 0.6) gives (200, 0.4) then (100, 0.6); an odd count of values throws when i + 1
        /// passes the end.
        /// </summary>
        private static List<XYPoint> Curve(params double[] pressureAdmittance)
        {
            var points = new List<XYPoint>();
            for (int i = 0; i < pressureAdmittance.Length; i += 2)
            {
                points.Add(new XYPoint(pressureAdmittance[i], pressureAdmittance[i + 1]));
            }

            return points;
        }

        [Fact]
        public void ATympanogramPeaksAtItsHighestAdmittanceMeasuredAboveTheEarCanal()
        {
            // Compliance is the peak admittance minus the admittance at the ear canal, the point
            // at the highest pressure: 1.1 at the peak less 0.4 at 200 gives 0.7. Two points tie
            // at 1.1, and the expected peak pressure is 0, not -100.
            TympanometryTest.FindPeak(Curve(200, 0.4, 100, 0.6, 0, 1.1, -100, 1.1, -200, 0.5), out double pressure, out double compliance);
            Assert.Equal(0, pressure);
            Assert.Equal(0.7, compliance, 10);

            // Swept from low to high pressure: the canal is still the point at the highest pressure.
            TympanometryTest.FindPeak(Curve(-400, 0.3, -150, 0.9, 200, 0.2), out pressure, out compliance);
            // Peak 0.9 at -150 less 0.2 at 200, the last point here, again gives 0.7.
            Assert.Equal(-150, pressure);
            Assert.Equal(0.7, compliance, 10);

            // With no points there is neither a peak nor a canal value, and both outputs are NaN
            // rather than zero.
            TympanometryTest.FindPeak(new List<XYPoint>(), out pressure, out compliance);
            Assert.True(double.IsNaN(pressure) && double.IsNaN(compliance));
        }

        [Fact]
        public void ANotchedTympanogramHasAPeakOnEachSideOfTheNotch()
        {
            // The notch at -50 (0.5) lies between the rise to 0.8 at -100 and the one to 0.9 at 0;
            // the small bump to 0.75 at 150 is not taken as the right peak.
            List<XYPoint> notched = Curve(-200, 0.2, -100, 0.8, -50, 0.5, 0, 0.9, 100, 0.7, 150, 0.75, 200, 0.1);

            Assert.Equal(-100, MenieresTools.GetPeak(notched, MenieresTools.CurveTools.PeakSide.Left).X);
            Assert.Equal(0, MenieresTools.GetPeak(notched, MenieresTools.CurveTools.PeakSide.Right).X);
            // A curve with one rise and no notch has no left peak, which GetPeak reports with an X
            // of NaN.
            Assert.True(double.IsNaN(MenieresTools.GetPeak(Curve(-100, 0.2, 0, 0.9, 100, 0.3), MenieresTools.CurveTools.PeakSide.Left).X));
        }

        /// <summary>
        /// Records one detected reflex in the shared LogicManager, with the Normal stop criterion
        /// every time, so the lookups can tell records apart by ear, route, stimulus, start level
        /// and step.
        /// </summary>
        private static void Found(EarSide ear, Output output, Stimulus stimulus, int startLevel, int step, int level)
        {
            LogicManager.Instance().AddDetectedReflex(new DetectedReflexInfo
            {
                EarSide = ear,
                Output = output,
                Stimulus = stimulus,
                TestStopCriteria = TestStopCriteria.Normal,
                StartLevel = startLevel,
                IncreaseLevel = step,
                DetectedReflexLevel = level
            });
        }

        [Fact]
        public void TheThresholdIsTheLowestReflexFoundOnTheEarStimulusAndRouteWithTheSameStep()
        {
            // Only the first, second and fourth records match Right, Ipsi, 1 kHz with step 5; the
            // third differs in step and the last three in ear, route or stimulus.
            Found(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, 70, 5, 95);
            Found(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, 70, 5, 85);
            Found(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, 70, 10, 80);
            Found(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, 90, 5, 75);
            Found(EarSide.Left, Output.Ipsi, Stimulus._1_kHz, 70, 5, 70);
            Found(EarSide.Right, Output.Contra, Stimulus._1_kHz, 70, 5, 70);
            Found(EarSide.Right, Output.Ipsi, Stimulus._2_kHz, 70, 5, 70);
            LogicManager logic = LogicManager.Instance();

            // Asked for step 5 from 80, the record that started at 90 is left out, leaving 95 and
            // 85, and the lowest, 85, is returned.
            Assert.Equal(85, logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, TestStopCriteria.Normal, 5, 80));
            // A search that started above the asked level does not count.
            Assert.Equal(75, logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, TestStopCriteria.Normal, 5, 90));
            // Only the step 10 record matches, so its 80 is the threshold.
            Assert.Equal(80, logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, TestStopCriteria.Normal, 10, 80));
            // No record has the Robust criterion, and a lookup with no match gives -1, not zero.
            Assert.Equal(-1, logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, TestStopCriteria.Robust, 5, 80));
            // Left and Contra each appear in the records, but never together, so this combination
            // has no match.
            Assert.Equal(-1, logic.GetDetectedReflex(EarSide.Left, Output.Contra, Stimulus._1_kHz, TestStopCriteria.Normal, 5, 80));

            logic.ClearAll();
            // ClearAll empties the records, so the lookup that found 85 now gives -1.
            Assert.Equal(-1, logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, TestStopCriteria.Normal, 5, 80));
        }

        [Theory]
        [InlineData(TestType.ReflexGrowth, 10, new[] { 70, 80, 90, 100 })]
        [InlineData(TestType.ReflexFixedIntensity, 5, new[] { 65, 70, 75, 80, 85, 90, 95, 100, 105 })]
        public void AReflexTestsColumnsStepFromTheLowestStartToTheHighestStop(TestType type, int step, int[] levels)
        {
            // Rows start at 70 and at 70 or 65, and stop at 100 or 105: growth in steps of 10
            // gives 70 to 100, while fixed intensity in steps of 5 runs from the lower start, 65,
            // to the higher stop, 105, nine columns.
            var settings = new StandardReflexSettings(type) { LevelIncrease = step };
            settings.SubReflexSettingsList.Add(new SubReflexSettings(true) { Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 70, StopLevel = 100 });
            settings.SubReflexSettingsList.Add(new SubReflexSettings(true) { Stimulus = Stimulus._2_kHz, Output = Output.Contra, StartLevel = type == TestType.ReflexGrowth ? 70 : 65, StopLevel = type == TestType.ReflexFixedIntensity ? 105 : 100 });
            var test = TestManager.CreateTest(type);
            test.SetTestSettings(settings);
            var data = (ReflexTestData)TestDataManager.CreateTestData(type);

            // The matrices are read only after the test has been given both its settings and this
            // data.
            test.SetTestData(data);

            foreach (EarSide ear in new[] { EarSide.Left, EarSide.Right })
            {
                ReflexMatrixData matrix = data.GetReflexMatrixData(ear);
                Assert.Equal(levels, matrix.GetColumnsLevelList().ToArray());
                Assert.Equal(2, matrix.GetNumberOfRows());
                // Rows keep the order the sub settings were added in, one row per entry.
                Assert.Equal(new[] { Stimulus._1_kHz, Stimulus._2_kHz }, matrix.GetRowsStimulusList().ToArray());
                Assert.Equal(new[] { Output.Ipsi, Output.Contra }, matrix.GetRowsOutputList().ToArray());
                // A freshly built matrix has no cell marked as a reflex on either ear.
                Assert.All(matrix.GetReflexDetectedMatrix(ear).SelectMany(row => row), mark => Assert.NotEqual(ReflexLabalMode.Reflex, mark));
            }
        }

        [Theory]
        [InlineData(800)]
        [InlineData(1000)]
        public void AManualVolumeAtAHigherProbeToneIsTheAdmittanceScaledBy226OverTheTone(int tone)
        {
            // Runs against simulated hardware, which has to connect before the test is started.
            var test = new ManualTympanometryTest { Hardware = TitanHwCreator.CreateSimulatedHardware() };
            Assert.True(test.Hardware.Connect());
            double volume = double.NaN;
            var readings = new List<Tuple<double, double>>();
            // Keeps the last volume the test reported, so each reading pairs its admittance with
            // the volume held when it arrived.
            test.newVolumeDataEvent += value => volume = value;
            test.SetProbeToneFrequency(tone);
            test.RunTest(false);
            // the simulated instrument's reading reaches the test first, then this handler
            var measurement = (IManualTympMeasurement)typeof(ManualTympanometryTest).GetField("hwMeas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(test);
            measurement.NewMeasurement += (pressure, admittance, phase) => { lock (readings) readings.Add(Tuple.Create(admittance, volume)); };
            test.SetPressureLevel(100);
            // Two seconds at a pressure of 100 give the simulator time to send readings; if none
            // arrive the NotEmpty check fails.
            Thread.Sleep(2000);
            test.Stop();
            test.Hardware.Disconnect();

            lock (readings)
            {
                // At tone 1000 an admittance of 0.5 must come with a volume of 0.5 * 226 / 1000 *
                // 1000 = 113, and at 800 with 141.25, matched to six decimals.
                Assert.NotEmpty(readings);
                // the instrument is on USB: the volume is given times 1000
                Assert.All(readings, reading => Assert.Equal(reading.Item1 * 226 / tone * 1000, reading.Item2, 6));
            }
        }
    }
}
