namespace ZALNERO.Common.GeneralHardware.Audiometer
{
    /// <summary>
    /// The audiometer's secondary filter: off, or a slope of 6 to 24 dB per octave.
    /// </summary>
    public enum SecondaryFilterType
    {
        /// <summary>No secondary filter.</summary>
        SecondaryFOff,

        /// <summary>6 dB per octave.</summary>
        SecondaryF6dB,

        /// <summary>12 dB per octave.</summary>
        SecondaryF12dB,

        /// <summary>18 dB per octave.</summary>
        SecondaryF18dB,

        /// <summary>24 dB per octave.</summary>
        SecondaryF24dB,
    }
}
