namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// When a DP point counts as stable.
    /// </summary>
    public enum StabilityStopCriteria
    {
    }
}
