using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// The communication of a simulated instrument: one device (serial 1) that takes every command
    /// and answers it with an empty (all zero) parameter block and no bulk data. It raises no events.
    /// </summary>
    public class SimulatedCommunication : IStandardCommunication
    {
        private readonly Dictionary<ushort, NewEventDelegate> eventReceivers = new Dictionary<ushort, NewEventDelegate>();
        private bool connected;

        /// <summary>
        /// Creates the communication of a simulated <paramref name="productName"/>.
        /// </summary>
        public SimulatedCommunication(string productName)
        {
            ProductInformation = new ProductInformation(productName);
        }

        /// <summary>Raised when the device is gone without a Disconnect (never for a simulation).</summary>
        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            add { }
            remove { }
        }

        /// <summary>Gets the name of the channel kind.</summary>
        public string HardwareTypeId
        {
            get { return "Simulation"; }
        }

        /// <summary>Gets whether the channel is open.</summary>
        public bool Connected
        {
            get { return connected; }
        }

        /// <summary>Gets the serial of the connected device.</summary>
        public long Serial { get; private set; }

        /// <summary>Gets or sets what a command does when its reply is late (a simulation is never late).</summary>
        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        /// <summary>Gets or sets the receiver of events that have no receiver of their own.</summary>
        public UnknownEventDelegate UnknownEvent { get; set; }

        /// <summary>Gets the simulated product.</summary>
        public ProductInformation ProductInformation { get; }

        /// <summary>Gets how many bytes of bulk data a reply holds at most.</summary>
        public int DataInSize
        {
            get { return 4096; }
        }

        /// <summary>Gets the simulated device's serial.</summary>
        public IList<long> FindDevices()
        {
            return new List<long> { 1 };
        }

        /// <summary>Opens the channel to the simulated device.</summary>
        public bool Connect(long serial)
        {
            Serial = serial == 0 || serial == -1 ? 1 : serial;
            connected = true;
            return true;
        }

        /// <summary>Closes the channel.</summary>
        public void Disconnect()
        {
            connected = false;
        }

        /// <summary>Answers the command with an empty parameter block.</summary>
        public void SendCommand(ushort command, ref Parameters parameters)
        {
            Answer(ref parameters);
        }

        /// <summary>Takes the bulk data and answers with an empty parameter block.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            sendData.Position += dataLength;
            Answer(ref parameters);
        }

        /// <summary>Answers with an empty parameter block and no bulk data.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            Answer(ref parameters);
        }

        /// <summary>Sets the receiver of a device event.</summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            eventReceivers[command] = eventReciever;
        }

        /// <summary>Gets the receiver of a device event, or null.</summary>
        public NewEventDelegate GetEventReicever(ushort command)
        {
            NewEventDelegate receiver;
            return eventReceivers.TryGetValue(command, out receiver) ? receiver : null;
        }

        /// <summary>Removes the receiver of a device event.</summary>
        public void RemoveEventReceiver(ushort command)
        {
            eventReceivers.Remove(command);
        }

        /// <summary>Gets a feature interface of the channel: the channel itself where it has it, else null.</summary>
        public T GetInterface<T>() where T : class
        {
            return this as T;
        }

        private void Answer(ref Parameters parameters)
        {
            if (!connected)
            {
                throw new DeviceNotFoundException();
            }

            parameters = new Parameters();
        }
    }
}
