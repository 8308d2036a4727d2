using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The wideband tympanometry view's display settings as a saved layout gives them: they read
    /// the ControlAttributes element or, as a test view hands over, the element holding it.
    /// </summary>
    public class WideBandTympanometryLayoutSettings : WideBandTympanometryControlSettings, XmlInterface
    {
        public new void LoadFromXML(XmlElement element)
        {
            if (element == null)
            {
                return;
            }
            XmlElement attributes = element.Name == "ControlAttributes" ? element : XmlHelper.SelectSingleNode(element, "ControlAttributes");
            if (attributes != null)
            {
                base.LoadFromXML(attributes);
            }
        }
    }
}
