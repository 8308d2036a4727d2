namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Which rows of the probe view are shown: the stimulus and probe check graphs, the response
    /// waveforms, or both.
    /// </summary>
    public enum ProbeViewType
    {
        Both,
        ProbeCheck,
        ResponseView
    }
}
