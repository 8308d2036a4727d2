using System.Xml;
using MimeRen.Extensions;
using MimeRen.Helpers;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// Loads a measurement of a REM 4.5 module stored with format extension 5: each ear's session
    /// document is compressed into the public data after the format 200 record (27401 bytes); the two
    /// are merged into one document.
    /// </summary>
    internal class ActionAnEvrovexREM450Ext5 : IRemDataLoad
    {
        public XmlDocument Load(INoahXAction actionA, INoahXAction actionB)
        {
            XmlDocument left = Read(actionA);
            XmlDocument right = Read(actionB);
            if (left == null || right == null)
            {
                return left ?? right;
            }

            XmlDocument merged = null;
            return RemRalviNorTools.MergeXMLfromRightAndLeft(left, right, ref merged) ? merged : left;
        }

        private static XmlDocument Read(INoahXAction action)
        {
            string text = action.ReadPrivateXmlFromPublicPartCompress(27401);
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            var document = new XmlDocument();
            document.LoadXml(text);
            return document;
        }
    }
}
