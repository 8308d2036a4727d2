/*
 * Each curve's ear, condition, conduction and kind of level are fixed when it is built, and only
 * its list of points changes afterwards; ToneDataSet finds or makes curves by these four values
 * and fills their points.
 */
using System.Collections.Generic;
using System.Linq;
using Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces;

namespace Zalnero.DataConverter.Aud.IntermediateData
{
    /// <summary>
    /// One tone audiogram curve read from legacy audiometer data.
    /// </summary>
    internal class ToneData
    {
        public ToneData(EarSide earSide, THCondidtion condition, ConductionTypes conduction, SubMeasurementTypes subMeasurementType)
        {
            EarSide = earSide;
            Condition = condition;
            Conduction = conduction;
            SubMeasurementType = subMeasurementType;
        }

        public EarSide EarSide { get; }

        public THCondidtion Condition { get; }

        public ConductionTypes Conduction { get; }

        public SubMeasurementTypes SubMeasurementType { get; }

        /// <summary>
        /// Starts empty; points stay in the order they are added, and nothing stops two points
        /// sharing a frequency.
        /// </summary>
        public List<TonePoint> Curve { get; } = new List<TonePoint>();

        /// <summary>
        /// The threshold at the frequency, or null.
        /// </summary>
        public TonePoint GetFrequency(int frequency)
        {
            // Matches the exact frequency, so with duplicates the point added first wins; null
            // when none matches.
            return Curve.FirstOrDefault(point => point.Frequency == frequency);
        }
    }
}
