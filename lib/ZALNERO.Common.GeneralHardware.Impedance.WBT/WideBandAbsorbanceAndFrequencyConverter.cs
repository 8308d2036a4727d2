using System;
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Turns a wideband spectrum into fractional-octave bands. The raw spectrum has its values at
    /// equal frequency steps up to <see cref="MaxFrequency"/> (value i at (i + 1) / count of it); the
    /// bands have their centres at <see cref="MaxFrequency"/> · 2^(-k / resolution), from the lowest
    /// not below <see cref="MinFrequency"/> up to <see cref="MaxFrequency"/>, so bands of 1/24
    /// octave are 107 (the number the instrument's simulation sends); each band value is the mean
    /// of the raw values within half a band of its centre (the nearest raw value where none lies
    /// within). The measurements show the lowest band at the 226 Hz probe tone.
    /// </summary>
    public class WideBandAbsorbanceAndFrequencyConverter
    {
        /// <summary>The lowest band centre (Hz): 106 bands of 1/24 octave below <see cref="MaxFrequency"/> (about 374.6 Hz).</summary>
        public static readonly double MinFrequency = MaxFrequency * Math.Pow(2, -106.0 / 24);

        /// <summary>The highest frequency of the spectrum (Hz).</summary>
        public const double MaxFrequency = 8000.0;

        /// <summary>
        /// Gives the band centres for bands of 1/<paramref name="resolution"/> octave.
        /// </summary>
        public void CalculateFrequenciesForOctaveAveraging(int resolution, out double[] frequencies)
        {
            var result = new List<double>();
            for (int k = 0; ; k++)
            {
                double frequency = MaxFrequency * Math.Pow(2, -(double)k / resolution);
                if (frequency < MinFrequency * (1 - 1e-9))
                {
                    break;
                }

                result.Add(frequency);
            }

            result.Reverse();
            frequencies = result.ToArray();
        }

        /// <summary>
        /// Averages a raw spectrum into bands of 1/<paramref name="resolution"/> octave.
        /// </summary>
        public void CalculateOctaveAveragedAbsorbances(int resolution, double[] absorbances, out double[] averagedAbsorbances)
        {
            double[] centres;
            CalculateFrequenciesForOctaveAveraging(resolution, out centres);
            averagedAbsorbances = new double[centres.Length];
            if (absorbances == null || absorbances.Length == 0)
            {
                return;
            }

            double step = MaxFrequency / absorbances.Length;
            double halfBand = Math.Pow(2, 0.5 / resolution);
            for (int k = 0; k < centres.Length; k++)
            {
                double low = centres[k] / halfBand;
                double high = centres[k] * halfBand;
                double sum = 0;
                int count = 0;
                for (int i = 0; i < absorbances.Length; i++)
                {
                    double frequency = (i + 1) * step;
                    if (frequency >= low && frequency < high)
                    {
                        sum += absorbances[i];
                        count++;
                    }
                }

                if (count > 0)
                {
                    averagedAbsorbances[k] = sum / count;
                }
                else
                {
                    int nearest = (int)Math.Round(centres[k] / step) - 1;
                    averagedAbsorbances[k] = absorbances[Math.Max(0, Math.Min(absorbances.Length - 1, nearest))];
                }
            }
        }
    }
}
