namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Delivers the spectra of a probe check.
    /// </summary>
    public delegate void ProbeDataReadyDelegate(double[] fft1, double[] fft2);
}
