using System;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Common.ProtocolModel
{
    /// <summary>
    /// A protocol's quality assurance settings, kept in their own QualityAssurance element under
    /// the protocol's common settings. The first commit reads none of their values: the stored
    /// content is kept and written back unchanged.
    /// </summary>
    public class QualityAssuranceSetup : ICloneable
    {
        private const string ElementName = "QualityAssurance";

        private XmlElement stored;

        /// <summary>
        /// Takes a copy of the QualityAssurance element under the parent; none there leaves nothing to keep.
        /// </summary>
        public void LoadSettings(XmlElement parent)
        {
            XmlElement element = XmlHelper.SelectSingleNode(parent, ElementName);
            stored = element == null ? null : (XmlElement)element.CloneNode(true);
        }

        /// <summary>
        /// Writes the kept content into the QualityAssurance element under the parent (made where missing).
        /// </summary>
        public void SaveSettings(XmlElement parent)
        {
            XmlElement element = parent.AutoGetElement(ElementName);
            if (stored != null)
            {
                element.RemoveAll();
                XmlHelper.Copy(stored, element);
            }
        }

        public object Clone()
        {
            QualityAssuranceSetup copy = (QualityAssuranceSetup)MemberwiseClone();
            copy.stored = stored == null ? null : (XmlElement)stored.CloneNode(true);
            return copy;
        }
    }
}
