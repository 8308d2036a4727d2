/*
 * Checks protocol handling in the settings layer. It covers an exported protocol read back from
 * XML with its tests and bands, and the update that makes a protocol fit the Screener suite. It
 * also covers the SettingHolder, which keeps protocols in a folder. Each test instance gets its
 * own temporary folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using Xunit;

namespace Tests.TEOAE
{
    public class ProtocolSettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets a fresh folder name from
        /// the GUID.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "TeProtocolTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnExportedProtocolIsImportedWithItsTestsAndBands()
        {
            var protocol = new ProtocolSettings(false) { Name = "Clinic", ReadOnly = true, PrintTemplateID = "T1" };
            var test = new TestSettings(false) { Name = "Long window", RecordingWindowEnd = 23, DurationAsSeconds = false, TestDuration = 1000, PassReferEnable = true };
            test.CreateDefault();
            test.TestLineData[2].Mandatory = true;
            protocol.Tests.Add(test);
            XmlDocument document = XmlHelper.CreateDocument("TEOAEExport");
            protocol.SaveToXML(document.DocumentElement);

            var imported = new ProtocolSettings(false);
            // Only the first Protocol element is read, and the export holds just the one written
            // above.
            imported.LoadFromXML((XmlElement)document.DocumentElement.GetElementsByTagName("Protocol")[0]);

            Assert.Equal(protocol.Guid, imported.Guid);
            Assert.True(imported.isReadOnly);
            Assert.Equal("T1", imported.PrintTemplateID);
            TestSettings read = imported.Tests.Single();
            Assert.Equal(23, read.RecordingWindowEnd);
            Assert.False(read.DurationAsSeconds);
            Assert.Equal(1000, read.TestDuration);
            // These start frequencies come from CreateDefault, and so does the first band's MinSNR
            // of 8.
            Assert.Equal(new[] { 840, 1189, 1682, 2379, 3365 }, read.TestLineData.Select(line => line.StartFrequency));
            Assert.True(read.TestLineData[2].Mandatory);
            Assert.Equal(8, read.TestLineData[0].MinSNR);
        }

        [Fact]
        public void AProtocolTheSuiteCannotRunIsMadeRunnable()
        {
            var protocol = new ProtocolSettings(false);
            // Fourteen bands, fourteen needed to pass, and recording and reproducibility windows
            // ending at 19 leave the test unfit for the Screener before the update.
            var test = new TestSettings(false) { RecordingWindowEnd = 19, WaveReproducabilityEnd = 19, MinNumberBandsToPass = 14 };
            for (int i = 0; i < 14; i++)
            {
                test.TestLineData.Add(new TestLineSetting { StartFrequency = 500 + 200 * i, EndFrequency = 700 + 200 * i });
            }

            protocol.Tests.Add(test);

            Assert.False(protocol.HasCompatibleSettings(SuiteID.Screener));
            protocol.CompatibilityUpdateSettings(SuiteID.Screener);

            Assert.True(protocol.HasCompatibleSettings(SuiteID.Screener));
            // The update cuts the bands to twelve, lowers the pass count to match, moves the
            // window end to 23 and turns pass/refer on.
            Assert.Equal(12, test.TestLineData.Count);
            Assert.Equal(12, test.MinNumberBandsToPass);
            Assert.Equal(23, test.RecordingWindowEnd);
            Assert.True(test.PassReferEnable);
        }

        [Fact]
        public void TheModuleStartsWithItsOwnProtocolsAndKeepsTheSavedOnesButNotTheTemporary()
        {
            var holder = new SettingHolder(folder, null);
            // A new holder on an empty folder starts with two protocols of the module's own.
            Assert.Equal(2, holder.GetVisibleProtocols().Count);
            Assert.True(holder.GetVisibleProtocols().All(protocol => protocol.IsValid));
            var own = new ProtocolSettings(false) { Name = "Own" };
            var test = new TestSettings(false) { Name = "Own test" };
            test.CreateDefault();
            own.Tests.Add(test);
            var temporary = own.Copy;
            temporary.Guid = Guid.NewGuid();
            // The copy gets its own Guid so it can be told apart from the original once both are
            // added.
            temporary.Temporary = true;
            holder.AddProtocol(own);
            holder.AddProtocol(temporary);
            holder.LoadProtocol(own);
            holder.SaveSettings();

            var next = new SettingHolder(folder, null);

            // The three are the two built-in protocols and the saved one. The temporary protocol
            // is not read back, and the protocol loaded last comes back as current.
            Assert.Equal(3, next.ProtocolList.Count);
            Assert.Equal(own.Guid, next.CurrentProtocol.Guid);
            Assert.DoesNotContain(next.ProtocolList, protocol => protocol.Guid == temporary.Guid);
        }
    }
}
