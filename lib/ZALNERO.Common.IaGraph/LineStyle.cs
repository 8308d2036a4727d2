using System;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// How a line is drawn. The low four bits hold the dash pattern; the colour bits (Grey, MediumGray,
    /// Gridline) tint grid lines; the Line0/Line1 bits draw a double line whose two strokes are each
    /// solid or broken.
    /// </summary>
    [Flags]
    public enum LineStyle
    {
        Solid = 0,
        solid = Solid,
        Auto = Solid,
        EarRight = Solid,
        EarLeft = Solid,
        Dot = 1,
        Dotted = Dot,
        dotted = Dot,
        Dopt = Dot,
        DotMid = 2,
        ThickDot = 3,
        Dash = 4,
        Dashed = Dash,
        dashed = Dash,
        MEDIUM_DASHES = Dash,
        MaskEarLeft = Dash,
        SHORT_DASHES = 5,
        LONGER_DASHES = 6,
        Coarse = 6,
        DashDot = 7,
        MaskEarRights = DashDot,
        DashDotDot = 8,
        doubleDash = 9,
        Invalid = 14,
        NoLine = 15,
        Grey = 0x100,
        MediumGray = 0x200,
        Gridline = 0x400,
        Line0Solid = 0x1000,
        Line0Off = 0x2000,
        Line1Solid = 0x4000,
        Line1Off = 0x8000,
    }
}
