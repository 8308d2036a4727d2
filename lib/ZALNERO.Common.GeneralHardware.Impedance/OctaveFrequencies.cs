using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The frequencies of the swept probe tone test: the 1/12-octave steps from 125 Hz to 8000 Hz
    /// (rounded to whole hertz), in rising order.
    /// </summary>
    public static class OctaveFrequencies
    {
        /// <summary>Gets the frequencies.</summary>
        public static readonly List<int> Frequencies = Create();

        private static List<int> Create()
        {
            var frequencies = new List<int>();
            for (int step = 0; step <= 72; step++)
            {
                frequencies.Add((int)System.Math.Round(125 * System.Math.Pow(2, step / 12.0)));
            }

            return frequencies;
        }
    }
}
