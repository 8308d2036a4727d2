namespace SoltaRia.DependenciesCloned.CommonDb
{
    /// <summary>
    /// The ear a measurement belongs to, as its name stands in the session documents; Right and Left
    /// keep the suite's numbers.
    /// </summary>
    internal enum EarSide
    {
        Undefined = -1,
        Right = 0,
        Left = 1,
        Both = 2,
    }
}
