// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// The system's Bluetooth radio. This system has none.
    /// </summary>
    public class BluetoothRadio
    {
        /// <summary>Gets the primary radio, or null when there is none.</summary>
        public static BluetoothRadio PrimaryRadio
        {
            get { return null; }
        }
    }
}
