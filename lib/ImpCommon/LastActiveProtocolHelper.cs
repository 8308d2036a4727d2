using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ImpCommon
{
    /// <summary>
    /// The protocol that was selected last, kept as its GUID in a file of its own in the module
    /// folder.
    /// </summary>
    public static class LastActiveProtocolHelper
    {
        public const string FileName = "LastActiveProtocol.xml";

        /// <summary>
        /// The GUID in the file; Guid.Empty when the file is missing or holds no GUID.
        /// </summary>
        public static Guid ReadFromSettings(string path)
        {
            if (!File.Exists(path))
            {
                return Guid.Empty;
            }
            XmlDocument document = XmlHelper.Load(path);
            Guid guid;
            return Guid.TryParse(document.DocumentElement.InnerText, out guid) ? guid : Guid.Empty;
        }

        public static void WriteToSettings(Guid guid, string path)
        {
            XmlDocument document = XmlHelper.CreateDocument("LastActiveProtocol");
            document.DocumentElement.InnerText = guid.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            document.Save(path);
        }
    }
}
