// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;
using InTheHand.Net.Sockets;

namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// The devices a search has found.
    /// </summary>
    public class DiscoverDevicesEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event.
        /// </summary>
        public DiscoverDevicesEventArgs(BluetoothDeviceInfo[] devices, object userState)
        {
            Devices = devices;
            UserState = userState;
        }

        /// <summary>Gets the devices found.</summary>
        public BluetoothDeviceInfo[] Devices { get; }

        /// <summary>Gets the state given to the search.</summary>
        public object UserState { get; }
    }
}
