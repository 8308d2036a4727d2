// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
namespace InTheHand.Net.Bluetooth
{
    /// <summary>
    /// Pairing with Bluetooth devices.
    /// </summary>
    public static class BluetoothSecurity
    {
        /// <summary>
        /// Pairs with a device using a PIN; false without a radio.
        /// </summary>
        public static bool PairRequest(BluetoothAddress address, string pin)
        {
            return BluetoothRadio.PrimaryRadio != null;
        }
    }
}
