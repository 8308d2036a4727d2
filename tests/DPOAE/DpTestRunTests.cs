/*
 * Runs the DP screen in cases beyond a plain simulated run. Each test body runs through Run, in
 * its own program domain on a preserved settings folder, and measures through Measure from the
 * simulated-instrument tests. Some bodies give the screen a FakeDpInstrument through Hardware and
 * then LicenseUpdated, so the test decides the DP level of every point and whether a started run
 * ever ends. Others use the suite's simulation, or run the impedance screen first. The checks
 * cover the pass/refer verdict, a second start on the same ear, stopping through the shoulder box
 * after a refused close, and stopping tests that have no instrument.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Impedance;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPTestLogic;
using static Tests.DPOAE.DpSimulatedInstrumentTests;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using ImpProtocol = ZALNERO.Titan.Suite.Impedance.Settings.ProtocolSettings;
using ImpTest = ZALNERO.Titan.Suite.Impedance.Enums.TestType;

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
                // The protocol is picked in the combo box so that its tests are the ones loaded
                // when EnablePassRefer is switched on in the first of them.
                SuiteOnScreen.Field<ComboBox>(module, "comboBoxProtocols").SelectedItem = Protocol("DPOAE 1.5-6 kHz");
                // the pass/refer rule switched on in the loaded test's settings
                TestManager.Instance().First().TestSettings.CommonSettings.EnablePassRefer = true;
                // given to the module as the suite's device search gives it an instrument it found
                IGeneralHardware instrument = new FakeDpInstrument(f2 => 6);
                module.Hardware = instrument;
                module.LicenseUpdated(instrument);

                // The whole status must equal Complete plus ResultPass exactly, not just contain
                // ResultPass. With a level of 6 over the fake's noise floor of -8, every point has
                // an SNR of 14 dB, so it counts as found only where the protocol asks for at most
                // 14 dB SNR and a minimum level of at most 6.
                Assert.Equal(TestStatus.Complete | TestStatus.ResultPass, (TestStatus)Measure(module, "DPOAE 1.5-6 kHz", EarSide.Right, "DP-Gram").Measured.TestStatus);
            }
        }

        [Fact]
        public void AfterATympanometryOnTheImpedanceScreenTheDpScreenRunsItsDpGram()
        {
            Run(GetType(), nameof(AfterImpedance));
        }

        private static void AfterImpedance()
        {
            // A one-test protocol: only a tympanometry, marked AutoRun and run on the right ear.
            // The DP-gram that follows must then give six test lines on that ear.
            var tymp = new ImpProtocol { Name = "Tymp before DP" };
            tymp.AddTest(ImpTest.Tympanometry).AutoRun = true;
            // the impedance screen starts the instrument's probe monitor first; the DP screen then has to hear of the probe
            IMPMainUITests.OnScreen(tymp, EarSide.Right, (impedance, suite) =>
                Assert.Equal(6, Measure(suite.Show<DPMainUI>(ModuleId.Dp), "DPOAE 1.5-6 kHz", EarSide.Right, "DP-Gram").Measured.TestLines.Count));
        }

        [Fact]
        public void StartedAgainOnTheSameEarTheDpScreenRunsItsDpGramAgain()
        {
            Run(GetType(), nameof(Again));
        }

        private static void Again()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                // The first run leaves the right ear with data. TestDone is subscribed only after
                // that run, so the flag below is set by the second run alone.
                Measure(module, "DPOAE 1.5-6 kHz", EarSide.Right, "DP-Gram");
                bool measured = false;
                TestManager.Instance().TestDone += test => measured = true;
                // pressed again: the screen ticks the test the run cleared and asks before it measures over the ear's data
                var start = SuiteOnScreen.Field<Control>(module, "startButton1");
                // ModalDialog.Answer passes each message shown during the body to the callback,
                // which accepts it with its AcceptButton, so the question about the ear's data
                // gets a yes and the run goes ahead.
                ModalDialog.Answer(() =>
                {
                    foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
                    {
                        // Control's OnMouseDown and OnMouseUp are not public, so they are called
                        // through reflection with a left-button press at (5, 5). This drives the
                        // button through its own mouse handling instead of calling the module
                        // directly.
                        typeof(Control).GetMethod(press, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(start, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    }

                    Assert.True(SuiteOnScreen.Until(() => measured), "the second start measured nothing");
                }, message => message.AcceptButton.PerformClick());
            }
        }

        [Fact]
        public void AfterACloseRefusedWhileTheDpGramRunsTheShoulderBoxStillStopsIt()
        {
            Run(GetType(), nameof(ShoulderBoxAfterRefusedClose));
        }

        private static void ShoulderBoxAfterRefusedClose()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = suite.Show<DPMainUI>(ModuleId.Dp);
                // With Holds set, the fake's DP-gram raises BeginMeasurement and then neither
                // measures nor ends. The test is therefore still running when the close request
                // and the shoulder box arrive.
                var instrument = new FakeDpInstrument(f2 => 6) { Holds = true };
                module.Hardware = instrument;
                module.LicenseUpdated(instrument);
                // The fake's probe monitor reports Connected once the module starts it. Waiting
                // for that flag keeps StartProtocol from running before the screen knows of the
                // probe.
                Assert.True(SuiteOnScreen.Until(() => SuiteOnScreen.Field<bool>(module, "probeConnectedStatus")), "the probe did not connect");
                module.StartProtocol(EarSide.Right, "DPOAE 1.5-6 kHz");
                Assert.True(SuiteOnScreen.Until(() => TestManager.Instance().IsRunning), "the DP-gram did not start");

                // the window's close box while the test runs: the DP screen refuses to let go
                var close = new FormClosingEventArgs(CloseReason.UserClosing, false);
                // The form-closing handler is called directly with a user close whose Cancel
                // starts false, so a true Cancel afterwards can only come from the handler
                // refusing.
                suite.Control.ParentForm_FormClosing(suite.Control, close);
                Assert.True(close.Cancel);

                // Code 2 is the release code given in the fake's own comment. Running must drop
                // within the wait of 10, which shows the refused close left the shoulder box
                // handling in place.
                instrument.PushShoulderBox(2);
                Assert.True(SuiteOnScreen.Until(() => !TestManager.Instance().IsRunning, 10), "the shoulder box did not stop the DP-gram");
            }
        }

        [Fact]
        public void StoppedWithNoInstrumentToMeasureOnTheDpTestsStopNothing()
        {
            Run(GetType(), nameof(StopWithoutInstrument));
        }

        private static void StopWithoutInstrument()
        {
            // Both DP test types go through the same create, set-up and stop steps. A Stop that
            // throws, or that leaves the test running, fails the loop at that type.
            foreach (TestType type in new[] { TestType.DpGram, TestType.DpIo })
            {
                // made as the test manager makes a protocol's tests; set up with no instrument it has no measurement
                Test test = TestManager.CreateTest(DpSessionManager.Instance(LogicManager.Instance()), type);
                test.InitTest();
                test.Stop();
                Assert.False(test.IsRunning());
            }
        }
    }
}
