namespace ZALNERO.Common.StandardCommunication.Bluetooth
{
    /// <summary>
    /// Tells that a search for instruments has ended.
    /// </summary>
    public delegate void DiscoverDoneDelegate();
}
