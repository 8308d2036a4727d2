using System;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// Thrown when the user may not change the database.
    /// </summary>
    [Serializable]
    public class DatabasePermissionException : Exception
    {
        public DatabasePermissionException(string message)
            : base(message)
        {
        }
    }
}
