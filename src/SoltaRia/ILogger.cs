using System;

namespace SoltaRia
{
    /// <summary>
    /// A place converters can log to. When used as a library, this logging system can be used to propagate events to the calling application.
    /// The calling application can decide how to handle the logs, if it should show an error message to the user or log it somewhere else.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Informational events passed up to the calling application, which decides how to present
        /// them.
        /// </summary>
        void Info(string message);
        /// <summary>
        /// Non-fatal problems; the calling application decides whether to show them to the user.
        /// </summary>
        void Warn(string message);

        /// <summary>
        /// Log as an error. 
        /// Typically the high level code will include a code snippet of "converter failed to convert" based on what data type it tried to convert. Details about the input it got can then be added to the message. The exception e will also be added to the log message and should include a stacktrace to give an indiciation of where in our code it failed.
        /// </summary>
        /// <param name="message">Custom message added to the standard "Converted failed to convert" snippet of a high level converter class</param>
        /// <param name="e">exception to be included in the log message</param>
        void Error(string message, Exception e);
    }
}
