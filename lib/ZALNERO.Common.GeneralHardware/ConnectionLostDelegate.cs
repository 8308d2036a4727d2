namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Tells that the connection to the device is lost.
    /// </summary>
    public delegate void ConnectionLostDelegate();
}
