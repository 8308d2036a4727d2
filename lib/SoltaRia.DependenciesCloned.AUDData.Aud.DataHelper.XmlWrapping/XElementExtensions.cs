using System.Xml.Linq;

namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping
{
    /// <summary>
    /// XmlHelper's selections written as calls on the element.
    /// </summary>
    internal static class XElementExtensions
    {
        public static XElement SelectSingleNode(this XElement element, string path)
        {
            return XmlHelper.SelectSingleNode(element, path);
        }

        public static XmlNodeList SelectNodes(this XElement element, string path)
        {
            return XmlHelper.SelectNodes(element, path);
        }

        /// <summary>
        /// The element's text; throws for a missing element, as reading a required value should.
        /// </summary>
        public static string InnerText(this XElement element)
        {
            return element.Value;
        }
    }
}
