// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;
using InTheHand.Net.Sockets;

namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// Looks for Bluetooth devices in the background. Without a radio a search finds nothing.
    /// </summary>
    public class BluetoothComponent : IDisposable
    {
        private readonly BluetoothClient client;

        /// <summary>
        /// Creates the component on a client.
        /// </summary>
        public BluetoothComponent(BluetoothClient client)
        {
            this.client = client;
        }

        /// <summary>Raised with the devices found so far.</summary>
        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesProgress;

        /// <summary>Raised when a search has ended.</summary>
        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesComplete;

        /// <summary>
        /// Starts a search; without a radio it ends at once with no devices.
        /// </summary>
        public void DiscoverDevicesAsync(int maxDevices, bool authenticated, bool remembered, bool unknown, bool discoverableOnly, object state)
        {
            var result = new DiscoverDevicesEventArgs(new BluetoothDeviceInfo[0], state);
            DiscoverDevicesProgress?.Invoke(this, result);
            DiscoverDevicesComplete?.Invoke(this, result);
        }

        /// <summary>Releases the component.</summary>
        public void Dispose()
        {
            client.Dispose();
        }
    }
}
