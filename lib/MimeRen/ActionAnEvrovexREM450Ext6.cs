using System.Xml;
using MimeRen.Extensions;
using SELDAVEX.Database.NoahDatabaseNext;

namespace MimeRen
{
    /// <summary>
    /// Loads a measurement of a REM 4.5 module stored with format extension 6: the whole session
    /// document is compressed into each ear's public data after the format 200 record (27401 bytes),
    /// so the first action's copy is the session.
    /// </summary>
    internal class ActionAnEvrovexREM450Ext6 : IRemDataLoad
    {
        public XmlDocument Load(INoahXAction actionA, INoahXAction actionB)
        {
            string text = (actionA ?? actionB).ReadPrivateXmlFromPublicPartCompress(27401);
            var document = new XmlDocument();
            if (!string.IsNullOrEmpty(text))
            {
                document.LoadXml(text);
            }

            return document;
        }
    }
}
