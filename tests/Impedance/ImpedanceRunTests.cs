/*
 * Runs each kind of impedance test end to end on the impedance module's screen. Each fact passes
 * the name of a private static body to Run, which holds a SettingsFolder open while ProgramDomain
 * runs that body. Each body builds a ProtocolSettings whose tests auto-run and hands it, with an
 * ear, to IMPMainUITests.OnScreen. In the callback it asserts on the recorded data and the ear
 * results, read from the TestDataManager and LogicManager singletons. Data is fetched by index,
 * and the indexes used follow the order in which the body added its tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace Tests.Impedance
{
    /// <summary>
    /// Each kind of impedance test run on the module's screen on the suite in simulation mode, in a
    /// domain of its own on the suite's settings folder, which is left as found.
    /// </summary>
    public class ImpedanceRunTests
    {
        /// <summary>
        /// Fetched through the singleton accessor on every use rather than cached in a field.
        /// </summary>
        private static LogicManager Logic => LogicManager.Instance();

        private static void Run(string body)
        {
            // The using disposes the SettingsFolder after the domain run returns, and also when an
            // assert inside the body throws.
            using (new SettingsFolder())
            {
                // The body is found by its method name, so each fact's nameof must stay in step
                // with its body.
                ProgramDomain.Run(typeof(ImpedanceRunTests), body);
            }
        }

        /// <summary>The data of the protocol's test at the index.</summary>
        private static T Data<T>(int index) where T : TestData
        {
            // The cast is unchecked, so asking for the wrong data type at an index throws
            // InvalidCastException instead of yielding null.
            return (T)TestDataManager.Instance().GetTestData(index);
        }

        private static ProtocolSettings Protocol(params TestType[] tests)
        {
            // The name joins the test types' enum names with spaces. Protocols built from
            // different test lists therefore get different names.
            var protocol = new ProtocolSettings { Name = "Run " + string.Join(" ", tests) };
            foreach (TestType test in tests)
            {
                // AddTest returns the settings of the test it added, so AutoRun can be set on each
                // test in turn.
                protocol.AddTest(test).AutoRun = true;
            }

            return protocol;
        }

        [Fact]
        public void ATympanogramRecordsTheSweepAndItsPeakBecomesTheEarsNeutralPressure()
        {
            Run(nameof(Tympanogram));
        }

        private static void Tympanogram()
        {
            // Only the left ear is tested here, which the neutral-pressure asserts below rely on.
            IMPMainUITests.OnScreen(Protocol(TestType.Tympanometry), EarSide.Left, (module, suite) =>
            {
                var line = (TympanometryTestDataLine)Data<TympanometryTestData>(0).GetTestDataLine(EarSide.Left);
                List<XYPoint> points = line.ResultData.DataList;
                Assert.True(points.Count > 20, "only " + points.Count + " points");
                // The sweep must start near +200 daPa and end near -400 daPa.
                Assert.InRange(points.First().X, 190, 200);
                Assert.InRange(points.Last().X, -400, -390);
                double maximum = points.Max(point => point.Y);
                // The X of the first point with the highest Y must match PeakPressure to 0 decimal
                // places. First picks the earliest point when the maximum repeats.
                Assert.Equal(points.First(point => point.Y == maximum).X, line.PeakPressure, 0);
                // The tested ear's neutral pressure takes the peak, and the untested right ear
                // stays 0.
                Assert.Equal(line.PeakPressure, Logic.NeutralTympLeft);
                Assert.Equal(0, Logic.NeutralTympRight);
            });
        }

        /// <summary>
        /// Adds a reflex test of the given type and gives it one auto-run row per (stimulus,
        /// output) pair, each from 70 to 100 dB. The cast throws if the added settings are not
        /// StandardReflexSettings.
        /// </summary>
        private static StandardReflexSettings Reflex(ProtocolSettings protocol, TestType type, params Tuple<Stimulus, Output>[] rows)
        {
            var reflex = (StandardReflexSettings)protocol.AddTest(type);
            reflex.AutoRun = true;
            // Clearing first leaves only the rows given here. The asserts rely on this when they
            // address matrix rows 0 and 1.
            reflex.SubReflexSettingsList.Clear();
            foreach (Tuple<Stimulus, Output> row in rows)
            {
                reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = row.Item1, Output = row.Item2, StartLevel = 70, StopLevel = 100 });
            }

            return reflex;
        }

        /// <summary>The levels of the row's cells marked as a reflex.</summary>
        private static List<int> ReflexLevels(ReflexMatrixData matrix, int row)
        {
            List<int> levels = matrix.GetColumnsLevelList();
            List<ReflexLabalMode> marks = matrix.GetReflexDetectedMatrix(matrix.EarSide)[row];
            // The indexed Where pairs each level with its column and keeps the levels whose mark
            // is Reflex. For example, levels 70 to 100 with marks from column 3 onward give 85,
            // 90, 95 and 100. The mark list must be at least as long as the level list, or the
            // indexer throws.
            return levels.Where((level, column) => marks[column] == ReflexLabalMode.Reflex).ToList();
        }

        [Fact]
        public void AReflexTestMeasuresEveryLevelOfEachStimulusAndTheLowestReflexIsTheThreshold()
        {
            Run(nameof(Reflexes));
        }

        private static void Reflexes()
        {
            var protocol = new ProtocolSettings { Name = "Reflex" };
            StandardReflexSettings settings = Reflex(protocol, TestType.ReflexFixedIntensity,
                Tuple.Create(Stimulus._1_kHz, Output.Ipsi), Tuple.Create(Stimulus._2_kHz, Output.Contra));

            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                ReflexMatrixData matrix = Data<ReflexTestData>(0).GetReflexMatrixData(EarSide.Right);
                // Start 70, stop 100 and 5 dB steps give seven columns, which the loops below
                // walk.
                Assert.Equal(new[] { 70, 75, 80, 85, 90, 95, 100 }, matrix.GetColumnsLevelList());
                for (int row = 0; row < 2; row++)
                {
                    for (int column = 0; column < 7; column++)
                    {
                        // A curve is required in every cell, including the levels below the
                        // reflex.
                        Assert.True(matrix.GetTestData(row, column).GetLastDataLine().ResultData.GetCount() > 0, "cell " + row + "," + column + " has no curve");
                    }
                }

                // The simulated ear answers from 85 dB at 1 kHz and from 90 dB at 2 kHz, and at every
                // level above.
                Assert.Equal(new[] { 85, 90, 95, 100 }, ReflexLevels(matrix, 0));
                Assert.Equal(new[] { 90, 95, 100 }, ReflexLevels(matrix, 1));
                // The 5 and 70 passed here match the matrix's step and start level; the result is
                // the lowest level marked as a reflex.
                Assert.Equal(85, Logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, settings.TestStopCriteria, 5, 70));
                Assert.Equal(90, Logic.GetDetectedReflex(EarSide.Right, Output.Contra, Stimulus._2_kHz, settings.TestStopCriteria, 5, 70));
                // The untested left ear reports -1 for no detected reflex.
                Assert.Equal(-1, Logic.GetDetectedReflex(EarSide.Left, Output.Ipsi, Stimulus._1_kHz, settings.TestStopCriteria, 5, 70));
                Assert.Empty(ReflexLevels(Data<ReflexTestData>(0).GetReflexMatrixData(EarSide.Left), 0));
            });
        }

        [Fact]
        public void AReflexGrowthSearchStopsEachStimulusAtItsFirstReflex()
        {
            Run(nameof(GrowthSearch));
        }

        private static void GrowthSearch()
        {
            var protocol = new ProtocolSettings { Name = "Growth" };
            StandardReflexSettings settings = Reflex(protocol, TestType.ReflexGrowth, Tuple.Create(Stimulus._500_Hz, Output.Ipsi));
            // With the Reflex stop criterion and 10 dB steps the columns are 70, 80, 90 and 100.
            // The search stops at the first marked level.
            settings.Stopcriteria = StopCriteria.Reflex;
            settings.LevelIncrease = 10;

            IMPMainUITests.OnScreen(protocol, EarSide.Left, (module, suite) =>
            {
                ReflexMatrixData matrix = Data<ReflexTestData>(0).GetReflexMatrixData(EarSide.Left);
                Assert.Equal(new[] { 70, 80, 90, 100 }, matrix.GetColumnsLevelList());
                Assert.Equal(new[] { 90 }, ReflexLevels(matrix, 0));
                // Column 3 is 100 dB, above the 90 dB reflex, so it holds no points.
                Assert.Equal(0, matrix.GetTestData(0, 3).GetLastDataLine().ResultData.GetCount());
                // The step passed here is 10, matching LevelIncrease, not the 5 used elsewhere.
                Assert.Equal(90, Logic.GetDetectedReflex(EarSide.Left, Output.Ipsi, Stimulus._500_Hz, settings.TestStopCriteria, 10, 70));
            });
        }

        [Fact]
        public void AReflexGrowthTestThatRunsThroughEndsTestedAndOneTheTesterStopsEndsStopped()
        {
            Run(nameof(GrowthStopped));
        }

        private static void GrowthStopped()
        {
            var protocol = new ProtocolSettings { Name = "Growth, stopped and run through" };
            Reflex(protocol, TestType.ReflexGrowth, Tuple.Create(Stimulus._1_kHz, Output.Ipsi), Tuple.Create(Stimulus._2_kHz, Output.Ipsi));
            // The lambda queries the data again on every call, so it reflects whatever column 0 of
            // the given row has measured so far.
            Func<int, int> points = row => Data<ReflexTestData>(0).GetReflexMatrixData(EarSide.Right).GetTestData(row, 0).GetLastDataLine().ResultData.GetCount();
            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                // These are the states after the restarted run: the logic stays in Test, the first
                // test is Idle, and the second stimulus is now measured.
                Assert.Equal(TitanTestState.Test, Logic.TestState);
                Assert.Equal(TitanTestState.Idle, TestManager.Instance().GetTest(0).TestState);
                Assert.True(points(1) > 0, "the second stimulus is not measured");
            }, running: module =>
            {
                // The tester presses start again while the first stimulus is measured, then starts
                // the protocol anew, which runs through.
                int ends = 0;
                // The counter subscribes before the stop, so any protocol end raised by stopping
                // would be counted and fail the zero assert.
                Logic.ProtocolEndedEvent += () => ends++;
                // Waits, with a limit of 30 passed to Until, until the first stimulus has points.
                Assert.True(SuiteOnScreen.Until(() => points(0) > 0, 30), "the first stimulus is not measured");
                // Invokes the non-public start-button handler by reflection while the test runs.
                // The asserts below show that this press stops the test.
                typeof(IMPMainUI).GetMethod("ButtonStartClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(module, null);

                Assert.Equal(TitanTestState.Stopped, Logic.TestState);
                Assert.Equal(TitanTestState.Stopped, TestManager.Instance().GetTest(0).TestState);
                // The stop came before the second stimulus was reached.
                Assert.Equal(0, points(1));
                Assert.Equal(0, ends);
                // Restarts by name on the same ear. The completion callback above then checks the
                // full run.
                module.StartProtocol(EarSide.Right, protocol.Name);
            });
        }

        [Fact]
        public void AWidebandTympanogramMeasuresAbsorbanceOverPressureAndFrequency()
        {
            Run(nameof(WidebandTympanogram));
        }

        private static void WidebandTympanogram()
        {
            IMPMainUITests.OnScreen(Protocol(TestType.WideBandTympanometry), EarSide.Right, (module, suite) =>
            {
                var data = Data<WideBandTympanometryTestData>(0);
                // Assert.Single both requires exactly one measurement and returns it.
                WideBandTympTestDataMatrix measurement = Assert.Single(data.GetWideBandTestDataLine(EarSide.Right));
                // There are 121 pressure rows, from 200 down to -400.
                Assert.Equal(121, measurement.Pressures.Count);
                Assert.Equal(200, measurement.Pressures.First());
                Assert.Equal(-400, measurement.Pressures.Last());
                Assert.Equal(226, measurement.Frequencies.First(), 0);
                Assert.Equal(8000, measurement.Frequencies.Last(), 0);
                // The absorbance matrix has one row per pressure and one value per frequency.
                Assert.Equal(measurement.Pressures.Count, measurement.AbsorbanceCount);
                Assert.All(measurement.Absorbances, row => Assert.Equal(measurement.Frequencies.Count, row.Count));

                // The two absorbance curves are the rows measured nearest the peak and nearest 0 daPa.
                int peakRow = measurement.Pressures.IndexOf(measurement.Pressures.OrderBy(p => Math.Abs(p - measurement.PeakPressure)).First());
                // IndexOf returns -1 if 0 daPa is missing, which would make the indexer below
                // throw.
                int zeroRow = measurement.Pressures.IndexOf(0);
                Assert.Equal(measurement.Absorbances[peakRow], measurement.AbsorbancePeakPressure);
                Assert.Equal(measurement.Absorbances[zeroRow], measurement.AbsorbanceZeroPressure);
                Assert.InRange(measurement.PeakPressure, -50, 50);
                Assert.Empty(data.GetWideBandTestDataLine(EarSide.Left));
            });
        }

        [Fact]
        public void DecayAndLatencyRunTenDecibelsAboveTheThresholdTheReflexTestFound()
        {
            Run(nameof(DecayAndLatency));
        }

        private static void DecayAndLatency()
        {
            var protocol = new ProtocolSettings { Name = "Threshold, decay, latency" };
            Reflex(protocol, TestType.ReflexFixedIntensity, Tuple.Create(Stimulus._1_kHz, Output.Ipsi));
            // Decay and latency follow the threshold test, so their data is read at indexes 1 and
            // 2.
            protocol.AddTest(TestType.ReflexDecay).AutoRun = true;
            protocol.AddTest(TestType.ReflexLatency).AutoRun = true;

            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                Assert.Equal(85, Logic.GetDetectedReflex(EarSide.Right, Output.Ipsi, Stimulus._1_kHz, TestStopCriteria.Default, 5, 70));
                var decay = (ReflexDecayTestDataLine)Assert.Single(Data<ReflexTestData>(1).GetReflexMatrixData(EarSide.Right).TestDataLines);
                // 95 dB is the 85 dB threshold found above plus 10 dB.
                Assert.Equal(95, decay.Level);
                Assert.True(decay.ResultData.GetCount() > 100, "the decay curve has " + decay.ResultData.GetCount() + " points");
                var latency = (ReflexLatencyTestDataLine)Assert.Single(Data<ReflexTestData>(2).GetReflexMatrixData(EarSide.Right).TestDataLines);
                Assert.Equal(95, latency.Level);
                Assert.True(latency.ResultData.GetCount() > 10, "the latency curve has " + latency.ResultData.GetCount() + " points");
                // The latency must lie between 1 and 300.
                Assert.InRange(latency.LatencyValue, 1, 300);
            });
        }

        [Fact]
        public void TheEustachianTubeTestsRunOneAfterAnotherEachStepAfterTheTestersGoAhead()
        {
            Run(nameof(EustachianTubeTests));
        }

        private static void EustachianTubeTests()
        {
            IMPMainUITests.OnScreen(Protocol(TestType.Etf1, TestType.Etf2, TestType.Etf3), EarSide.Right, (module, suite) =>
            {
                // Non-perforated: three tympanograms (before, after swallowing under over- and
                // underpressure), each with the peak of its own curve (the simulated peaks lie on a
                // 10 daPa grid, so two sweeps may well share one).
                List<TympanometryTestDataLine> tympanograms = Data<ETF1TestData>(0).RightTympTestDataLineList;
                // These three lines are the before, overpressure and underpressure sweeps.
                Assert.Equal(3, tympanograms.Count);
                Assert.All(tympanograms, line => Assert.True(line.ResultData.GetCount() > 20));
                // OrderByDescending is stable, so the highest point with the lowest index gives
                // the X compared with each peak.
                Assert.All(tympanograms, line => Assert.Equal(line.ResultData.DataList.OrderByDescending(point => point.Y).First().X, line.PeakPressure, 0));
                // The untested left ear's tympanograms stay empty.
                Assert.All(Data<ETF1TestData>(0).LeftTympTestDataLineList, line => Assert.Equal(0, line.ResultData.GetCount()));

                // Perforated: the pressures at which the tube opened and closed.
                var perforated = (ETF2TestDataLine)Data<TestData>(1).GetTestDataLine(EarSide.Right);
                Assert.NotEmpty(perforated.TubeOpenList.PointList);
                // The opening and closing lists must hold equally many pressures.
                Assert.Equal(perforated.TubeOpenList.PointList.Count, perforated.TubeClosedList.PointList.Count);

                // Patulous: the admittance over the time of the test.
                Assert.True(Data<TestData>(2).GetTestDataLine(EarSide.Right).ResultData.GetCount() > 50);
            });
        }

        [Fact]
        public void ASweptProbeToneTestSweepsTheFrequencyBetweenTheTympanogramsBeforeAndAfter()
        {
            Run(nameof(SweptProbeTone));
        }

        private static void SweptProbeTone()
        {
            var protocol = new ProtocolSettings { Name = "Swept probe tone" };
            var settings = (SweptProbeToneSettings)protocol.AddTest(TestType.SweptProbeTone);
            settings.AutoRun = true;
            // Asks for the tympanogram after the sweep as well; both the before (true) and after
            // (false) lines are checked below.
            settings.PosttympanometTest = true;

            IMPMainUITests.OnScreen(protocol, EarSide.Left, (module, suite) =>
            {
                var data = Data<SweptProbeToneTestData>(0);
                Assert.True(data.GetTestDataLine(true, EarSide.Left).ResultData.GetCount() > 20);
                Assert.True(data.GetTestDataLine(false, EarSide.Left).ResultData.GetCount() > 20);
                // The int overload with 1 selects the frequency sweep line.
                List<XYPoint> sweep = data.GetTestDataLine(1, EarSide.Left).ResultData.DataList;
                Assert.True(sweep.Count > 10);
                // Every sweep point's frequency must lie between the settings' StartFreq and
                // StopFreq.
                Assert.All(sweep, point => Assert.InRange(point.X, settings.StartFreq, settings.StopFreq));
                Assert.Equal(0, data.GetTestDataLine(1, EarSide.Right).ResultData.GetCount());
            });
        }

        [Fact]
        public void WidebandAbsorbanceAndWidebandReflexesRecordTheirCurves()
        {
            Run(nameof(WidebandAbsorbanceAndReflexes));
        }

        private static void WidebandAbsorbanceAndReflexes()
        {
            IMPMainUITests.OnScreen(Protocol(TestType.WideBandAbsorbance, TestType.WideBandReflex), EarSide.Left, (module, suite) =>
            {
                WideBandAbsorbanceTestDataLine absorbance = Assert.Single(Data<WideBandAbsorbanceTestData>(0).GetWideBandTestDataLine(EarSide.Left));
                List<XYPoint> curve = absorbance.WBAResultData.DataList;
                Assert.True(curve.Count > 50);
                // Absorbance is a fraction, so each Y is bounded to 0..1.
                Assert.All(curve, point => Assert.InRange(point.Y, 0.0, 1.0));
                // Zip with Skip(1) pairs each point with the next, and every pair must rise
                // strictly in X.
                Assert.True(curve.Zip(curve.Skip(1), (a, b) => b.X > a.X).All(rising => rising), "the frequencies do not rise");

                ReflexTestDataLine reflex = Data<WideBandReflexTestData>(1).GetReflexMatrixData(EarSide.Left).TestDataLines.First();
                Assert.IsType<WideBandReflexTestDataLine>(reflex);
                Assert.True(reflex.ResultData.GetCount() > 50);
            });
        }

        [Fact]
        public void WidebandAbsorbanceAtPeakPressureRunsAtTheTestedEarsTympanogramPeak()
        {
            Run(nameof(WidebandAbsorbanceAtPeakPressure));
        }

        private static void WidebandAbsorbanceAtPeakPressure()
        {
            // The tympanogram comes first, so its peak is known before the absorbance test at
            // index 1 runs.
            ProtocolSettings protocol = Protocol(TestType.Tympanometry, TestType.WideBandAbsorbance);
            ((WideBandAbsorbanceSettings)protocol.TestsList[1]).RunTestAtPeakPressure = true;

            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                // Only the tested right ear gets a neutral pressure.
                Assert.NotEqual(0, Logic.NeutralTympRight);
                Assert.Equal(0, Logic.NeutralTympLeft);
                WideBandAbsorbanceTestDataLine absorbance = Assert.Single(Data<WideBandAbsorbanceTestData>(1).GetWideBandTestDataLine(EarSide.Right));
                // The absorbance must have been measured at exactly the right ear's tympanogram
                // peak.
                Assert.Equal(Logic.NeutralTympRight, absorbance.WBAResultData.Pressure);
            });
        }

        [Fact]
        public void AnEsrtTestRecordsTheAdmittanceCourse()
        {
            Run(nameof(Esrt));
        }

        private static void Esrt()
        {
            IMPMainUITests.OnScreen(Protocol(TestType.ESRT), EarSide.Right, (module, suite) =>
            {
                var data = Data<ESRTTestData>(0);
                // Points are summed over all right-ear lines, however many the test recorded.
                Assert.True(data.RightTestDataLineList.Sum(line => line.ResultData.GetCount()) > 50);
                // The untested left ear's lines must hold no points.
                Assert.Equal(0, data.LeftTestDataLineList.Sum(line => line.ResultData.GetCount()));
            });
        }
    }
}
