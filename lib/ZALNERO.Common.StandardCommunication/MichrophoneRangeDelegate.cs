namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Tells that a microphone gain left its range, and the limit it passed.
    /// </summary>
    public delegate void MichrophoneRangeDelegate(ZALNERO.Common.GeneralHardware.ErrorRange errorRange, double limit);
}
