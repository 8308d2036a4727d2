// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;

namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// Well-known Bluetooth services.
    /// </summary>
    public static class BluetoothService
    {
        /// <summary>The serial port service.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");

        /// <summary>
        /// Gets the name of a well-known service, or its id as text.
        /// </summary>
        public static string GetName(Guid service)
        {
            return service == SerialPort ? "SerialPort" : service.ToString();
        }
    }
}
