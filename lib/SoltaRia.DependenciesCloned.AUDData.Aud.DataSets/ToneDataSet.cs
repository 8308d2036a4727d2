using System.Collections.Generic;

namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataSets
{
    /// <summary>
    /// The tone audiogram curves of a test.
    /// </summary>
    internal class ToneDataSet : List<ToneData>
    {
    }
}
