using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// The tone test's phonemes sound overlay (the PhonemesSoundOverlay element). The first commit
    /// reads none of its values: the stored content is kept and written back unchanged.
    /// </summary>
    public class PhonemesSoundOverlaySetup
    {
        private const string ElementName = "PhonemesSoundOverlay";

        private XmlElement stored;

        /// <summary>
        /// Takes the stored overlay; null gives an empty one.
        /// </summary>
        public PhonemesSoundOverlaySetup(XmlElement element)
        {
            stored = element == null ? null : (XmlElement)element.CloneNode(true);
        }

        /// <summary>
        /// Appends the PhonemesSoundOverlay element with the kept content to the parent; the content
        /// is written as stored, images included or not.
        /// </summary>
        public void SaveDataXML(XmlElement parent, bool includeImages)
        {
            XmlElement element = XmlHelper.AddElement(parent, ElementName);
            if (stored != null)
            {
                XmlHelper.Copy(stored, element);
            }
        }

        public PhonemesSoundOverlaySetup Clone()
        {
            return new PhonemesSoundOverlaySetup(stored);
        }
    }
}
