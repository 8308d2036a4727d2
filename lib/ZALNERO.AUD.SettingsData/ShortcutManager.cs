using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// Keeps the PC keyboard shortcuts stored with the general settings (their PCShortCutKeys
    /// element) and writes them back when the settings are saved, which rebuilds the settings element.
    /// </summary>
    public class ShortcutManager
    {
        private XmlElement shortcuts;

        /// <summary>
        /// Takes a copy of the stored shortcuts. Returns whether the shortcuts were changed while
        /// loading and must be saved: they are kept as stored, so never.
        /// </summary>
        public bool LoadShortcuts(XmlElement settings)
        {
            XmlElement stored = XmlHelper.SelectSingleNode(settings, SettingsDataEnum.PCShortCutKeys.ToString());
            shortcuts = stored == null ? null : (XmlElement)stored.CloneNode(true);
            return false;
        }

        /// <summary>
        /// Appends the kept shortcuts to the settings element; nothing where none were loaded.
        /// </summary>
        public void saveAsXML(XmlElement settings)
        {
            if (shortcuts != null)
            {
                settings.AppendChild(settings.OwnerDocument.ImportNode(shortcuts, true));
            }
        }
    }
}
