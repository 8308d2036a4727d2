namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    /// <summary>
    /// The parser of stored tympanometry records: the impedance parser under the name the
    /// tympanometry tests use.
    /// </summary>
    public class TympParser : ImpParser
    {
    }
}
