namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// Unit of an admittance value or gradient in HIMSA's admittance format 501.
    /// </summary>
    public enum Unit_Type
    {
        MilliMho,
        DekaPascal,
    }
}
