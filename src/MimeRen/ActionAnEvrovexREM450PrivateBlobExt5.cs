/*
 * Reads the private XML of both ear actions into separate documents, combines them through
 * RemRalviNorTools when both exist, and returns one XmlDocument. RemDataLoadFactory picks it for
 * 502-format Ext5 or Ext1 data.
 */
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;
using MimeRen.Extensions;
using MimeRen.Helpers;

namespace MimeRen
{
    internal class ActionAnEvrovexREM450PrivateBlobExt5 : IRemDataLoad
    {
        public XmlDocument Load(INoahXAction actionA, INoahXAction actionB)
        {
            var xmlDocFinal = new XmlDocument();
            var xmlDocA = new XmlDocument();
            var xmlDocB = new XmlDocument();
            actionA.ReadPrivateXmlFromPrivatePart(ref xmlDocA);
            actionB.ReadPrivateXmlFromPrivatePart(ref xmlDocB);

            if (xmlDocA != null && xmlDocB != null)
            {
                // The merge fills xmlDocFinal through ref and returns a success flag; a false
                // result sets the final document to null.
                xmlDocFinal = RemRalviNorTools.MergeXMLfromRightAndLeft(xmlDocA, xmlDocB, ref xmlDocFinal) ? xmlDocFinal : null;
            }
            if (xmlDocA != null)
            {
                xmlDocFinal = xmlDocA;
            }

            return xmlDocFinal;
        }
    }
}
