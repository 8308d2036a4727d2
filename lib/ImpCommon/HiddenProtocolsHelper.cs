using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ImpCommon
{
    /// <summary>
    /// The protocols hidden from the protocol list, kept as their GUIDs in a file of its own in the
    /// module folder.
    /// </summary>
    public static class HiddenProtocolsHelper
    {
        public const string FileName = "HiddenProtocols.xml";

        /// <summary>
        /// The hidden protocols' GUIDs; none when the file is missing.
        /// </summary>
        public static IEnumerable<Guid> ReadFromSettings(string path)
        {
            if (!File.Exists(path))
            {
                return new List<Guid>();
            }
            XmlDocument document = XmlHelper.Load(path);
            return XmlHelper.SelectNodes(document.DocumentElement, "Guid").Cast<XmlElement>().Select(x => new Guid(x.InnerText)).ToList();
        }

        public static void WriteToSettings(IEnumerable<Guid> guids, string path)
        {
            XmlDocument document = XmlHelper.CreateDocument("HiddenProtocols");
            foreach (Guid guid in guids)
            {
                XmlHelper.AddElement(document.DocumentElement, "Guid", guid.ToString());
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            document.Save(path);
        }
    }
}
