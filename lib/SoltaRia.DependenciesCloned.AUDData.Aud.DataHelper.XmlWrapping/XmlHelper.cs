using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Shared = ZALNERO.Common.XmlTools.XmlHelper;

namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.XmlWrapping
{
    /// <summary>
    /// The suite's XML helper for audiogram data held as XElement: paths are element names separated by
    /// '/', matched on the local name, so they find elements in the suite's namespace or in none; values
    /// are read as the suite's helper reads them.
    /// </summary>
    internal static class XmlHelper
    {
        /// <summary>
        /// The first element the path selects under the element, or null.
        /// </summary>
        public static XElement SelectSingleNode(XElement element, string path)
        {
            return Select(element, path).FirstOrDefault();
        }

        /// <summary>
        /// The elements the path selects under the element.
        /// </summary>
        public static XmlNodeList SelectNodes(XElement element, string path)
        {
            return new XmlNodeList(Select(element, path));
        }

        /// <summary>
        /// The text of the element the path selects read as T; the default when it is missing, empty or
        /// not a T.
        /// </summary>
        public static T ReadValue<T>(XElement element, string path, T defaultValue)
        {
            XElement found = element == null ? null : SelectSingleNode(element, path);
            if (found == null)
            {
                return defaultValue;
            }

            XmlElement node = new XmlDocument().CreateElement("Value");
            node.InnerText = found.Value;
            return Shared.ReadValue(node, null, defaultValue);
        }

        /// <summary>
        /// Appends a new empty element in the parent's namespace.
        /// </summary>
        public static XElement AddElement(XElement parent, string name)
        {
            var element = new XElement(parent.Name.Namespace + name);
            parent.Add(element);
            return element;
        }

        /// <summary>
        /// Appends a new element holding the value as its text.
        /// </summary>
        public static XElement AddElement(XElement parent, string name, string value)
        {
            XElement element = AddElement(parent, name);
            element.Value = value ?? string.Empty;
            return element;
        }

        private static IEnumerable<XElement> Select(XElement element, string path)
        {
            IEnumerable<XElement> current = new[] { element };
            foreach (string step in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                current = current.SelectMany(e => e.Elements().Where(child => child.Name.LocalName == step)).ToList();
            }

            return current;
        }
    }
}
