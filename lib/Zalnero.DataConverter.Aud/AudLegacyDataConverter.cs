using System;
using System.Xml;
using Zalnero.DataConverter.Aud.IntermediateData;
using Zalnero.DataConverter.Common;

namespace Zalnero.DataConverter.Aud
{
    /// <summary>
    /// Converts legacy audiometer data. Instrument text (the wrapper the database puts legacy text in)
    /// is read as an AC33 record: its air, bone and masking levels become tone curves. Any other legacy
    /// document is kept unconverted in the new document (origin "LegacyData").
    /// </summary>
    internal class AudLegacyDataConverter : ILegacyDataConverter
    {
        /// <summary>
        /// Root of the document legacy instrument text is wrapped in.
        /// </summary>
        private const string LegacyTextRoot = "LegacyData-DFE58F0D-D4B3-4c54-80E0-7227C644DC6F";

        public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
        {
            if (data1?.DocumentElement?.LocalName != LegacyTextRoot)
            {
                return LegacyDocument.Wrap("AUD", data1, createDate);
            }

            var toneDataSet = new AC33ToneDataSet();
            toneDataSet.Load(LegacyDocument.Text(data1).Trim().ToCharArray());
            XmlDocument document = LegacyDocument.Create("AUD", createDate, out XmlElement data);
            toneDataSet.SaveToXml(ZALNERO.Common.XmlTools.XmlHelper.AddElement(data, "RecordedData"));
            return document;
        }
    }
}
