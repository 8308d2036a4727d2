using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.StandardCommunication.Tools
{
    /// <summary>
    /// The communication of a channel whose driver could not be loaded: it finds no device and
    /// cannot connect.
    /// </summary>
    public class VoidCommunication : IStandardCommunication
    {
        /// <summary>Never raised: nothing connects.</summary>
        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            add { }
            remove { }
        }

        /// <summary>Gets the name of the channel kind.</summary>
        public string HardwareTypeId
        {
            get { return "None"; }
        }

        /// <summary>Gets false: the channel never opens.</summary>
        public bool Connected
        {
            get { return false; }
        }

        /// <summary>Gets -1: no device.</summary>
        public long Serial
        {
            get { return -1; }
        }

        /// <summary>Gets or sets the timeout handler (unused).</summary>
        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        /// <summary>Gets or sets the unknown event receiver (unused).</summary>
        public UnknownEventDelegate UnknownEvent { get; set; }

        /// <summary>Gets null: no device.</summary>
        public ProductInformation ProductInformation
        {
            get { return null; }
        }

        /// <summary>Gets 0: no data moves.</summary>
        public int DataInSize
        {
            get { return 0; }
        }

        /// <summary>Gets no serials.</summary>
        public IList<long> FindDevices()
        {
            return new List<long>();
        }

        /// <summary>Returns false: the channel cannot open.</summary>
        public bool Connect(long serial)
        {
            return false;
        }

        /// <summary>Does nothing: the channel is never open.</summary>
        public void Disconnect()
        {
        }

        /// <summary>Throws: no device.</summary>
        public void SendCommand(ushort command, ref Parameters parameters)
        {
            throw new DeviceNotFoundException();
        }

        /// <summary>Throws: no device.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            throw new DeviceNotFoundException();
        }

        /// <summary>Throws: no device.</summary>
        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            throw new DeviceNotFoundException();
        }

        /// <summary>Ignored: no events come.</summary>
        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
        }

        /// <summary>Gets null: no receivers.</summary>
        public NewEventDelegate GetEventReicever(ushort command)
        {
            return null;
        }

        /// <summary>Ignored: no receivers.</summary>
        public void RemoveEventReceiver(ushort command)
        {
        }

        /// <summary>Gets null: no features.</summary>
        public T GetInterface<T>() where T : class
        {
            return null;
        }
    }
}
