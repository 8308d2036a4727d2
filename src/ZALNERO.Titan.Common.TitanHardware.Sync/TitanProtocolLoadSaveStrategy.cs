/*
 * Stores protocols on the device. File 2 is the index, made of 96-byte entries: a 64-byte UTF-16
 * name, the file id and 28 metadata bytes. Each protocol file holds a version, a short name, the
 * length and bytes of the bzip2-compressed XML, and then the setup data the protocol writes
 * itself. SaveCombinedProtocol must assign each FileId before SaveList runs, because SaveList
 * throws on 0. RemoveCombinedProtocols appends entries in the same layout to file 3, which the
 * patient strategy's SaveList reads to delete those files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;
using Syrora.Compress;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class TitanProtocolLoadSaveStrategy : IHardwareProtocolLoadSave
    {
        /// <summary>
        /// CheckFirmwareVersion refuses firmware older than 1.5.0.
        /// </summary>
        private static readonly Version requiredVersion = new Version("1.5.0");

        /// <summary>
        /// First ushort of each protocol file; LoadProtocolData in the patient strategy accepts
        /// versions up to 2.
        /// </summary>
        internal const ushort ProtocolVersionNumber = 2;

        private IFileStorage fileStorage;

        public TitanProtocolLoadSaveStrategy(IFileStorage fileStorage)
        {
            this.fileStorage = fileStorage;
        }

        /// <summary>
        /// ToList reads index file 2 now rather than when the result is enumerated.
        /// </summary>
        public IEnumerable<CombinedProtocol> LoadList()
        {
            return LoadProtocolEntries(2)
                .Select(entry => new CombinedProtocol(entry.Name, entry.FileId, entry.MetaData))
                .ToList();
        }
        /// <summary>
        /// Rebuilds index file 2 in the given order; a protocol with FileId 0 throws before the
        /// file is written.
        /// </summary>
        public void SaveList(IEnumerable<CombinedProtocol> combinedProtocols)
        {
            MemoryStream indexStream = new MemoryStream();
            BinaryWriter indexWriter = new BinaryWriter(indexStream);
            foreach (CombinedProtocol combinedProtocol in combinedProtocols)
            {
                if (combinedProtocol.FileId == 0)
                {
                    throw new Exception("Protocol file must be written before index file.");
                }
                WriteCombinedProtocolEntry(indexWriter, combinedProtocol);
            }

            indexWriter.Flush();
            indexStream.Position = 0;
            fileStorage.WriteFile(indexStream, 2, FileType.Data);
        }

        /// <summary>
        /// Appends a Setup header to the protocol's XML, compresses it and writes the protocol file
        /// in the layout LoadProtocolData reads, then stores the returned file number in FileId.
        /// listChanged is set when the protocol had no file yet (FileId -1 or 0), so the index must
        /// be saved again.
        /// </summary>
        public void SaveCombinedProtocol(CombinedProtocol combinedProtocol, ref bool listChanged)
        {
            XmlDocument combinableDataDocument = combinedProtocol.XmlDocument;

            XmlElement docElem = combinableDataDocument.DocumentElement;

            combinedProtocol.GenerateXmlHeader(XmlHelper.AddElement(docElem, "Setup"));

            MemoryStream compressedDocument = CompressXmlDocument(combinableDataDocument);

            DeviceSync device = fileStorage.Device;
            MemoryStream result = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(result, Encoding.Unicode);

            writer.Write(ProtocolVersionNumber);

            string shortProtocolName = combinedProtocol.ToString();
            // Names longer than 32 characters are cut to their first 32.
            if (shortProtocolName.Length > 32)
            {
                shortProtocolName = shortProtocolName.Substring(0, 32);
            }
            writer.Write(shortProtocolName);
            // The length prefix lets a reader take exactly the compressed XML and leave the setup
            // data that follows.
            writer.Write((int)compressedDocument.Length);

            // GetBuffer can be longer than the data, so only compressedDocument.Length bytes are copied.
            writer.Write(compressedDocument.GetBuffer(), 0, (int)compressedDocument.Length);

            // The setup data goes straight into result after the compressed XML.
            combinedProtocol.WriteSetup(device, result);

            if (combinedProtocol.FileId == -1)
            {
                combinedProtocol.FileId = 0;
            }
            if (combinedProtocol.FileId == 0)
            {
                listChanged = true;
            }

            writer.Flush();
            result.Position = 0;
            combinedProtocol.FileId = fileStorage.WriteFile(result, combinedProtocol.FileId, FileType.Protocol);
        }
        /// <summary>
        /// Appends an index entry to file 3 for each protocol that has a file on the hardware, then
        /// writes file 3 back in full; rewinding lets WriteFile get the old entries too. Items that
        /// are not CombinedProtocol make the foreach cast throw.
        /// </summary>
        public void RemoveCombinedProtocols(IEnumerable<ICombinedProtocol> combinedProtocols)
        {
            Stream indexStream = fileStorage.ReadFile(3);
            indexStream.Seek(0, SeekOrigin.End);
            BinaryWriter indexWriter = new BinaryWriter(indexStream);
            foreach (CombinedProtocol combinedProtocol in combinedProtocols)
            {
                if ((combinedProtocol.FileId == 0) || (!combinedProtocol.OnHardware))
                {
                    continue;
                }
                WriteCombinedProtocolEntry(indexWriter, combinedProtocol);
            }
            indexStream.Position = 0;
            fileStorage.WriteFile(indexStream, 3, FileType.Data);
        }

        /// <summary>
        /// The check runs only when the storage is a TitanHardware; any other storage passes.
        /// </summary>
        public void CheckFirmwareVersion()
        {
            TitanHardware titanHardware = fileStorage as TitanHardware;
            if (titanHardware == null)
            {
                return;
            }
            if (titanHardware.GetInterface<IVersionInfo>().FirmwareVersion < requiredVersion)
            {
                throw new NotSupportedByFirmwareException(requiredVersion);
            }
        }

        private static void WriteCombinedProtocolEntry(BinaryWriter writer, CombinedProtocol combinedProtocol)
        {
            WriteProtocolName(writer, combinedProtocol.ToString());
            writer.Write(combinedProtocol.FileId);
            writer.Write(combinedProtocol.MetaData);
        }

        private static MemoryStream CompressXmlDocument(XmlDocument doc)
        {
            var xmlStream = new MemoryStream();
            MemoryStream resultStream = new MemoryStream();

            doc.Save(xmlStream);
            xmlStream.Position = 0;
            var compressor = CompressorFactory.GetCompressor(CompressionMethod.Bzip2);
            compressor.Compress(xmlStream, resultStream);
            resultStream.Position = 0;

            return resultStream;
        }
        /// <summary>
        /// Uses the same fixed 64-byte UTF-16 field as the patient index: for example, "Tone" gives
        /// 8 bytes and 56 zero bytes, and names over 32 characters are cut at 64 bytes.
        /// </summary>
        private static void WriteProtocolName(BinaryWriter writer, string name)
        {
            byte[] nameAsBytes = Encoding.Unicode.GetBytes(name);
            int length = nameAsBytes.Length;
            if (nameAsBytes.Length >= 64)
            {
                writer.Write(nameAsBytes, 0, 64);
            }
            else
            {
                writer.Write(nameAsBytes);
                length = 64 - nameAsBytes.Length;
                writer.Write(new byte[length]);
            }
        }

        /// <summary>
        /// Lazily reads 96-byte entries from the given file, ignoring a trailing fragment shorter
        /// than one entry, and cuts each name at its first NUL to drop the padding.
        /// </summary>
        public IEnumerable<ProtocolEntry> LoadProtocolEntries(int listFileId)
        {
            Stream stream = fileStorage.ReadFile(listFileId);
            BinaryReader reader = new BinaryReader(stream);

            while (stream.Position < stream.Length)
            {
                if (stream.Length - stream.Position < 96)
                {
                    break;
                }
                string name = Encoding.Unicode.GetString(reader.ReadBytes(64));
                int nullIndex = name?.IndexOf("\0") ?? -1;
                if (nullIndex != -1)
                {
                    name = name.Substring(0, nullIndex);
                }
                int fileId = reader.ReadInt32();
                byte[] metaData = reader.ReadBytes(28);
                yield return new ProtocolEntry(name, fileId, metaData);
            }
        }
    }
}
