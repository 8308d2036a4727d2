namespace ZALNERO.Common.StandardCommunication.Bluetooth.Patterns
{
    /// <summary>
    /// A layer around sending a command (retry, circuit breaker): it sends through
    /// <see cref="SendCommandTargetAction"/> and hears whether each send worked.
    /// </summary>
    public interface IBluetoothPattern
    {
        /// <summary>The next layer's send.</summary>
        event SendCommandAction SendCommandTargetAction;

        /// <summary>Tells the layer that a send worked.</summary>
        void SendSuccess();

        /// <summary>Tells the layer that a send failed.</summary>
        void SendFailed();
    }
}
