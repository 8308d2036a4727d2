using System.Linq;
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;
using SoltaRia.Data.Converters.Extensions;

namespace MimeRen.Extensions
{
    /// <summary>
    /// Reading the session document a Noah action carries.
    /// </summary>
    internal static class NoahXActionExtensions
    {
        /// <summary>
        /// The session document compressed into the public data after a standard record of the given
        /// size; empty when none is stored.
        /// </summary>
        internal static string ReadPrivateXmlFromPublicPartCompress(this INoahXAction action, int offset = 0)
        {
            return CommonConverterTools.DecompressXml(action?.PublicData as byte[], offset);
        }

        /// <summary>
        /// Loads the session document compressed into the private data; false when the action has none.
        /// </summary>
        internal static bool ReadPrivateXmlFromPrivatePart(this INoahXAction action, ref XmlDocument xml)
        {
            string text = CommonConverterTools.DecompressXml(action?.PrivateData as byte[], 0);
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            xml = xml ?? new XmlDocument();
            xml.LoadXml(text);
            return true;
        }

        /// <summary>
        /// True for a missing action or one of the format extension.
        /// </summary>
        internal static bool IsRemFormatExtOrNull(this INoahXAction action, RemFormatExtDefinitions formatExt)
        {
            return action == null || action.DataType.FormatExt == (short)formatExt;
        }
    }
}
