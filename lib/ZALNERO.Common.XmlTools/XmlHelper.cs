using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZALNERO.Common.XmlTools
{
    /// <summary>
    /// Reading and writing of the elements of the suite's XML documents. Documents that name a schema stand
    /// in the suite's namespace, plain ones in none; paths are given with plain element names
    /// ("Settings/TypeSettings/*[1]", "@Frequency") and find the elements whether they stand in that
    /// namespace or in none.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// The namespace of the suite's documents.
        /// </summary>
        public const string Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        private const string SchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        private static readonly XmlNamespaceManager nsManager = CreateNamespaceManager();

        /// <summary>
        /// Maps the prefix "ns" to the suite's namespace, for XPath queries written with that prefix.
        /// </summary>
        public static XmlNamespaceManager NsManager => nsManager;

        /// <summary>
        /// A new document whose only (and so first) child is a root element of the given name in no
        /// namespace; the callers take the document's first child as its root.
        /// </summary>
        public static XmlDocument CreateDocument(string rootName)
        {
            var document = new XmlDocument();
            document.AppendChild(document.CreateElement(rootName));
            return document;
        }

        /// <summary>
        /// A new document whose root stands in the suite's namespace, names its schema (xsi:schemaLocation)
        /// and carries a Version attribute; an empty schema or version is left out.
        /// </summary>
        public static XmlDocument CreateDocument(string rootName, string schema, string version)
        {
            var document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = document.CreateElement(rootName, Namespace);
            document.AppendChild(root);

            if (!string.IsNullOrEmpty(schema))
            {
                root.SetAttribute("xmlns:xsi", SchemaInstanceNamespace);
                root.SetAttribute("schemaLocation", SchemaInstanceNamespace, Namespace + " " + schema);
            }

            if (!string.IsNullOrEmpty(version))
            {
                root.SetAttribute("Version", version);
            }

            return document;
        }

        /// <summary>
        /// Loads the document stored in the file.
        /// </summary>
        public static XmlDocument Load(string fileName)
        {
            var document = new XmlDocument();
            document.Load(fileName);
            return document;
        }

        /// <summary>
        /// Loads the document held in the bytes (any encoding the declaration or byte order mark names).
        /// </summary>
        public static XmlDocument Load(byte[] data)
        {
            var document = new XmlDocument();
            using (var stream = new MemoryStream(data))
            {
                document.Load(stream);
            }

            return document;
        }

        /// <summary>
        /// The document written out as UTF-8 bytes, without byte order mark (the bytes read back as
        /// text give the document).
        /// </summary>
        public static byte[] ToBytes(this XmlDocument document)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    document.Save(writer);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// The first element that the path selects under the node, or null.
        /// </summary>
        public static XmlElement SelectSingleNode(XmlNode node, string path)
        {
            return SelectNode(node, path) as XmlElement;
        }

        /// <summary>
        /// The nodes that the path selects under the node.
        /// </summary>
        public static XmlNodeList SelectNodes(XmlNode node, string path)
        {
            return node.SelectNodes(XmlPath.Qualify(path), nsManager);
        }

        /// <summary>
        /// The elements that the path selects under the node.
        /// </summary>
        public static IEnumerable<XmlElement> SelectElements(this XmlNode node, string path)
        {
            return SelectNodes(node, path).OfType<XmlElement>().ToList();
        }

        /// <summary>
        /// Appends a new empty element to the parent, in the parent's namespace.
        /// </summary>
        public static XmlElement AddElement(this XmlNode parent, string name)
        {
            XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
            string namespaceUri = parent is XmlDocument ? (document.DocumentElement?.NamespaceURI ?? string.Empty) : parent.NamespaceURI;
            XmlElement element = document.CreateElement(name, namespaceUri);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Appends a new element holding the value as its text.
        /// </summary>
        public static XmlElement AddElement(this XmlNode parent, string name, string value)
        {
            XmlElement element = AddElement(parent, name);
            element.InnerText = value ?? string.Empty;
            return element;
        }

        /// <summary>
        /// Sets an attribute on the element to the value.
        /// </summary>
        public static XmlAttribute AddAttribute(this XmlElement element, string name, string value)
        {
            element.SetAttribute(name, value ?? string.Empty);
            return element.GetAttributeNode(name);
        }

        /// <summary>
        /// Sets an attribute on the element to the value written the way WriteValue writes it.
        /// </summary>
        public static void WriteAttribute(this XmlElement element, string name, object value)
        {
            element.SetAttribute(name, ToText(value));
        }

        /// <summary>
        /// The attribute's value read as T, or the default when the attribute is missing or not a T.
        /// </summary>
        public static T ReadAttribute<T>(XmlNode node, string name, T defaultValue)
        {
            XmlAttribute attribute = node.Attributes?[name];
            return attribute == null ? defaultValue : FromText(attribute.Value, defaultValue);
        }

        /// <summary>
        /// The element the path names under the parent; missing elements on the way are created in the
        /// parent's namespace.
        /// </summary>
        public static XmlElement AutoGetElement(this XmlNode parent, string path)
        {
            XmlNode current = parent;
            foreach (string step in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XmlElement child = current.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == step);
                current = child ?? AddElement(current, step);
            }

            return current as XmlElement;
        }

        /// <summary>
        /// The node's own text read as T; default(T) when it is empty or not a T.
        /// </summary>
        public static T ReadValue<T>(this XmlNode node)
        {
            return ReadValue(node, null, default(T));
        }

        /// <summary>
        /// The text of the element or attribute ("@Name") the path selects, read as T; default(T) when it is
        /// missing or not a T.
        /// </summary>
        public static T ReadValue<T>(this XmlNode node, string path)
        {
            return ReadValue(node, path, default(T));
        }

        /// <summary>
        /// The text of the element or attribute ("@Name") the path selects, read as T; the default when it is
        /// missing, empty or not a T.
        /// </summary>
        public static T ReadValue<T>(this XmlNode node, string path, T defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }

            XmlNode found = SelectNode(node, path);
            if (found == null)
            {
                return defaultValue;
            }

            return FromText(found is XmlAttribute ? found.Value : found.InnerText, defaultValue);
        }

        /// <summary>
        /// Writes the value as the text of the element the path names (created where missing), or of the
        /// attribute when the path's last step is "@Name". Booleans, numbers and dates are written in XML form.
        /// </summary>
        public static void WriteValue<T>(this XmlNode node, string path, T value)
        {
            WriteText(node, path, ToText(value));
        }

        /// <summary>
        /// Writes the number with the format (invariant culture), as WriteValue writes a value.
        /// </summary>
        public static void WriteValue<T>(this XmlNode node, string path, T value, string format) where T : IFormattable
        {
            WriteText(node, path, value.ToString(format, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The value as WriteValue writes it, or the text given for null.
        /// </summary>
        public static string WriteValue<T>(this T? value, string nullText) where T : struct
        {
            return value.HasValue ? ToText(value.Value) : nullText;
        }

        /// <summary>
        /// Writes the text into the element the path names (the node itself for an empty path) or into the
        /// attribute of a last step "@Name".
        /// </summary>
        private static void WriteText(XmlNode node, string path, string text)
        {
            if (string.IsNullOrEmpty(path))
            {
                node.InnerText = text;
                return;
            }

            int slash = path.LastIndexOf('/');
            string last = path.Substring(slash + 1);

            if (last.StartsWith("@", StringComparison.Ordinal))
            {
                XmlNode owner = slash < 0 ? node : AutoGetElement(node, path.Substring(0, slash));
                ((XmlElement)owner).SetAttribute(last.Substring(1), text);
                return;
            }

            AutoGetElement(node, path).InnerText = text;
        }

        /// <summary>
        /// Copies the attributes and the child nodes of the source into the target, which may belong to
        /// another document.
        /// </summary>
        public static void Copy(XmlElement source, XmlElement target)
        {
            XmlDocument document = target.OwnerDocument;
            foreach (XmlAttribute attribute in source.Attributes)
            {
                target.Attributes.Append((XmlAttribute)document.ImportNode(attribute, true));
            }

            foreach (XmlNode child in source.ChildNodes)
            {
                target.AppendChild(document.ImportNode(child, true));
            }
        }

        /// <summary>
        /// Takes the node out of its parent.
        /// </summary>
        public static void Remove(XmlNode node)
        {
            node?.ParentNode?.RemoveChild(node);
        }

        /// <summary>
        /// The bytes written as hexadecimal text (two digits a byte).
        /// </summary>
        public static string ToStringFromHexBinary(this byte[] data)
        {
            return ToStringFromHexBinary(data, data.Length);
        }

        /// <summary>
        /// The first length bytes written as hexadecimal text (two digits a byte).
        /// </summary>
        public static string ToStringFromHexBinary(this byte[] data, int length)
        {
            var text = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
            {
                text.Append(data[i].ToString("X2", CultureInfo.InvariantCulture));
            }

            return text.ToString();
        }

        /// <summary>
        /// The bytes that the element's hexadecimal text stands for.
        /// </summary>
        public static byte[] ToHexBinary(this XmlElement element)
        {
            string text = new string(element.InnerText.Where(c => !char.IsWhiteSpace(c)).ToArray());
            if (text.Length % 2 != 0)
            {
                throw new FormatException("Hexadecimal text of odd length in element " + element.Name);
            }

            var data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = byte.Parse(text.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return data;
        }

        /// <summary>
        /// The text encoded as UTF-8 and written in Base64.
        /// </summary>
        public static string base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>
        /// The UTF-8 text that the Base64 string holds.
        /// </summary>
        public static string Base64Decode(this string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? string.Empty));
        }

        /// <summary>
        /// The value written as XML text: booleans as true/false, numbers invariant, dates round-trip.
        /// </summary>
        internal static string ToText(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case string text:
                    return text;
                case bool flag:
                    return XmlConvert.ToString(flag);
                case double number:
                    return XmlConvert.ToString(number);
                case float number:
                    return XmlConvert.ToString(number);
                case decimal number:
                    return XmlConvert.ToString(number);
                case DateTime date:
                    return XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind);
                case TimeSpan span:
                    return span.ToString("c", CultureInfo.InvariantCulture);
                case Enum item:
                    return item.ToString();
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// The text read as T, or the default when it is empty or not a T.
        /// </summary>
        internal static T FromText<T>(string text, T defaultValue)
        {
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string))
            {
                return (T)(object)text;
            }

            if (type == typeof(object))
            {
                return (T)(object)text;
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return defaultValue;
            }

            text = text.Trim();
            try
            {
                object value;
                if (type.IsEnum)
                {
                    value = Enum.Parse(type, text, true);
                }
                else if (type == typeof(bool))
                {
                    value = XmlConvert.ToBoolean(text.ToLowerInvariant());
                }
                else if (type == typeof(double))
                {
                    value = ParseDouble(text);
                }
                else if (type == typeof(float))
                {
                    value = (float)ParseDouble(text);
                }
                else if (type == typeof(DateTime))
                {
                    value = XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                }
                else if (type == typeof(TimeSpan))
                {
                    value = TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out TimeSpan span) ? span : XmlConvert.ToTimeSpan(text);
                }
                else if (type == typeof(Guid))
                {
                    value = new Guid(text);
                }
                else if (typeof(IConvertible).IsAssignableFrom(type))
                {
                    value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
                else
                {
                    value = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
                }

                return (T)value;
            }
            catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is OverflowException || exception is InvalidCastException || exception is NotSupportedException)
            {
                return defaultValue;
            }
        }

        private static double ParseDouble(string text)
        {
            try
            {
                return XmlConvert.ToDouble(text);
            }
            catch (FormatException)
            {
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    return number;
                }

                return double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture);
            }
        }

        private static XmlNode SelectNode(XmlNode node, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return node;
            }

            return node.SelectSingleNode(XmlPath.Qualify(path), nsManager);
        }

        private static XmlNamespaceManager CreateNamespaceManager()
        {
            var manager = new XmlNamespaceManager(new NameTable());
            manager.AddNamespace("ns", Namespace);
            manager.AddNamespace("xsi", SchemaInstanceNamespace);
            return manager;
        }
    }
}
