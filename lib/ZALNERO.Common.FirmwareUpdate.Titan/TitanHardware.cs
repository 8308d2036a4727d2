using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZALNERO.Common.FirmwareUpdate.Interfaces;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.StandardCommunication.Tools;

namespace ZALNERO.Common.FirmwareUpdate.Titan
{
    /// <summary>
    /// A Titan instrument as the firmware update sees it: the firmware version it runs, an
    /// upgrade for its MCU and one for each DSP program, and the sending of the loaded images.
    /// </summary>
    public class TitanHardware : IHardware
    {
        /// <summary>The USB product id of the Titan.</summary>
        private const int TitanProductId = 3;
        /// <summary>Reads the hardware, MCU and DSP versions.</summary>
        private const ushort GetVersionsCommand = 0x0800;

        private readonly IStandardCommunication communication;
        private readonly long serial;

        /// <summary>
        /// Looks for the instrument with <paramref name="serial"/> on USB.
        /// </summary>
        public TitanHardware(long serial)
            : this(CreateCommunication(), serial)
        {
        }

        /// <summary>
        /// Looks for the instrument with <paramref name="serial"/> on <paramref name="communication"/>
        /// and reads its firmware version.
        /// </summary>
        public TitanHardware(IStandardCommunication communication, long serial)
        {
            this.communication = communication;
            this.serial = serial;
            McuUpgrade = new McuCodeUpgrade(communication);
            DspUpgrade = Enum.GetValues(typeof(DspCodeType)).Cast<DspCodeType>()
                .Select(codeType => (IFirmwareUpgrade)new DspCodeUpgrade(communication, codeType))
                .ToArray();
            Detect();
        }

        /// <summary>
        /// The instruments connected on USB.
        /// </summary>
        public static IList<IHardware> FindDevices()
        {
            IStandardCommunication communication = CreateCommunication();
            return communication.FindDevices().Select(found => (IHardware)new TitanHardware(communication, found)).ToList();
        }

        public bool Detected { get; private set; }

        /// <summary>
        /// The firmware version the instrument runs; 0.0 when it was not detected.
        /// </summary>
        public Version HardwareFirmwareVersion { get; private set; } = new Version(0, 0);

        /// <summary>
        /// The firmware version of the loaded images, set by <see cref="UpdateFileVersionNumbers"/>.
        /// </summary>
        public Version FileFirmwareVersion { get; private set; }

        /// <summary>
        /// The highest version of the loaded DSP images, set by <see cref="UpdateFileVersionNumbers"/>.
        /// </summary>
        public Version FileDspVersion { get; private set; }

        public string VersionFormat
        {
            get { return "{0}.{1}.{2}.{3}"; }
        }

        /// <summary>
        /// The upgrade of the MCU code.
        /// </summary>
        public IFirmwareUpgrade McuUpgrade { get; }

        /// <summary>
        /// The upgrades of the DSP programs, one per <see cref="DspCodeType"/>.
        /// </summary>
        public IFirmwareUpgrade[] DspUpgrade { get; }

        /// <summary>
        /// Takes the versions of the images loaded in the upgrades: the DSP version is the highest
        /// DSP image's; the firmware version joins the MCU image's major and minor, the DSP
        /// minor and the higher build (MCU 1.7.12 and DSP 1.4.9 give 1.7.4.12).
        /// </summary>
        public void UpdateFileVersionNumbers()
        {
            Version mcuVersion = McuUpgrade.FileFirmwareVersion;
            Version dspVersion = DspUpgrade.Select(upgrade => upgrade.FileFirmwareVersion).Where(version => version != null).Max();

            FileDspVersion = dspVersion;
            FileFirmwareVersion = mcuVersion == null
                ? null
                : new Version(mcuVersion.Major, mcuVersion.Minor, dspVersion?.Minor ?? 0, Math.Max(dspVersion?.Build ?? 0, mcuVersion.Build));
        }

        /// <summary>
        /// Sends the loaded images to the instrument: the DSP programs, then the MCU code.
        /// </summary>
        /// <exception cref="DeviceNotFoundException">The instrument does not answer.</exception>
        public void Send()
        {
            if (!communication.Connect(serial))
                throw new DeviceNotFoundException();

            try
            {
                foreach (DspCodeUpgrade upgrade in DspUpgrade.OfType<DspCodeUpgrade>())
                    upgrade.Send();
                ((McuCodeUpgrade)McuUpgrade).Send();
            }
            finally
            {
                communication.Disconnect();
            }
        }

        public override string ToString()
        {
            return "Titan " + serial;
        }

        /// <summary>
        /// Connects, reads the versions and disconnects. The reply holds the hardware major and
        /// minor, the MCU and DSP majors (bytes), then the MCU minor and revision and the DSP minor
        /// and revision (UInt16). The firmware version is hardware major, MCU major, DSP major and
        /// the higher minor.
        /// </summary>
        private void Detect()
        {
            try
            {
                if (!communication.Connect(serial))
                    return;

                try
                {
                    var parameters = new Parameters();
                    communication.SendCommand(GetVersionsCommand, ref parameters);

                    byte hardwareMajor = parameters.Read<byte>();
                    parameters.Read<byte>();
                    byte mcuMajor = parameters.Read<byte>();
                    byte dspMajor = parameters.Read<byte>();
                    ushort mcuMinor = parameters.Read<ushort>();
                    parameters.Read<ushort>();
                    ushort dspMinor = parameters.Read<ushort>();

                    HardwareFirmwareVersion = new Version(hardwareMajor, mcuMajor, dspMajor, Math.Max(mcuMinor, dspMinor));
                    Detected = true;
                }
                finally
                {
                    communication.Disconnect();
                }
            }
            catch (DeviceNotFoundException)
            {
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// The USB channel to Titan instruments; a channel that finds nothing when the USB driver
        /// cannot be loaded.
        /// </summary>
        private static IStandardCommunication CreateCommunication()
        {
            try
            {
                return new ZALNERO.Common.UsbCommunication.UsbCommunication(TitanProductId, false);
            }
            catch (Exception)
            {
                return new VoidCommunication();
            }
        }
    }
}
