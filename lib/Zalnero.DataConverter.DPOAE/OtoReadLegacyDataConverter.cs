using System;
using System.Xml;
using Zalnero.DataConverter.Common;

namespace Zalnero.DataConverter.DPOAE
{
    /// <summary>
    /// Converts a legacy OtoRead screening session: the new OTOREAD document holds the legacy document
    /// unconverted (origin "LegacyData"), so its data is kept.
    /// </summary>
    internal class OtoReadLegacyDataConverter : ILegacyDataConverter
    {
        public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
        {
            return LegacyDocument.Wrap("OTOREAD", data1, createDate);
        }
    }
}
