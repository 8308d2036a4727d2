namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The protocol list of an instrument.
    /// </summary>
    public interface IProtocolList
    {

    }
}
