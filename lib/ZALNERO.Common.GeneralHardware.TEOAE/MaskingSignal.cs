namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The masking of a TEOAE test.
    /// </summary>
    public enum MaskingSignal
    {
    }
}
