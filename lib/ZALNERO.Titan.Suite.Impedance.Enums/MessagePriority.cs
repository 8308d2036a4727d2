namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The priority of a message reported to the message handler.
    /// </summary>
    public enum MessagePriority
    {
        LOG = 0,
        Low = 1,
        WarningMessage = 2,
    }
}
