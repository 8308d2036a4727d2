/*
 * Holds three ear-display flags and round-trips them through XML as
 * ControlAttributes/CommonAttributes child elements, with loading reading the same paths that
 * saving writes.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    public class WideBandTympanometryControlSettings : ControlSettings, XmlInterface
    {
        public bool showLeft;
        public bool showRight;
        public bool showSelectedEar = true;

        /* XmlInterface Service */
        public void LoadFromXML(System.Xml.XmlElement element)
        {
            // Callers must pass the ControlAttributes element itself, not the parent that
            // SaveToXML was given.
            if (element.Name != "ControlAttributes")
            {
                throw new System.Exception("Invalid input");
            }

            // Each node must hold text that XmlConvert accepts, such as "true" or "1"; otherwise
            // it throws partway through, and any flags already read keep their new values.
            showLeft = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "CommonAttributes/ShowLeft").InnerText);
            showRight = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "CommonAttributes/ShowRight").InnerText);
            showSelectedEar = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "CommonAttributes/ShowSelected").InnerText);
        }

        public void SaveToXML(System.Xml.XmlElement parent)
        {
            XmlElement element = XmlHelper.AddElement(parent, "ControlAttributes");
            XmlElement subelement = XmlHelper.AddElement(element, "CommonAttributes");
            // Lowercased because bool.ToString gives "True", while XmlConvert.ToBoolean only
            // accepts "true"/"false"/"1"/"0".
            XmlHelper.AddElement(subelement, "ShowLeft", showLeft.ToString().ToLower());
            XmlHelper.AddElement(subelement, "ShowRight", showRight.ToString().ToLower());
            XmlHelper.AddElement(subelement, "ShowSelected", showSelectedEar.ToString().ToLower());
        }
        /* XmlInterface Service */

    }
}
