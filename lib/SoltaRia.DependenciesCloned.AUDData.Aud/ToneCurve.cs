using System.Collections.Generic;
using System.Linq;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// The thresholds of one tone audiogram curve.
    /// </summary>
    internal class ToneCurve : List<TonePoint>
    {
        /// <summary>
        /// The threshold at the frequency, or null.
        /// </summary>
        public TonePoint GetTonePoint(int frequency)
        {
            return this.FirstOrDefault(point => point.Frequency == frequency);
        }
    }
}
