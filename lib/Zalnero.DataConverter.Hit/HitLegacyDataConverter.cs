using System;
using System.Xml;
using Zalnero.DataConverter.Common;

namespace Zalnero.DataConverter.Hit
{
    /// <summary>
    /// Converts a legacy hearing instrument test session: the new HIT document holds the legacy
    /// document unconverted (origin "LegacyData"), so its data is kept.
    /// </summary>
    internal class HitLegacyDataConverter : ILegacyDataConverter
    {
        public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
        {
            return LegacyDocument.Wrap("HIT", data1, createDate);
        }
    }
}
