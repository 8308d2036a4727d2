/*
 * Holds code tables for immittance tests: stimuli, test kinds, ipsi or contra output, and probe
 * tone frequency. Each enum uses -1 for undefined and numbers its real codes from 0. ISizeOf gives
 * a type a Size property.
 */
namespace SoltaRia.Data.Himsa.Imp.Format100
{
    internal interface ISizeOf
    {
        int Size { get; }
    }

    internal enum Stimulus
    {
        Undefined = -1,

        _250_Hz = 0,
        _500_Hz = 1,
        _1_kHz = 2,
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
        _8_kNB = 15,

        WB = 16,
        LP = 17,
        HP = 18,
        WAV = 19,

        /// <summary>
        /// These frequencies were numbered after the narrow-band and other codes, so numeric order
        /// does not follow frequency. For example, _750_Hz is 20 while _1_kHz is 2.
        /// </summary>
        _750_Hz = 20,
        _1500_Hz = 21,

        // Not measurable by OA vounsider Acoustical Immittance measurements
        _125_Hz = 22,
    }

    internal enum TestType
    {
        Undefined = -1,

        Tympanometry = 0,
        ReflexFixedIntensity = 1,
        /// <summary>
        /// Values jump from 1 to 3, so a stored 2 converts to a TestType value that has no name.
        /// </summary>
        ReflexGrowth = 3,
        ReflexDecay = 4,
        ReflexLatency = 5,
        Etf1 = 6,
        Etf2 = 7,
        Etf3 = 8,
        SweptProbeTone = 9,

        Pause = 10,

        WideBandTympanometry = 11,
        WideBandAbsorbance = 12,
        WideBandReflex = 13,
        ClassificationPredictors = 14,
    }

    internal enum Output
    {
        Undefined = -1,

        Ipsi = 0,
        Contra = 1,
    }

    internal enum ProbeToneFrequency
    {
        Undefined = -1,
        _226_Hz = 0,
        _678_Hz = 1,
        /// <summary>
        /// Values jump from 1 to 3, so a stored 2 converts to a ProbeToneFrequency value that has
        /// no name.
        /// </summary>
        _800_Hz = 3,
        _1000_Hz = 4,
    }
}
