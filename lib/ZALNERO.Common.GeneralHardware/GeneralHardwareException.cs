using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The base of the instrument errors.
    /// </summary>
    [Serializable]
    public class GeneralHardwareException : Exception
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public GeneralHardwareException(string message)
            : base(message)
        {
        }
    }
}
