using System;
using System.IO;
using System.Text;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;
using SoltaRia.Enums;
using Syrora.Compress;

namespace SoltaRia.Data.Converters.Extensions
{
    /// <summary>
    /// Pieces the module converters share: an empty session document, and the reading of the
    /// compressed session documents stored in an action.
    /// </summary>
    internal static class CommonConverterTools
    {
        /// <summary>
        /// A session document (root SaData naming the module's schema and the version) with a Session
        /// holding the platform (the Noah module that wrote the data), the creation time and an empty
        /// protocol name.
        /// </summary>
        internal static XmlDocument CreateRalviNor2Document(DateTime createDate, ModuleId moduleId, string version, int noahModuleId)
        {
            XmlDocument document = XmlHelper.CreateDocument("SaData", moduleId + "Data.xsd", version);
            XmlElement session = XmlHelper.AddElement(document.DocumentElement, "Session");
            XmlElement platform = XmlHelper.AddElement(session, "Platform", "Noah module " + noahModuleId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            platform.SetAttribute("FirmwareVersion", string.Empty);
            string created = XmlConvert.ToString(createDate, "yyyy-MM-ddTHH:mm:ss");
            XmlHelper.AddElement(session, "Created", created);
            XmlHelper.AddElement(session, "Changed", created);
            XmlHelper.AddElement(session, "ProtocolName", string.Empty);
            return document;
        }

        /// <summary>
        /// A reader over an action's public data (empty when there is none).
        /// </summary>
        internal static BinaryReader GetPublicStreamFromPublicPartInternal(byte[] publicData)
        {
            return new BinaryReader(new MemoryStream(publicData ?? new byte[0]));
        }

        /// <summary>
        /// The text of an XML document compressed (PPMd, no header) from the offset on; empty when
        /// nothing is stored there.
        /// </summary>
        internal static string DecompressXml(byte[] data, int offset)
        {
            if (data == null || data.Length <= offset)
            {
                return string.Empty;
            }

            using (var input = new MemoryStream(data, offset, data.Length - offset))
            using (var output = new MemoryStream())
            {
                CompressorFactory.GetCompressor(CompressionMethod.Ppmd).Decompress(input, output);
                return ToXmlText(output.ToArray());
            }
        }

        /// <summary>
        /// XML bytes as text, without byte order mark and trailing zero bytes.
        /// </summary>
        internal static string ToXmlText(byte[] data)
        {
            return Encoding.UTF8.GetString(data).TrimStart('\uFEFF').TrimEnd('\0');
        }
    }
}
