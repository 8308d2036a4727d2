namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Where an axis draws its unit text.
    /// </summary>
    public enum UnitTextPlacement
    {
        /// <summary>At the far end of the axis: right of the X axis labels, above the Y axis.</summary>
        TopRight,
        /// <summary>Centred below the X axis labels; above the Y axis.</summary>
        UnderLabel,
        /// <summary>Right-aligned just below the X axis line; beside the top of the Y axis line.</summary>
        ImmediatelyBelowAxis,
        /// <summary>Next to the end of the axis line, wherever the line floats.</summary>
        Floating,
        /// <summary>At the start of the axis: left under the X axis labels, left of the top of the Y axis.</summary>
        Left,
        /// <summary>Along the axis, turned for the Y axis.</summary>
        Vertical,
    }
}
