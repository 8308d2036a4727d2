/*
 * Tests the Titan driver's device sync and data handling against files in a temporary folder that
 * stands in for the instrument's storage. Each test gets its own folder: the constructor creates
 * it and sets it as the static TitanHwCreator.DataPath, and Dispose deletes it with everything
 * inside. Round-trip tests open a separate simulated connection for each step through
 * WithInstrument, so anything read back must have passed through storage. The restore test drives
 * the driver over a scripted communication channel instead. The parser tests feed hand-built byte
 * records straight to a parser. The unknown-record test edits the stored files between
 * connections, building them with Words and Records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Common.TitanHardware.ABRIS;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace Tests.Hardware
{
    /// <summary>
    /// The Titan driver's load and save strategies for the patients and protocols it keeps on the
    /// instrument, run against the simulated instrument's storage: what one connection saves, the
    /// next one loads.
    /// </summary>
    public class DeviceSyncTests : IDisposable
    {
        private readonly string dataPath;

        public DeviceSyncTests()
        {
            // A fresh GUID in the folder name keeps each test's storage apart from every other.
            // The path ends with a directory separator.
            dataPath = Path.Combine(Path.GetTempPath(), "titan-sync-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dataPath);
            // DataPath is static, so it applies to all hardware created afterwards, including the
            // simulated hardware WithInstrument makes. xUnit builds a new instance for each test,
            // so each test sets its own folder here.
            TitanHwCreator.DataPath = dataPath;
        }

        public void Dispose()
        {
            // The recursive delete also removes whatever the simulated instrument wrote under the
            // folder.
            Directory.Delete(dataPath, true);
        }

        [Fact]
        public void APatientSavedToTheInstrumentIsListedAgainUnderItsIdAndName()
        {
            var id = Guid.NewGuid();
            WithInstrument(sync =>
            {
                // Each connection loads the list before it changes or reads it.
                sync.PatientList.Load();
                sync.PatientList.NewPatient(id, "Ada", "Lovelace", "1 Main St", "1234", new DateTime(1961, 4, 12), "555", "P-17", true);
                sync.PatientList.Save();
            });

            IPatient loaded = null;
            WithInstrument(sync =>
            {
                sync.PatientList.Load();
                // SingleOrDefault gives null if the id is missing, which the NotNull check then
                // reports. It throws if the id appears twice.
                loaded = sync.PatientList.Clients.SingleOrDefault(p => p.UniqueId == id);
            });

            Assert.NotNull(loaded);
            // ToString is expected to give the first and last names joined by a space.
            Assert.Equal("Ada Lovelace", loaded.ToString());
            // A patient that came back from the instrument must report its changes as saved.
            Assert.True(loaded.ChangesSaved);
        }

        [Fact]
        public void ARemovedPatientIsGoneAfterReloading()
        {
            var kept = Guid.NewGuid();
            var removed = Guid.NewGuid();
            WithInstrument(sync =>
            {
                sync.PatientList.Load();
                sync.PatientList.NewPatient(kept, "Kept", "One", "", "", new DateTime(1990, 1, 1), "", "1");
                sync.PatientList.NewPatient(removed, "Removed", "Two", "", "", new DateTime(1991, 2, 2), "", "2");
                sync.PatientList.Save();
            });
            // The removal is made on a second connection and checked on a third, so it must reach
            // storage through Save.
            WithInstrument(sync =>
            {
                sync.PatientList.Load();
                sync.PatientList.RemovePatient(sync.PatientList.Clients.Single(p => p.UniqueId == removed));
                sync.PatientList.Save();
            });

            Guid[] left = null;
            WithInstrument(sync =>
            {
                sync.PatientList.Load();
                left = sync.PatientList.Clients.Select(p => p.UniqueId).ToArray();
            });

            // The comparison is exact, so any other patient in the reloaded list also fails it.
            Assert.Equal(new[] { kept }, left);
        }

        [Fact]
        public void ACombinedProtocolSavedToTheInstrumentIsThereAfterReloading()
        {
            WithInstrument(sync =>
            {
                sync.CombinedProtocolList.Load();
                var protocol = sync.CombinedProtocolList.NewCombinedProtocol("Screening", ModuleId.NullModule);
                protocol.AddProtocol(ModuleId.Tymp);
                sync.CombinedProtocolList.Save();
            });

            // Each flag starts at the value its assertion rejects, so a callback that never ran
            // fails both checks.
            bool found = false, other = true;
            WithInstrument(sync =>
            {
                sync.CombinedProtocolList.Load();
                found = sync.CombinedProtocolList.Contains("Screening");
                // A name that was never saved; this checks that Contains does not simply answer
                // true.
                other = sync.CombinedProtocolList.Contains("Diagnostic");
            });

            Assert.True(found);
            Assert.False(other);
        }

        [Theory]
        [InlineData("CLINIC.BIN", 6)]
        [InlineData("TMPRIGHT.BIN", 4)]
        [InlineData("TMPLEFT.BIN", 5)]
        [InlineData("00012.BIN", 12)]
        [InlineData("PROTOCOL/NOTUSED.BIN", 3)]
        [InlineData("PROTOCOL/PRO00005.BIN", 0x10005)]
        [InlineData("CLI00001/CLIENT.BIN", 0x30000)]
        [InlineData("CLI00001/SESSION.BIN", 0x30001)]
        [InlineData("CLI00001/FIL00007.BIN", 0x30007)]
        public void AFileOfABackupIsWrittenBackToTheInstrumentOnRestore(string fileName, int fileId)
        {
            const ushort FormatCard = 0x0402, WriteFile = 0x8001, FormattingFinished = 0x1002;
            var instrument = new ScriptedInstrument();
            IGeneralHardware hardware = TitanHwCreator.CreateHardware();
            ((ICommunicationControl)hardware).Communication = instrument;
            // The reply to the format command first raises the formatting-finished event, so the
            // driver sees formatting end as soon as it asks for it.
            instrument.Reply(FormatCard, parameters => { instrument.Raise(FormattingFinished); return new short[0]; });
            var written = new List<int>();
            instrument.Reply(WriteFile, parameters =>
            {
                // The write command's parameters start with three 16-bit words that the test
                // skips. The 32-bit file id that follows is recorded.
                parameters.ReadUInt16();
                parameters.ReadUInt16();
                parameters.ReadUInt16();
                written.Add(parameters.ReadInt32());
                return new short[0];
            });
            // The backup folder holds the index file, expected to be written as id 1, plus the one
            // file of this case.
            File.WriteAllBytes(Path.Combine(dataPath, "INDEX.BIN"), new byte[] { 1 });
            // Creates the file's subfolder if it has one. For a top-level name, GetDirectoryName
            // gives the backup folder itself, which already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dataPath, fileName)));
            File.WriteAllBytes(Path.Combine(dataPath, fileName), new byte[] { 2 });

            hardware.GetInterface<IDataManagement>().RestoreData(dataPath);

            // After sorting, the writes must be exactly id 1 and this case's id, once each. For
            // example, CLI00001/FIL00007.BIN must be written as 0x30007 and PROTOCOL/PRO00005.BIN
            // as 0x10005.
            Assert.Equal(new[] { 1, fileId }, written.OrderBy(id => id));
        }

        [Fact]
        public void AnAbrisTestStoredWithoutPointsIsReadAsAReferredEar()
        {
            var record = new byte[200];
            var recorded = new XmlDocument().CreateElement("Recorded");
            int offset = 0;

            // An all-zero 200-byte record goes to the parser registered under the ABRIS parser's
            // id. The parser must move offset over the whole record and record the result as
            // REFER.
            new DataParsers().GetList[new AbrisParser().Id].Parse(Side.Right, record, ref offset, recorded, record.Length, null, 1);

            Assert.Equal(record.Length, offset);
            Assert.Equal("REFER", recorded.SelectSingleNode("Measured/ABRIS/HiOrBoth/@Result").Value);
        }

        [Fact]
        public void ATympStoredWithoutAComplianceGradientIsShownWithItsPressureGradient()
        {
            var record = new byte[30];
            // Only bytes 16 and 17 are non-zero; they hold 32700 in BitConverter's byte order. The
            // rest of the 30-byte record is zero.
            BitConverter.GetBytes((short)32700).CopyTo(record, 16);
            var recorded = new XmlDocument().CreateElement("Recorded");
            int offset = 0;

            new DataParsers().GetList[new TympParser().Id].Parse(Side.Right, record, ref offset, recorded, record.Length, null, 1);

            Assert.Equal("Pressure", recorded.SelectSingleNode("Measured/Gradient").InnerText);
        }

        [Fact]
        public void ARecordOfATestUnknownToTheSuiteIsSkippedAndTheRecordsAroundItAreRead()
        {
            var id = Guid.NewGuid();
            WithInstrument(sync =>
            {
                sync.PatientList.Load();
                sync.PatientList.NewPatient(id, "Ada", "Lovelace", "", "", new DateTime(1961, 4, 12), "", "1");
                sync.PatientList.Save();
                sync.CombinedProtocolList.Load();
                // The saved combined protocol contains ABRIS, the test the hand-written records
                // below belong to.
                sync.CombinedProtocolList.NewCombinedProtocol("Screening", ModuleId.NullModule).AddProtocol(ModuleId.ABRIS);
                sync.CombinedProtocolList.Save();
            });

            // What the instrument stores for a screening of both ears: the client's session list
            // (its file 1) naming each ear's file of records and the protocol, and the client's
            // index entry pointing to that list. Between two screenings the right ear's file holds
            // a record of a test this suite has no parser for, 0x90001 with 12 bytes.
            string client = Path.Combine(dataPath, "SimulatedHardwareData", "CLI00000");
            // The session list is four 32-bit words, 16 bytes in all.
            File.WriteAllBytes(Path.Combine(client, "SESSION.BIN"), Words(0, 0x20002, 0x20003, 1));
            // The right ear's file holds ABRIS, the unknown record, then ABRIS again: 208 + 20 +
            // 208 = 436 bytes. The next file holds a single ABRIS record for the left ear.
            File.WriteAllBytes(Path.Combine(client, "FIL00002.BIN"), Records(0x50000, 0x90001, 0x50000));
            File.WriteAllBytes(Path.Combine(client, "FIL00003.BIN"), Records(0x50000));
            string index = Path.Combine(dataPath, "SimulatedHardwareData", "INDEX.BIN");
            byte[] entry = File.ReadAllBytes(index);
            // The index is read back, its four bytes at offset 68 are overwritten with 0x20001,
            // and the file is written back in place. The rest of the entry stays as the earlier
            // save left it.
            BitConverter.GetBytes(0x20001).CopyTo(entry, 68);
            File.WriteAllBytes(index, entry);

            string[] ears = null;
            WithInstrument(sync =>
            {
                sync.PatientList.Load();
                var session = sync.PatientList.Clients.Single(p => p.UniqueId == id).XmlSessions.Single();
                // Reading runs on a task with a 10-second limit, so a parser that loops on the
                // unknown record fails the test instead of hanging it.
                var read = System.Threading.Tasks.Task.Run(() => session.Data);
                Assert.True(read.Wait(TimeSpan.FromSeconds(10)));
                var document = new XmlDocument();
                document.Load(new MemoryStream(read.Result));
                ears = document.SelectNodes("//Measured/ABRIS/EarSide").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            });

            // One left-ear and two right-ear ABRIS results, in this order. The unknown record is
            // not read as a test, and it does not stop the reading of the ABRIS record after it.
            Assert.Equal(new[] { "Left", "Right", "Right" }, ears);
        }

        private static byte[] Words(params int[] words)
        {
            // Each int becomes four bytes in BitConverter's order, joined in argument order.
            return words.SelectMany(BitConverter.GetBytes).ToArray();
        }

        private static byte[] Records(params int[] testIds)
        {
            var records = new MemoryStream();
            foreach (int testId in testIds)
            {
                // ABRIS records carry 200 payload bytes, the length the ABRIS parser test reads in
                // full. Every other id gets 12.
                int payload = testId == 0x50000 ? 200 : 12;
                // The 8-byte header is a 16-bit total length that counts the header, then bytes 1
                // and 0, then the 32-bit test id. For 0x50000 the length is 208; for 0x90001 it is
                // 20.
                records.Write(BitConverter.GetBytes((ushort)(8 + payload)), 0, 2);
                records.WriteByte(1);
                records.WriteByte(0);
                records.Write(BitConverter.GetBytes(testId), 0, 4);
                records.Write(new byte[payload], 0, payload);
            }

            return records.ToArray();
        }

        private static void WithInstrument(Action<IDeviceSync> work)
        {
            IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
            // Connect must succeed before work runs. Disconnect sits in finally, so it runs even
            // when an assertion inside work throws, and each connection closes before the next one
            // opens.
            Assert.True(hardware.Connect());
            try
            {
                work(hardware.GetInterface<IDeviceSync>());
            }
            finally
            {
                hardware.Disconnect();
            }
        }
    }
}
