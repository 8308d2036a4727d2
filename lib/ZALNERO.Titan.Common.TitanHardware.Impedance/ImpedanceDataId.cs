namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    /// <summary>
    /// The ids of the impedance records the instrument stores: the tympanometry module number in
    /// the upper half and the test in the lower half (as the measurement ids).
    /// </summary>
    internal enum ImpedanceDataId
    {
        /// <summary>ETF, intact drum, first tympanogram.</summary>
        EtfNonPerforated1Id = 0x21001,

        /// <summary>ETF, intact drum, second tympanogram.</summary>
        EtfNonPerforated2Id = 0x22001,

        /// <summary>ETF, intact drum, third tympanogram.</summary>
        EtfNonPerforated3Id = 0x23001,

        /// <summary>ETF, perforated drum.</summary>
        EtfPerforatedRawData = 0x20005,

        /// <summary>ETF, patulous tube.</summary>
        EtfPatulousRawData = 0x20006
    }
}
