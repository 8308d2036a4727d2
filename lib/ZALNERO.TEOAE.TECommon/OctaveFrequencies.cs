using System;
using System.Collections.Generic;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Frequencies on the octave grid of 1 kHz: lists of band edges of an octave fraction and the
    /// width of a frequency range in octaves.
    /// </summary>
    public class OctaveFrequencies
    {
        private const double ReferenceFrequency = 1000.0;

        private OctaveFrequencies()
        {
        }

        public static OctaveFrequencies Instance { get; } = new OctaveFrequencies();

        /// <summary>
        /// The width of a frequency range in octaves; 0 for an empty or invalid range.
        /// </summary>
        public static double GetResolution(int lowerFrequency, int upperFrequency)
        {
            if (lowerFrequency <= 0 || upperFrequency <= lowerFrequency)
            {
                return 0.0;
            }

            return Math.Log(upperFrequency / (double)lowerFrequency, 2.0);
        }

        /// <summary>
        /// Fills the band edges of the resolution that lie between the two frequencies, in rising
        /// order: the rounded edges (to 10 Hz) in the first list and the exact ones in the second.
        /// The edges sit on the grid through 1 kHz, so a third octave gives 891, 1122, 1413 Hz and so on.
        /// </summary>
        public void GetList(int minFrequency, int maxFrequency, Resolution resolution, ref List<int> roundedEdges, ref List<int> exactEdges)
        {
            roundedEdges.Clear();
            exactEdges.Clear();
            if (resolution.BandsPerOctave <= 0 || minFrequency <= 0 || maxFrequency <= minFrequency)
            {
                return;
            }

            double step = 1.0 / resolution.BandsPerOctave;
            int first = (int)Math.Ceiling(Math.Log(minFrequency / ReferenceFrequency, 2.0) / step - 1e-9);
            int last = (int)Math.Floor(Math.Log(maxFrequency / ReferenceFrequency, 2.0) / step + 1e-9);
            for (int i = first; i <= last; i++)
            {
                double edge = ReferenceFrequency * Math.Pow(2.0, i * step);
                exactEdges.Add((int)Math.Round(edge));
                roundedEdges.Add((int)(Math.Round(edge / 10.0) * 10));
            }
        }
    }
}
