using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// Several channels to the same kind of device (e.g. USB and Bluetooth) seen as one: devices are
    /// looked for on all of them, Connect takes the first channel that reaches the device, and every
    /// command then goes over that active channel. Event receivers and handlers are kept on every
    /// channel, so they hold whichever channel becomes active.
    /// </summary>
    public class MultiCommunication : IStandardCommunication
    {
        private readonly IStandardCommunication[] communications;
        private TimeoutHandlerDelegate timeoutHandler;
        private UnknownEventDelegate unknownEvent;
        private SurpriseRemovedDelegate surpriseRemoved;

        /// <summary>
        /// Joins the channels; the order is the order Connect tries them in.
        /// </summary>
        public MultiCommunication(IStandardCommunication[] communications)
        {
            this.communications = communications;
            foreach (IStandardCommunication communication in communications)
            {
                communication.SurpriseRemoved += OnSurpriseRemoved;
            }
        }

        /// <summary>
        /// Gets the channel of the open connection, or null.
        /// </summary>
        public IStandardCommunication ActiveConnection { get; private set; }

        /// <summary>Raised when the active channel's device is gone without a Disconnect.</summary>
        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            add { surpriseRemoved += value; }
            remove { surpriseRemoved -= value; }
        }

        /// <summary>Gets the active channel's kind, or that of the first channel.</summary>
        public string HardwareTypeId
        {
            get { return (ActiveConnection ?? communications[0]).HardwareTypeId; }
        }

        /// <summary>Gets whether the active channel is open.</summary>
        public bool Connected
        {
            get { return ActiveConnection != null && ActiveConnection.Connected; }
        }

        /// <summary>Gets the serial of the connected device, or -1.</summary>
        public long Serial
        {
            get { return ActiveConnection == null ? -1 : ActiveConnection.Serial; }
        }

        /// <summary>Gets or sets what a command does when its reply is late, on every channel.</summary>
        public TimeoutHandlerDelegate TimeoutHandler
        {
            get
            {
                return timeoutHandler;
            }

            set
            {
                timeoutHandler = value;
                foreach (IStandardCommunication communication in communications)
                {
                    communication.TimeoutHandler = value;
                }
            }
        }

        /// <summary>Gets or sets the receiver of events without a receiver, on every channel.</summary>
        public UnknownEventDelegate UnknownEvent
        {
            get
            {
                return unknownEvent;
            }

            set
            {
                unknownEvent = value;
                foreach (IStandardCommunication communication in communications)
                {
                    communication.UnknownEvent = value;
                }
            }
        }

        /// <summary>Gets what the connected device tells about itself, or null.</summary>
        public ProductInformation ProductInformation
        {
            get { return ActiveConnection == null ? null : ActiveConnection.ProductInformation; }
        }

        /// <summary>Gets the active channel's bulk reply size (0 when not connected).</summary>
        public int DataInSize
        {
            get { return ActiveConnection == null ? 0 : ActiveConnection.DataInSize; }
        }

        /// <summary>Gets the serials found on all channels, each once, in channel order.</summary>
        public IList<long> FindDevices()
        {
            var serials = new List<long>();
            foreach (IStandardCommunication communication in communications)
            {
                foreach (long serial in communication.FindDevices())
                {
                    if (!serials.Contains(serial))
                    {
                        serials.Add(serial);
                    }
                }
            }

            return serials;
        }

        /// <summary>
        /// Connects over the first channel that reaches the device (serial 0: any device).
        /// </summary>
        public bool Connect(long serial)
        {
            foreach (IStandardCommunication communication in communications)
            {
                if (communication.Connect(serial))
                {
                    ActiveConnection = communication;
                    return true;
                }
            }

            ActiveConnection = null;
            return false;
        }

        /// <summary>Closes the active channel.</summary>
        public void Disconnect()
        {
            IStandardCommunication active = ActiveConnection;
            ActiveConnection = null;
            active?.Disconnect();
        }

        /// <summary>Sends a command over the active channel.</summary>
        public void SendCommand(ushort command, ref Parameters parameters)
        {
            Active.SendCommand(command, ref parameters);
        }

        /// <summary>Sends a command with bulk data over the active channel.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            Active.SendCommand(command, ref parameters, sendData, dataLength);
        }

        /// <summary>Sends a command that returns bulk data over the active channel.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            Active.SendCommand(command, ref parameters, receiveData);
        }

        /// <summary>Sets the receiver of a device event on every channel.</summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            foreach (IStandardCommunication communication in communications)
            {
                communication.SetEventReceiver(command, eventReciever);
            }
        }

        /// <summary>Gets the receiver of a device event, or null.</summary>
        public NewEventDelegate GetEventReicever(ushort command)
        {
            return (ActiveConnection ?? communications[0]).GetEventReicever(command);
        }

        /// <summary>Removes the receiver of a device event from every channel.</summary>
        public void RemoveEventReceiver(ushort command)
        {
            foreach (IStandardCommunication communication in communications)
            {
                communication.RemoveEventReceiver(command);
            }
        }

        /// <summary>Gets a feature interface of the active channel, else of the first channel that has it, else null.</summary>
        public T GetInterface<T>() where T : class
        {
            T result = ActiveConnection?.GetInterface<T>();
            foreach (IStandardCommunication communication in communications)
            {
                result = result ?? communication.GetInterface<T>();
            }

            return result ?? this as T;
        }

        private IStandardCommunication Active
        {
            get
            {
                if (ActiveConnection == null)
                {
                    throw new DeviceNotFoundException();
                }

                return ActiveConnection;
            }
        }

        private void OnSurpriseRemoved()
        {
            surpriseRemoved?.Invoke();
        }
    }
}
