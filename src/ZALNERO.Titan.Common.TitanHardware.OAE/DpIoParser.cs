/*
 * Reuses all of DpGramParser's decoding, changing only the feature Id and the TestName written to
 * Measured.
 */
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Titan.Common.TitanHardware.OAE;

namespace ZALNERO.Titan.Common.TitanHardware.OAE
{
    public class DpIoParser : DpGramParser
    {
        public override int Id => 196610;

        public override string TestName => "DPIO";
    }
}
