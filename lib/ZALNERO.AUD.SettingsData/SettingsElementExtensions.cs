using System;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Reads and writes the general settings, each kept as a child element of the settings element
    /// named after its SettingsDataEnum key.
    /// </summary>
    public static class SettingsElementExtensions
    {
        /// <summary>
        /// The setting's text; empty when the setting is missing.
        /// </summary>
        public static string GetSettingAsString(this XmlElement settings, SettingsDataEnum key)
        {
            XmlElement element = settings.GetSettingAsXmlElement(key);
            return element == null ? string.Empty : element.InnerText;
        }

        /// <summary>
        /// The setting read as a boolean ("true"/"false" in any case); false when it is missing.
        /// </summary>
        public static bool GetSettingAsBool(this XmlElement settings, SettingsDataEnum key)
        {
            string text = settings.GetSettingAsString(key);
            return text.Length != 0 && bool.Parse(text.Trim());
        }

        /// <summary>
        /// The setting read as a Guid; Guid.Empty when it is missing.
        /// </summary>
        public static Guid GetSettingAsGuid(this XmlElement settings, SettingsDataEnum key)
        {
            string text = settings.GetSettingAsString(key);
            return text.Length == 0 ? Guid.Empty : new Guid(text.Trim());
        }

        /// <summary>
        /// The setting read as a member name of T; default(T) when it is missing.
        /// </summary>
        public static T GetSettingAsEnum<T>(this XmlElement settings, SettingsDataEnum key) where T : struct
        {
            string text = settings.GetSettingAsString(key);
            return text.Length == 0 ? default(T) : (T)Enum.Parse(typeof(T), text.Trim());
        }

        /// <summary>
        /// The setting's element; null when it is missing.
        /// </summary>
        public static XmlElement GetSettingAsXmlElement(this XmlElement settings, SettingsDataEnum key)
        {
            return XmlHelper.SelectSingleNode(settings, key.ToString());
        }

        /// <summary>
        /// Makes the element the setting's element: an other element held under the key is replaced
        /// by it, and it is appended where the key has none.
        /// </summary>
        public static void SaveData(this XmlElement settings, SettingsDataEnum key, XmlElement value)
        {
            XmlNode node = value.OwnerDocument == settings.OwnerDocument ? value : settings.OwnerDocument.ImportNode(value, true);
            XmlElement current = settings.GetSettingAsXmlElement(key);
            if (current == null)
            {
                settings.AppendChild(node);
            }
            else if (current != node)
            {
                settings.ReplaceChild(node, current);
            }
        }
    }
}
