namespace ZALNERO.Common.Utilities
{
    /// <summary>
    /// Numbers of the Windows messages that the module windows filter.
    /// </summary>
    public static class WindowsMessages
    {
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_SYSKEYDOWN = 0x0104;
    }
}
