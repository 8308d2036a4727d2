using System.Collections.Generic;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// The reflex decay or reflex latency measurements of a session (origin "ReflexDecayTestData" or
    /// "ReflexLatencyTestData"), all of them, in document order.
    /// </summary>
    class ReflexWeightingLatencyDecay : List<Reflex>
    {
        public ReflexWeightingLatencyDecay(XmlDocument xmlDoc, string reflexTestData)
        {
            TestType testType = reflexTestData == "ReflexDecayTestData" ? TestType.ReflexDecay : TestType.ReflexLatency;
            foreach (XmlElement node in XmlHelper.SelectNodes(xmlDoc.DocumentElement, $"//Measured[./XYDataOrigin = '{reflexTestData}']"))
            {
                Add(new Reflex(testType, node));
            }
        }

        /// <summary>
        /// The measurements that hold a reflex.
        /// </summary>
        public List<Reflex> GetReflexes()
        {
            return FindAll(reflex => reflex.IsValid);
        }
    }
}
