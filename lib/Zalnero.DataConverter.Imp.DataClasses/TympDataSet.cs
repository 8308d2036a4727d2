using System.Collections.Generic;

namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// The legacy tympanograms measured with one probe tone.
    /// </summary>
    internal class TympDataSet : List<TympMeasurement>
    {
        /// <summary>
        /// A new tympanogram at the position (later positions are appended) with the probe tone.
        /// </summary>
        internal TympMeasurement AddTympMeasurement(int index, int probeToneFrequency)
        {
            var measurement = new TympMeasurement { ProbeToneFrequency = probeToneFrequency };
            Insert(System.Math.Min(System.Math.Max(index, 0), Count), measurement);
            return measurement;
        }
    }
}
