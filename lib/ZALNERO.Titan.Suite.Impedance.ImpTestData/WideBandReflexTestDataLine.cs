using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A wideband reflex line: besides the reflex curve, the acquired wave (the minimum and maximum
    /// of each packet, two points a packet) and the absorbance change over frequency.
    /// </summary>
    public class WideBandReflexTestDataLine : ReflexTestDataLine
    {
        private readonly List<XYPoint> waveAcquisitionCurve = new List<XYPoint>();
        private readonly List<XYPoint> frequencyDomainCurve = new List<XYPoint>();

        public void AddWaveAcquisitionCurveMinimum(XYPoint point)
        {
            waveAcquisitionCurve.Add(point);
        }

        public List<XYPoint> GetCopyOfWaveAcquisitionCurveMinimum()
        {
            return new List<XYPoint>(waveAcquisitionCurve);
        }

        public void AddFrequencyDomainCurveXYPoint(XYPoint point)
        {
            frequencyDomainCurve.Add(point);
        }

        public List<XYPoint> GetCopyOfFrequencyDomainCurve()
        {
            return new List<XYPoint>(frequencyDomainCurve);
        }

        /// <summary>
        /// Empties the reflex curve, the stimulus, the wave and the frequency curve.
        /// </summary>
        public void ClearAllData()
        {
            ResultData.ClearResultData();
            StimulusCurve.Clear();
            waveAcquisitionCurve.Clear();
            frequencyDomainCurve.Clear();
        }
    }
}
