/*
 * Converts between XmlDocument and XDocument by streaming one through a reader into the other, so
 * the result is a separate tree.
 */
using System.Xml;
using System.Xml.Linq;
using SoltaRia.DependenciesCloned.XmlTools;


namespace SoltaRia.Extensions
{
    public static class DocumentExtensions
    {
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
            }

            return xmlDocument;
        }

        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // Positions the reader on the root element, past any leading non-content nodes,
                // before XDocument reads it.
                nodeReader.MoveToContent();
                return XDocument.Load(nodeReader);
            }
        }
    }
}
