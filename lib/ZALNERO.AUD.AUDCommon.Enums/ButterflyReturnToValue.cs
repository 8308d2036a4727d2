namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// The level a butterfly control returns to. Read and written by name only; the first commit
    /// names none of its members.
    /// </summary>
    public enum ButterflyReturnToValue
    {
    }
}
