using SoltaRia.Data.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts hearing instrument test sessions (a module the suite does not run): one HIT action per
    /// ear, the results in the private data only.
    /// </summary>
    internal class HitSessionConverter : SessionConverterBase
    {
        public HitSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.HIT; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.HIT; }
        }

        protected override DataType[] DataTypes
        {
            get { return new[] { DataType.dtc_HIT_L, DataType.dtc_HIT_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new PrivateDataStrategy(DataType.dtc_HIT_L, DataType.dtc_HIT_R, FormatExtModuleIdTypes.HIT);
        }
    }
}
