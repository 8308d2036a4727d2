namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// How the admittance axis of a printed tympanogram is scaled: the standard range (Undefined,
    /// None), fitted to the curve (Auto), as on the screen (Screen), or a fixed range.
    /// </summary>
    public enum ZoomFactor
    {
        Undefined = 0,
        None = 1,
        Auto = 2,
        Screen = 3,
        Fixed0_1 = 4,
        Fixed0_2 = 5,
        Fixed0_3 = 6,
        Fixed0_4 = 7,
        Fixed0_5 = 8,
        Fixed2 = 9,
        Fixed4 = 10,
    }
}
