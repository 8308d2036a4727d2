using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// A norm data sheet kept in an XML file of its own.
    /// </summary>
    public class TENormDataCollection : ITENormDataCollection
    {
        public TENormDataCollection()
        {
            Guid = System.Guid.NewGuid().ToString();
            Name = string.Empty;
            Notes = string.Empty;
            Items = new List<ITENormDataLine>();
        }

        public string Name { get; set; }

        public string Guid { get; private set; }

        /// <summary>
        /// The file the sheet is saved in.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// A read-only sheet can be neither changed nor removed.
        /// </summary>
        public bool Readonly { get; set; }

        public int StimLevel { get; set; }

        /// <summary>
        /// Notes on how the norm data was recorded.
        /// </summary>
        public string Notes { get; set; }

        public IList<ITENormDataLine> Items { get; }

        public IList<ITENormDataLine> GetLines(NormCategory category)
        {
            return Items.Where(line => line.Category == category).OrderBy(line => line.CF).ToList();
        }

        /// <summary>
        /// Writes the sheet to its file; a sheet without a file is not written.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(FilePath))
            {
                Save(FilePath);
            }
        }

        /// <summary>
        /// Writes the sheet to a file, making its folder where needed.
        /// </summary>
        public void Save(string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            var root = new XElement("TENormData",
                new XAttribute("Guid", Guid),
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("Readonly", Readonly),
                new XAttribute("StimLevel", StimLevel),
                new XElement("Notes", Notes ?? string.Empty),
                Items.OfType<TENormDataLine>().Select(line => line.ToXml()));
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Reads a sheet from a file; null when the file is missing or holds no norm data. The
        /// sheet keeps the file as its own.
        /// </summary>
        public static TENormDataCollection Load(string path)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(path);
            }
            catch (Exception exception) when (exception is IOException || exception is XmlException || exception is UnauthorizedAccessException || exception is ArgumentException)
            {
                return null;
            }

            XElement root = document.Root;
            if (root == null || root.Name != "TENormData" || string.IsNullOrEmpty((string)root.Attribute("Guid")))
            {
                return null;
            }

            var collection = new TENormDataCollection
            {
                Guid = (string)root.Attribute("Guid"),
                Name = (string)root.Attribute("Name") ?? string.Empty,
                Readonly = (bool?)root.Attribute("Readonly") ?? false,
                StimLevel = (int?)root.Attribute("StimLevel") ?? 0,
                Notes = (string)root.Element("Notes") ?? string.Empty,
                FilePath = path
            };
            foreach (XElement line in root.Elements("Line"))
            {
                collection.Items.Add(TENormDataLine.FromXml(line));
            }

            return collection;
        }
    }
}
