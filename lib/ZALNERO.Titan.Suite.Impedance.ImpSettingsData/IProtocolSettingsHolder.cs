namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// The holder of the impedance protocols.
    /// </summary>
    public interface IProtocolSettingsHolder
    {
    }
}
