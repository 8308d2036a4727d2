using System.Xml;
using Shared = ZALNERO.Common.XmlTools.XmlHelper;

namespace SoltaRia.DependenciesCloned.XmlTools
{
    /// <summary>
    /// The converters' copy of the suite's XML helper: every member hands over to
    /// ZALNERO.Common.XmlTools.XmlHelper, so paths are read the same way (plain element names find
    /// elements in the suite's namespace or in none).
    /// </summary>
    internal static class XmlHelper
    {
        /// <summary>
        /// A new document whose root stands in the suite's namespace and names its schema and version.
        /// </summary>
        public static XmlDocument CreateDocument(string rootName, string schema, string version)
        {
            return Shared.CreateDocument(rootName, schema, version);
        }

        /// <summary>
        /// The first element that the path selects under the node, or null.
        /// </summary>
        public static XmlElement SelectSingleNode(XmlNode node, string path)
        {
            return Shared.SelectSingleNode(node, path);
        }

        /// <summary>
        /// The nodes that the path selects under the node.
        /// </summary>
        public static XmlNodeList SelectNodes(XmlNode node, string path)
        {
            return Shared.SelectNodes(node, path);
        }

        /// <summary>
        /// Appends a new empty element in the parent's namespace.
        /// </summary>
        public static XmlElement AddElement(XmlNode parent, string name)
        {
            return Shared.AddElement(parent, name);
        }

        /// <summary>
        /// Appends a new element holding the value as its text.
        /// </summary>
        public static XmlElement AddElement(XmlNode parent, string name, string value)
        {
            return Shared.AddElement(parent, name, value);
        }

        /// <summary>
        /// The text of the element or attribute ("@Name") the path selects, read as T; the default when it
        /// is missing, empty or not a T.
        /// </summary>
        public static T ReadValue<T>(this XmlNode node, string path, T defaultValue)
        {
            return Shared.ReadValue(node, path, defaultValue);
        }

        /// <summary>
        /// The UTF-8 text that the Base64 string holds.
        /// </summary>
        public static string Base64Decode(string base64)
        {
            return Shared.Base64Decode(base64);
        }
    }
}
