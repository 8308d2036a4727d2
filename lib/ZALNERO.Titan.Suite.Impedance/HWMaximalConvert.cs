using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// Takes the maximal stimulus levels the instrument reports (for its probe and the contra
    /// phone) into the module's stimulus table, which the reflex settings check their levels
    /// against: a stimulus the instrument lists gets its level, one it does not list gets 0.
    /// </summary>
    public static class HWMaximalConvert
    {
        private static IMaximalReader reader;

        /// <summary>Whether the instrument has reported levels not yet taken.</summary>
        public static bool NewHWMaximalAvailable { get; set; }

        /// <summary>The instrument's reader of the levels (its connection is not needed for them).</summary>
        public static void InitHWMaximaler(IMaximalReader maximalReader, ConnectionType connectionType)
        {
            reader = maximalReader;
        }

        /// <summary>Takes the reported levels into the stimulus table.</summary>
        public static void Convert()
        {
            if (reader == null)
            {
                return;
            }

            List<IMaximalInfo> ipsi = (reader.GetMaximal(OutputType.Ipsi) ?? Enumerable.Empty<IMaximalInfo>()).ToList();
            List<IMaximalInfo> contra = (reader.GetMaximal(OutputType.Contra) ?? Enumerable.Empty<IMaximalInfo>()).ToList();
            StimulusDictionary.SetHWIpsiMaximumLevelToZero();
            StimulusDictionary.SetHWContraMaximumLevelToZero();
            foreach (Stimulus stimulus in Enum.GetValues(typeof(Stimulus)).Cast<Stimulus>().Distinct())
            {
                IMaximalInfo ipsiLevel = ipsi.FirstOrDefault(info => Matches(info, stimulus));
                if (ipsiLevel != null)
                {
                    StimulusDictionary.SetHWIpsiMaximumLevel(stimulus, ipsiLevel.MaxLevel);
                }

                IMaximalInfo contraLevel = contra.FirstOrDefault(info => Matches(info, stimulus));
                if (contraLevel != null)
                {
                    StimulusDictionary.SetHWContraMaximumLevel(stimulus, contraLevel.MaxLevel);
                }
            }

            NewHWMaximalAvailable = false;
        }

        /// <summary>
        /// Whether the level is the stimulus's: the same frequency (broadband stimuli have
        /// none) and kind of signal (tone, narrow-band noise, broadband noise).
        /// </summary>
        private static bool Matches(IMaximalInfo info, Stimulus stimulus)
        {
            string name = stimulus.ToString();
            int frequency = StimulusDictionary.GetStimulusAsInt(stimulus);
            switch (info.SignalType)
            {
                case SignalType.PureTone:
                case SignalType.Tone:
                case SignalType.SteadyTone:
                case SignalType.Warble:
                    return frequency > 0 && frequency == info.Frequency && name.EndsWith("Hz", StringComparison.Ordinal);
                case SignalType.NarrowBandNoise:
                case SignalType.BandNoise:
                    return frequency > 0 && frequency == info.Frequency && name.Contains("NB");
                case SignalType.Wideband:
                    return stimulus == Stimulus.WB;
                default:
                    return false;
            }
        }
    }
}
