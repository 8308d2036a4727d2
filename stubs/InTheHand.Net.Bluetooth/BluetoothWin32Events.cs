// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;

namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// Bluetooth radio events of the system. Without a radio none come.
    /// </summary>
    public class BluetoothWin32Events
    {
        /// <summary>Raised when a connected device goes out of range.</summary>
        public event EventHandler<BluetoothWin32RadioOutOfRangeEventArgs> OutOfRange;

        /// <summary>
        /// Tells that a device went out of range.
        /// </summary>
        protected void OnOutOfRange(BluetoothWin32RadioOutOfRangeEventArgs args)
        {
            OutOfRange?.Invoke(this, args);
        }
    }
}
