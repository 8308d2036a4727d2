namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// A test's override of the masking helper mode; Na means none.
    /// </summary>
    public enum MaskingOverrideType
    {
        Na,
        Off,
        Help,
        Auto,
    }
}
