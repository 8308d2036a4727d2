namespace ZALNERO.Common.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// How an audiogram line is drawn, and which ear and kind of line it is.
    /// </summary>
    public enum LineTypes
    {
        solid = 0,
        dashed = 1,
        dotted = 2,
        doubleDash = 3,
        LeftTypeLine = 4,
        LeftMaskingLine = 5,
        RightTypeLine = 6,
        RightMaskingLine = 7,
    }
}
