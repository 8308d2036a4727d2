/*
 * Picks the firmware images embedded as resources for a hardware major version; only major version
 * 1 has images, other versions get null or an empty sequence.
 */
using ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan.Properties;
using System.Collections.Generic;
using System.Globalization;

namespace ZALNERO.Rabbit.Hardware.FirmwareUpdateTitan
{
    static class FirmwareReader
    {
        const int LimitVersion = 2; // greater than

        internal static byte[] ReadMcuFirmware(int hardwareMajorVersion, int mcuVersion)
        {
            if (hardwareMajorVersion != 1)
                return null;

            // MCU minor 2 or below gets the Titan_MCU5 image, 3 and above get Titan_MCU;
            // InvariantCulture reads the neutral resources whatever Resources.Culture is.
            if (mcuVersion <= LimitVersion)
                return (byte[])Resources.ResourceManager.GetObject("Titan_MCU5", CultureInfo.InvariantCulture);

            return (byte[])Resources.ResourceManager.GetObject("Titan_MCU", CultureInfo.InvariantCulture);
        }

        internal static IEnumerable<byte[]> ReadDspFirmwares(int hardwareMajorVersion)
        {
            // The iterator is lazy: no resource is read until the caller enumerates it.
            if (hardwareMajorVersion != 1)
                yield break;

            // The five DSP images come in this fixed order, which is also the order of their
            // entries in FirmwareUpgrader.Versions.
            yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_IMP", CultureInfo.InvariantCulture);
            yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_CALIB", CultureInfo.InvariantCulture);
            yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_ABRIS", CultureInfo.InvariantCulture);
            yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_OAE", CultureInfo.InvariantCulture);
            yield return (byte[])Resources.ResourceManager.GetObject("TitanDSP_TEOAE", CultureInfo.InvariantCulture);
        }
    }
}
