namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The curve a wideband tympanogram is taken from.
    /// </summary>
    public enum TympCurveType
    {
        NONE = 0,
        Compliance = 1,
    }
}
