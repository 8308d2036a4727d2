namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Which extra graphs a test shows besides the TE response: the stimulus and probe check graph,
    /// the response waveform, both, or none.
    /// </summary>
    public enum ViewType
    {
        NONE = None,
        None = 0,
        BothSpectrasHidden = None,
        TEANDCLICK = OnlyTE,
        OnlyTE = 1,
        WAVEFORM = OnlyWaveform,
        OnlyWaveform = 2,
        CombineStimAndTeGraph = 3,
        ALL = CombineStimAndTeGraph
    }
}
