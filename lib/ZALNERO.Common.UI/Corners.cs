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
        LowerLeft = BottomLeft,
        BottomRight = 8,
        UpperLeft = TopLeft,
        UpperRight = TopRight,
        BottomLeftCorner = BottomLeft,
        TopLeftCorner = TopLeft,
        TopRightCorner = TopRight,
        BottomLeft = 4,
        RightTop = TopRight,
        TopAll = TopLeft | TopRight,
        Top = TopLeft | TopRight,
        LeftMiddle = TopLeft | BottomLeft,
        Left = TopLeft | BottomLeft,
        Right = TopRight | BottomRight,
        All = TopLeft | TopRight | BottomLeft | BottomRight,
    }
}
