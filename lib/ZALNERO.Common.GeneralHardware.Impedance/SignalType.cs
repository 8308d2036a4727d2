namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The stimulus signals of impedance tests.
    /// </summary>
    public enum SignalType
    {
        /// <summary>Binaural Signal.</summary>
        BinauralSignal,

        /// <summary>Chirp.</summary>
        Chirp,

        /// <summary>Click.</summary>
        Click,

        /// <summary>Fm.</summary>
        Fm,

        /// <summary>Monaural Signal.</summary>
        MonauralSignal,

        /// <summary>Multitone.</summary>
        Multitone,

        /// <summary>Narrow Band Noise.</summary>
        NarrowBandNoise,

        /// <summary>Pure Tone.</summary>
        PureTone,

        /// <summary>Steady Tone.</summary>
        SteadyTone,

        /// <summary>Sweep.</summary>
        Sweep,

        /// <summary>Tone.</summary>
        Tone,

        /// <summary>Ultra Short Pulse.</summary>
        UltraShortPulse,

        /// <summary>Warble.</summary>
        Warble,

        /// <summary>Wide Band Rise.</summary>
        WideBandRise,

        /// <summary>Wideband.</summary>
        Wideband,

        /// <summary>Short.</summary>
        Short,

        /// <summary>Band noise.</summary>
        BandNoise,

        /// <summary>M2000at85.</summary>
        M2000At85,

        /// <summary>Long.</summary>
        Long
    }
}
