using System;
using System.IO;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using Xunit;

namespace Tests.TEOAE
{
    public class TeSessionStorageTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "TeSessionTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ASessionSavedInTheDatabaseIsReadBackWithItsProtocolBandsAndResult()
        {
            var configuration = new TestConfiguration(folder);
            IDatabase database = new SAInterface(folder);
            IPatient client = database.GetInstance<IPatient>();
            client.LastName = "Berg";
            client.Save(true);
            var protocol = new ProtocolSettings(false) { Name = "Screening" };
            var settings = new TestSettings(false) { Name = "TE", PassReferEnable = true, MinNumberBandsToPass = 3 };
            settings.CreateDefault();
            protocol.Tests.Add(settings);
            var session = new TeSession(null, configuration, client, protocol);
            TETest test = session.Tests[0];
            double[] signals = { 12, 11, 10, 3, 2 };
            for (int i = 0; i < signals.Length; i++)
            {
                test.SetBandData(EarSide.Right, new BandData { band = i + 1, signal = signals[i], noise = 1.5 });
            }

            test.SetEndData(EarSide.Right, new EndTestData { acceptedSweeps = 240, reproducability = 88, totalOAEResponse = 9.5 });
            ISession stored = TeSession.GetISession(client.GetInstance<ISession>(), session, configuration);
            stored.Save(true);

            ISession found = new SAInterface(folder).Find<IPatient>("", 0, 10, out int total).Single().Sessions.Single();
            var read = new TeSession(found);

            Assert.Equal(ModuleId.TEOAE, found.ModuleId.ToModuleIdEnum());
            Assert.Equal((int)EarSideId.Right, found.Tests.Single().EarSideId);
            Assert.Equal("Screening", read.ProtocolSettings.Name);
            Assert.True(read.ProtocolSettings.IsSessionprotocol);
            TETest readTest = read.Tests.Single();
            Assert.Equal(5, readTest.Settings.TestLineData.Count);
            Assert.Equal(signals.Select(s => Math.Round(s - 1.5, 1)), Enumerable.Range(0, 5).Select(i => readTest.GetBand(EarSide.Right, i).SNR));
            Assert.Equal(ScreenerStatus.Pass, readTest.GetScreenerResult(EarSide.Right));
            Assert.False(readTest.HasData(EarSide.Left));
        }
    }
}
