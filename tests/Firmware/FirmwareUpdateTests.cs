/*
 * Checks the Titan firmware updater against its bundled files and against images from
 * FirmwareImages. It covers which MCU and DSP files match a hardware version, how the combined
 * file version is formed, and that malformed images are refused without a version. It also checks
 * how a send drives a FakeInstrument, whose flash contents, open order and closing checksums are
 * read back. A last test checks how versions show as text.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZALNERO.Common.FirmwareUpdate.Common;
using ZALNERO.Common.FirmwareUpdate.Titan;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan;

namespace Tests.Firmware
{
    public class FirmwareUpdateTests
    {
        [Fact]
        public void BundledFirmwareJoinsTheMcuVersionWithTheHighestDspVersion()
        {
            var upgrader = new FirmwareUpgrader(new Version(1, 3));

            Assert.Equal(new Version(1, 7, 4, 12), upgrader.GetFileFirmwareVersion());
            Assert.Equal(new[] { "MCU", "IMP", "CALIB", "ABRIS", "OAE", "TEOAE" }, upgrader.Versions.Select(entry => entry.Item1));
            Assert.Equal(new Version(1, 7, 12), upgrader.Versions[0].Item2);
            Assert.Equal(new Version(1, 4, 9), upgrader.Versions.Skip(1).Max(entry => entry.Item2));
        }

        [Theory]
        [InlineData(1, 2, "1.5.4.9")]
        [InlineData(0, 3, "1.7.4.12")]
        public void McuVersionUpToTwoGetsTheOlderMcuImageAndMajorZeroCountsAsOne(int major, int minor, string expected)
        {
            // Hardware 1.2 gets the older MCU image, and 0.3 gives the same result as 1.3.
            Assert.Equal(Version.Parse(expected), new FirmwareUpgrader(new Version(major, minor)).GetFileFirmwareVersion());
        }

        [Fact]
        public void HardwareWithoutBundledFirmwareIsRefused()
        {
            Assert.Throws<FirmwareVersionNotFoundException>(() => new FirmwareUpgrader(new Version(2, 3)).GetFileFirmwareVersion());
        }

        [Theory]
        [InlineData("checksum")]
        [InlineData("truncated")]
        [InlineData("tag")]
        [InlineData("header")]
        public void BrokenImagesAreNotLoaded(string fault)
        {
            // The image is a 16-byte header (4 tag bytes, code type, three version words, code
            // length), 100 code bytes at 16 to 115 and a 4-byte sum at 116 to 119: 120 bytes.
            byte[] image = FirmwareImages.Image("TMCU", 0, new Version(1, 7, 12), FirmwareImages.Code(100));
            switch (fault)
            {
                case "checksum":
                    // Byte 40 is code byte 24, so the stored sum no longer matches.
                    image[40]++;
                    break;
                case "truncated":
                    // This leaves 110 bytes, losing the sum and the last six code bytes the header
                    // promises.
                    image = image.Take(image.Length - 10).ToArray();
                    break;
                case "tag":
                    // A well-formed DSP image, which the MCU loader must refuse for its tag.
                    image = FirmwareImages.Image("TDSP", 1, new Version(1, 7, 12), FirmwareImages.Code(100));
                    break;
                case "header":
                    // Ten bytes cannot even hold the 16-byte header.
                    image = image.Take(10).ToArray();
                    break;
            }

            var upgrade = new McuCodeUpgrade(null);
            Assert.Throws<InvalidDataException>(() => upgrade.Load(new MemoryStream(image), null));
            Assert.Null(upgrade.FileFirmwareVersion);
        }

        [Fact]
        public void DspVersionIsFoundWithoutMovingTheStreamAndOnlyTheMatchingProgramLoadsIt()
        {
            var stream = new MemoryStream(FirmwareImages.Image("TDSP", (int)DspCodeType.OAE, new Version(1, 4, 1), FirmwareImages.Code(50)));

            Version version = DspCodeUpgrade.FindDspVersion(stream, out DspCodeType codeType);

            Assert.Equal(new Version(1, 4, 1), version);
            Assert.Equal(DspCodeType.OAE, codeType);
            Assert.Equal(0, stream.Position);
            // An OAE image is refused by a loader set up for IMP.
            Assert.Throws<InvalidDataException>(() => new DspCodeUpgrade(null, DspCodeType.IMP).Load(stream, null));

            // Rewinds, since the refused load may have moved the position.
            stream.Position = 0;
            var upgrade = new DspCodeUpgrade(null, DspCodeType.OAE);
            upgrade.Load(stream, null);
            Assert.Equal(new Version(1, 4, 1), upgrade.FileFirmwareVersion);
        }

        [Fact]
        public void DetectedInstrumentShowsItsVersionAndGetsTheBundledFilesLoaded()
        {
            var instrument = new FakeInstrument(42, 1, 6, 3, 10, 12);
            var hardware = new TitanHardware(instrument, 42);

            Assert.True(FirmwareUpgrader.CheckFirmwareVersion(hardware));
            Assert.Equal(new Version(1, 6, 3, 12), hardware.HardwareFirmwareVersion);
            Assert.Equal(new Version(1, 7, 4, 12), hardware.FileFirmwareVersion);
            Assert.Equal(new Version(1, 4, 9), hardware.FileDspVersion);
            Assert.Equal(new Version(1, 7, 12), hardware.McuUpgrade.FileFirmwareVersion);
            Assert.All(hardware.DspUpgrade, upgrade => Assert.NotNull(upgrade.FileFirmwareVersion));
        }

        [Fact]
        public void InstrumentThatDoesNotAnswerIsNotDetectedAndGetsNoFiles()
        {
            var instrument = new FakeInstrument(42, 1, 6, 3, 10, 12) { Present = false };
            var hardware = new TitanHardware(instrument, 42);

            Assert.False(hardware.Detected);
            Assert.False(FirmwareUpgrader.CheckFirmwareVersion(hardware));
            Assert.Null(hardware.FileFirmwareVersion);
        }

        [Fact]
        public void SendWritesEveryLoadedImageToTheFlashDspProgramsFirst()
        {
            var instrument = new FakeInstrument(7, 1, 6, 3, 10, 12);
            var hardware = new TitanHardware(instrument, 7);
            // The constructor is called only for what it does to hardware; after it, Send has
            // images to write.
            new FirmwareUpgrader(hardware);

            hardware.Send();

            // DSP code types 1 to 5 are opened in turn before the MCU's code type 0.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 0 }, instrument.Opened);
            Assert.Equal(6000, instrument.Flash[0].Length);
            byte[] mcuCode = instrument.Flash[0].ToArray();
            // The close carries the byte sum of the MCU code, the same checksum form
            // FirmwareImages writes.
            Assert.Equal((uint)mcuCode.Sum(value => value), instrument.ClosedWith[0]);
            Assert.All(new[] { 1, 2, 3, 4, 5 }, codeType => Assert.Equal(3000, instrument.Flash[codeType].Length));
            Assert.False(instrument.Connected);
        }

        [Fact]
        public void SendToAnInstrumentThatIsGoneFails()
        {
            var instrument = new FakeInstrument(7, 1, 6, 3, 10, 12);
            var hardware = new TitanHardware(instrument, 7);
            new FirmwareUpgrader(hardware);
            // The images are already loaded, so the send itself is what fails when Connect no
            // longer finds the instrument.
            instrument.Present = false;

            Assert.Throws<DeviceNotFoundException>(() => hardware.Send());
        }

        [Theory]
        [InlineData(0, 0, 0, 0, "Version: Unknown")]
        [InlineData(1, 7, 4, 12, "1.7.4.12")]
        [InlineData(1, 7, 23151, 29642, "1.7.23151.29642    (")]
        public void VersionsShowAsTextAndBuildsAbove2000AsTheirPackedDate(int major, int minor, int build, int revision, string expectedStart)
        {
            // All-zero parts show as unknown; a build above 2000 also shows a packed date after
            // the version, some spaces and a parenthesis.
            string text = VersionFormatter.GetVersion(new Version(major, minor, build, revision), "{0}.{1}.{2}.{3}");

            Assert.StartsWith(expectedStart, text);
            // 23151 and 29642 unpack with the layout Words in CalibrationReadingTests uses: years
            // from 1980 shifted by 9, month by 5, then day; hours by 11, minutes by 5, then
            // seconds halved. That gives the long date asserted here.
            if (build > 2000)
                Assert.Contains(new DateTime(2025, 3, 15, 14, 30, 20).ToString("D"), text);
        }
    }
}
