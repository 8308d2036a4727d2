namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Whether bone conduction tests are masked (Std) or not. Stored by name.
    /// </summary>
    public enum BoneMasking
    {
        DoNotMask,
        Std,
    }
}
