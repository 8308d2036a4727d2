namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// The kind of stimulus that elicited a reflex.
    /// </summary>
    public enum ReflexSignal_Type
    {
        PureTone,
        NarrowBandNoise,
        BroadBandNoise,
        LowPassNoise,
        HighPassNoise,
    }
}
