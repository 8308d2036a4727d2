namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The device specs of an instrument.
    /// </summary>
    public interface IDeviceSpecs
    {
        T GetSpecifications<T>();
    }
}
