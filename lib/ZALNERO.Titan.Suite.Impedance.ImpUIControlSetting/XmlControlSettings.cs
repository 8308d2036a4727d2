using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Display settings kept as a ControlAttributes element: a CommonAttributes element with the
    /// control's values and the tests it shows. They read the ControlAttributes element, or the
    /// element that holds it (a test view hands over its AssociatedControls element), and keep their
    /// defaults where a value is missing.
    /// </summary>
    public abstract class XmlControlSettings : ControlSettings, XmlInterface
    {
        public void LoadFromXML(XmlElement element)
        {
            if (element == null)
            {
                return;
            }
            XmlElement attributes = element.Name == "ControlAttributes" ? element : XmlHelper.SelectSingleNode(element, "ControlAttributes");
            XmlElement common = attributes == null ? null : XmlHelper.SelectSingleNode(attributes, "CommonAttributes");
            if (common == null)
            {
                return;
            }
            XmlElement tests = XmlHelper.SelectSingleNode(common, "AssociatedTests");
            if (tests != null)
            {
                var associatedTests = new List<int>();
                foreach (XmlElement test in XmlHelper.SelectNodes(tests, "TestNumber"))
                {
                    associatedTests.Add(XmlConvert.ToInt32(test.InnerText));
                }
                AssociatedTests = associatedTests;
            }
            LoadAttributes(common);
        }

        public new void SaveToXML(XmlElement parent)
        {
            XmlElement element = XmlHelper.AddElement(parent, "ControlAttributes");
            XmlElement common = XmlHelper.AddElement(element, "CommonAttributes");
            XmlElement tests = XmlHelper.AddElement(common, "AssociatedTests");
            foreach (int test in AssociatedTests)
            {
                XmlHelper.AddElement(tests, "TestNumber", XmlConvert.ToString(test));
            }
            SaveAttributes(common);
        }

        /// <summary>
        /// Reads the control's values from the CommonAttributes element.
        /// </summary>
        protected abstract void LoadAttributes(XmlElement common);

        /// <summary>
        /// Writes the control's values into the CommonAttributes element.
        /// </summary>
        protected abstract void SaveAttributes(XmlElement common);

        /// <summary>
        /// The value of the child, or the default without one.
        /// </summary>
        protected static bool ReadBool(XmlElement common, string name, bool defaultValue)
        {
            XmlElement value = XmlHelper.SelectSingleNode(common, name);
            return value == null ? defaultValue : XmlConvert.ToBoolean(value.InnerText);
        }

        /// <summary>
        /// Writes the flag as XML reads it back (true or false).
        /// </summary>
        protected static void WriteBool(XmlElement common, string name, bool value)
        {
            XmlHelper.AddElement(common, name, XmlConvert.ToString(value));
        }
    }
}
