/*
 * Writes each message as one trace line through System.Diagnostics.Trace, prefixed with its level
 * and the logger's name; Error puts the exception's ToString after the message.
 */
using System;
using System.Diagnostics;

namespace IA.CommonTools.Logging
{
    /// <summary>
    /// A named logger writing to the trace output.
    /// </summary>
    public class Logger
    {
        private readonly string name;

        public Logger(string name)
        {
            this.name = name;
        }

        public void Info(string message)
        {
            Trace.WriteLine($"INFO {name}: {message}");
        }

        public void Warn(string message)
        {
            Trace.WriteLine($"WARN {name}: {message}");
        }

        public void Error(string message, Exception exception)
        {
            // A null exception interpolates as an empty string, leaving only a trailing space.
            Trace.WriteLine($"ERROR {name}: {message} {exception}");
        }
    }
}
