using SoltaRia.Data.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts video otoscopy sessions (a module the suite does not run): one video otoscopy action
    /// per ear, the results in the private data only.
    /// </summary>
    internal class VoSessionConverter : SessionConverterBase
    {
        public VoSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.VO; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.VO; }
        }

        protected override DataType[] DataTypes
        {
            get { return new[] { DataType.dtc_VideoOtoscopy_L, DataType.dtc_VideoOtoscopy_R, DataType.dtc_OtherMeas_L, DataType.dtc_OtherMeas_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new PrivateDataStrategy(DataType.dtc_VideoOtoscopy_L, DataType.dtc_VideoOtoscopy_R, FormatExtModuleIdTypes.VO);
        }
    }
}
