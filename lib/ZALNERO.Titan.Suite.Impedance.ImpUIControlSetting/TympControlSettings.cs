/*
 * Holds which tympanogram curves are shown and which ear, and reads or writes them as child
 * elements of the given element. Loading passes each flag a value equal to its field initializer,
 * while a missing EarSide element keeps the current ear.
 */
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of the tympanogram view: the curves it shows (Y, G, B, compensated) and its ear (undefined: the selected one).
    /// </summary>
    public class TympControlSettings : XmlControlSettings
    {
        public bool showY = true;
        public bool showB;
        public bool showG;
        public bool showCompensated = true;
        public EarSide earSide = EarSide.Undefined;

        protected override void LoadAttributes(XmlElement common)
        {
            // These third arguments equal the field initializers: Y and compensated on, B and G
            // off.
            showY = ReadBool(common, "ShowY", true);
            showB = ReadBool(common, "ShowB", false);
            showG = ReadBool(common, "ShowG", false);
            showCompensated = ReadBool(common, "ShowCompensated", true);
            XmlElement ear = XmlHelper.SelectSingleNode(common, "EarSide");
            if (ear != null)
            {
                // The ear is saved by its enum name and parsed back with Enum.Parse, which is
                // case-sensitive and throws on a name EarSide does not define.
                earSide = (EarSide)System.Enum.Parse(typeof(EarSide), ear.InnerText);
            }
        }

        protected override void SaveAttributes(XmlElement common)
        {
            WriteBool(common, "ShowY", showY);
            WriteBool(common, "ShowB", showB);
            WriteBool(common, "ShowG", showG);
            WriteBool(common, "ShowCompensated", showCompensated);
            XmlHelper.AddElement(common, "EarSide", earSide.ToString());
        }
    }
}
