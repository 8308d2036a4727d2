namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Tells that the device is gone without a Disconnect.
    /// </summary>
    public delegate void SurpriseRemovedDelegate();
}
