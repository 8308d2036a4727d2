using System;
using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// A communication that passes everything on to another one and writes a log line for each
    /// command (its name, parameters and how it ended) and each event.
    /// </summary>
    public class LoggingCommunication : IStandardCommunication
    {
        private readonly Action<string> log;
        private readonly Func<ushort, string> commandName;

        /// <summary>
        /// Wraps <paramref name="inner"/>; <paramref name="commandName"/> names a command for the log.
        /// </summary>
        public LoggingCommunication(IStandardCommunication inner, Action<string> log, Func<ushort, string> commandName)
        {
            Inner = inner;
            this.log = log;
            this.commandName = commandName;
        }

        /// <summary>Gets the communication that does the work.</summary>
        public IStandardCommunication Inner { get; }

        /// <summary>Raised when the device is gone without a Disconnect.</summary>
        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            add { Inner.SurpriseRemoved += value; }
            remove { Inner.SurpriseRemoved -= value; }
        }

        /// <summary>Gets the name of the channel kind.</summary>
        public string HardwareTypeId => Inner.HardwareTypeId;

        /// <summary>Gets whether the channel is open.</summary>
        public bool Connected => Inner.Connected;

        /// <summary>Gets the serial of the connected device.</summary>
        public long Serial => Inner.Serial;

        /// <summary>Gets or sets what a command does when its reply is late.</summary>
        public TimeoutHandlerDelegate TimeoutHandler
        {
            get { return Inner.TimeoutHandler; }
            set { Inner.TimeoutHandler = value; }
        }

        /// <summary>Gets or sets the receiver of events without a receiver.</summary>
        public UnknownEventDelegate UnknownEvent
        {
            get { return Inner.UnknownEvent; }
            set { Inner.UnknownEvent = value; }
        }

        /// <summary>Gets what the connected device tells about itself.</summary>
        public ProductInformation ProductInformation => Inner.ProductInformation;

        /// <summary>Gets how many bytes of bulk data a reply holds at most.</summary>
        public int DataInSize => Inner.DataInSize;

        /// <summary>Gets the serials of the devices this channel can reach.</summary>
        public IList<long> FindDevices() => Inner.FindDevices();

        /// <summary>Opens the channel and logs it.</summary>
        public bool Connect(long serial)
        {
            bool connected = Inner.Connect(serial);
            log(string.Format("Connect {0}: {1}", serial, connected));
            return connected;
        }

        /// <summary>Closes the channel and logs it.</summary>
        public void Disconnect()
        {
            log("Disconnect");
            Inner.Disconnect();
        }

        /// <summary>Sends a command and logs it.</summary>
        public void SendCommand(ushort command, ref Parameters parameters)
        {
            Parameters sent = parameters;
            Logged(command, sent, () => Inner.SendCommand(command, ref sent));
            parameters = sent;
        }

        /// <summary>Sends a command with bulk data and logs it.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            Parameters sent = parameters;
            Logged(command, sent, () => Inner.SendCommand(command, ref sent, sendData, dataLength));
            parameters = sent;
        }

        /// <summary>Sends a command that returns bulk data and logs it.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            Parameters sent = parameters;
            Logged(command, sent, () => Inner.SendCommand(command, ref sent, receiveData));
            parameters = sent;
        }

        /// <summary>Sets the receiver of a device event; the event is logged before it is handed on.</summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            if (eventReciever == null)
            {
                Inner.SetEventReceiver(command, null);
                return;
            }

            Inner.SetEventReceiver(command, (id, parameters, data, dataLength) =>
            {
                log(string.Format("Event 0x{0:X4} [{1}]", id, BitConverter.ToString(parameters.Parameters8)));
                eventReciever(id, parameters, data, dataLength);
            });
        }

        /// <summary>Gets the receiver of a device event, or null.</summary>
        public NewEventDelegate GetEventReicever(ushort command) => Inner.GetEventReicever(command);

        /// <summary>Removes the receiver of a device event.</summary>
        public void RemoveEventReceiver(ushort command) => Inner.RemoveEventReceiver(command);

        /// <summary>Gets a feature interface of the channel.</summary>
        public T GetInterface<T>() where T : class => Inner.GetInterface<T>() ?? this as T;

        private void Logged(ushort command, Parameters parameters, Action send)
        {
            string line = string.Format("Command {0} [{1}]", commandName(command), BitConverter.ToString((parameters ?? new Parameters()).Parameters8));
            try
            {
                send();
                log(line + ": done");
            }
            catch (Exception exception)
            {
                log(line + ": " + exception.Message);
                throw;
            }
        }
    }
}
