namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Which extra graphs a test shows besides the TE response: the stimulus and probe check graph,
    /// the response waveform, both, or none.
    /// </summary>
    public enum ViewType
    {
        None = 0,
        NONE = None,
        BothSpectrasHidden = None,
        OnlyTE = 1,
        TEANDCLICK = OnlyTE,
        OnlyWaveform = 2,
        WAVEFORM = OnlyWaveform,
        CombineStimAndTeGraph = 3,
        ALL = CombineStimAndTeGraph
    }
}
