namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// Kind of an audiometric test result.
    /// </summary>
    internal enum TestType
    {
        Undefined = -1,
        Tone = 1,
        HughsonWestlake = 12,
        Bekesy = 14,
        AMTAS = 18,
    }
}
