using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// Writes and reads the documents a DPOAE session is stored as. A document is read whatever its
    /// root is named and whatever namespace its elements stand in: the Noah session document gives
    /// the session's settings back under a Settings root in the suite's namespace, and the
    /// instrument's transferred sessions put their settings in that namespace too.
    /// </summary>
    internal static class DpXml
    {
        private static readonly Dictionary<Tuple<Type, string>, XmlSerializer> Readers = new Dictionary<Tuple<Type, string>, XmlSerializer>();

        /// <summary>
        /// The object as UTF-8 XML.
        /// </summary>
        internal static byte[] ToBytes<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, value);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// The object the XML holds.
        /// </summary>
        internal static T Read<T>(byte[] xml)
        {
            using (var stream = new MemoryStream(xml))
            {
                return Read<T>(XDocument.Load(stream));
            }
        }

        /// <summary>
        /// The object the XML holds.
        /// </summary>
        internal static T Read<T>(string xml)
        {
            return Read<T>(XDocument.Parse(xml));
        }

        private static T Read<T>(XDocument document)
        {
            foreach (XElement element in document.Root.DescendantsAndSelf())
            {
                element.Attributes().Where(attribute => attribute.IsNamespaceDeclaration && attribute.Name.Namespace == XNamespace.None).Remove();
                element.Name = element.Name.LocalName;
            }

            string root = document.Root.Name.LocalName;
            XmlSerializer serializer;
            lock (Readers)
            {
                var key = Tuple.Create(typeof(T), root);
                if (!Readers.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(root));
                    Readers.Add(key, serializer);
                }
            }

            using (XmlReader reader = document.CreateReader())
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
