/*
 * Test data whose XML load does nothing, so saved content is never read back into it.
 */
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public class ClassificationPredictorsTestData : TestData
    {
        public ClassificationPredictorsTestData() : base() { }

        public override void LoadFromXML(XmlElement element)
        {
        }
    }
}
