// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// The class of a Bluetooth device (its major and minor class bits).
    /// </summary>
    public enum DeviceClass
    {
        /// <summary>Not known.</summary>
        Unknown = 0
    }
}
