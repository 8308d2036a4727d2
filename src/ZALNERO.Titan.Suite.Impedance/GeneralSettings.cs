/*
 * Holds no data: LoadFromXML only checks that it gets a Settings element and throws otherwise, and
 * SaveToXML writes nothing.
 */
using System;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance
{
    public class GeneralSettings
    {
        public GeneralSettings()
        {
        }

        public void LoadFromXML(XmlElement element)
        {
            if (element.Name != "Settings")
            {
                throw new Exception("Invalid input");
            }
        }

        public void SaveToXML(XmlElement parent)
        {
        }
    }
}
