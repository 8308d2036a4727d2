using System;
using System.IO;
using ZALNERO.Common.FirmwareUpdate.Interfaces;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.FirmwareUpdate.Titan
{
    /// <summary>
    /// The MCU code of the instrument: loads an MCU image ("TMCU") and sends it to the
    /// instrument's MCU flash.
    /// </summary>
    public class McuCodeUpgrade : IFirmwareUpgrade
    {
        private readonly IStandardCommunication communication;
        private FirmwareImage image;

        /// <summary>
        /// Creates the upgrade for the instrument on <paramref name="communication"/>; null when
        /// the image is only read.
        /// </summary>
        public McuCodeUpgrade(IStandardCommunication communication)
        {
            this.communication = communication;
        }

        public Version FileFirmwareVersion
        {
            get { return image?.Version; }
        }

        public string VersionFormat
        {
            get { return "{0}.{1}.{2}"; }
        }

        public void Load(Stream image, Action<int> progress)
        {
            this.image = FirmwareImage.Read(image, FirmwareImage.McuTag, progress);
        }

        /// <summary>
        /// Writes the loaded image to the instrument; does nothing when none is loaded.
        /// </summary>
        internal void Send()
        {
            image?.Send(communication);
        }
    }
}
