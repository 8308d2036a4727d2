// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// A service of a Bluetooth device.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Creates the service.
        /// </summary>
        public Service(string name, ServiceType serviceType)
        {
            Name = name;
            ServiceType = serviceType;
        }

        /// <summary>Gets the service's name.</summary>
        public string Name { get; }

        /// <summary>Gets the service's type.</summary>
        public ServiceType ServiceType { get; }
    }
}
