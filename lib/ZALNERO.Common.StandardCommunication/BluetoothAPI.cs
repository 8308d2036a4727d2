namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// The Bluetooth stack a communication is built on.
    /// </summary>
    public enum BluetoothAPI
    {
        /// <summary>The Bluetooth HID default (the BlueTools stack).</summary>
        HID,

        /// <summary>The BlueTools stack.</summary>
        Factory,

        /// <summary>The 32feet (Windows sockets) stack.</summary>
        Feet
    }
}
