/*
 * Turns byte buffers into LINQ to XML documents and builds nested elements from name lists.
 * ReadFromData trims leading bytes and zero padding before parsing, Load parses the bytes as
 * given, and IsValidXml only checks for a '<' byte.
 */
using System.Xml.Linq;
using System;
using System.Linq;
using System.Text;
using SoltaRia.DependenciesCloned.CommonTools.CollectionTools;

namespace SoltaRia.DependenciesCloned.XmlTools
{
    internal static class XHelper
    {
        public static XNamespace Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        public static XDocument ReadFromData(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return new XDocument();
            }

            var index = data.IndexOf(b => b == '<');

            if (index < 0)
            {
                throw new ArgumentException("Not valid XML");
            }

            byte[] xmlBytes = index == 0 ? data : data.Skip(index).ToArray();

            // Keeps only the bytes before the first zero byte, so "ab<x/>\0\0" ends up as "<x/>"
            // after both trims.
            index = xmlBytes.IndexOf((byte)0);
            xmlBytes = index < 0 ? xmlBytes : xmlBytes.Take(index).ToArray();

            return XDocument.Parse(Encoding.UTF8.GetString(xmlBytes, 0, xmlBytes.Length));
        }

        public static XDocument Load(byte[] data)
        {
            return XDocument.Parse(Encoding.UTF8.GetString(data, 0, data.Length));
        }

        public static XElement CreateStructure(params object[] elements)
        {
            object current = null;

            // Runs from the last argument to the first: a string wraps what has been built so far
            // and any other object replaces it, so ("a", "b", content) gives
            // <a><b>content</b></a>.
            foreach (var el in Enumerable.Reverse(elements))
            {
                if (el is string)
                {
                    current = new XElement(el.ToString(), current);
                }
                else
                {
                    current = el;
                }
            }

            return current as XElement;
        }

        public static XElement WriteValue(string name, object value)
        {
            // A null value gives null, which LINQ to XML skips when it is passed as content to
            // another element.
            if (value != null)
            {
                return new XElement(name, value);
            }

            return null;
        }

        public static bool IsValidXml(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }

            return data.IndexOf(b => b == '<') >= 0;
        }
    }
}
