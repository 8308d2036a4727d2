using Cloned = SoltaRia.DependenciesCloned.AUDData;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// The speech loss of a speech audiogram after Bonning and Haus. The table and its reading stand
    /// in the session converters' copy of this class (SoltaRia.DependenciesCloned.AUDData); this one
    /// hands it the audiogram's SRT and points.
    /// </summary>
    internal static class BonningHausRoser
    {
        /// <summary>
        /// The speech loss in percent; double.MinValue where the scores at 60, 80 and 100 dB are
        /// not all measured.
        /// </summary>
        public static double BonningHaus(SpeechData speechData, double normativeCurveAt50Pct)
        {
            var copy = new Cloned.Aud.SpeechData { SRT = speechData.SRT };
            foreach (ISpeechPoint point in speechData.Curve)
            {
                copy.Curve.Add(new Point(point.Intensity, point.Score));
            }
            return Cloned.BonningHausRoser.BonningHaus(copy, normativeCurveAt50Pct);
        }

        /// <summary>
        /// A point's level and score as the copy reads them.
        /// </summary>
        private sealed class Point : Cloned.Aud.ISpeechPoint
        {
            public Point(double intensity, double score)
            {
                Intensity = intensity;
                Score = score;
            }

            public double Intensity { get; }

            public double Score { get; }
        }
    }
}
