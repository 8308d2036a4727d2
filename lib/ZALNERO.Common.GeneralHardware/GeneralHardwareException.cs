using System;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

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
