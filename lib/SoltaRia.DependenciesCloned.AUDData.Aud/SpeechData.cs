using System.Collections.Generic;

namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// A speech audiogram: its speech reception threshold in dB and its points.
    /// </summary>
    internal class SpeechData
    {
        public double SRT { get; set; }

        public List<ISpeechPoint> Curve { get; } = new List<ISpeechPoint>();
    }
}
