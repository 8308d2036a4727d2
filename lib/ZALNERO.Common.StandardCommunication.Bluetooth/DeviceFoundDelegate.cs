namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    /// <summary>
    /// Tells that an instrument was found, with its name and serial.
    /// </summary>
    public delegate void DeviceFoundDelegate(string name, long serial);
}
