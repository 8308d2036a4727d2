using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace ZALNERO.Common.UI.Logic
{
    /// <summary>
    /// Turns fonts and settings objects into strings that can be stored in settings files, and
    /// back.
    /// </summary>
    public static class Serializer
    {
        private static readonly TypeConverter FontConverter = TypeDescriptor.GetConverter(typeof(Font));

        /// <summary>
        /// The font written by <see cref="ToString(Font)"/>; null for an empty text.
        /// </summary>
        public static Font ToFont(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            return (Font)FontConverter.ConvertFromInvariantString(text);
        }

        /// <summary>
        /// The font as invariant text, e.g. "Microsoft Sans Serif, 8.25pt, style=Bold".
        /// </summary>
        public static string ToString(Font font)
        {
            return font == null ? null : FontConverter.ConvertToInvariantString(font);
        }

        /// <summary>
        /// The object as XML text.
        /// </summary>
        public static string XmlSerialize(object value)
        {
            var serializer = new XmlSerializer(value.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The object of <paramref name="type"/> read from the XML text written by
        /// <see cref="XmlSerialize"/>.
        /// </summary>
        public static object XmlDeserialize(string xml, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (var reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
