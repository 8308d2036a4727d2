/*
 * Reuses TympParser's inherited handling, changing only the data id and test name for ETF
 * non-perforated record 2.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class EtfNonPerforatedParser2 : TympParser
    {
        public override int Id { get { return (int)ImpedanceDataId.EtfNonPerforated2Id; } }
        public override string TestName { get { return "ETF Non Perforated 2"; } }
    }
}
