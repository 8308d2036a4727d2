using Xunit;
using ZALNERO.DPOAE.DPCommon;

namespace Tests.DPOAE
{
    [Collection("DPOAE")]
    public class DpTestRunTests
    {
        [Fact]
        public void WithPassReferTheModuleGivesTheVerdictTheInstrumentLeftOut()
        {
            DpModule.Load("DPOAE 1.5-6 kHz", new FakeDpInstrument(f2 => 6), settings => settings.EnablePassRefer = true);

            DpModule.Logic.Start();

            Assert.Equal(TestStatus.Complete | TestStatus.ResultPass, (TestStatus)DpModule.Result("DP-Gram").Measured.TestStatus);
        }
    }
}
