using System;

namespace SELDAVEX.Common.Logging.Exceptions
{
    /// <summary>
    /// Keys of the Data of a database exception that tell the kind of failure.
    /// </summary>
    public static class ErrorGuids
    {
        /// <summary>
        /// The database has no room for the data.
        /// </summary>
        public static readonly Guid NoAvailableSpace = new Guid("5d0f7f6e-2c44-4b6e-9a39-3f0b1d2a7c11");
    }
}
