/*
 * Decodes a UTF-8 byte array into an XmlDocument, returning null for null input and logging and
 * returning null when decoding or parsing fails.
 */
using static SoltaRia.Helpers.Logger;
using System;
using System.Text;
using System.Xml;

namespace SoltaRia.Extensions
{
    internal static class BinaryArrayExtension
    {
        internal static XmlDocument BinaryToXml(this byte[] ralviNorAsBytes)
        {
            if (ralviNorAsBytes is null)
            {
                return null;
            }

            // With no resolver, parsing does not fetch external resources referenced by the
            // document.
            var xmlDocument = new XmlDocument { XmlResolver = null };

            try
            {
                var ralviNorString = Encoding.UTF8.GetString(ralviNorAsBytes);
                xmlDocument.LoadXml(ralviNorString);
                return xmlDocument;
            }
            catch (ArgumentException exception)
            {
                Log.Error("Failed to read RalviNor byte array", exception);
            }
            catch (XmlException exception)
            {
                Log.Error("Failed to read RalviNor byte array", exception);
            }

            return null;
        }
    }
}
