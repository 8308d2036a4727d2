namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How the reflex stimulus is given: continuous or pulsed. The members are declared in ascending
    /// order of their numbers (as unsigned), each number's main name placed where Enum.ToString looks
    /// first, so ToString gives the main name whatever name a value was set under.
    /// </summary>
    public enum ReflexStimulusType
    {
        Continuous = 0,
        ClickBandPass = Continuous,
        Pulsed = 1,
        pulsed = Pulsed,
        Ramped = Pulsed,
    }
}
