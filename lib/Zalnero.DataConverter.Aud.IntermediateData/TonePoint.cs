using Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces;

namespace Zalnero.DataConverter.Aud.IntermediateData
{
    /// <summary>
    /// One threshold read from legacy audiometer data: frequency in Hz, level in dB HL, masking level
    /// (int.MinValue when not masked) and the response.
    /// </summary>
    internal class TonePoint
    {
        public TonePoint(int frequency, int intensity, int intensityMasked, ThresholdStatus status)
        {
            Frequency = frequency;
            Intensity = intensity;
            IntensityMasked = intensityMasked;
            Status = status;
        }

        public int Frequency { get; }

        public int Intensity { get; }

        public int IntensityMasked { get; set; }

        public ThresholdStatus Status { get; }
    }
}
