namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// How TEOAE data is shown.
    /// </summary>
    public enum ViewMode
    {
    }
}
