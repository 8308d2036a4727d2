using SELDAVEX.Common.DatabaseInterface;
using Tests.Suite;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TEMainUI;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestUIPrint.UI;
using Xunit;
using static Tests.Suite.SuiteOnScreen;

namespace Tests.TEOAE
{
    /// <summary>
    /// The TE module's screen on the suite in simulation mode, in a domain of its own on the suite's
    /// settings folder, which is left as found.
    /// </summary>
    public class TEMainUITests
    {
        [Fact]
        public void TheScreenRunsAProtocolOnTheSimulatedInstrumentAndShowsTheEchoAndTheBandResult()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(TEMainUITests), nameof(RunOnScreen));
            }
        }

        private static void RunOnScreen()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<TEMainUI>(ModuleId.Te);
                bool? completed = null;
                module.ProtocolEnded += done => completed = done;
                ModalDialog.None(() =>
                {
                    module.StartProtocol(EarSide.Right, "TE Screening");
                    Assert.True(Until(() => completed.HasValue), "the protocol did not end");
                });

                Assert.True(completed);
                TETest test = TestManager.Instance(suite.Configuration).DataManagerObj.CurrentSession.Tests[0];
                Assert.True(test.HasData(EarSide.Right));
                Assert.NotEmpty(test.RightBufferA);
                Assert.True(module.HasUnsavedData);
                var bars = Field<EchoFFTBarView>(Field<object>(module, "echoView1"), "echoFFTBarViewRight");
                // the screen shows the end of the test after the run is reported
                Assert.True(Until(() => bars.ShownResult != ScreenerStatus.NotAvailable), "the band view shows no result");
                Assert.Same(test.Settings, bars.TestSettings);
                Assert.Equal(test.GetScreenerResult(EarSide.Right), bars.ShownResult);
            }
        }
    }
}
