using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZALNERO.Common.Logic.Tools
{
    /// <summary>
    /// XML serialization of T (through XmlSerializer): T saves itself to a file, and is read back from XML text.
    /// </summary>
    public class Serializer<T> where T : class
    {
        /// <summary>
        /// Writes this object as XML to the file; false when it could not be written.
        /// </summary>
        public bool Save(string filename)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var writer = new StreamWriter(filename))
                {
                    serializer.Serialize(writer, this);
                }

                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// The object the XML text holds, or null when the text holds none.
        /// </summary>
        public static T LoadFromString(string xml)
        {
            return LoadFromString(xml, false);
        }

        /// <summary>
        /// The object the XML text holds, or null when the text holds none; with ignoreNamespaces the
        /// elements are matched by their names alone, whatever namespace the text puts them in.
        /// </summary>
        public static T LoadFromString(string xml, bool ignoreNamespaces)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var reader = ignoreNamespaces ? new NamespaceIgnoringReader(new StringReader(xml)) : new XmlTextReader(new StringReader(xml)))
                {
                    return serializer.Deserialize(reader) as T;
                }
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reports every element and attribute in no namespace.
        /// </summary>
        private class NamespaceIgnoringReader : XmlTextReader
        {
            public NamespaceIgnoringReader(TextReader reader)
                : base(reader)
            {
            }

            public override string NamespaceURI => string.Empty;
        }
    }
}
