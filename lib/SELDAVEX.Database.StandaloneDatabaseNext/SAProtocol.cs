/*
 * Holds a protocol's ids, name and settings bytes and converts them to and from a Protocol XML
 * element, which the session nests in its own; settings go as Base64 text.
 */
using System;
using System.Xml.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.StandaloneDatabaseNext
{
    /// <summary>
    /// The protocol a standalone session was recorded with, with its settings.
    /// </summary>
    public class SAProtocol : EternalMarshalByRefObject, IProtocol
    {
        public Guid UniqueId { get; set; }

        public Guid ModuleId { get; set; }

        public string Name { get; set; }

        public byte[] Settings { get; set; }

        internal XElement ToXml()
        {
            var protocol = new XElement("Protocol",
                new XAttribute("UniqueId", UniqueId.ToString("D")),
                new XAttribute("ModuleId", ModuleId.ToString("D")),
                new XAttribute("Name", Name ?? string.Empty));
            // Null settings leave the element out, which ReadXml reads back as null; an empty
            // array round-trips as empty.
            if (Settings != null)
            {
                protocol.Add(new XElement("Settings", Convert.ToBase64String(Settings)));
            }

            return protocol;
        }

        internal void ReadXml(XElement protocol)
        {
            // A session element with no Protocol child passes null here, leaving the protocol
            // unchanged.
            if (protocol == null)
            {
                return;
            }

            // Missing or malformed ids make Guid.Parse throw.
            UniqueId = Guid.Parse((string)protocol.Attribute("UniqueId"));
            ModuleId = Guid.Parse((string)protocol.Attribute("ModuleId"));
            Name = (string)protocol.Attribute("Name");
            string settings = (string)protocol.Element("Settings");
            Settings = settings == null ? null : Convert.FromBase64String(settings);
        }
    }
}
