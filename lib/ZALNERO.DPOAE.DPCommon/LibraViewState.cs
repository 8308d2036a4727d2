namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// What the DPOAE screen shows: the current session, a stored (historic) session, or a
    /// session measured on the simulated instrument.
    /// </summary>
    public enum LibraViewState
    {
        Normal = 0,
        Historic = 1,
        Simulation = 2,
    }
}
