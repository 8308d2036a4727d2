namespace ZALNERO.IMP.Exstensions
{
    /// <summary>
    /// The curves of a reflex graph: the reflex, its zero line and the stimulus (continuous, pulsed, or
    /// pulsed for print).
    /// </summary>
    public enum ReflexCurveType
    {
        Reflex = 0,
        ReflexZero = 1,
        ReflexStimuliContinuous = 2,
        ReflexStimuliPulsed = 3,
        ReflexStimuliPulsedPrint = 4,
    }
}
