// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// The major classes of Bluetooth devices.
    /// </summary>
    public enum DeviceClass
    {
        /// <summary>Not known.</summary>
        Unknown = 0,

        /// <summary>A medical device.</summary>
        Medical = 0x0900
    }
}
