// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// A device's class of device.
    /// </summary>
    public class ClassOfDevice
    {
        /// <summary>
        /// Creates the class of device.
        /// </summary>
        public ClassOfDevice(DeviceClass device)
        {
            Device = device;
        }

        /// <summary>Gets the device class.</summary>
        public DeviceClass Device { get; }
    }
}
