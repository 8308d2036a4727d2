using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// This is the interface for a MetaFile. A MetaFile is defined as a recorded session.
    /// It holds the file contents as a byte[] and the guid of the MetaFile.
    /// </summary>
    public interface IMetaFile
    {
        /// <summary>
        /// This is the raw data stored in the metafile.
        /// </summary>
        Stream Data { get; }

        /// <summary>
        /// This is the unique file identifier for the device.
        /// </summary>
        Guid FileGuid { get; }

        /// <summary>
        /// This is the unique file identifier concerning the sessions module and the PC.
        /// </summary>
        int FileId { get; set; }
    }
}
