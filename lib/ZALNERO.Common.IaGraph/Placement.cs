using System;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Where an axis line or its labels are placed. Min puts them at the left or bottom border (or left of
    /// and below the line), Max at the right or top, Both at both; the floating values put the axis line
    /// at FloatingAxisLocation on the other axis; Inside turns labels and ticks towards the plot.
    /// Zero leaves the default: the line at the min border with its labels outside.
    /// </summary>
    [Flags]
    public enum Placement
    {
        None = 0,
        Unset = 0,
        Auto = 0,
        NoAlignment = 0,
        Min = 1,
        Negative = Min,
        Bottom = Min,
        BottomLeft = Min,
        MinimumBorder = Min,
        Max = 2,
        High = Max,
        Positive = Max,
        Both = Min | Max,
        Center = 4,
        FLOATING = 8,
        Cross = FLOATING,
        Folded = FLOATING,
        Start = FLOATING,
        Inside = 16,
        INNER = Inside,
        Outside = 32,
        OUTER = Outside,
    }
}
