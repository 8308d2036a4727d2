namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A grid line of an axis: the value it is drawn at, its style and its pixel width.
    /// </summary>
    internal struct GridLine
    {
        internal GridLine(double value, LineStyle style, float width)
        {
            Value = value;
            Style = style;
            Width = width;
        }

        internal double Value { get; }

        internal LineStyle Style { get; }

        internal float Width { get; }
    }
}
