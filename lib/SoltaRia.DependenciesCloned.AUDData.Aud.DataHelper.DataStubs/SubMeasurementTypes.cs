namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// What an audiogram curve's levels are (hearing level, most comfortable, uncomfortable).
    /// </summary>
    internal enum SubMeasurementTypes
    {
        Undefined = -1,
        HL = 0,
        MCL = 1,
        UCL = 2,
        TT = 3,
    }
}
