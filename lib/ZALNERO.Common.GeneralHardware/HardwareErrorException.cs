using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Thrown when the device reports an error code.
    /// </summary>
    [Serializable]
    public class HardwareErrorException : GeneralHardwareException
    {
        /// <summary>
        /// Creates the exception for the device's error code.
        /// </summary>
        public HardwareErrorException(int errorCode)
            : base(string.Format("The hardware reported error {0}.", errorCode))
        {
            ErrorCode = errorCode;
        }

        /// <summary>Gets the device's error code.</summary>
        public int ErrorCode { get; }
    }
}
