namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The hardware setup of an instrument.
    /// </summary>
    public interface IHardwareSetup
    {
        object this[string name] { get; set; }

        void Load();

        void Save();
    }
}
