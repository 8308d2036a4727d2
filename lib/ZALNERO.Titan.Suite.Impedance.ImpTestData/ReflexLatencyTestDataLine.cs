using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A reflex latency line: the reflex curve after the stimulus onset, the pressure it was
    /// measured at and the reflex's latency in ms.
    /// </summary>
    public class ReflexLatencyTestDataLine : ReflexTestDataLine
    {
        public double LatencyValue { get; set; }

        public double TestPressure { get; set; }

        public override void LoadFromXML(XmlElement element)
        {
            base.LoadFromXML(element);
            if (element == null)
            {
                return;
            }
            LatencyValue = XmlHelper.ReadValue<double>(element, "LatencyValue", 0);
            TestPressure = XmlHelper.ReadValue<double>(element, "TestPressure", 0);
        }

        public override void SaveToXML(XmlElement parent)
        {
            base.SaveToXML(parent);
            XmlHelper.WriteValue(parent, "LatencyValue", XmlConvert.ToString(LatencyValue));
            XmlHelper.WriteValue(parent, "TestPressure", XmlConvert.ToString(TestPressure));
        }
    }
}
