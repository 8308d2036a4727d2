using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Thrown when a measurement is started while another one runs.
    /// </summary>
    [Serializable]
    public class MeasurementRunningException : GeneralHardwareException
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public MeasurementRunningException()
            : base("A measurement is already running.")
        {
        }
    }
}
