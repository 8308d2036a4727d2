using System.Linq;
using System.Xml;
using MimeRen.Helpers;
using SELDAVEX.Database.NoahDatabaseNext;
using SoltaRia.Helpers;

namespace MimeRen
{
    /// <summary>
    /// Loads a measurement of the REM 4.4 module: its session document is zipped into the public data
    /// after the format 200 record (27401 bytes), one action per ear, merged into one document.
    /// </summary>
    internal class ActionAnEvrovexREM440 : IRemDataLoad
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
            if (!(action?.PublicData is byte[] data) || data.Length <= 27401)
            {
                return null;
            }

            var document = new XmlDocument();
            document.LoadXml(ZipWrapper.UnZip(data.Skip(27401).ToArray()));
            return document;
        }
    }
}
