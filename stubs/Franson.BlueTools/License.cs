// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// The licence of the Bluetooth stack.
    /// </summary>
    public class License
    {
        /// <summary>Gets or sets the licence key given to the stack.</summary>
        public string LicenseKey { get; set; }
    }
}
