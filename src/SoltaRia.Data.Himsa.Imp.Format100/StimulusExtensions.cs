/*
 * Maps a Stimulus to the frequency and ESignalType values used by the output records. Frequency
 * gives the centre frequency in Hz and treats a pure tone and its narrow-band counterpart alike.
 * NoahSignalType gives the kind of signal. Stimuli without a single frequency, and any value not
 * named in a case, produce the undefined marker or ESignalType.undefined.
 */
using System;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    // Note, these helpers are obsolete and can be replaced with the N? versions in all structures.
#pragma warning disable 1591
    static class StimulusExtensions
    {
        public static Int16 Frequency(this Stimulus stimuliFrequency)
        {
            switch (stimuliFrequency)
            {
                case Stimulus._125_Hz:   return 125;
                // Pure tone and narrow-band noise at the same centre share one frequency; for
                // example, both _500_Hz and _500_NB give 500.
                case Stimulus._250_Hz:
                case Stimulus._250_NB:   return 250;
                case Stimulus._500_Hz:
                case Stimulus._500_NB:   return 500;
                case Stimulus._750_Hz:   return 750;
                case Stimulus._1500_Hz:  return 1500;
                case Stimulus._1_kHz:
                case Stimulus._1_kNB:    return 1000;
                case Stimulus._2_kHz:
                case Stimulus._2_kNB:    return 2000;
                case Stimulus._3_kHz:
                case Stimulus._3_kNB:    return 3000;
                case Stimulus._4_kHz:
                case Stimulus._4_kNB:    return 4000;
                case Stimulus._6_kHz:
                case Stimulus._6_kNB:    return 6000;
                case Stimulus._8_kHz:
                case Stimulus._8_kNB:    return 8000;
                // Broadband, low-pass, high-pass and WAV stimuli have no single frequency and
                // return the undefined marker cast to short.
                case Stimulus.Undefined:
                case Stimulus.WB:
                case Stimulus.LP:
                case Stimulus.HP:
                case Stimulus.WAV:       return (short)NoahDefinitions.UndefInt;
            }
            // Reached only by values outside the named cases, such as a number cast to Stimulus.
            return (short)NoahDefinitions.UndefInt;
        }

        /// <summary>
        /// Groups by kind: the _Hz and _kHz members are pure tones and the _NB and _kNB members are
        /// narrow-band noise.
        /// </summary>
        public static ESignalType NoahSignalType(this Stimulus signaltype)
        { 
            switch (signaltype)
            {   
                case Stimulus._250_Hz:
                case Stimulus._500_Hz:
                case Stimulus._1_kHz:
                case Stimulus._2_kHz:
                case Stimulus._3_kHz:
                case Stimulus._4_kHz:
                case Stimulus._6_kHz:
                case Stimulus._8_kHz:
                case Stimulus._750_Hz:
                case Stimulus._1500_Hz:
                case Stimulus._125_Hz:    return ESignalType.pureTone;

                case Stimulus._250_NB:
                case Stimulus._500_NB:
                case Stimulus._1_kNB:
                case Stimulus._2_kNB:
                case Stimulus._3_kNB:
                case Stimulus._4_kNB:
                case Stimulus._6_kNB:
                case Stimulus._8_kNB:  return ESignalType.narrowBandNoise;

                case Stimulus.WB:         return ESignalType.broadBandNoise;

                case Stimulus.LP:         return ESignalType.lowPassNoise;
                case Stimulus.HP:         return ESignalType.highPassNoise;

                // A WAV stimulus has no matching signal type and is reported as undefined.
                case Stimulus.WAV:        return ESignalType.undefined;

                case Stimulus.Undefined:  return ESignalType.undefined;
            }
            return ESignalType.undefined;
         }
    #pragma warning restore 1591
    }
}
