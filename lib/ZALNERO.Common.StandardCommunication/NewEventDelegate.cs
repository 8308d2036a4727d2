using System.IO;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Receives a device event: its id, its parameters and, for bulk events, its data.
    /// </summary>
    public delegate void NewEventDelegate(ushort command, Parameters parameters, Stream data, int dataLength);
}
