using System;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// The tone test's interaural attenuation settings (the InterauralAttenuationSetupData element).
    /// The first commit reads none of its values: the stored content is kept and written back unchanged.
    /// </summary>
    public class InterauralAttenuationSetup : ICloneable
    {
        private XmlElement stored;

        public void LoadSettings(XmlElement element)
        {
            stored = (XmlElement)element.CloneNode(true);
        }

        /// <summary>
        /// Writes the kept content into the element and returns it.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement element)
        {
            if (stored != null)
            {
                XmlHelper.Copy(stored, element);
            }
            return element;
        }

        public object Clone()
        {
            InterauralAttenuationSetup copy = (InterauralAttenuationSetup)MemberwiseClone();
            copy.stored = stored == null ? null : (XmlElement)stored.CloneNode(true);
            return copy;
        }
    }
}
