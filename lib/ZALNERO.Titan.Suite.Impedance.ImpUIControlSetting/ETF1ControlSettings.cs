using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of the intact eardrum eustachian tube view: the ear it shows (both: the
    /// selected one).
    /// </summary>
    public class ETF1ControlSettings : XmlControlSettings
    {
        public EarSide earSide = EarSide.Both;

        protected override void LoadAttributes(XmlElement common)
        {
            XmlElement ear = XmlHelper.SelectSingleNode(common, "EarSide");
            if (ear != null)
            {
                earSide = (EarSide)System.Enum.Parse(typeof(EarSide), ear.InnerText);
            }
        }

        protected override void SaveAttributes(XmlElement common)
        {
            XmlHelper.AddElement(common, "EarSide", earSide.ToString());
        }
    }
}
