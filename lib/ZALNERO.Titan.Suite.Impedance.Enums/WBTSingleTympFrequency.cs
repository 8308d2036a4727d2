namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// What a single tympanogram of the wideband tympanometry view shows: the admittance at a fixed
    /// probe tone, at the resonance frequency or a selected frequency, or the absorbance averaged over
    /// a band. The parts name the views under several names; those names share the view's number. The
    /// members are declared in ascending order of their numbers (as unsigned), each number's main name
    /// placed where Enum.ToString looks first, so ToString gives the main name whatever name a value
    /// was set under.
    /// </summary>
    public enum WBTSingleTympFrequency
    {
        Unknown = NOT_DEFINED,
        NOT_DEFINED = 0,
        Freq226Hz = _226_Hz,
        Freq226 = _226_Hz,
        _226_Hz = 1,
        Hz0226 = _226_Hz,
        SingleTympFrequencyTymp226 = _226_Hz,
        Hz_200 = _226_Hz,
        Freq678 = _678_Hz,
        Hz0678 = _678_Hz,
        _678_Hz = 2,
        Hz0500 = _678_Hz,
        Freq800 = _800_Hz,
        _800_Hz = 3,
        _1000_Hz = 4,
        RESONANCE_FREQUENCY = 5,
        ABSORBANCE_AVERAGE = 6,
        AbsorbanceAverage = ABSORBANCE_AVERAGE,
        Hz020011 = ABSORBANCE_AVERAGE,
        SELECTED_FREQUENCY = 7,
        Selectable = SELECTED_FREQUENCY,
        SelectFreq = SELECTED_FREQUENCY,
    }
}
