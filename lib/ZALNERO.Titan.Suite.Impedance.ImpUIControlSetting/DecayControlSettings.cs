using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of the reflex decay view: which ear it shows (left, right or the selected one).
    /// </summary>
    public class DecayControlSettings : XmlControlSettings
    {
        public bool showLeft;
        public bool showRight;
        public bool showSelectedEar = true;

        protected override void LoadAttributes(XmlElement common)
        {
            showLeft = ReadBool(common, "ShowLeft", false);
            showRight = ReadBool(common, "ShowRight", false);
            showSelectedEar = ReadBool(common, "ShowSelected", true);
        }

        protected override void SaveAttributes(XmlElement common)
        {
            WriteBool(common, "ShowLeft", showLeft);
            WriteBool(common, "ShowRight", showRight);
            WriteBool(common, "ShowSelected", showSelectedEar);
        }
    }
}
