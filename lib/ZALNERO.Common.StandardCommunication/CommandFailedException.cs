using System;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Thrown when the device answers a command with an error code.
    /// </summary>
    [Serializable]
    public class CommandFailedException : Exception
    {
        /// <summary>
        /// Creates the exception for a command and the device's error code.
        /// </summary>
        public CommandFailedException(ushort command, uint errorCode)
            : base(string.Format("Command 0x{0:X4} failed with error code 0x{1:X8}.", command, errorCode))
        {
            Command = command;
            ErrorCode = errorCode;
        }

        /// <summary>Gets the command that failed.</summary>
        public ushort Command { get; }

        /// <summary>Gets the device's error code (low 16 bits: error family).</summary>
        public uint ErrorCode { get; }
    }
}
