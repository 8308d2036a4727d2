namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Where a measured value lies against its limits.
    /// </summary>
    public enum ErrorRange
    {
    }
}
