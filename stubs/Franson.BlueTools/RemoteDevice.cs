// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System.IO;

namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth device another radio has seen.
    /// </summary>
    public class RemoteDevice
    {
        private Service[] services = new Service[0];

        /// <summary>
        /// Creates the device.
        /// </summary>
        public RemoteDevice(Address address, string name, DeviceClass deviceClass)
        {
            Address = address;
            Name = name;
            DeviceClass = deviceClass;
        }

        /// <summary>Raised on a device error.</summary>
        public event BlueToolsEventHandler Error;

        /// <summary>Raised for each service a service discovery finds.</summary>
        public event BlueToolsEventHandler ServiceDiscovered;

        /// <summary>Raised when a service discovery has ended.</summary>
        public event BlueToolsEventHandler ServiceDiscoveryCompleted;

        /// <summary>Gets the device's address.</summary>
        public Address Address { get; }

        /// <summary>Gets the device's name.</summary>
        public string Name { get; }

        /// <summary>Gets the device's class.</summary>
        public DeviceClass DeviceClass { get; }

        /// <summary>Gets whether the device is paired.</summary>
        public bool Bonded { get; private set; }

        /// <summary>Gets the services found on the device.</summary>
        public Service[] Services
        {
            get { return services; }
        }

        /// <summary>Pairs with the device.</summary>
        public void Bond(string pin)
        {
            Bonded = true;
        }

        /// <summary>
        /// Looks for the device's services of a type; the services this stand-in knows are the ones
        /// the device was given.
        /// </summary>
        public void DiscoverServices(ServiceType serviceType)
        {
            foreach (Service service in services)
            {
                if (service.ServiceType == serviceType)
                {
                    ServiceDiscovered?.Invoke(this, new DiscoveryEventArgs(EventType.ServiceDiscovered, service));
                }
            }

            ServiceDiscoveryCompleted?.Invoke(this, new BlueToolsEventArgs(EventType.ServiceDiscoveryCompleted));
        }

        /// <summary>
        /// Opens a service of the device; throws when the device has no such service.
        /// </summary>
        public RemoteService ConnectService(int channel, string name)
        {
            foreach (Service service in services)
            {
                if (service.Name == name)
                {
                    return new RemoteService(service.Name, service.ServiceType, Stream.Null);
                }
            }

            Error?.Invoke(this, new BlueToolsEventArgs(EventType.Error));
            throw new BlueToolsException("The device has no service " + name + ".");
        }
    }
}
