namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The pulse form of a reflex stimulus.
    /// </summary>
    public enum ReflexPulseType
    {
    }
}
