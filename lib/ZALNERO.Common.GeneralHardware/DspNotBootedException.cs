using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Thrown when a function needs a DSP program that is not booted.
    /// </summary>
    [Serializable]
    public class DspNotBootedException : GeneralHardwareException
    {
        /// <summary>
        /// Creates the exception for the program that is needed.
        /// </summary>
        public DspNotBootedException(string program)
            : base(string.Format("The DSP is not booted in {0}.", program))
        {
        }
    }
}
