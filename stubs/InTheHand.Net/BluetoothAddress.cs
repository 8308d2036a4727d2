// Stand-in for InTheHand 32feet.NET (Bluetooth sockets), which no package registry here serves: a system without a Bluetooth radio.
namespace InTheHand.Net
{
    /// <summary>
    /// A Bluetooth device address: the upper 16 bits (NAP) and the lower 32 bits (SAP).
    /// </summary>
    public class BluetoothAddress
    {
        /// <summary>
        /// Creates the address.
        /// </summary>
        public BluetoothAddress(ushort nap, uint sap)
        {
            Nap = nap;
            Sap = sap;
        }

        /// <summary>Gets the address's upper 16 bits.</summary>
        public ushort Nap { get; }

        /// <summary>Gets the address's lower 32 bits.</summary>
        public uint Sap { get; }
    }
}
