using System;
using System.Text;

namespace ZALNERO.Common.Logic.Tools
{
    /// <summary>
    /// Formats exceptions for the trace log.
    /// </summary>
    public static class ErrorLogger
    {
        /// <summary>
        /// Gives the text of an error: the prefix, then the type and message of the exception and of
        /// each inner exception, then the stack trace of the outer one.
        /// </summary>
        public static string GetError(string prefix, Exception exception)
        {
            var text = new StringBuilder(prefix ?? string.Empty);
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                text.Append(e == exception ? " " : " ---> ").Append(e.GetType().Name).Append(": ").Append(e.Message);
            }

            if (exception?.StackTrace != null)
            {
                text.AppendLine().Append(exception.StackTrace);
            }

            return text.ToString();
        }
    }
}
