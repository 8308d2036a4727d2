/*
 * Plugs the DPOAE module into the shared session conversion: Export runs the OAE format 200
 * strategy made here once per ear, and Import rebuilds a session only from private data, since no
 * public-data reader is overridden.
 */
using SoltaRia.Data.Converters;
using SoltaRia.Data.Converters.Oae;
using SoltaRia.Data.Himsa;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts DPOAE sessions: one DPOAE action per ear (OAE record, format 200).
    /// </summary>
    internal class DpoaeSessionConverter : SessionConverterBase
    {
        public DpoaeSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.DPOAE; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.DPOAE; }
        }

        protected override DataType[] DataTypes
        {
            // Import and Sessions keep only actions of these two types.
            get { return new[] { DataType.dtc_DPOAE_L, DataType.dtc_DPOAE_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new OaeFormat200Strategy(DataType.dtc_DPOAE_L, DataType.dtc_DPOAE_R, FormatExtModuleIdTypes.DPOAE);
        }
    }
}
