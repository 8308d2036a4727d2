using System.Collections.Generic;

namespace Zalnero.DataConverter.Imp.DataClasses
{
    /// <summary>
    /// The legacy reflex measurements of a record.
    /// </summary>
    internal class ReflexDataSet : List<ReflexMeasurement>
    {
        internal ReflexMeasurement AddReflexMeasurement()
        {
            var measurement = new ReflexMeasurement();
            Add(measurement);
            return measurement;
        }
    }
}
