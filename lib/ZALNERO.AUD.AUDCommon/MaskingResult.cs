namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// Whether masking is needed: no, yes or maybe.
    /// </summary>
    public enum MaskingResult
    {
        No,
        Yes,
        Maybe,
    }
}
