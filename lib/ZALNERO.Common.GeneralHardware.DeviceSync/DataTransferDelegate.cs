namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// Tells that data was transferred to the instrument.
    /// </summary>
    public delegate void DataTransferDelegate();
}
