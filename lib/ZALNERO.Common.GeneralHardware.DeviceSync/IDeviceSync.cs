namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The device sync of an instrument.
    /// </summary>
    public interface IDeviceSync
    {
        event DataTransferDelegate DataTransferEvent;

        IPatientList PatientList { get; }

        ICombinedProtocolList CombinedProtocolList { get; }
    }
}
