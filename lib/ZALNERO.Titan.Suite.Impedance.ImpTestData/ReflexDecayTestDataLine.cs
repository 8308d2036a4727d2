using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A reflex decay line: the reflex curve over the stimulus time, the pressure it was measured
    /// at and how much the reflex decayed (0: none).
    /// </summary>
    public class ReflexDecayTestDataLine : ReflexTestDataLine
    {
        public double DecayValue { get; set; }

        public double TestPressure { get; set; }

        public override void LoadFromXML(XmlElement element)
        {
            base.LoadFromXML(element);
            if (element == null)
            {
                return;
            }
            DecayValue = XmlHelper.ReadValue<double>(element, "DecayValue", 0);
            TestPressure = XmlHelper.ReadValue<double>(element, "TestPressure", 0);
        }

        public override void SaveToXML(XmlElement parent)
        {
            base.SaveToXML(parent);
            XmlHelper.WriteValue(parent, "DecayValue", XmlConvert.ToString(DecayValue));
            XmlHelper.WriteValue(parent, "TestPressure", XmlConvert.ToString(TestPressure));
        }
    }
}
