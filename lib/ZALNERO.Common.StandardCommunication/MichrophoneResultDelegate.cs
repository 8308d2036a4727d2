namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Delivers a measured microphone gain.
    /// </summary>
    public delegate void MichrophoneResultDelegate(double gain);
}
