/*
 * Holds one test's name, ear side, data bytes and settings text and converts it to and from a Test
 * XML element; a session writes one element per test and rebuilds its test list from them.
 */
using System;
using System.Xml.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// One test of a standalone session: its name, ear, data and settings.
    /// </summary>
    public class SATest : EternalMarshalByRefObject, ITest
    {
        public string Name { get; set; }

        public int EarSideId { get; set; }

        public byte[] Data { get; set; }

        public string Settings { get; set; }

        internal XElement ToXml()
        {
            var test = new XElement("Test",
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("EarSideId", EarSideId.ToString()));
            // Absent Data or Settings elements read back as null; data goes as Base64 text.
            if (Data != null)
            {
                test.Add(new XElement("Data", Convert.ToBase64String(Data)));
            }

            if (Settings != null)
            {
                test.Add(new XElement("Settings", Settings));
            }

            return test;
        }

        internal static SATest FromXml(XElement element)
        {
            string data = (string)element.Element("Data");
            // A missing EarSideId reads as 0, a non-numeric one makes int.Parse throw, and a Name
            // written from null comes back as an empty string.
            return new SATest
            {
                Name = (string)element.Attribute("Name"),
                EarSideId = int.Parse((string)element.Attribute("EarSideId") ?? "0"),
                Data = data == null ? null : Convert.FromBase64String(data),
                Settings = (string)element.Element("Settings"),
            };
        }
    }
}
