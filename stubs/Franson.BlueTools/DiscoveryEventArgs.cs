// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// A Bluetooth stack event about a found or lost device or service.
    /// </summary>
    public class DiscoveryEventArgs : BlueToolsEventArgs
    {
        /// <summary>
        /// Creates the event.
        /// </summary>
        public DiscoveryEventArgs(EventType eventType, object discovery)
            : base(eventType)
        {
            Discovery = discovery;
        }

        /// <summary>Gets the device or service.</summary>
        public object Discovery { get; }
    }
}
