// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System.Collections.Generic;

namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth radio and the devices it has seen.
    /// </summary>
    public class Network
    {
        private readonly List<RemoteDevice> devices = new List<RemoteDevice>();

        /// <summary>
        /// Creates a network for a radio.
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

        /// <summary>Gets the radio's name.</summary>
        public string Name { get; }

        /// <summary>Gets whether the radio can be used.</summary>
        public bool IsHardwareAvailable { get; }

        /// <summary>Gets the devices seen so far.</summary>
        public RemoteDevice[] Devices
        {
            get { return devices.ToArray(); }
        }

        /// <summary>Gets whether a discovery runs.</summary>
        public bool DiscoveryPending { get; private set; }

        /// <summary>
        /// Looks for devices; a radio that cannot be used finds none and ends at once.
        /// </summary>
        public void DiscoverDevicesAsync()
        {
            DiscoveryPending = true;
            foreach (RemoteDevice device in Devices)
            {
                DeviceDiscovered?.Invoke(this, new DiscoveryEventArgs(EventType.DeviceDiscovered, device));
            }

            DiscoveryPending = false;
            DeviceDiscoveryCompleted?.Invoke(this, new BlueToolsEventArgs(EventType.DeviceDiscoveryCompleted));
        }

        /// <summary>Stops a running discovery.</summary>
        public void CancelDeviceDiscovery()
        {
            DiscoveryPending = false;
        }

        /// <summary>
        /// Opens a device by its address; throws when the radio cannot be used.
        /// </summary>
        public RemoteDevice ConnectDevice(Address address, string name)
        {
            if (!IsHardwareAvailable)
            {
                throw new BlueToolsException("The Bluetooth radio is not available.");
            }

            var device = new RemoteDevice(address, name, DeviceClass.Unknown);
            devices.Add(device);
            return device;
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
