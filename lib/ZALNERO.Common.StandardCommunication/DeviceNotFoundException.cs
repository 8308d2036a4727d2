using System;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Thrown when no device answers on the channel.
    /// </summary>
    [Serializable]
    public class DeviceNotFoundException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public DeviceNotFoundException()
            : base("The device was not found.")
        {
        }
    }
}
