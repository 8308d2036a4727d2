/*
 * Runs the driver's simulated instrument on a fresh temp data folder for each test: the
 * constructor creates the folder and connects, and Dispose, which xUnit calls after each test,
 * disconnects and deletes it. One test sweeps a tympanogram and checks the reported points against
 * the result event; the other runs a DP-gram at three F2 frequencies, once with simulated
 * emissions and once without, and checks its lines and end status. Both wait up to 60 seconds on a
 * ManualResetEvent that the end event sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.Hardware
{
    /// <summary>
    /// The simulated Titan the suite uses when no instrument is attached, driven the way the
    /// impedance and DPOAE modules drive it.
    /// </summary>
    public class SimulatedInstrumentTests : IDisposable
    {
        private readonly string dataPath;
        private readonly IGeneralHardware hardware;

        public SimulatedInstrumentTests()
        {
            // A GUID keeps each test's folder apart, and the path ends in a directory separator.
            dataPath = Path.Combine(Path.GetTempPath(), "titan-sim-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dataPath);
            // DataPath is set through the type, so it must be set before CreateSimulatedHardware
            // makes the simulator.
            TitanHwCreator.DataPath = dataPath;
            hardware = TitanHwCreator.CreateSimulatedHardware();
            Assert.True(hardware.Connect());
        }

        public void Dispose()
        {
            // Disconnect comes before the recursive delete of the folder the hardware was made on.
            hardware.Disconnect();
            Directory.Delete(dataPath, true);
        }

        [Fact]
        public void ATympanogramSweepsThePressureAndFindsThePeak()
        {
            var measurement = hardware.CreateMeasurement<ITympMeasurement>();
            var points = new List<Tuple<double, double>>();
            double peakPressure = double.NaN, peakHeight = double.NaN, width = double.NaN;
            var ended = new ManualResetEvent(false);
            // Each point is kept as (pressure, compliance); the phase is dropped.
            measurement.NewMeasurement += (pressure, compliance, phase) => points.Add(Tuple.Create(pressure, compliance));
            // Only the peak pressure and the two gradients are kept; the test reads volumeGradient
            // as the peak height and pressureGradient as the width.
            measurement.TympResult += (peak, peakCompliance, volumeGradient, pressureGradient, percentageGradient, exceeded) =>
            {
                peakPressure = peak;
                peakHeight = volumeGradient;
                width = pressureGradient;
            };
            measurement.EndMeasurement += code => ended.Set();
            measurement.StartPressure = 200;
            measurement.StopPressure = -400;
            measurement.ProbeFrequency = 226;
            measurement.PumpSpeed = TympPumpSpeed.Fast;
            measurement.StimulusLevel = 85;

            measurement.Start();

            Assert.True(ended.WaitOne(TimeSpan.FromSeconds(60)), "the tympanogram did not end");
            Assert.True(points.Count > 20, "only " + points.Count + " points");
            // Each consecutive pair must fall strictly, so no pressure repeats or turns back.
            Assert.True(points.Zip(points.Skip(1), (a, b) => b.Item1 < a.Item1).All(down => down), "the pressure does not fall from start to stop");
            // The first point lies within 10 of the start pressure and the last within 10 of the
            // stop pressure.
            Assert.InRange(points.First().Item1, 190, 200);
            Assert.InRange(points.Last().Item1, -400, -390);
            double maximum = points.Max(p => p.Item2);
            // With precision 0, the reported peak must match, to whole units, the pressure of the
            // first point of highest compliance.
            Assert.Equal(points.First(p => p.Item2 == maximum).Item1, peakPressure, 0);
            // The peak height is taken against the swept curve 50 daPa to each side of the peak, and
            // the width at half height between the first point and the peak spans the points above it.
            double Compliance(double pressure) => points.Single(p => Math.Abs(p.Item1 - pressure) < 0.001).Item2;
            // Compliance uses Single, so the sweep must hold exactly one point within 0.001 of
            // peak ± 50, or the test throws; e.g. maximum 1.0 with 0.6 and 0.4 at the sides gives
            // 1.0 − 0.5 = 0.5, to six decimals.
            Assert.Equal(maximum - (Compliance(peakPressure + 50) + Compliance(peakPressure - 50)) / 2, peakHeight, 6);
            // The half height is the midpoint between the maximum and the first point's
            // compliance: maximum 1.0 and first 0.2 give 0.6.
            int above = points.Count(p => p.Item2 > (maximum + points.First().Item2) / 2);
            // The range assumes points 10 daPa apart: 12 points above half height allow a width
            // from 110 to 130.
            Assert.InRange(width, 10 * (above - 1), 10 * (above + 1));
            Assert.False(measurement.Running);
        }

        [Theory]
        [InlineData(true, TestStatusType.ResultPass)]
        [InlineData(false, TestStatusType.ResultRefer)]
        public void ADpGramMeasuresEachFrequencyAndEndsWithItsResult(bool earHasEmissions, TestStatusType result)
        {
            var measurement = hardware.CreateMeasurement<IDpGramMeasurement>();
            // Each line is kept as (frequency guid, F2, DP frequency, DP level above noise,
            // found).
            var lines = new List<Tuple<string, double, double, double, bool>>();
            int status = -1;
            var ended = new ManualResetEvent(false);
            measurement.DataReady += (x, y, noise, dpFrequency, dpLevel, l1, l2, f1, f2, dpFound, resNoise, stable, timeElapsed, snr, guid, rejected, accepted, calibrating, presentNoise, reject, progress, failed, pressure, target, reliability)
                => lines.Add(Tuple.Create(guid, f2, dpFrequency, dpLevel - noise, dpFound));
            // The status is stored before the event is set, so the waiting thread reads the final
            // value.
            measurement.EndTest += (testStatus, correlation, forced) => { status = testStatus; ended.Set(); };
            // The inline data pair simulated emissions with a pass and their absence with a refer.
            measurement.SimulationPass = earHasEmissions;
            measurement.ForcedStart = true;
            measurement.L1 = 65;
            measurement.L1L2Relation = 10;
            // F1 is F2 / 1.22: for F2 2000 that is about 1639.34 Hz.
            measurement.F2F1Ratio = 1.22;
            foreach (int f2 in new[] { 2000, 3000, 4000 })
            {
                // Each point is named after its F2, so its lines can be grouped per frequency.
                measurement.AddMeasurePoint(new DPGramPoint { F2 = f2, FrequencyGuid = "F" + f2, SignalNoiseRelation = 6, Mandatory = true });
            }

            measurement.Start();

            Assert.True(ended.WaitOne(TimeSpan.FromSeconds(60)), "the DP-gram did not end");
            // Distinct keeps first-seen order, so the frequencies must first appear in the order
            // they were added.
            Assert.Equal(new[] { "F2000", "F3000", "F4000" }, lines.Select(l => l.Item1).Distinct().ToArray());
            foreach (var line in lines)
            {
                // The DP frequency must be 2·F1 − F2: for F2 2000, 2 · 1639.3443 − 2000 =
                // 1278.6885, to six decimals.
                Assert.Equal(2 * line.Item2 / 1.22 - line.Item2, line.Item3, 6);
            }

            // The last line of each frequency tells whether its DP was found; all found must match
            // the simulated emissions.
            Assert.Equal(earHasEmissions, lines.GroupBy(l => l.Item1).All(g => g.Last().Item5));
            // The end status is a flag set: Complete combined with Pass or Refer.
            Assert.Equal(TestStatusType.Complete | result, (TestStatusType)status);
            Assert.True(measurement.HasRun);
        }
    }
}
