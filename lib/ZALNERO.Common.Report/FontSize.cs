namespace ZALNERO.Common.Report
{
    /// <summary>
    /// The text sizes of the report editor.
    /// </summary>
    public enum FontSize
    {
        XSmall,
        Small,
        Medium,
        Large,
        XLarge
    }
}
