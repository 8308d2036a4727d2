// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;

namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// A device that went out of range.
    /// </summary>
    public class BluetoothWin32RadioOutOfRangeEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the event.
        /// </summary>
        public BluetoothWin32RadioOutOfRangeEventArgs(BluetoothAddress address)
        {
            Address = address;
        }

        /// <summary>Gets the device's address.</summary>
        public BluetoothAddress Address { get; }
    }
}
