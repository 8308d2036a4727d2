using SoltaRia.Data.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts real-ear sessions (a module the suite does not run): one REM action per ear, the
    /// results in the private data only.
    /// </summary>
    internal class RemSessionConverter : SessionConverterBase
    {
        public RemSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.REM; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.REM; }
        }

        protected override DataType[] DataTypes
        {
            get { return new[] { DataType.dtc_REM_L, DataType.dtc_REM_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new PrivateDataStrategy(DataType.dtc_REM_L, DataType.dtc_REM_R, FormatExtModuleIdTypes.REM);
        }
    }
}
