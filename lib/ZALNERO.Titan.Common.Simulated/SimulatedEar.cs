using System;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// The ear the simulated instrument measures: a normal adult middle ear with acoustic reflexes
    /// and patent Eustachian tube. The measurements of the simulation take their values from here.
    /// </summary>
    internal static class SimulatedEar
    {
        /// <summary>The ear canal volume (ml).</summary>
        public const double EarCanalVolume = 1.0;

        /// <summary>The peak pressure of the tympanogram (daPa).</summary>
        public const double PeakPressure = -10.0;

        /// <summary>The largest reflex deflection (ml).</summary>
        public const double MaxReflexAmplitude = 0.25;

        /// <summary>The reflex growth above its threshold (ml per dB).</summary>
        public const double ReflexGrowth = 0.02;

        /// <summary>The reflex latency from stimulus onset (ms).</summary>
        public const double ReflexLatency = 100.0;

        /// <summary>The time constant of the reflex rise and decay (ms).</summary>
        public const double ReflexTimeConstant = 50.0;

        /// <summary>
        /// Gets the reflex threshold (dB HL) for a stimulus frequency: 85 dB up to 1 kHz, 90 dB at
        /// 2 kHz, 95 dB above; broadband stimuli (frequency 0) 75 dB.
        /// </summary>
        public static double ReflexThreshold(int stimulusFrequency)
        {
            if (stimulusFrequency <= 0)
            {
                return 75.0;
            }

            if (stimulusFrequency <= 1000)
            {
                return 85.0;
            }

            return stimulusFrequency <= 2000 ? 90.0 : 95.0;
        }

        /// <summary>
        /// Gets the steady reflex deflection (ml) at a stimulus level: nothing below the
        /// threshold, then a rise by <see cref="ReflexGrowth"/> per dB up to
        /// <see cref="MaxReflexAmplitude"/>.
        /// </summary>
        public static double ReflexAmplitude(double level, int stimulusFrequency)
        {
            double above = level - ReflexThreshold(stimulusFrequency);
            return above < 0 ? 0.0 : Math.Min(MaxReflexAmplitude, (above + 1) * ReflexGrowth);
        }

        /// <summary>
        /// Gets the deflection (ml) <paramref name="time"/> ms after the onset of a stimulus that
        /// lasts <paramref name="onTime"/> ms: a rise after the latency, a plateau, and a decay once
        /// the stimulus is off.
        /// </summary>
        public static double ReflexCourse(double amplitude, double time, double onTime)
        {
            double start = ReflexLatency;
            if (time < start || amplitude <= 0)
            {
                return 0.0;
            }

            double rise = Math.Max(0.0, Math.Min(time, onTime) - start);
            double onset = amplitude * (1 - Math.Exp(-rise / ReflexTimeConstant));
            if (time <= onTime)
            {
                return onset;
            }

            return onset * Math.Exp(-(time - onTime) / ReflexTimeConstant);
        }
    
        /// <summary>
        /// Gets the wideband absorbance (0 to 1) at a frequency and a pressure: a curve peaking at
        /// 0.75 near 3 kHz (a log-normal shape over frequency, 0.1 at 226 Hz), lowered away from the
        /// peak pressure as the drum stiffens.
        /// </summary>
        public static double Absorbance(double frequency, double pressure)
        {
            double octaves = Math.Log(Math.Max(frequency, 1.0) / 3000.0, 2);
            double atPeak = 0.05 + 0.7 * Math.Exp(-octaves * octaves / (2 * 1.3 * 1.3));
            double offset = (pressure - PeakPressure) / 150.0;
            return atPeak * Math.Exp(-offset * offset);
        }

        /// <summary>
        /// Gets the admittance (ml) of the middle ear at a probe frequency and a pressure, above the
        /// ear canal volume: a peak of 0.6 ml at 226 Hz around the peak pressure, growing and
        /// narrowing with the probe frequency.
        /// </summary>
        public static double Compliance(double probeFrequency, double pressure)
        {
            double scale = Math.Sqrt(probeFrequency / 226.0);
            double width = 60.0 / scale;
            double offset = (pressure - PeakPressure) / width;
            return EarCanalVolume * scale + 0.6 * scale * Math.Exp(-offset * offset);
        }
    }
}
