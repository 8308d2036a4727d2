namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The probe tone of a reflex measurement. The numbers are the probe tone codes of the saved tests
    /// (2 is not used). The members are declared in ascending order of their numbers (as unsigned),
    /// each number's main name placed where Enum.ToString looks first, so ToString gives the main name
    /// whatever name a value was set under.
    /// </summary>
    public enum ProbeToneFrequency
    {
        Frequency_226Hz = _226_Hz,
        ProbeToneFrequency_220Hz = _226_Hz,
        Hz_226Hz = _226_Hz,
        Freq226Hz = _226_Hz,
        HZFIXED226 = _226_Hz,
        Hz220 = _226_Hz,
        Hz226 = _226_Hz,
        Hz_226 = _226_Hz,
        _226_Hz = 0,
        Standard = _226_Hz,
        _678_Hz = 1,
        Frequency_678Hz = _678_Hz,
        Frequency_800Hz = _800_Hz,
        _800_Hz = 3,
        Frequency_1000Hz = _1000_Hz,
        _1000_Hz = 4,
        Undefined = -1,
        NOT_DEFINED = Undefined,
    }
}
