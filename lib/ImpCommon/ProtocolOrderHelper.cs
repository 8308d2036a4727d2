using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Settings;

namespace ImpCommon
{
    /// <summary>
    /// The order the protocols are listed in, kept as the protocols' GUIDs in a file of its own in the
    /// module folder.
    /// </summary>
    public static class ProtocolOrderHelper
    {
        public const string FileName = "ProtocolOrder.xml";

        /// <summary>
        /// The GUIDs in the file, first to last; none when the file is missing.
        /// </summary>
        public static IEnumerable<string> ReadFromSettings(string path)
        {
            if (!File.Exists(path))
            {
                return new List<string>();
            }
            XmlDocument document = XmlHelper.Load(path);
            return XmlHelper.SelectNodes(document.DocumentElement, "Guid").Cast<XmlElement>().Select(x => x.InnerText).ToList();
        }

        public static void WriteToSettings(IEnumerable<string> guids, string path)
        {
            XmlDocument document = XmlHelper.CreateDocument("ProtocolOrder");
            foreach (string guid in guids)
            {
                XmlHelper.AddElement(document.DocumentElement, "Guid", guid);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            document.Save(path);
        }

        /// <summary>
        /// The protocols the GUIDs name, in the GUIDs' order, followed by the protocols they do not
        /// name in the order they had.
        /// </summary>
        public static IEnumerable<ProtocolSettings> OrderByGuids(IEnumerable<ProtocolSettings> protocols, IEnumerable<string> guids)
        {
            List<string> order = guids.ToList();
            List<ProtocolSettings> list = protocols.ToList();
            List<ProtocolSettings> named = list.Where(p => order.Contains(p.GUID)).OrderBy(p => order.IndexOf(p.GUID)).ToList();
            return named.Concat(list.Where(p => !order.Contains(p.GUID))).ToList();
        }

        /// <summary>
        /// The GUIDs of the protocols with the given names, in the names' order; names no protocol
        /// carries are left out.
        /// </summary>
        public static IEnumerable<string> NameOrderToGuidOrder(IEnumerable<ProtocolSettings> protocols, IEnumerable<string> names)
        {
            List<ProtocolSettings> list = protocols.ToList();
            return names.Select(name => list.FirstOrDefault(p => p.Name == name)).Where(p => p != null).Select(p => p.GUID).ToList();
        }
    }
}
