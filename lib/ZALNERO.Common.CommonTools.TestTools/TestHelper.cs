using System.Diagnostics;

namespace ZALNERO.Common.CommonTools.TestTools
{
    /// <summary>
    /// Helpers for finding faults while developing.
    /// </summary>
    public static class TestHelper
    {
        /// <summary>
        /// Writes the message (with the sender's type) to the trace and stops in the debugger when one is attached.
        /// </summary>
        public static void BreakIfDebuggerIsAttached(object sender, string message)
        {
            Trace.WriteLine((sender?.GetType().FullName ?? "-") + ": " + message);
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }
}
