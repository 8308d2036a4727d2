namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// How a reflex test is printed: as the matrix of reflex curves, or as a table.
    /// </summary>
    public enum ReflexPrintType
    {
        Matrix = 0,
        Table = 1,
    }
}
