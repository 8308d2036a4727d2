/*
 * Loads the embedded MCU and DSP images into a Titan device's upgrade objects and derives one
 * combined version for the whole image set. The hardware version given to the constructor chooses
 * which images FirmwareReader returns; ReadCode loads them, fills Versions and builds the combined
 * version from the MCU version and the highest DSP version. CheckFirmwareVersion is what the form
 * calls to learn whether images exist.
 */
using ZALNERO.Common.FirmwareUpdate.Interfaces;
using ZALNERO.Common.FirmwareUpdate.Titan;
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan
{
    public class FirmwareUpgrader
    {
        public Version FileFirmwareVersion { get; private set; }

        private readonly int majorVersion;
        private readonly int mcuMinorVersion;

        /// <summary>
        /// Name and version pairs from the latest ReadCode pass, MCU first, then each DSP image
        /// under its code type.
        /// </summary>
        public List<Tuple<string, Version>> Versions = new List<Tuple<string, Version>>();

        public FirmwareUpgrader(Version currentHardwareVersion)
        {
            majorVersion = currentHardwareVersion.Major;
            // Major version 0 is treated as 1, so a device reporting 0 still maps to the version 1
            // images.
            if (majorVersion == 0)
                majorVersion = 1;
            mcuMinorVersion = currentHardwareVersion.Minor;            
        }

        public FirmwareUpgrader(TitanHardware currentHardware)
            : this(currentHardware.HardwareFirmwareVersion)
        {
            LoadFirmware(currentHardware);
        }

        public static bool CheckFirmwareVersion(TitanHardware currentHardware)
        {
            try
            {
                // A null version means the device was not detected; exceptions other than the one
                // caught here reach the caller.
                return new FirmwareUpgrader(currentHardware).FileFirmwareVersion != null;
            }
            catch (FirmwareVersionNotFoundException)
            {
                return false;
            }
        }

        public void LoadFirmware(TitanHardware currentHardware)
        {
            if (!currentHardware.Detected)
                return;
            FileFirmwareVersion = ReadCode(currentHardware);
        }

        private Version ReadCode(TitanHardware currentHardware)
        {
            Version version = ReadCode(currentHardware.McuUpgrade, currentHardware.DspUpgrade);

            // Runs only after the images are loaded, so the device refreshes its file version
            // numbers from them.
            currentHardware.UpdateFileVersionNumbers();

            return version;
        }

        private Version ReadCode(IFirmwareUpgrade mcuUpgrade, IFirmwareUpgrade[] dspUpgrades)
        {
            Versions.Clear();

            byte[] mcuFwArray = FirmwareReader.ReadMcuFirmware(majorVersion, mcuMinorVersion);
            if (mcuFwArray == null)
                throw new FirmwareVersionNotFoundException("Firmware not found for major hardware version: " + majorVersion);
            mcuUpgrade.Load(new MemoryStream(mcuFwArray), null);
            Versions.Add(new Tuple<string,Version>("MCU", mcuUpgrade.FileFirmwareVersion));

            Version maxDspVersion = new Version(majorVersion, 0);
            foreach (byte[] bytes in FirmwareReader.ReadDspFirmwares(majorVersion))
            {
                DspCodeType dspCodeType;
                Stream stream = new MemoryStream(bytes);
                Version version = DspCodeUpgrade.FindDspVersion(stream, out dspCodeType);
                Versions.Add(new Tuple<string, Version>(dspCodeType.ToString(), version));
                // An image whose type has no matching upgrader is not loaded but still counts
                // toward the maximum.
                maxDspVersion = version > maxDspVersion ? version : maxDspVersion;
                dspUpgrades.OfType<DspCodeUpgrade>().FirstOrDefault(codeUpgrader => codeUpgrader.DspCodeType == dspCodeType)
                    ?.Load(stream, null);
            }

            Version mcuFwVersion = mcuUpgrade.FileFirmwareVersion;
            // Example: major 1, MCU image 1.5.6, DSP images 1.7.2 and 1.9.4 give a DSP maximum of
            // 1.9.4 and a result of 1.5.9.6.
            return new Version(majorVersion, mcuFwVersion.Minor, maxDspVersion.Minor, Math.Max(maxDspVersion.Build, mcuFwVersion.Build));
        }

        public Version GetFileFirmwareVersion()
        {
            // A throwaway MCU upgrader and no DSP upgraders mean no device object is loaded, and
            // FileFirmwareVersion is left unchanged.
            return ReadCode(new McuCodeUpgrade(null), new IFirmwareUpgrade[] { });
        }
    }
}
