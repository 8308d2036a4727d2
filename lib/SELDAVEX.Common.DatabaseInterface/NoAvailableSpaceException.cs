using System;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Thrown when the database has no room left for the data to be saved.
    /// </summary>
    [Serializable]
    public class NoAvailableSpaceException : Exception
    {
        public NoAvailableSpaceException(string message)
            : base(message)
        {
        }
    }
}
