namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The stimuli of a reflex test.
    /// </summary>
    public enum ReflexStimulusType
    {
        /// <summary>Chirp100.</summary>
        Chirp100,

        /// <summary>Chirp100 Pulse.</summary>
        Chirp100Pulse,

        /// <summary>Contralateral.</summary>
        Contralateral,

        /// <summary>Contralateral Pulse.</summary>
        ContralateralPulse,

        /// <summary>Diotic.</summary>
        Diotic,

        /// <summary>Diotic Pulse.</summary>
        DioticPulse,

        /// <summary>Ipsilateral.</summary>
        Ipsilateral,

        /// <summary>Ipsilateral Pulse.</summary>
        IpsilateralPulse,

        /// <summary>Noise.</summary>
        Noise,

        /// <summary>Noise Pulse.</summary>
        NoisePulse,

        /// <summary>Temporal Glide TTE1000.</summary>
        TemporalGlideTTE1000,

        /// <summary>Temporal Glide TTE1000 Pulse.</summary>
        TemporalGlideTTE1000Pulse,

        /// <summary>Tone TTE1000.</summary>
        ToneTTE1000,

        /// <summary>Tone TTE1000 Pulse.</summary>
        ToneTTE1000Pulse,

        /// <summary>Tone TTE200.</summary>
        ToneTTE200,

        /// <summary>Tone TTE226.</summary>
        ToneTTE226,

        /// <summary>Ramped.</summary>
        Ramped,

        /// <summary>Pulsed click bb.</summary>
        PulsedClickBB,

        /// <summary>Continuous click bb.</summary>
        ContinuousClickBB,

        /// <summary>Pulsed band noise.</summary>
        PulsedBandNoise,

        /// <summary>Continuous band noise.</summary>
        ContinuousBandNoise,

        /// <summary>Pulsed m2000at85.</summary>
        PulsedM2000At85,

        /// <summary>M2000at85.</summary>
        M2000At85,

        /// <summary>Pulsed band noise low.</summary>
        PulsedBandNoiseLow,

        /// <summary>Continuous band noise low.</summary>
        ContinuousBandNoiseLow,

        /// <summary>Pulsed pure tone.</summary>
        PulsedPureTone,

        /// <summary>Continuous pure tone.</summary>
        ContinuousPureTone
    }
}
