using System;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using Zalnero.DataConverter;

namespace ZALNERO.Common.Data.DataConverter
{
    /// <summary>
    /// The converters of older programs' sessions: the legacy data converters of the Noah converters
    /// (Zalnero.DataConverter.LegacyDataConverterFactory), by module.
    /// </summary>
    public static class MagicFactory
    {
        /// <summary>
        /// The converter of the module's older sessions; null for a module without one.
        /// </summary>
        public static IConverter GetConverter(ModuleId moduleId)
        {
            ILegacyDataConverter converter = LegacyDataConverterFactory.GetConverter((int)moduleId);
            return converter == null ? null : new LegacyConverter(converter);
        }

        private class LegacyConverter : IConverter
        {
            private readonly ILegacyDataConverter converter;

            public LegacyConverter(ILegacyDataConverter converter)
            {
                this.converter = converter;
            }

            public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
            {
                return converter.Convert(data1, data2, createDate);
            }
        }
    }
}
