using System.Collections.Generic;
using System.IO;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// A command channel to an instrument: commands with a parameter block (and optional bulk data)
    /// go out, replies and device events come back.
    /// </summary>
    public interface IStandardCommunication
    {
        /// <summary>Gets the name of the channel kind, e.g. "USB, PID 0003" or "BT, PID 0003".</summary>
        string HardwareTypeId { get; }

        /// <summary>Gets the serials of the devices this channel can reach.</summary>
        IList<long> FindDevices();

        /// <summary>Opens the channel to the device with the serial (0: the first found).</summary>
        bool Connect(long serial);

        /// <summary>Closes the channel.</summary>
        void Disconnect();

        /// <summary>Gets whether the channel is open.</summary>
        bool Connected { get; }

        /// <summary>Gets the serial of the connected device.</summary>
        long Serial { get; }

        /// <summary>Sends a command; the device's reply parameters replace <paramref name="parameters"/>.</summary>
        void SendCommand(ushort command, ref Parameters parameters);

        /// <summary>Sends a command followed by <paramref name="dataLength"/> bytes of bulk data.</summary>
        void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength);

        /// <summary>Sends a command and writes the bulk data of the reply to <paramref name="receiveData"/>.</summary>
        void SendCommand(ushort command, ref Parameters parameters, Stream receiveData);

        /// <summary>Sets the receiver of a device event.</summary>
        void SetEventReceiver(ushort command, NewEventDelegate eventReciever);

        /// <summary>Gets the receiver of a device event, or null.</summary>
        NewEventDelegate GetEventReicever(ushort command);

        /// <summary>Removes the receiver of a device event.</summary>
        void RemoveEventReceiver(ushort command);

        /// <summary>Raised when the device is gone without a Disconnect.</summary>
        event SurpriseRemovedDelegate SurpriseRemoved;

        /// <summary>Gets or sets what a command does when its reply is late (null: the command fails).</summary>
        TimeoutHandlerDelegate TimeoutHandler { get; set; }

        /// <summary>Gets or sets the receiver of events that have no receiver of their own.</summary>
        UnknownEventDelegate UnknownEvent { get; set; }

        /// <summary>Gets what the connected device tells about itself.</summary>
        ProductInformation ProductInformation { get; }

        /// <summary>Gets how many bytes of bulk data the device sends at most in one reply.</summary>
        int DataInSize { get; }

        /// <summary>Gets a feature interface of the channel, or null.</summary>
        T GetInterface<T>() where T : class;
    }
}
