namespace ZALNERO.TEOAE.TETestUIPrint.UI
{
    /// <summary>
    /// What a TE chart draws: the stimulus waveform, the probe check spectrum, the response
    /// waveform, or the TE and noise spectra.
    /// </summary>
    public enum TEChartType
    {
        Stimulus,
        ProbeCheck,
        Response,
        FFTResponse
    }
}
