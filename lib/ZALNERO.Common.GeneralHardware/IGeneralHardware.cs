namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// An instrument: connects to a device, hands out its feature interfaces and creates its
    /// measurements.
    /// </summary>
    public interface IGeneralHardware
    {
        /// <summary>Gets whether a device is connected.</summary>
        bool Connected { get; }

        /// <summary>Gets the serial of the connected device.</summary>
        long Serial { get; }

        /// <summary>Connects to the device with the serial (0, the default: the first found).</summary>
        bool Connect(long serialNumber = 0);

        /// <summary>Disconnects from the device.</summary>
        void Disconnect();

        /// <summary>Gets how the device is connected.</summary>
        ConnectionType ConnectionType { get; }

        /// <summary>Gets the product's name.</summary>
        string ProductName { get; }

        /// <summary>Gets the product id.</summary>
        int ProductId { get; }

        /// <summary>Gets the measurement that runs, or null.</summary>
        IMeasurement RunningMeasurement { get; }

        /// <summary>Creates a new measurement of the interface <typeparamref name="T"/>, or default when the device has none.</summary>
        T CreateMeasurement<T>();

        /// <summary>Gets the device's feature interface <typeparamref name="T"/>, or default when it has none.</summary>
        T GetInterface<T>();

        /// <summary>Raised when the connection is lost without a Disconnect.</summary>
        event ConnectionLostDelegate ConnectionLost;
    }
}
