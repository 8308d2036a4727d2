using System.Xml;

namespace MimeRen.Helpers
{
    /// <summary>
    /// The real-ear document tools of the Noah converters (SoltaRia.Data.Converters.Rem.RemRalviNorTools).
    /// </summary>
    internal static class RemRalviNorTools
    {
        /// <summary>
        /// Merges the right ear's recorded results into the left ear's document (destination).
        /// </summary>
        internal static bool MergeXMLfromRightAndLeft(XmlDocument sourceLeft, XmlDocument sourceRight, ref XmlDocument destination)
        {
            return SoltaRia.Data.Converters.Rem.RemRalviNorTools.MergeXMLfromRightAndLeft(sourceLeft, sourceRight, ref destination);
        }
    }
}
