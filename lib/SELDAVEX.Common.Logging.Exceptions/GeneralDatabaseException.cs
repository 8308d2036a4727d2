using System;

namespace SELDAVEX.Common.Logging.Exceptions
{
    /// <summary>
    /// A failure of a database; its Data may carry an ErrorGuids key telling which.
    /// </summary>
    public class GeneralDatabaseException : Exception
    {
        public GeneralDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
