namespace ZALNERO.AUD.AUDCommon
{
    /// <summary>
    /// The mode of the masking helper: off, help (advice only) or automatic.
    /// </summary>
    public enum MaskingHelperType
    {
        Off,
        Help,
        Automatic,
    }
}
