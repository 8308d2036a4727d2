namespace ZALNERO.Common.StandardCommunication.Bluetooth.Patterns
{
    /// <summary>
    /// The state of a circuit breaker: Closed passes commands, Open drops them, Half_Open lets one
    /// through to try the link.
    /// </summary>
    public enum CircuitState
    {
        /// <summary>Commands pass.</summary>
        Closed,

        /// <summary>Commands are dropped.</summary>
        Open,

        /// <summary>One command may pass to try the link.</summary>
        Half_Open
    }
}
