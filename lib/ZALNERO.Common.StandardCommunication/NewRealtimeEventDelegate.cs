namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Receives a device event that is handled at once on the reading thread.
    /// </summary>
    public delegate void NewRealtimeEventDelegate(ushort command, Parameters parameters);
}
