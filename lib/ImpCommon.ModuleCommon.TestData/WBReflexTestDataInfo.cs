using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ImpCommon.ModuleCommon.TestData
{
    /// <summary>
    /// A wideband reflex test's message to its view: a cell's new wave packet (its time span and
    /// points), or its finished reflex curve with the absorbance change over frequency and the
    /// curve's largest value.
    /// </summary>
    public class WBReflexTestDataInfo : ReflexTestDataInfo
    {
        public bool IsWaveDataOnly { get; set; }

        public double BiggestValueInTheCurve { get; set; }

        public double WaveStartTime { get; private set; }

        public double WaveEndTime { get; private set; }

        public List<XYPoint> WaveData { get; private set; } = new List<XYPoint>();

        public List<XYPoint> ReflexData { get; private set; } = new List<XYPoint>();

        public List<XYPoint> FrequencyData { get; private set; } = new List<XYPoint>();

        public void SetWaveXYPoint(double startTime, double endTime, List<XYPoint> points)
        {
            WaveStartTime = startTime;
            WaveEndTime = endTime;
            WaveData = points;
        }

        public void SetReflexDataList(List<XYPoint> points)
        {
            ReflexData = points;
        }

        public void SetFrequencyDataList(List<XYPoint> points)
        {
            FrequencyData = points;
        }
    }
}
