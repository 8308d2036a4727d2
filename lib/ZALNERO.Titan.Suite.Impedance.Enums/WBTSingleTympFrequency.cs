namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// What a single tympanogram of the wideband tympanometry view shows: the admittance at a fixed
    /// probe tone, at the resonance frequency or a selected frequency, or the absorbance averaged over
    /// a band (the average over the ear's age band, or the adult 226 Hz to 2 kHz or child 800 Hz to 2
    /// kHz band), a single tympanogram at 2 kHz, or the absorbance curve itself; 500 Hz and 200 Hz
    /// are no view's frequency. The parts name the views under several names; those names share the view's number. The
    /// members are declared in ascending order of their numbers (as unsigned), each number's main name
    /// placed where Enum.ToString looks first, so ToString gives the main name whatever name a value
    /// was set under.
    /// </summary>
    public enum WBTSingleTympFrequency
    {
        NOT_DEFINED = 0,
        Unknown = NOT_DEFINED,
        Freq226Hz = _226_Hz,
        Freq226 = _226_Hz,
        Hz0226 = _226_Hz,
        SingleTympFrequencyTymp226 = _226_Hz,
        _226_Hz = 1,
        WBTSingleTymp226Hz = _226_Hz,
        Hz226 = _226_Hz,
        tymp226 = _226_Hz,
        Freq678 = _678_Hz,
        Hz0678 = _678_Hz,
        WBTSingleTymp678Hz = _678_Hz,
        _678_Hz = 2,
        Hz678 = _678_Hz,
        tymp678 = _678_Hz,
        Freq800 = _800_Hz,
        WBTSingleTymp800Hz = _800_Hz,
        Hz800 = _800_Hz,
        tymp800 = _800_Hz,
        _800_Hz = 3,
        WBTSingleTymp1000Hz = _1000_Hz,
        Hz1000 = _1000_Hz,
        _1000_Hz = 4,
        tymp1000 = _1000_Hz,
        Freq1000 = _1000_Hz,
        WBTDoubleTympFromResonanceFreq = RESONANCE_FREQUENCY,
        RESONANCE_FREQUENCY = 5,
        ResonanceFrequency = RESONANCE_FREQUENCY,
        AbsorbanceAverage = ABSORBANCE_AVERAGE,
        Hz020011 = ABSORBANCE_AVERAGE,
        WBTDoubleTympFrom678Hz = ABSORBANCE_AVERAGE,
        OlderOrYounger = ABSORBANCE_AVERAGE,
        Comfort = ABSORBANCE_AVERAGE,
        ABSORBANCE_AVERAGE = 6,
        tymp226To2k_REFLEC = ABSORBANCE_AVERAGE,
        Selectable = SELECTED_FREQUENCY,
        SELECTED_FREQUENCY = 7,
        SelectFreq = SELECTED_FREQUENCY,
        WBTSelectedFreq = SELECTED_FREQUENCY,
        SelectedFrequency = SELECTED_FREQUENCY,
        ABSORBANCE_ADULT = 8,
        WBTDoubleTympFrom226Hz = ABSORBANCE_ADULT,
        Adult2000_375Hz = ABSORBANCE_ADULT,
        tympWBAadult375_2000 = ABSORBANCE_ADULT,
        WBTDoubleTympFrom795Hz = ABSORBANCE_CHILD,
        Children2000_800Hz = ABSORBANCE_CHILD,
        tympWBAchild800_2000 = ABSORBANCE_CHILD,
        ABSORBANCE_CHILD = 9,
        FREQUENCY_2000 = 10,
        Freq2000 = FREQUENCY_2000,
        ABSORBANCE = 11,
        WBAabsorbance = ABSORBANCE,
        Hz0500 = 12,
        Hz_200 = 13,
    }
}
