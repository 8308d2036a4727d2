/*
 * Declares the user32 PostMessage and RegisterWindowMessage imports. Two named window messages are
 * registered when the class is first initialized. Processes that register the same names receive
 * the same message ids, so they can post to one another.
 */
using System;
using System.Runtime.InteropServices;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary
{
    public static class NativeMethods
    {
        /// <summary>
        /// Passing 0xFFFF as the window handle makes PostMessage deliver to all top-level windows.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;

        // PostMessage function
        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        // RegisterMessage function
        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);
        
        // Pre-registered window messages
        public static int windowMessageOAE = RegisterWindowMessage("RabbitOAESuite");
        public static int windowMessageTitan = RegisterWindowMessage("RabbitTitanSuite");
    }
}
