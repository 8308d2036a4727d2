// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;

namespace InTheHand.Net
{
    /// <summary>
    /// The end of a Bluetooth connection: a device address, a service and its channel.
    /// </summary>
    public class BluetoothEndPoint
    {
        /// <summary>
        /// Creates the end point.
        /// </summary>
        public BluetoothEndPoint(BluetoothAddress address, Guid service, int port)
        {
            Address = address;
            Service = service;
            Port = port;
        }

        /// <summary>Gets the device address.</summary>
        public BluetoothAddress Address { get; }

        /// <summary>Gets the service.</summary>
        public Guid Service { get; }

        /// <summary>Gets the channel.</summary>
        public int Port { get; }
    }
}
