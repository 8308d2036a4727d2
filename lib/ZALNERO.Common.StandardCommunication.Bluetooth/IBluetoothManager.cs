namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    /// <summary>
    /// Looks for Bluetooth instruments.
    /// </summary>
    public interface IBluetoothManager
    {
        /// <summary>Gets whether a Bluetooth radio can be used.</summary>
        bool IsBluetoothAvailable { get; }

        /// <summary>Raised for each instrument found.</summary>
        event DeviceFoundDelegate DeviceFound;

        /// <summary>Raised when the search has ended.</summary>
        event DiscoverDoneDelegate DiscoverDone;

        /// <summary>Starts a search; the results come through the events.</summary>
        void DiscoverAsync();

        /// <summary>Stops a running search.</summary>
        void AbortDiscover();
    }
}
