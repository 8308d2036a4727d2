using System;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// Logs the commands and events of an instrument's communication.
    /// </summary>
    public interface ILoggerManager
    {
        /// <summary>Gets or sets whether the communication is logged.</summary>
        bool EnableLogging { get; set; }

        /// <summary>Receives each log line.</summary>
        event Action<string> Loggers;
    }
}
