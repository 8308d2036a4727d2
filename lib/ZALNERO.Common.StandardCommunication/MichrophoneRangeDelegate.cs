namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Tells that a microphone gain left its range, and the limit it passed.
    /// </summary>
    public delegate void MichrophoneRangeDelegate(ErrorRange errorRange, double limit);
}
