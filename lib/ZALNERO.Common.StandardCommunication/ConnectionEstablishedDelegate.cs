namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Tells that a device connection has been made.
    /// </summary>
    public delegate void ConnectionEstablishedDelegate();
}
