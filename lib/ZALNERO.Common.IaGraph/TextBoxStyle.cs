namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// How a text in a chart is backed: a framed white box, a white box without frame, or the bare text.
    /// </summary>
    public enum TextBoxStyle
    {
        Normal,
        NoFrame,
        None,
        NoTextboxes,
    }
}
