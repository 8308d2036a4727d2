namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The errors the DSP reports.
    /// </summary>
    public enum DspErrorInfo
    {
    }
}
