using System.Linq;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace Tests.DPOAE
{
    [Collection("DPOAE")]
    public class DpTestRunTests
    {
        [Fact]
        public void ADpGramRunStoresEachPointWithItsSignalToNoiseRatioAndResult()
        {
            DpModule.Load("DPOAE 1.5-6 kHz", new FakeDpInstrument(f2 => f2 == 4000 ? -5 : 6));

            Assert.True(DpModule.Logic.Start());

            RecordedData result = DpModule.Result("DP-Gram");
            Assert.Equal(new double[] { 1500, 2000, 3000, 4000, 5000, 6000 }, result.Measured.TestLines.Select(line => line.F2));
            Assert.All(result.Measured.TestLines, line => Assert.Equal(line.DpLevel - line.Noise, line.SnLevel));
            Assert.Equal(3, result.Measured.TestLines.Single(line => line.F2 == 4000).SnLevel);
            Assert.False(result.Measured.TestLines.Single(line => line.F2 == 4000).DPFound);
            Assert.Equal(5, DpModule.Sessions.GetTestRecordByName("DP-Gram").TotalPassedCount(EarSide.Right));
            Assert.Equal(TestStatus.Complete, (TestStatus)result.Measured.TestStatus);
            Assert.False(DpModule.Sessions.GetTestRecordByName("DP-Gram").HasData(EarSide.Left));
        }

        [Fact]
        public void WithPassReferTheModuleGivesTheVerdictTheInstrumentLeftOut()
        {
            DpModule.Load("DPOAE 1.5-6 kHz", new FakeDpInstrument(f2 => 6), settings => settings.EnablePassRefer = true);

            DpModule.Logic.Start();

            Assert.Equal(TestStatus.Complete | TestStatus.ResultPass, (TestStatus)DpModule.Result("DP-Gram").Measured.TestStatus);
        }
    }
}
