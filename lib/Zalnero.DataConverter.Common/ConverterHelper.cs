using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Common
{
    /// <summary>
    /// What the legacy test data converters share: renaming stored texts by a table and copying values
    /// from an old record into a new one.
    /// </summary>
    internal class ConverterHelper
    {
        /// <summary>
        /// The text of the first element of the name under the element, renamed by the table; a text
        /// the table lacks is kept as it is, a missing element reads as "".
        /// </summary>
        protected string Convert(XmlElement element, string name, Dictionary<string, string> table)
        {
            string text = XmlHelper.SelectSingleNode(element, ".//" + name)?.InnerText ?? string.Empty;
            return Convert(text, table);
        }

        /// <summary>
        /// The text renamed by the table, or the text itself when the table lacks it.
        /// </summary>
        protected string Convert(string text, Dictionary<string, string> table)
        {
            return table.TryGetValue(text ?? string.Empty, out string converted) ? converted : text;
        }

        /// <summary>
        /// Writes the text the path selects under the source (the default when there is none) as a new
        /// element of the destination, named destinationName or, when that is null, as the path's last
        /// step.
        /// </summary>
        protected void CopyToElement(string defaultValue, XmlElement source, string sourcePath, XmlElement destination, string destinationName)
        {
            string text = XmlHelper.SelectSingleNode(source, sourcePath)?.InnerText ?? defaultValue;
            string name = destinationName ?? sourcePath.Substring(sourcePath.LastIndexOf('/') + 1);
            XmlHelper.AddElement(destination, name, text);
        }
    }
}
