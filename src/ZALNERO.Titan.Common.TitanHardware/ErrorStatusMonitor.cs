using System.IO;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Reports general DSP errors received from the hardware.
    /// </summary>
    sealed class ErrorStatusMonitor : IErrorStatusMonitor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorStatusMonitor(TitanHardware hardware)
        {
            // Command 5375 carries general DSP errors from the hardware.
            hardware.Communication.SetEventReceiver((ushort)Events.GeneralDspError, Event_GeneralDspError);
        }

        /// <summary>
        /// Indicates that the DSP has reported an error.
        /// </summary>
        public event ErrorStatusDelegate ErrorInfo;

        /// <summary>
        /// Handle general DSP error event from hardware.
        /// </summary>
        private void Event_GeneralDspError(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The first word is skipped; the order of these three reads must match the event
            // layout.
            parameters.ReadUInt16();
            var messageCode = parameters.ReadUInt16();
            var errorType = (DspErrorInfo) parameters.ReadUInt16();
            // Only message code 0x1000 is reported; other codes are dropped silently.
            if (messageCode != 0x1000)
            {
                return;
            }

            if (ErrorInfo != null)
            {
                ErrorInfo(errorType);
            }
        }
    }
}
