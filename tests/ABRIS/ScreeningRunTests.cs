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

        [Fact]
        public void AScreeningOfTheRightEarThroughTheModuleOnTheSimulatedInstrumentPassesAndIsSavedAsAnAbrisSession()
        {
            Directory.CreateDirectory(folder);
            TitanHwCreator.DataPath = folder + Path.DirectorySeparatorChar;
            IGeneralHardware instrument = TitanHwCreator.CreateSimulatedHardware();
            Assert.True(instrument.Connect(0));
            var module = new ABRISMainUI(new TestConfiguration(folder), null);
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

                IPatient client = new SAInterface(folder).GetInstance<IPatient>();
                client.LastName = "Berg";
                client.Save(true);
                module.SaveToDatabase(client, default(DateTime));
                Assert.False(module.HasUnsavedData);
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
