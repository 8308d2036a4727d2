/*
 * Runs a whole ABRIS screening: a standalone database in a fresh temp folder gets one client, the
 * suite is shown on it, the module runs its first protocol on the right ear, and the suite's
 * database is then swapped for a new SAInterface on the same folder. Afterwards the folder is
 * opened a third time and the stored session is loaded through TestManager to check that the
 * verdict and curve data reached disk.
 */
using System;
using System.IO;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Tests.Suite;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.MainUI;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace Tests.ABRIS
{
    public class ScreeningRunTests
    {
        /// <summary>
        /// The module's screen on the suite in simulation mode, on a client of a standalone database;
        /// the unsaved screening is kept (saved to that client, still shown) when the suite's database
        /// is switched. In a domain of its own on the suite's settings folder, which is left as found.
        /// </summary>
        [Fact]
        public void AScreeningOfTheRightEarThroughTheModuleOnTheSimulatedInstrumentPassesAndIsKeptWhenTheDatabaseIsSwitched()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ScreeningRunTests), nameof(Screening));
            }
        }

        private static void Screening()
        {
            // A GUID-named folder keeps each run apart; the finally block deletes it with its
            // contents whether or not the asserts hold.
            string folder = Path.Combine(Path.GetTempPath(), "AbrisTests-" + Guid.NewGuid().ToString("N"));
            var database = new SAInterface(folder);
            var client = database.GetInstance<SAPatient>();
            client.LastName = "Berg";
            client.Save(true);
            // The client is saved and selected before the suite opens, and the later check expects
            // exactly this one client, holding the one session.
            database.SelectedPatient = client;
            try
            {
                using (var suite = new SuiteOnScreen(database))
                {
                    var module = suite.Show<ABRISMainUI>(ModuleId.ABRIS);
                    bool? completed = null;
                    // The handler records whether the protocol ended completed; null means it has
                    // not ended yet, which Until waits on.
                    module.ProtocolEnded += done => completed = done;

                    ModalDialog.None(() =>
                    {
                        module.StartProtocol(EarSide.Right, module.ProtocolList.First());
                        Assert.True(SuiteOnScreen.Until(() => completed.HasValue), "the protocol did not end");
                    });

                    Assert.True(completed, "the protocol ends, completed");
                    Assert.True(module.HasUnsavedData);

                    // Setting a new database makes the module save its unsaved screening, so
                    // HasUnsavedData turns false while the session stays shown.
                    suite.Logic.Database = new SAInterface(folder);
                    Assert.False(module.HasUnsavedData);
                    Assert.Single(module.Sessions);
                }

                ISession stored = new SAInterface(folder).Find<IPatient>("", 0, 10, out int total).Single().Sessions.Single();
                var saved = TestManager.LoadSession(stored);
                Assert.Equal(ModuleId.ABRIS, stored.ModuleId.ToModuleIdEnum());
                Assert.Equal((int)EarSideId.Right, stored.Tests.Single().EarSideId);
                Assert.Equal(TestResult.PASS, saved.RightResult.Hi_or_both);
                Assert.Equal(TestResult.NOT_USED, saved.RightResult.Lo);
                Assert.True(saved.DataRightHi.Max(point => point.Y) >= ResultRules.PassPercent);
                Assert.False(saved.HasData(EarSide.Left));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
