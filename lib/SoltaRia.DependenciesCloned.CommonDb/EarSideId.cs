namespace SoltaRia.DependenciesCloned.CommonDb
{
    /// <summary>
    /// The ear a stored action belongs to, numbered as the database stores it: 1 none, 2 left, 3 right,
    /// 4 both.
    /// </summary>
    internal enum EarSideId
    {
        Na = 1,
        Left = 2,
        Right = 3,
        Binaural = 4,
    }
}
