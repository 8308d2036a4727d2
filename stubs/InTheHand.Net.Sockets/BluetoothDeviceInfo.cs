// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
using System;
using System.Net.Sockets;
using InTheHand.Net.Bluetooth;

namespace InTheHand.Net.Sockets
{
    /// <summary>
    /// What is known about a Bluetooth device.
    /// </summary>
    public class BluetoothDeviceInfo
    {
        /// <summary>
        /// Creates the information.
        /// </summary>
        public BluetoothDeviceInfo(BluetoothAddress address, string name, ClassOfDevice classOfDevice, Guid[] installedServices)
        {
            DeviceAddress = address;
            DeviceName = name;
            ClassOfDevice = classOfDevice;
            InstalledServices = installedServices;
        }

        /// <summary>Gets the device's address.</summary>
        public BluetoothAddress DeviceAddress { get; }

        /// <summary>Gets the device's name.</summary>
        public string DeviceName { get; }

        /// <summary>Gets the device's class.</summary>
        public ClassOfDevice ClassOfDevice { get; }

        /// <summary>Gets the services the device has.</summary>
        public Guid[] InstalledServices { get; }

        /// <summary>Reads the device's information again (nothing changes without a radio).</summary>
        public void Refresh()
        {
        }

        /// <summary>Gets the service records of a service (none without a radio).</summary>
        public object[] GetServiceRecords(Guid service)
        {
            return new object[0];
        }
    }
}
