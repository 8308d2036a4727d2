namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Whether the value labels hold measured values or stand empty (shown as "-").
    /// </summary>
    public enum EnumLabelStatus
    {
        Empty = 0,
        Values = 1,
    }
}
