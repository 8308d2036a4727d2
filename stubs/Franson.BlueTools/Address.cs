// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth device address: the non-significant (NAP) and the rest (SAP).
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Creates the address.
        /// </summary>
        public Address(ushort nap, uint sap)
        {
            NAP = nap;
            SAP = sap;
        }

        /// <summary>Gets the address's upper 16 bits.</summary>
        public ushort NAP { get; }

        /// <summary>Gets the address's lower 32 bits.</summary>
        public uint SAP { get; }

        /// <summary>
        /// Gives the address as six hex bytes, e.g. "00:07:12:34:56:78".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", NAP >> 8, NAP & 0xff, SAP >> 24, (SAP >> 16) & 0xff, (SAP >> 8) & 0xff, SAP & 0xff);
        }
    }
}
