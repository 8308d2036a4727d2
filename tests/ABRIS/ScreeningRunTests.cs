using System;
using System.IO;
using System.Linq;
using System.Threading;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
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
        public void AScreeningOfTheRightEarOnTheSimulatedInstrumentPassesAndIsSavedAsASessionOfTheClient()
        {
            ABRISConstants.SuiteDataPath = folder + Path.DirectorySeparatorChar;
            IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
            Assert.True(hardware.Connect(0));
            var testManager = TestManager.Instance();
            testManager.Hardware = hardware;
            testManager.ClearCurrentSession();
            testManager.SettingHolderObj.SetProtocolSettings(testManager.SettingHolderObj.GetVisibleProtocols().First(protocol => protocol.FactoryProtocol), false);
            testManager.EarSide = EarSide.Right;
            var ended = new ManualResetEvent(false);
            Action<EarSide> onEnd = side => ended.Set();
            testManager.OnEndTest += onEnd;
            try
            {
                Assert.True(testManager.StartTest());
                Assert.True(ended.WaitOne(TimeSpan.FromSeconds(60)), "the test ends");
            }
            finally
            {
                testManager.OnEndTest -= onEnd;
            }

            var result = testManager.CurrentSession;
            Assert.Equal(TestResult.PASS, result.RightResult.Hi_or_both);
            Assert.Equal(TestResult.NOT_USED, result.RightResult.Lo);
            Assert.True(result.DataRightHi.Max(point => point.Y) >= ResultRules.PassPercent);
            Assert.False(result.HasData(EarSide.Left));

            IDatabase database = new SAInterface(folder);
            IPatient client = database.GetInstance<IPatient>();
            client.LastName = "Berg";
            client.Save(true);
            ISession session = client.GetInstance<ISession>();
            testManager.SaveCurrentSession(session);
            session.Save(true);

            ISession stored = new SAInterface(folder).Find<IPatient>("", 0, 10, out int total).Single().Sessions.Single();
            var loaded = TestManager.LoadSession(stored);
            Assert.Equal(ModuleId.ABRIS, stored.ModuleId.ToModuleIdEnum());
            Assert.Equal((int)EarSideId.Right, stored.Tests.Single().EarSideId);
            Assert.Equal(TestResult.PASS, loaded.RightResult.Hi_or_both);
            Assert.Equal(result.DataRightHi.Count, loaded.DataRightHi.Count);
            Assert.Equal(result.GetProtocolSettings().Name, loaded.GetProtocolSettings().Name);
        }
    }
}
