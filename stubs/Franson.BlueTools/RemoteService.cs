// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
using System.IO;

namespace Franson.BlueTools
{
    /// <summary>
    /// An opened service of a device, with its data stream.
    /// </summary>
    public class RemoteService : Service
    {
        /// <summary>
        /// Creates the opened service.
        /// </summary>
        public RemoteService(string name, ServiceType serviceType, Stream stream)
            : base(name, serviceType)
        {
            Stream = stream;
        }

        /// <summary>Gets the data stream of the service.</summary>
        public Stream Stream { get; }
    }
}
