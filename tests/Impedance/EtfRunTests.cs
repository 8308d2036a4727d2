/*
 * Runs an auto-run Eustachian tube test on the right ear through IMPMainUITests.OnScreen, each run
 * in its own settings folder and program domain. The point count of each right-ear sweep, read
 * from the test data, shows which of the three sweeps ran. One test answers every instruction by
 * sending Enter to the dialog's focused control. The other cancels the first instruction, checks
 * that the run stops with the menu usable and only the first sweep filled, then starts the
 * protocol again and accepts every later instruction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;

namespace Tests.Impedance
{
    /// <summary>
    /// The Eustachian tube test of an intact eardrum on the impedance screen on the suite in
    /// simulation mode, the tester answering the instruction shown before each of its later sweeps.
    /// </summary>
    public class EtfRunTests
    {
        private static ProtocolSettings Protocol()
        {
            var protocol = new ProtocolSettings { Name = "Tube, non-perforated" };
            protocol.AddTest(TestType.Etf1).AutoRun = true;
            return protocol;
        }

        private static void Run(string body)
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(EtfRunTests), body);
            }
        }

        /// <summary>The points of the right ear's three sweeps.</summary>
        private static IEnumerable<int> Sweeps()
        {
            // Index 0 is the protocol's only test, and each line's result count is the point count
            // of its sweep.
            return ((ETF1TestData)TestDataManager.Instance().GetTestData(0)).RightTympTestDataLineList.Select(line => line.ResultData.GetCount());
        }

        private static void ThreeSweeps(IMPMainUI module, SuiteOnScreen suite)
        {
            // A sweep that ran has more than 20 points.
            Assert.All(Sweeps(), points => Assert.True(points > 20, "a sweep has " + points + " points"));
        }

        [Fact]
        public void AnInstructionAnsweredWithEnterGoesOnToTheNextSweep()
        {
            Run(nameof(EnterContinues));
        }

        private static void EnterContinues()
        {
            IMPMainUITests.OnScreen(Protocol(), EarSide.Right,
                ThreeSweeps,
                answer: dialog =>
                {
                    // the key goes to the focused control first, as the message loop hands it on
                    Message enter = Message.Create(dialog.ActiveControl.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    // 0x100 is the Windows key-down message; PreProcessMessage hands Enter to the
                    // control's key handling before any dispatch.
                    dialog.ActiveControl.PreProcessMessage(ref enter);
                });
        }

        [Fact]
        public void PauseInAnInstructionStopsTheRunThereAndTheIdleScreenStartsItAgain()
        {
            Run(nameof(PauseStops));
        }

        private static void PauseStops()
        {
            // The first instruction is cancelled and every later one accepted.
            int answers = 0;
            IMPMainUITests.OnScreen(Protocol(), EarSide.Right,
                ThreeSweeps,
                running: module =>
                {
                    // Waits up to 60 seconds for the cancelled instruction to stop the run.
                    Assert.True(SuiteOnScreen.Until(() => LogicManager.Instance().TestState == TitanTestState.Stopped, 60), "the run did not stop");
                    var menu = (MenuStrip)typeof(IMPMainUI).GetField("menuStrip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
                    Assert.True(menu.Enabled, "the screen stays locked");
                    // Only the first sweep, taken before the first instruction, is filled.
                    Assert.Equal(new[] { true, false, false }, Sweeps().Select(points => points > 20));
                    // Restarting from the idle screen lets the later sweeps run, and ThreeSweeps
                    // then checks all three.
                    module.StartProtocol(EarSide.Right, LogicManager.Instance().CurrentProtocolName);
                },
                answer: dialog => (answers++ == 0 ? dialog.CancelButton : dialog.AcceptButton).PerformClick());
        }
    }
}
