namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The criteria a DP point is judged by.
    /// </summary>
    public enum DPCriteria
    {
    }
}
