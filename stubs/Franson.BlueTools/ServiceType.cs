// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// A kind of Bluetooth service.
    /// </summary>
    public class ServiceType
    {
        /// <summary>The serial port service.</summary>
        public static readonly ServiceType SerialPort = new ServiceType("Serial Port");

        private ServiceType(string description)
        {
            Description = description;
        }

        /// <summary>Gets the service kind's name.</summary>
        public string Description { get; }
    }
}
