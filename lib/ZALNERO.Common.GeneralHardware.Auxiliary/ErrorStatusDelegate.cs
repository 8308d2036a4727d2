namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells an error the DSP reported.
    /// </summary>
    public delegate void ErrorStatusDelegate(DspErrorInfo errorInfo);
}
