using System.Xml.Serialization;

namespace HIMSA.AudioSession.Format502
{
    /// <summary>
    /// Calibration standard of an audiogram's transducer.
    /// </summary>
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum TransducerCalibrationStandard_Type
    {
        NoTransducerCalibrationStandard,
    }
}
