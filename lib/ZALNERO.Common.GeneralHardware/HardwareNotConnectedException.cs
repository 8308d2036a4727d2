using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Thrown when a device is used that is not connected.
    /// </summary>
    [Serializable]
    public class HardwareNotConnectedException : GeneralHardwareException
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public HardwareNotConnectedException()
            : base("The hardware is not connected.")
        {
        }
    }
}
