using System;
using System.Resources;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// Logs an instrument's commands: while logging is on, the instrument's communication is
    /// wrapped in a <see cref="LoggingCommunication"/> that reports each command to the loggers.
    /// Command names come from the resources ("Command_0x0403" gives the name of command 0x0403).
    /// </summary>
    public class LoggerManager : ILoggerManager
    {
        private readonly ResourceManager resources;
        private readonly ICommunicationControl communicationControl;
        private LoggingCommunication loggingCommunication;

        /// <summary>
        /// Creates the manager for the instrument whose communication it logs.
        /// </summary>
        public LoggerManager(ResourceManager resources, ICommunicationControl communicationControl)
        {
            this.resources = resources;
            this.communicationControl = communicationControl;
        }

        /// <summary>Receives each log line.</summary>
        public event Action<string> Loggers;

        /// <summary>
        /// Gets or sets whether the communication is logged.
        /// </summary>
        public bool EnableLogging
        {
            get
            {
                return loggingCommunication != null;
            }

            set
            {
                if (value && loggingCommunication == null)
                {
                    loggingCommunication = new LoggingCommunication(communicationControl.Communication, Log, CommandName);
                    communicationControl.Communication = loggingCommunication;
                }
                else if (!value && loggingCommunication != null)
                {
                    communicationControl.Communication = loggingCommunication.Inner;
                    loggingCommunication = null;
                }
            }
        }

        private void Log(string line)
        {
            Loggers?.Invoke(line);
        }

        private string CommandName(ushort command)
        {
            string name = resources?.GetString(string.Format("Command_0x{0:X4}", command));
            return string.IsNullOrEmpty(name) ? string.Format("0x{0:X4}", command) : name;
        }
    }
}
