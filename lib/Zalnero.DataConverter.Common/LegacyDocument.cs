using System;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Common
{
    /// <summary>
    /// The session document a legacy converter writes: SaData naming the module's schema, version 2,
    /// with a Session holding the creation time, the module as protocol name and one test.
    /// </summary>
    internal static class LegacyDocument
    {
        /// <summary>
        /// The new document; data is the test's Data element, to fill with RecordedData blocks.
        /// </summary>
        internal static XmlDocument Create(string module, DateTime createDate, out XmlElement data)
        {
            XmlDocument document = XmlHelper.CreateDocument("SaData", module + "Data.xsd", "2");
            XmlElement session = XmlHelper.AddElement(document.DocumentElement, "Session");
            string created = XmlConvert.ToString(createDate, "yyyy-MM-ddTHH:mm:ss");
            XmlHelper.AddElement(session, "Created", created);
            XmlHelper.AddElement(session, "Changed", created);
            XmlHelper.AddElement(session, "ProtocolName", module);
            XmlHelper.AddElement(session, "Settings");
            data = XmlHelper.AddElement(XmlHelper.AddElement(session, "Test"), "Data");
            return document;
        }

        /// <summary>
        /// A document of the module whose one result is the legacy document itself, unconverted
        /// (origin "LegacyData").
        /// </summary>
        internal static XmlDocument Wrap(string module, XmlDocument legacy, DateTime createDate)
        {
            if (legacy?.DocumentElement == null)
            {
                throw new ArgumentException("No legacy data to convert.");
            }

            XmlDocument document = Create(module, createDate, out XmlElement data);
            XmlElement measured = XmlHelper.AddElement(XmlHelper.AddElement(data, "RecordedData"), "Measured");
            XmlHelper.AddElement(measured, "XYDataOrigin", "LegacyData");
            measured.AppendChild(document.ImportNode(legacy.DocumentElement, true));
            return document;
        }

        /// <summary>
        /// The text a legacy record carries: the Data element of the wrapper legacy instrument text is
        /// put in, else the document's whole text.
        /// </summary>
        internal static string Text(XmlDocument legacy)
        {
            return (XmlHelper.SelectSingleNode(legacy.DocumentElement, "Data") ?? legacy.DocumentElement).InnerText;
        }
    }
}
