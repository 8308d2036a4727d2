namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Tells that the communication of a device was replaced.
    /// </summary>
    public delegate void CommunicationChangedDelegate(IStandardCommunication communication);
}
