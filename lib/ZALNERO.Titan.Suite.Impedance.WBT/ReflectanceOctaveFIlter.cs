using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// Averages complex reflectance (or calibration) values measured on the FFT bins of a wideband
    /// click (see <see cref="ReflectanceTools.GetFrequencyList"/>) into 1/24-octave bands, the bands
    /// the absorbance is shown in; the research data files carry the averaged values.
    /// </summary>
    public class ReflectanceOctaveFIlter
    {
        private const int BandsPerOctave = 24;

        public ReflectanceOctaveFIlter()
        {
            new WideBandAbsorbanceAndFrequencyConverter().CalculateFrequenciesForOctaveAveraging(BandsPerOctave, out double[] frequencies);
            Frequencies = frequencies;
        }

        /// <summary>
        /// The band centres, in Hz.
        /// </summary>
        public double[] Frequencies { get; }

        /// <summary>
        /// The averaged values of each pressure's bins.
        /// </summary>
        public List<List<Tuple<double, double>>> ReflectanceOctaveFilter(List<List<Tuple<double, double>>> reflectance)
        {
            var result = new List<List<Tuple<double, double>>>();
            if (reflectance == null)
            {
                return result;
            }
            foreach (List<Tuple<double, double>> singlePressure in reflectance)
            {
                result.Add(SinglePressureOctaveFilter(singlePressure));
            }
            return result;
        }

        /// <summary>
        /// The averaged (real, imaginary) value of the bins in each band; 0 for a band without bins.
        /// Bin i lies at (10 + i) times the bin width.
        /// </summary>
        public List<Tuple<double, double>> SinglePressureOctaveFilter(List<Tuple<double, double>> values)
        {
            var result = new List<Tuple<double, double>>();
            if (values == null)
            {
                return result;
            }
            double halfBand = Math.Pow(2, 0.5 / BandsPerOctave);
            foreach (double centre in Frequencies)
            {
                double low = centre / halfBand;
                double high = centre * halfBand;
                double real = 0;
                double imaginary = 0;
                int count = 0;
                for (int i = 0; i < values.Count; i++)
                {
                    double frequency = (10 + i) * ReflectanceTools.FramSize;
                    if (frequency >= low && frequency < high)
                    {
                        real += values[i].Item1;
                        imaginary += values[i].Item2;
                        count++;
                    }
                }
                result.Add(count > 0 ? Tuple.Create(real / count, imaginary / count) : Tuple.Create(0.0, 0.0));
            }
            return result;
        }
    }
}
