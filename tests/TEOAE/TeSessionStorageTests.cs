/*
 * Checks that TE results survive storage. A session built in code is saved through the standalone
 * database and read back, and a TE record laid out as the instrument stores it is parsed into XML
 * and loaded into a TETest. Both tests compare the band SNRs, the end counts and the screening
 * result. The database lives in a per-test temporary folder that Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Side = ZALNERO.Common.GeneralHardware.DeviceSync.Side;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.Titan.Common.TitanHardware.TEOAE;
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
            var configuration = new TitanConfiguration.TitanConfiguration();
            IDatabase database = new SAInterface(folder);
            IPatient client = database.GetInstance<IPatient>();
            client.LastName = "Berg";
            client.Save(true);
            var protocol = new ProtocolSettings(false) { Name = "Screening" };
            var settings = new TestSettings(false) { Name = "TE", PassReferEnable = true, MinNumberBandsToPass = 3 };
            settings.CreateDefault();
            protocol.Tests.Add(settings);
            // No hardware is passed, so the session is built only from the configuration, the
            // client and the protocol.
            var session = new TeSession(null, configuration, client, protocol);
            TETest test = session.Tests[0];
            // With noise at 1.5 dB these give SNRs of 10.5, 9.5, 8.5, 1.5 and 0.5. The first three
            // bands reach the default minima, so the right ear passes with three bands.
            double[] signals = { 12, 11, 10, 3, 2 };
            for (int i = 0; i < signals.Length; i++)
            {
                test.SetBandData(EarSide.Right, new BandData { band = i + 1, signal = signals[i], noise = 1.5 });
            }

            test.SetEndData(EarSide.Right, new EndTestData { acceptedSweeps = 240, reproducability = 88, totalOAEResponse = 9.5 });
            ISession stored = TeSession.GetISession(client.GetInstance<ISession>(), session, configuration);
            stored.Save(true);

            // A new SAInterface on the same folder reads back from disk what was saved, and the
            // empty search finds the one patient and its one session.
            ISession found = new SAInterface(folder).Find<IPatient>("", 0, 10, out int total).Single().Sessions.Single();
            var read = new TeSession(found);

            Assert.Equal(ModuleId.TEOAE, found.ModuleId.ToModuleIdEnum());
            Assert.Equal((int)EarSideId.Right, found.Tests.Single().EarSideId);
            Assert.Equal("Screening", read.ProtocolSettings.Name);
            Assert.True(read.ProtocolSettings.IsSessionprotocol);
            TETest readTest = read.Tests.Single();
            Assert.Equal(5, readTest.Settings.TestLineData.Count);
            // Math.Round to one decimal mirrors the SNR rounded to tenths.
            Assert.Equal(signals.Select(s => Math.Round(s - 1.5, 1)), Enumerable.Range(0, 5).Select(i => readTest.GetBand(EarSide.Right, i).SNR));
            Assert.Equal(ScreenerStatus.Pass, readTest.GetScreenerResult(EarSide.Right));
            Assert.False(readTest.HasData(EarSide.Left));
        }

        [Fact]
        public void ATestTransferredFromTheInstrumentIsReadAsATestMeasuredInTheModule()
        {
            // a TE record of the right ear as the instrument stores it: 5 bands, 4 FFT bins at 16 kHz
            var record = new byte[618 + 256 + 4 + 4 + 3 * 8];
            Put(record, 64, 88);        // wave reproducibility (%)
            Put(record, 70, 240);       // accepted sweeps
            Put(record, 72, 12);        // rejected sweeps
            Put(record, 104, 95);       // total TE response (0.1 dB)
            short[] signals = { 120, 110, 100, 30, 20 };
            // Twelve band slots 22 bytes apart start at 324. The five used slots get the signals
            // and the others get 32700, and the test expects no sixth band.
            for (int i = 0; i < 12; i++)
            {
                int band = 324 + i * 22;
                Put(record, band + 2, 1000 * (i + 1));
                Put(record, band + 4, 1000 * (i + 2));
                Put(record, band + 14, i < signals.Length ? signals[i] : (short)32700);
                Put(record, band + 16, 15);
            }

            Put(record, 592, 16000);    // sampling rate
            Put(record, 604, 4);        // FFT bins
            short[] oae = { -50, 40, 60, 10 };
            for (int i = 0; i < oae.Length; i++)
            {
                Put(record, 618 + 256 + 8 + 8 + i * 2, oae[i]);
            }

            XmlDocument document = XmlHelper.CreateDocument("Test");
            XmlElement data = document.DocumentElement.AddElement("Data");
            int offset = 0;
            // Parse reads from offset 0, passed by reference, and writes the right ear's data
            // under RecordedData, which LoadResultFromXML then reads from the Data element.
            new TeoaeParser().Parse(Side.Right, record, ref offset, data.AddElement("RecordedData"), record.Length, null, 4);
            var settings = new TestSettings(false) { Name = "TE", PassReferEnable = true, MinNumberBandsToPass = 3 };
            settings.CreateDefault();
            var test = new TETest(settings);
            test.LoadResultFromXML(data);

            TEEarResult ear = test.GetEar(EarSide.Right);
            // A signal of 120 with noise of 15 reads as 12.0 and 1.5, so the first SNR is 10.5,
            // and the total response of 95 reads as 9.5.
            Assert.Equal(new[] { 10.5, 9.5, 8.5, 1.5, 0.5 }, Enumerable.Range(0, 5).Select(i => test.GetBand(EarSide.Right, i).SNR));
            Assert.Null(test.GetBand(EarSide.Right, 5));
            Assert.Equal((240, 12, 88, 9.5), (ear.AcceptedSweeps, ear.RejectedSweeps, ear.Reproducibility, ear.TotalOAE));
            // the spectra over Hz, as the module keeps what the instrument sends while it measures
            Assert.Equal(new[] { 0.0, 2000, 4000, 6000 }, ear.OaeData.Select(point => point.X));
            // Four bins at 16000 Hz lie 2000 Hz apart (16000 / 8), and their values come back as
            // the stored shorts divided by ten.
            Assert.Equal(new[] { -5.0, 4, 6, 1 }, ear.OaeData.Select(point => point.Y));
            Assert.Equal(ScreenerStatus.Pass, test.GetScreenerResult(EarSide.Right));
            Assert.False(test.HasData(EarSide.Left));
        }

        /// <summary>
        /// Writes the value, truncated to a short, as two bytes in the machine's byte order at the
        /// offset.
        /// </summary>
        private static void Put(byte[] record, int offset, int value)
        {
            BitConverter.GetBytes((short)value).CopyTo(record, offset);
        }
    }
}
