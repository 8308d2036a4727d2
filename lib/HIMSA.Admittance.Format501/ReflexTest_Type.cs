using System.Xml.Serialization;

namespace HIMSA.Admittance.Format501
{
    /// <summary>
    /// One acoustic reflex measurement: the test, the stimulus (frequency in Hz, kind, side and level in
    /// dB), the ear canal pressure and probe tone, whether a reflex was found, decay or latency where
    /// measured, and the measured curve.
    /// </summary>
    public class ReflexTest_Type
    {
        public ReflexTest_TypeTestType TestType { get; set; }

        public int StimulusFrequency { get; set; }

        [XmlIgnore]
        public bool StimulusFrequencySpecified { get; set; }

        public ReflexSignal_Type StimulusSignal { get; set; }

        public ReflexOutput_Type StimulusOutput { get; set; }

        public int StimulusLevel { get; set; }

        public int Pressure { get; set; }

        public int ProbeFrequency { get; set; }

        [XmlIgnore]
        public bool ProbeFrequencySpecified { get; set; }

        public bool ReflexDetected { get; set; }

        public int DecayValue { get; set; }

        [XmlIgnore]
        public bool DecayValueSpecified { get; set; }

        public int LatencyValue { get; set; }

        [XmlIgnore]
        public bool LatencyValueSpecified { get; set; }

        [XmlElement("ReflexPoint")]
        public ReflexValuePointMeasured_Type[] ReflexPoints { get; set; }
    }
}
