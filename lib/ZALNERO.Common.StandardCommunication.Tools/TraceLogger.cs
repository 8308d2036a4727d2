using System.Diagnostics;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// Writes log lines to the trace listeners.
    /// </summary>
    public class TraceLogger
    {
        /// <summary>
        /// Writes a log line to the trace.
        /// </summary>
        public void Logger(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
