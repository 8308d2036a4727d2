using System;
using System.Xml;
using Zalnero.DataConverter.Common;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Rem
{
    /// <summary>
    /// Converts a legacy real-ear session: every record holding Settings/SubTest becomes a recorded
    /// data block of the new document, converted by its test type (the SubTest's first child), and
    /// the session's fitting prescription is written to the session settings.
    /// </summary>
    internal class RemLegacyDataConverter : ILegacyDataConverter
    {
        public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
        {
            XmlDocument document = LegacyDocument.Create("REM", createDate, out XmlElement data);
            var converter = new RemDataConverter(new TestSettingsConverter());
            XmlNodeList records = data1.DocumentElement.SelectNodes("//*[*[local-name()='Settings']/*[local-name()='SubTest']]");
            foreach (XmlElement record in records)
            {
                XmlElement subTest = XmlHelper.SelectSingleNode(record, "Settings/SubTest/*");
                converter.ConvertData(record, XmlHelper.AddElement(data, "RecordedData"), subTest?.LocalName ?? "Pause");
            }

            XmlElement sessionSettings = XmlHelper.SelectSingleNode(document.DocumentElement, "Session/Settings");
            new FittingPrescriptionConverter().WriteFittingPrescription(XmlHelper.AddElement(sessionSettings, "FittingPrescription"), data1.DocumentElement);
            return document;
        }
    }
}
