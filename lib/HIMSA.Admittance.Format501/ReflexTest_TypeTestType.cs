namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// Which acoustic reflex test a reflex record comes from.
    /// </summary>
    public enum ReflexTest_TypeTestType
    {
        ReflexGrowth,
        ReflexDecay,
        ReflexLatency,
    }
}
