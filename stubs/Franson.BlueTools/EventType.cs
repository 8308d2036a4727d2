// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// What a Bluetooth stack event tells.
    /// </summary>
    public enum EventType
    {
        /// <summary>A device was found.</summary>
        DeviceDiscovered,

        /// <summary>A device discovery has ended.</summary>
        DeviceDiscoveryCompleted,

        /// <summary>A device is out of reach.</summary>
        DeviceLost,

        /// <summary>A service was found.</summary>
        ServiceDiscovered,

        /// <summary>A service discovery has ended.</summary>
        ServiceDiscoveryCompleted,

        /// <summary>A device error.</summary>
        Error
    }
}
