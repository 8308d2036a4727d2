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

        /// <summary>The noise floor of a DPOAE recording after one averaging block (dB SPL).</summary>
        public const double DpNoiseFloor = -5.0;

        /// <summary>
        /// Gets the level (dB SPL) of the distortion product 2·f1 − f2 for an F2 frequency and the
        /// stimulus levels: a healthy cochlea, strongest near 2 kHz (about 10 dB SPL at 65/55 dB),
        /// weaker by 2 dB per octave away from it, growing by 0.5 dB per dB of L2 and absent
        /// (−20 dB SPL) below an L2 of 25 dB SPL.
        /// </summary>
        public static double DpLevel(double f2, double l1, double l2)
        {
            if (l2 < 25)
            {
                return -20.0;
            }

            double octaves = Math.Abs(Math.Log(Math.Max(f2, 1.0) / 2000.0, 2));
            return 10.0 + 0.5 * (l2 - 55.0) - 2.0 * octaves;
        }

        /// <summary>
        /// Gets the residual noise (dB SPL) after <paramref name="blocks"/> averaging blocks: the
        /// noise floor falls by 3 dB per doubling of the blocks, a little higher at low F2.
        /// </summary>
        public static double DpNoise(double f2, int blocks)
        {
            double lowFrequencyNoise = f2 < 1500 ? 4.0 : 0.0;
            return DpNoiseFloor + lowFrequencyNoise - 10.0 * Math.Log10(Math.Max(1, blocks));
        }

        /// <summary>
        /// Gets the level (dB SPL) of the transient evoked emission in a band centred at a
        /// frequency: about 10 dB near 1.5 kHz, falling by 4 dB per octave away from it, for a
        /// click of 80 dB peSPL (1 dB less per 3 dB less stimulus).
        /// </summary>
        public static double TeoaeLevel(double centreFrequency, double stimulusLevel)
        {
            double octaves = Math.Abs(Math.Log(Math.Max(centreFrequency, 1.0) / 1500.0, 2));
            return 10.0 - 4.0 * octaves - Math.Max(0.0, 80.0 - stimulusLevel) / 3.0;
        }

        /// <summary>
        /// Gets the noise (dB SPL) in a TEOAE band after <paramref name="sweeps"/> accepted sweeps:
        /// 15 dB after one sweep, falling by 3 dB per doubling, a little higher below 1 kHz.
        /// </summary>
        public static double TeoaeNoise(double centreFrequency, int sweeps)
        {
            double lowFrequencyNoise = centreFrequency < 1000 ? 4.0 : 0.0;
            return 15.0 + lowFrequencyNoise - 10.0 * Math.Log10(Math.Max(1, sweeps));
        }

        /// <summary>
        /// Gets the ABRIS detection (%) reached after <paramref name="time"/> seconds at a click
        /// intensity (dB nHL): it grows with the square root of the time and reaches 100 (a pass)
        /// after 30 s at 35 dB nHL, twice as long per 10 dB less.
        /// </summary>
        public static double AbrisDetection(double time, int intensity)
        {
            double passTime = 30.0 * Math.Pow(2, (35.0 - intensity) / 10.0);
            return Math.Min(100.0, 100.0 * Math.Sqrt(Math.Max(0.0, time) / passTime));
        }

        /// <summary>Gets the EEG residual noise (nV) after <paramref name="time"/> seconds of averaging.</summary>
        public static int AbrisNoise(double time)
        {
            return (int)Math.Round(400.0 / Math.Sqrt(Math.Max(1.0, time)));
        }
    }
}
