namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The stimuli of a reflex test.
    /// </summary>
    public enum ReflexStimulusType
    {
    }
}
