using System.Collections.Generic;
using System.Xml;
using SoltaRia.Data.Converters;
using SoltaRia.Data.Converters.Abris;
using SoltaRia.Data.Converters.Extensions;
using SoltaRia.Data.Himsa;
using SoltaRia.Dto;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts ABRIS sessions: one ERA action per ear (empty ERA record, format 100). Actions written
    /// by older suites hold the compressed session document in their public data after the ERA record.
    /// </summary>
    internal class AbrisSessionConverter : SessionConverterBase
    {
        public AbrisSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.ABRIS; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.ABRIS; }
        }

        protected override DataType[] DataTypes
        {
            get { return new[] { DataType.dtc_ERA_L, DataType.dtc_ERA_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new EraFormat100Strategy();
        }

        protected override XmlDocument ReadPublicData(IList<ActionDTO> actions)
        {
            foreach (ActionDTO action in actions)
            {
                string text = action.ReadPrivateXmlFromPublicPartCompress((int)ERASessionSizes.ERASession100_0);
                if (!string.IsNullOrEmpty(text))
                {
                    var document = new XmlDocument();
                    document.LoadXml(text);
                    return document;
                }
            }

            return null;
        }
    }
}
