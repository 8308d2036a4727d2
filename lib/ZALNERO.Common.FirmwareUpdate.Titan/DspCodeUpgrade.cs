using System;
using System.IO;
using ZALNERO.Common.FirmwareUpdate.Interfaces;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Common.FirmwareUpdate.Titan
{
    /// <summary>
    /// One DSP program of the instrument: loads a DSP image ("TDSP") of its code type and sends
    /// it to the instrument.
    /// </summary>
    public class DspCodeUpgrade : IFirmwareUpgrade
    {
        private readonly IStandardCommunication communication;
        private FirmwareImage image;

        /// <summary>
        /// Creates the upgrade of the program <paramref name="dspCodeType"/> for the instrument on
        /// <paramref name="communication"/>.
        /// </summary>
        public DspCodeUpgrade(IStandardCommunication communication, DspCodeType dspCodeType)
        {
            this.communication = communication;
            DspCodeType = dspCodeType;
        }

        /// <summary>
        /// The DSP program this upgrade loads.
        /// </summary>
        public DspCodeType DspCodeType { get; }

        public Version FileFirmwareVersion
        {
            get { return image?.Version; }
        }

        public string VersionFormat
        {
            get { return "{0}.{1}.{2}"; }
        }

        /// <summary>
        /// Loads the image; it must be an image of this upgrade's program.
        /// </summary>
        public void Load(Stream image, Action<int> progress)
        {
            FirmwareImage loaded = FirmwareImage.Read(image, FirmwareImage.DspTag, progress);
            if (loaded.CodeType != (int)DspCodeType)
                throw new InvalidDataException("The DSP image is not a " + DspCodeType + " image.");

            this.image = loaded;
        }

        /// <summary>
        /// Reads the program and version from the header of a DSP image. The stream is left
        /// where it was, so the image can be loaded from it next.
        /// </summary>
        public static Version FindDspVersion(Stream stream, out DspCodeType dspCodeType)
        {
            long start = stream.Position;
            FirmwareImage header = FirmwareImage.ReadHeader(stream);
            stream.Position = start;

            if (header.Tag != FirmwareImage.DspTag || !Enum.IsDefined(typeof(DspCodeType), header.CodeType))
                throw new InvalidDataException("The file is no DSP image.");

            dspCodeType = (DspCodeType)header.CodeType;
            return header.Version;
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
