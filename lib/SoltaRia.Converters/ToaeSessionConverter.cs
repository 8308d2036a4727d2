/*
 * Plugs the TEOAE module into the shared session conversion: each export saves every measured ear
 * through the OAE format 200 strategy created here, and actions without private data give an empty
 * session, because public data is never read.
 */
using SoltaRia.Data.Converters;
using SoltaRia.Data.Converters.Oae;
using SoltaRia.Data.Himsa;
using SoltaRia.Enums;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts TEOAE sessions: one TEOAE action per ear (OAE record, format 200).
    /// </summary>
    internal class ToaeSessionConverter : SessionConverterBase
    {
        public ToaeSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.TEOAE; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.TEOAE; }
        }

        protected override DataType[] DataTypes
        {
            // Actions of other types are ignored when sessions are imported or grouped.
            get { return new[] { DataType.dtc_TEOAE_L, DataType.dtc_TEOAE_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return new OaeFormat200Strategy(DataType.dtc_TEOAE_L, DataType.dtc_TEOAE_R, FormatExtModuleIdTypes.TEOAE);
        }
    }
}
