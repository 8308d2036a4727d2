namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The ear canal pressure a DP test is measured at: the middle ear's peak pressure found by
    /// tympanometry (also EarPressure_Peak, Advanced; None where ambient is not chosen) or the
    /// ambient pressure. The members are declared in ascending order of their numbers, each
    /// number's main name placed where Enum.ToString looks first.
    /// </summary>
    public enum EarPressureType
    {
        None = Peak,
        EarPressure_Peak = Peak,
        Peak = 0,
        Advanced = Peak,
        Ambient = 1,
    }
}
