using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.DPOAE
{
    /// <summary>
    /// DP tests run on the DPOAE module's screen on the suite in simulation mode, in a domain of
    /// their own on the suite's settings folder, which is left as found. The simulation takes turns:
    /// one run on an ear with emissions, the next on an ear without.
    /// </summary>
    public class DpSimulatedInstrumentTests
    {
        internal static void Run(Type tests, string body)
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(tests, body);
            }
        }

        /// <summary>The protocol as the module holds it.</summary>
        internal static ProtocolSettings Protocol(string name)
        {
            return ProtocolSettingsCollection.Instance(SuiteID.SuiteTitan).GetNamedProtocolSettings(name);
        }

        /// <summary>
        /// Turns the screen to the ear with its ear button (its tests set up again for that ear),
        /// starts the protocol there and waits until its tests have ended; the ear's result of the
        /// test. A message the screen shows instead fails the test.
        /// </summary>
        internal static RecordedData Measure(DPMainUI module, string protocol, EarSide ear, string test)
        {
            if (LogicManager.Instance().EarSide != ear)
            {
                SuiteOnScreen.Click(SuiteOnScreen.Field<Control>(module, "roundButtonEar"));
            }

            // as a user waits for the probe to show connected before pressing Start
            Assert.True(SuiteOnScreen.Until(() => SuiteOnScreen.Field<ProbeStatus>(module, "probeStatus") != ProbeStatus.NotConnected
                && SuiteOnScreen.Field<bool>(module, "probeConnectedStatus")), "the probe did not connect");
            bool ended = false;
            LogicManager.Instance().ProtocolEnded += settings => ended = true;
            ModalDialog.None(() =>
            {
                module.StartProtocol(ear, protocol);
                Assert.True(SuiteOnScreen.Until(() => ended), "the protocol did not end");
            });
            return DpSessionManager.Instance(LogicManager.Instance()).GetTestRecordByName(test).GetData(ear);
        }

        [Fact]
        public void ADpGramFindsEveryPointAboveItsSignalToNoiseRatioAndPassesThenOnTheEarWithoutEmissionsRefers()
        {
            Run(GetType(), nameof(DpGram));
        }

        private static void DpGram()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                Protocol("DPOAE 1.5-6 kHz").Tests.ForEach(test => test.CommonSettings.EnablePassRefer = true);
                RecordedData[] runs = { Measure(module, "DPOAE 1.5-6 kHz", EarSide.Right, "DP-Gram"), Measure(module, "DPOAE 1.5-6 kHz", EarSide.Left, "DP-Gram") };

                RecordedData pass = runs.Single(run => ((TestStatus)run.Measured.TestStatus).HasFlag(TestStatus.ResultPass));
                RecordedData refer = runs.Single(run => ((TestStatus)run.Measured.TestStatus).HasFlag(TestStatus.ResultRefer));

                List<Frequency> criteria = Protocol("DPOAE 1.5-6 kHz").Tests[0].CommonSettings.Frequencies;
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
        }

        [Fact]
        public void ADpIoMeasuresTheDpAtItsF2ForEachLevelGrowingWithTheLevel()
        {
            Run(GetType(), nameof(DpIo));
        }

        private static void DpIo()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                RecordedData[] runs = { Measure(module, "DP I/O 2 kHz", EarSide.Right, "DP-IO"), Measure(module, "DP I/O 2 kHz", EarSide.Left, "DP-IO") };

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
}
