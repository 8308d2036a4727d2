using System;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The corners of a rectangle that a control or shape draws rounded.
    /// </summary>
    [Flags]
    public enum Corners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        UpperLeft = TopLeft,
        UpperRight = TopRight,
        LowerLeft = BottomLeft,
        TopLeftCorner = TopLeft,
        TopRightCorner = TopRight,
        BottomLeftCorner = BottomLeft,
        RightTop = TopRight,
        Top = TopLeft | TopRight,
        TopAll = TopLeft | TopRight,
        Left = TopLeft | BottomLeft,
        LeftMiddle = TopLeft | BottomLeft,
        Right = TopRight | BottomRight,
        All = TopLeft | TopRight | BottomLeft | BottomRight,
    }
}
