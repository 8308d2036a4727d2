/*
 * Converts objects to and from XML with XmlSerializer, using a byte array, string, file,
 * XmlDocument or XElement as the carrier. Serializers are built for the type argument T, not for
 * the runtime type of the instance. The byte-array readers disable the XML resolver, and some
 * methods swallow failures and return null or default while others let exceptions reach the
 * caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Extensions
{
    internal static class SerializationExtension
    {
        public static byte[] ToByteArray<T>(this T instance, bool removeBom = false)
        {
            byte[] returnValue;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                var xmlSerializer = new XmlSerializer(typeof(T));

                // Without removeBom the output starts with the UTF-8 byte order mark;
                // UTF8Encoding(false) leaves it out.
                XmlWriter xw = new XmlTextWriter(memoryStream, removeBom ? new System.Text.UTF8Encoding(false) : System.Text.Encoding.UTF8);
                xmlSerializer.Serialize(xw, instance);

                // GetBuffer can be longer than the written data, so only Length bytes are copied.
                returnValue = new byte[memoryStream.Length];
                Array.Copy(memoryStream.GetBuffer(), 0, returnValue, 0, memoryStream.Length);
                memoryStream.Close();
            }

            return returnValue;
        }

        public static T FromByteArray<T>(this byte[] byteData)
        {
            T returnValue;
            using (MemoryStream memoryStream = new MemoryStream(byteData))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                XmlReader xr = new XmlTextReader(memoryStream) { XmlResolver = null };

                // Malformed XML or a root that does not match T makes Deserialize throw, and the
                // exception reaches the caller.
                returnValue = (T)xmlSerializer.Deserialize(xr);
                memoryStream.Close();
            }

            return returnValue;
        }

        internal static T ToClassInstance<T>(this XmlDocument xmlDocument)
        {
            // Serializes the document text to UTF-8 and reuses FromByteArray; unlike the XElement
            // overload, failures propagate.
            return System.Text.Encoding.UTF8.GetBytes(xmlDocument.InnerXml).FromByteArray<T>();
        }

        internal static T ToClassInstance<T>(this XElement xElement)
        {
            // Null input and any deserialization failure both give default(T), so for reference
            // types a null result cannot tell them apart.
            try
            {
                if (xElement is not null)
                {
                    return System.Text.Encoding.UTF8.GetBytes(xElement.ToString()).FromByteArray<T>();
                }
            }
            catch (Exception)
            {
                // ignored
            }
            return default;

        }

        internal static byte[] FromXmlDocument(this XmlDocument xml)
        {
            if (xml == null)
            {
                return null;
            }
            try
            {
                // OuterXml includes the XML declaration if the document has one.
                return System.Text.Encoding.UTF8.GetBytes(xml.OuterXml);
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLine("Failed to read RalviNor byte array");
            }

            return null;
        }

        /// <summary>
        /// Behaves like BinaryToXml, but failures go to Trace instead of the logger.
        /// </summary>
        internal static XmlDocument ToXmlDocument(this byte[] ralviNorAsBytes)
        {
            if (ralviNorAsBytes is null)
            {
                return null;
            }

            XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };

            try
            {
                string ralviNorString = System.Text.Encoding.UTF8.GetString(ralviNorAsBytes);
                xmlDocument.LoadXml(ralviNorString);
                return xmlDocument;
            }
            catch (ArgumentException)
            {
                System.Diagnostics.Trace.WriteLine("Failed to read RalviNor byte array");
            }
            catch (System.Xml.XmlException)
            {
                System.Diagnostics.Trace.WriteLine("Failed to read RalviNor byte array");
            }

            return null;
        }

        /// <summary>
        /// T must be given explicitly because the instance is typed object; the stream is rewound
        /// so Load reads from the start.
        /// </summary>
        public static XmlDocument ToXmlDocument<T>(this object assesment)
        {
            var returnValue = new XmlDocument();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                XmlWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);

                xmlSerializer.Serialize(xmlWriter, assesment);
                memoryStream.Position = 0;
                returnValue.Load(memoryStream);
                memoryStream.Close();
            }

            return returnValue;
        }

        public static bool Tofile<T>(this T instance, string filename)
        {
            try
            {
                // FileMode.Create overwrites an existing file; only IOException gives false, and
                // other failures such as denied access propagate.
                using (var fileStream = new FileStream(filename, FileMode.Create))
                {
                    var xmlSerializer = new XmlSerializer(typeof(T));

                    XmlWriter xw =
                        new XmlTextWriter(fileStream, System.Text.Encoding.UTF8);
                    xmlSerializer.Serialize(xw, instance);
                    fileStream.Close();
                }
            }
            catch (System.IO.IOException exception)
            {
                System.Diagnostics.Trace.WriteLine(exception.Message);
                return false;
            }
            return true;
        }

        public static string ToAString<T>(this T instance)
        {

            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

                // No byte order mark is written, so the returned string does not start with
                // U+FEFF.
                XmlWriter xw = new XmlTextWriter(memoryStream, new System.Text.UTF8Encoding(false));
                xmlSerializer.Serialize(xw, instance);
                return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }
    }
}
