namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// The states of a DP test.
    /// </summary>
    public enum TestStatusType
    {
    }
}
