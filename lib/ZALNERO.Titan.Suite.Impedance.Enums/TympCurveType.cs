namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The curve a wideband tympanogram is taken from.
    /// </summary>
    public enum TympCurveType
    {
        None = NONE,
        NONE = 0,
        Y = Compliance,
        Compliance = 1,
        G = 2,
        B = 3,
        P = 4,
        Phase = P,
    }
}
