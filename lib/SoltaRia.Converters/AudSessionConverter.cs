using System.Collections.Generic;
using System.Xml;
using SoltaRia.Data.Converters;
using SoltaRia.Data.Converters.Aud.LoadStrategies;
using SoltaRia.Data.Himsa;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Dto;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts audiogram sessions (a module the suite does not run): one audiogram action for both
    /// ears with the results in the private data only. Audiograms other programs wrote are read by
    /// the loader their Noah module id picks.
    /// </summary>
    internal class AudSessionConverter : SessionConverterBase
    {
        public AudSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.AUD; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.AUD; }
        }

        protected override DataType[] DataTypes
        {
            get { return new[] { DataType.dtc_Audiogram }; }
        }

        protected override EarSideId[] Ears
        {
            get { return new[] { EarSideId.Binaural }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new PrivateDataStrategy(DataType.dtc_Audiogram, DataType.dtc_Audiogram, FormatExtModuleIdTypes.AUD);
        }

        protected override XmlDocument ReadPublicData(IList<ActionDTO> actions)
        {
            ActionDTO action = actions[0];
            XmlDocument document = AudDataLoadFactory.Create(action.NoahModuleId).Load(action);
            return document?.DocumentElement == null ? null : document;
        }
    }
}
