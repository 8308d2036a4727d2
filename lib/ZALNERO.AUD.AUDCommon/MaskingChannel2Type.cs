namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// How the masking channel presents its noise against the test channel; NotAvalible where the
    /// presentation has no masking counterpart.
    /// </summary>
    public enum MaskingChannel2Type
    {
        NotAvalible,
        Manual,
        Reverse,
        Simultaneous,
        Alternated,
    }
}
