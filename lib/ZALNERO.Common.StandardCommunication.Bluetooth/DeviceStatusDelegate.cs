namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    /// <summary>
    /// Tells that an instrument changed (e.g. was lost), with its name.
    /// </summary>
    public delegate void DeviceStatusDelegate(string name);
}
