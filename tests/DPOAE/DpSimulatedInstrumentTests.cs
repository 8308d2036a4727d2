using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace Tests.DPOAE
{
    /// <summary>
    /// DP tests run by the module's logic on the simulated instrument, as the suite starts them
    /// with no instrument attached. The simulation takes turns: one run on an ear with emissions,
    /// the next on an ear without.
    /// </summary>
    [Collection("DPOAE")]
    public class DpSimulatedInstrumentTests
    {
        /// <summary>
        /// Starts the loaded protocol and waits until its tests have ended.
        /// </summary>
        private static RecordedData Run(string testName)
        {
            Assert.True(DpModule.Logic.Start());
            DateTime until = DateTime.Now.AddSeconds(60);
            while (DpModule.Logic.GetTestManager.IsRunning && DateTime.Now < until)
            {
                Thread.Sleep(50);
            }

            Assert.False(DpModule.Logic.GetTestManager.IsRunning);
            return DpModule.Result(testName);
        }

        [Fact]
        public void ADpGramFindsEveryPointAboveItsSignalToNoiseRatioAndPassesThenOnTheEarWithoutEmissionsRefers()
        {
            RecordedData[] runs = new RecordedData[2];
            for (int i = 0; i < runs.Length; i++)
            {
                DpModule.Load("DPOAE 1.5-6 kHz", DpModule.SimulatedInstrument, settings => settings.EnablePassRefer = true);
                runs[i] = Run("DP-Gram");
            }

            RecordedData pass = runs.Single(run => ((TestStatus)run.Measured.TestStatus).HasFlag(TestStatus.ResultPass));
            RecordedData refer = runs.Single(run => ((TestStatus)run.Measured.TestStatus).HasFlag(TestStatus.ResultRefer));

            List<Frequency> criteria = DpModule.Protocols.GetNamedProtocolSettings("DPOAE 1.5-6 kHz").Tests[0].CommonSettings.Frequencies;
            Assert.Equal(criteria.Select(frequency => (double)frequency.Value), pass.Measured.TestLines.Select(line => line.F2));
            Assert.All(pass.Measured.TestLines, line =>
            {
                Assert.True(line.DPFound);
                Assert.Equal(line.DpLevel - line.Noise, line.SnLevel);
                Assert.True(line.SnLevel >= criteria.Single(frequency => frequency.Value == line.F2).SignalNoiseRelation);
                Assert.Equal(2 * line.F1 - line.F2, line.DpFrequency, 6);
            });
            Assert.True(pass.MeetsPassCriteria());

            Assert.Equal(6, refer.Measured.TestLines.Count);
            Assert.All(refer.Measured.TestLines, line => Assert.False(line.DPFound));
            Assert.False(refer.MeetsPassCriteria());
        }

        [Fact]
        public void ADpIoMeasuresTheDpAtItsF2ForEachLevelGrowingWithTheLevel()
        {
            RecordedData[] runs = new RecordedData[2];
            for (int i = 0; i < runs.Length; i++)
            {
                DpModule.Load("DP I/O 2 kHz", DpModule.SimulatedInstrument);
                runs[i] = Run("DP-IO");
            }

            RecordedData withEmissions = runs.Single(run => run.Measured.TestLines.Any(line => line.DPFound));
            Assert.All(runs, run => Assert.True(((TestStatus)run.Measured.TestStatus).HasFlag(TestStatus.Complete)));
            Assert.All(withEmissions.Measured.TestLines, line => Assert.Equal(2000, line.F2));
            double[] levels = withEmissions.Measured.TestLines.Select(line => line.L1).ToArray();
            Assert.Equal(levels.OrderBy(level => level), levels);
            double[] dp = withEmissions.Measured.TestLines.Select(line => line.DpLevel).ToArray();
            Assert.True(dp.Zip(dp.Skip(1), (lower, higher) => higher > lower).All(grows => grows));
        }
    }
}
