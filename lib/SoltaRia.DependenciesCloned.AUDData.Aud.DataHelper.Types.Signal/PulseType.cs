namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.Types.Signal
{
    /// <summary>
    /// How an audiogram curve's stimulus was presented.
    /// </summary>
    internal enum PulseType
    {
        Multi = 0,
        Single = 1,
        Continuous = 2,
    }
}
