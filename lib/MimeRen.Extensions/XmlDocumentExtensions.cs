using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SoltaRia.Converters;

namespace MimeRen.Extensions
{
    internal static class XmlDocumentExtensions
    {
        /// <summary>
        /// A copy of the session document holding only the ear's results; null when the ear has none.
        /// </summary>
        internal static XmlDocument GetXmlEarSeparated(this XmlDocument ralviNor, EarSideId earSideId)
        {
            var ear = earSideId == EarSideId.Left ? SoltaRia.DependenciesCloned.CommonDb.EarSideId.Left
                : earSideId == EarSideId.Right ? SoltaRia.DependenciesCloned.CommonDb.EarSideId.Right
                : SoltaRia.DependenciesCloned.CommonDb.EarSideId.Binaural;
            return EarDocuments.ForEar(ralviNor, ear);
        }
    }
}
