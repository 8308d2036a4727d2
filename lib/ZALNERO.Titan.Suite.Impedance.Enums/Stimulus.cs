namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The reflex stimuli: pure tones, narrow-band noises, wide-band, low-pass and high-pass noise and
    /// a wave file. The numbers are the stimulus codes of the saved tests; the main names are the names
    /// the saved tests carry. The parts name several stimuli under more than one name (Click is the 1
    /// kHz tone the reflex lines start with); those names share the stimulus's number. The members are
    /// declared in ascending order of their numbers (as unsigned), each number's main name placed where
    /// Enum.ToString looks first, so ToString gives the main name whatever name a value was set under.
    /// The numbers from 100 are the stimulus kinds the test logic's hardware conversions name (chirp,
    /// band noises, pure tone); no saved test or stimulus list holds them.
    /// </summary>
    public enum Stimulus
    {
        _250_Hz = 0,
        _500_Hz = 1,
        _1_kHz = 2,
        Click = _1_kHz,
        _2_kHz = 3,
        _3_kHz = 4,
        _4_kHz = 5,
        _6_kHz = 6,
        _8_kHz = 7,
        _250_NB = 8,
        _500_NB = 9,
        _1_kNB = 10,
        _2_kNB = 11,
        _3_kNB = 12,
        _4_kNB = 13,
        _6_kNB = 14,
        _6_NB = _6_kNB,
        _8_NB = _8_kNB,
        _8_kNB = 15,
        WB = 16,
        Wideband = WB,
        LP = 17,
        HP = 18,
        WAV = 19,
        ContraSwitched = WAV,
        _750_Hz = 20,
        _1500_Hz = 21,
        _125_Hz = 22,
        Chirp = 100,
        NarrowM250 = 101,
        NarrowM500 = 102,
        NarrowM1000 = 103,
        NarrowM2000 = 104,
        NarrowM4000 = 105,
        LongCurveAt70 = 106,
        M250 = 110,
        M500 = 111,
        M1000 = 112,
        M2000 = 113,
        M4000 = 114,
        L250 = 115,
        L500 = 116,
        L1000 = 117,
        L2000 = 118,
        L4000 = 119,
        M2000At85 = 120,
        EREIN = 121,
        PureTone = 122,
        Undefined = -1,
        None = Undefined,
        UnknownStimulus = Undefined,
        SM = Undefined,
    }
}
