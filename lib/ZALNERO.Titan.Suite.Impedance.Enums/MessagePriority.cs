namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The priority of a message reported to the message handler.
    /// </summary>
    public enum MessagePriority
    {
        LOG = 0,
        Debug = LOG,
        Low = 1,
        Information = Low,
        NORMAL = Low,
        WarningMessage = 2,
        Warn = WarningMessage,
        MEDIUM = WarningMessage,
        High = 3,
        Important = High,
        Error = 4,
    }
}
