namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The maximal info of an instrument.
    /// </summary>
    public interface IMaximalInfo
    {
        int Frequency { get; }

        ZALNERO.Common.GeneralHardware.Impedance.SignalType SignalType { get; }

        int MaxLevel { get; }
    }
}
