using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of the entertainment view: the media file it plays.
    /// </summary>
    public class EntertainmentControlSettings : XmlControlSettings
    {
        public string file = "";

        protected override void LoadAttributes(XmlElement common)
        {
            XmlElement element = XmlHelper.SelectSingleNode(common, "File");
            file = element == null ? "" : element.InnerText;
        }

        protected override void SaveAttributes(XmlElement common)
        {
            XmlHelper.AddElement(common, "File", file ?? "");
        }
    }
}
