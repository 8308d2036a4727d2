/*
 * Reuses TympParser's inherited handling, changing only the data id and test name for ETF
 * non-perforated record 3.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    public class EtfNonPerforatedParser3 : TympParser
    {
        public override int Id { get { return (int)ImpedanceDataId.EtfNonPerforated3Id; } }
        public override string TestName { get { return "ETF Non Perforated 3"; } }
    }
}
