namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// The time of the running test changed (seconds).
    /// </summary>
    public delegate void UpdateTimeHandler(long time);
}
