// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System.Collections.Generic;

namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth stack's network and the devices it has seen. The stack is there, its radio is
    /// not: a discovery never ends and a device cannot be opened.
    /// </summary>
    public class Network
    {
        private readonly List<RemoteDevice> devices = new List<RemoteDevice>();

        /// <summary>
        /// Creates the network of a stack.
        /// </summary>
        public Network(string name, bool isHardwareAvailable)
        {
            Name = name;
            IsHardwareAvailable = isHardwareAvailable;
        }

        /// <summary>Raised for each device a discovery finds.</summary>
        public event BlueToolsEventHandler DeviceDiscovered;

        /// <summary>Raised when a discovery has ended.</summary>
        public event BlueToolsEventHandler DeviceDiscoveryCompleted;

        /// <summary>Raised when a device is out of reach.</summary>
        public event BlueToolsEventHandler DeviceLost;

        /// <summary>Gets the stack's name.</summary>
        public string Name { get; }

        /// <summary>Gets whether the stack answers (it does; its missing radio shows in discovery and connecting).</summary>
        public bool IsHardwareAvailable { get; }

        /// <summary>Gets the devices seen so far.</summary>
        public RemoteDevice[] Devices
        {
            get { return devices.ToArray(); }
        }

        /// <summary>Gets whether a discovery runs.</summary>
        public bool DiscoveryPending { get; private set; }

        /// <summary>
        /// Looks for devices. The stack takes the request, but with no radio behind it no inquiry
        /// runs: the discovery stays pending, finds nothing and never completes until it is cancelled.
        /// </summary>
        public void DiscoverDevicesAsync()
        {
            DiscoveryPending = true;
        }

        /// <summary>Stops a running discovery.</summary>
        public void CancelDeviceDiscovery()
        {
            DiscoveryPending = false;
        }

        /// <summary>
        /// Opens a device by its address; with no radio it throws.
        /// </summary>
        public RemoteDevice ConnectDevice(Address address, string name)
        {
            throw new BlueToolsException("The Bluetooth radio is not available.");
        }

        /// <summary>
        /// Tells that a device went out of reach.
        /// </summary>
        public void OnDeviceLost(RemoteDevice device)
        {
            devices.Remove(device);
            DeviceLost?.Invoke(this, new DiscoveryEventArgs(EventType.DeviceLost, device));
        }
    }
}
