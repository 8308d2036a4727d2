namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The unit a wideband tympanometry value is shown in.
    /// </summary>
    public enum WBTUnits
    {
        NOT_SELECTED = 0,
        COMPLIANCE_VALUE = 1,
        MMHO_SQUARE_CM = 2,
        ABSORBANCE_VALUE = 3,
    }
}
