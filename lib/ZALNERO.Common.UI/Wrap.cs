namespace ZALNERO.Common.UI
{
    /// <summary>
    /// How a caption is laid out when it is longer than the room it has: wrapped onto more lines,
    /// kept on one line (clipped), or trimmed with an ellipsis.
    /// </summary>
    public enum Wrap
    {
        None,
        No,
        NoWrap,
        Normal,
        Flat,
        TopLeft,
        Clip,
        Trim,
        Wrap,
        Yes,
        TRUE,
        Both,
        WrapWithoutGap,
    }
}
