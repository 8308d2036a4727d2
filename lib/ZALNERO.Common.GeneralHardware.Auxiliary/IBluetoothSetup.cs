namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The bluetooth setup of an instrument.
    /// </summary>
    public interface IBluetoothSetup
    {

        int BaudRate { get; set; }
    }
}
