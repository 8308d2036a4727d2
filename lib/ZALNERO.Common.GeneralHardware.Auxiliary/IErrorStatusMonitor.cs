namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The error status monitor of an instrument.
    /// </summary>
    public interface IErrorStatusMonitor
    {
        event ErrorStatusDelegate ErrorInfo;
    }
}
