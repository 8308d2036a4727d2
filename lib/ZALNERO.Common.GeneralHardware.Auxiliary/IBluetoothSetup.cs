namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The bluetooth setup of an instrument.
    /// </summary>
    public interface IBluetoothSetup
    {
        void SendCommand(string command);

        int BaudRate { get; set; }
    }
}
