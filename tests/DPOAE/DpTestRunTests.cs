using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPTestLogic;
using static Tests.DPOAE.DpSimulatedInstrumentTests;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.DPOAE
{
    public class DpTestRunTests
    {
        [Fact]
        public void WithPassReferTheModuleGivesTheVerdictTheInstrumentLeftOut()
        {
            Run(GetType(), nameof(Verdict));
        }

        private static void Verdict()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                SuiteOnScreen.Field<ComboBox>(module, "comboBoxProtocols").SelectedItem = Protocol("DPOAE 1.5-6 kHz");
                // the pass/refer rule switched on in the loaded test's settings
                TestManager.Instance().First().TestSettings.CommonSettings.EnablePassRefer = true;
                // given to the module as the suite's device search gives it an instrument it found
                IGeneralHardware instrument = new FakeDpInstrument(f2 => 6);
                module.Hardware = instrument;
                module.LicenseUpdated(instrument);

                Assert.Equal(TestStatus.Complete | TestStatus.ResultPass, (TestStatus)Measure(module, "DPOAE 1.5-6 kHz", EarSide.Right, "DP-Gram").Measured.TestStatus);
            }
        }
    }
}
