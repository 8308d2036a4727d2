using System.Xml;

namespace ZALNERO.Common.XmlTools
{
    /// <summary>
    /// Reading and writing of the elements of the suite's XML documents.
    /// </summary>
    public static partial class XmlHelper
    {
        /// <summary>
        /// The first element that the path selects under the node, or null.
        /// </summary>
        public static XmlElement SelectSingleNode(XmlNode node, string xpath)
        {
            return node.SelectSingleNode(xpath) as XmlElement;
        }

        /// <summary>
        /// Appends a new empty element to the parent, in the parent's namespace.
        /// </summary>
        public static XmlElement AddElement(XmlNode parent, string name)
        {
            XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
            XmlElement element = document.CreateElement(name, parent.NamespaceURI);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Appends a new element holding the value as its text.
        /// </summary>
        public static XmlElement AddElement(XmlNode parent, string name, string value)
        {
            XmlElement element = AddElement(parent, name);
            element.InnerText = value;
            return element;
        }
    }
}
