namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs
{
    /// <summary>
    /// Whether an audiogram curve was measured aided.
    /// </summary>
    internal enum THCondidtion
    {
        Undefined = -1,
        Unaided = 0,
        Aided = 1,
    }
}
