using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.MainUI;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.ABRIS
{
    public class ScreeningRunTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AbrisTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The module joined to the suite's MainLogic on a client of the standalone database; the
        /// unsaved screening is kept (saved to that client, still shown) when the suite's database
        /// is switched.
        /// </summary>
        [Fact]
        public void AScreeningOfTheRightEarThroughTheModuleOnTheSimulatedInstrumentPassesAndIsKeptWhenTheDatabaseIsSwitched()
        {
            Directory.CreateDirectory(folder);
            TitanHwCreator.DataPath = folder + Path.DirectorySeparatorChar;
            IGeneralHardware instrument = TitanHwCreator.CreateSimulatedHardware();
            Assert.True(instrument.Connect(0));
            var configuration = new TestConfiguration(folder);
            var settings = new SuiteSetting(configuration);
            var suite = new MainLogic(new TitanConfiguration.HardwareCreator(), new HardwareId[0], configuration, settings, new PasswordProtection(settings.Password));
            var database = new SAInterface(folder);
            var client = (SAPatient)database.GetInstance<IPatient>();
            client.LastName = "Berg";
            client.Save(true);
            database.SelectedPatient = client;
            suite.Database = database;
            var module = new ABRISMainUI(configuration, null);
            suite.SetModules(new IModuleLogic[] { module });
            module.Initialize(suite);
            using (var form = new Form { Size = new System.Drawing.Size(1000, 700) })
            {
                form.Controls.Add(module);
                form.Show();
                module.Hardware = instrument;
                module.Activate();
                bool? completed = null;
                module.ProtocolEnded += done => completed = done;

                module.StartProtocol(EarSide.Right, module.ProtocolList.First());
                var until = DateTime.Now.AddSeconds(60);
                while (completed == null && DateTime.Now < until)
                {
                    Application.DoEvents();
                }

                Assert.True(completed, "the protocol ends, completed");
                Assert.True(module.HasUnsavedData);

                suite.Database = new SAInterface(folder);
                Assert.False(module.HasUnsavedData);
                Assert.Single(module.Sessions);
                form.Close();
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
    }
}
