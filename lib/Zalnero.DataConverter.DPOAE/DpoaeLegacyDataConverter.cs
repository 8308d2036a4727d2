using System;
using System.Xml;
using Zalnero.DataConverter.Common;

namespace Zalnero.DataConverter.DPOAE
{
    /// <summary>
    /// Converts a legacy DPOAE session: the new DPOAE document holds the legacy document unconverted
    /// (origin "LegacyData"), so its data is kept.
    /// </summary>
    internal class DpoaeLegacyDataConverter : ILegacyDataConverter
    {
        public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
        {
            return LegacyDocument.Wrap("DPOAE", data1, createDate);
        }
    }
}
