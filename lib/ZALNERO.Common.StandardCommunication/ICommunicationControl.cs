namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// A device whose communication can be got and replaced.
    /// </summary>
    public interface ICommunicationControl
    {
        /// <summary>Gets or sets the communication of the device.</summary>
        IStandardCommunication Communication { get; set; }
    }
}
