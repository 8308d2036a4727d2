namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// Noah data type codes the suite's modules store and read (HIMSA's numbers: 1 audiogram, 3/4 real
    /// ear, 7/8 evoked response left/right, 256 journal, 257 other information).
    /// </summary>
    public enum DataType : short
    {
        AUDSession = 1,
        PureToneData = 1,
        PromInsertionGainData = 3,
        ERASession = 7,
        ABRLeftSession = 7,
        ERAReport = 8,
        ABRRightSession = 8,
        Report = 256,
        TitanSuiteData = 257,
        OtherInformation = 257,
    }
}
