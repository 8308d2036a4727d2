namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// The ear of an audiogram curve, named as the audiogram documents store it.
    /// </summary>
    internal enum EarSide
    {
        Undefined = -1,
        Right = 0,
        Left = 1,
        Both = 2,
    }
}
