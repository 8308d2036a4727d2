using System.Xml;
using MimeRen.Extensions;
using SELDAVEX.Common.DatabaseInterface;

namespace MimeRen.HimsaDataFormats.Rem.Format200
{
    /// <summary>
    /// Noah's real-ear record, format 200: the Noah converters' record
    /// (SoltaRia.Data.Himsa.Rem.Format200.REMSession200_0).
    /// </summary>
    internal class REMSession200_0 : SoltaRia.Data.Himsa.Rem.Format200.REMSession200_0
    {
        /// <summary>
        /// Takes the target curves of the ear from the whole session document.
        /// </summary>
        public void LoadFromFullXml(XmlDocument ralviNor, EarSideId earSideId)
        {
            XmlDocument earDocument = ralviNor.GetXmlEarSeparated(earSideId);
            if (earDocument != null)
            {
                LoadFromXML(earDocument);
            }
        }
    }
}
