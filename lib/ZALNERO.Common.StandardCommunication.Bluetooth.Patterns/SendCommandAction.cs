using System.IO;

namespace ZALNERO.Common.StandardCommunication.Bluetooth.Patterns
{
    /// <summary>
    /// Sends a command with its parameters and optional bulk data in or out.
    /// </summary>
    public delegate void SendCommandAction(ushort command, ref ZALNERO.Common.StandardCommunication.Parameters parameters, Stream receiveData, Stream sendData, int dataLength);
}
