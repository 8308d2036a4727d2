namespace ZALNERO.IMP.Exstensions
{
    /// <summary>
    /// The curves of a reflex graph: the reflex, its zero line and the stimulus (continuous, pulsed, or
    /// pulsed for print), or none (a curve drawn as it is). The views name the curves under several
    /// names; those names share the curve's number.
    /// </summary>
    public enum ReflexCurveType
    {
        Reflex = 0,
        Probe = Reflex,
        ReflexZero = 1,
        Center = ReflexZero,
        Zero = ReflexZero,
        Stimulus = ReflexStimuliContinuous,
        ReflexStimuliContinuous = 2,
        StimulusTone = ReflexStimuliContinuous,
        ProbeStimulus = ReflexStimuliContinuous,
        StimulusPulsed = ReflexStimuliPulsed,
        ReflexStimuliPulsed = 3,
        ProbePulsedStimulus = ReflexStimuliPulsed,
        ReflexStimuliPulsedPrint = 4,
        None = -1,
    }
}
