namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The bluetooth setup of an instrument.
    /// </summary>
    public interface IBluetoothSetup
    {

        int BaudRate { get; set; }

        /// <summary>Tests the Bluetooth module of the instrument; true when it answers.</summary>
        bool TestSetup();

        /// <summary>Clears the pairings the instrument's Bluetooth module holds.</summary>
        void ClearPairing();

        /// <summary>Sends a command to the instrument's Bluetooth module.</summary>
        void SendCommand(string command);

        /// <summary>Reads what the Bluetooth module answered.</summary>
        string ReadBuffer();
    }
}
