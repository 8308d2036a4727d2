using System;
using System.IO;

namespace ZALNERO.Common.FirmwareUpdate.Interfaces
{
    /// <summary>
    /// One firmware image of an instrument (the code of one processor or DSP program): it is
    /// loaded from an image file and tells the version the file holds.
    /// </summary>
    public interface IFirmwareUpgrade
    {
        /// <summary>
        /// The version of the loaded image; null until an image is loaded.
        /// </summary>
        Version FileFirmwareVersion { get; }

        /// <summary>
        /// The format string that shows a version of this image ({0} to {3}: major to revision).
        /// </summary>
        string VersionFormat { get; }

        /// <summary>
        /// Reads the image from <paramref name="image"/>, reporting the percentage read to
        /// <paramref name="progress"/> when it is not null.
        /// </summary>
        void Load(Stream image, Action<int> progress);
    }
}
