namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// How an audiogram curve's signal was conducted (air, bone, free field, insert phone).
    /// </summary>
    internal enum ConductionTypes
    {
        AC = 0,
        BC = 1,
        FF = 2,
        IP = 3,
    }
}
