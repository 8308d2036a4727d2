using System.IO;

namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Receives an event that has no receiver; returns true when it handled it.
    /// </summary>
    public delegate bool UnknownEventDelegate(ushort command, ref Parameters parameters, Stream data, int dataLength);
}
