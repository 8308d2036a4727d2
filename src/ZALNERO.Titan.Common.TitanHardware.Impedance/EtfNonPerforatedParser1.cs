/*
 * Reuses TympParser's inherited handling, changing only the data id and test name for ETF
 * non-perforated record 1.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class EtfNonPerforatedParser1 : TympParser
    {
        public override int Id { get { return (int)ImpedanceDataId.EtfNonPerforated1Id; } }
        public override string TestName { get { return "ETF Non Perforated 1"; } }
    }
}
