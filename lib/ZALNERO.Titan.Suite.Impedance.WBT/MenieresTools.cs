using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// Helpers for the Ménière's view of a wideband tympanogram: a tympanogram notched by Ménière's
    /// disease has two peaks, one on each side of the notch.
    /// </summary>
    public static class MenieresTools
    {
        /// <summary>
        /// Curve shapes the helpers look for.
        /// </summary>
        public static class CurveTools
        {
            /// <summary>
            /// Which of the two peaks of a notched tympanogram: the one at the lower pressure
            /// (left) or at the higher pressure (right).
            /// </summary>
            public enum PeakSide
            {
                Left,
                Right
            }
        }

        /// <summary>
        /// The peak of the side: of the curve's two highest local maxima (points higher than both
        /// neighbours), the one at the lower pressure for the left side, the other for the right.
        /// A curve with fewer than two local maxima has no such peak: the point is NaN, NaN.
        /// </summary>
        public static XYPoint GetPeak(IList<XYPoint> curve, CurveTools.PeakSide side)
        {
            var invalid = new XYPoint(double.NaN, double.NaN);
            if (curve == null || curve.Count < 3)
            {
                return invalid;
            }
            var maxima = new List<XYPoint>();
            for (int i = 1; i < curve.Count - 1; i++)
            {
                if (curve[i].Y > curve[i - 1].Y && curve[i].Y >= curve[i + 1].Y)
                {
                    maxima.Add(curve[i]);
                }
            }
            if (maxima.Count < 2)
            {
                return invalid;
            }
            maxima.Sort((a, b) => b.Y.CompareTo(a.Y));
            XYPoint first = maxima[0];
            XYPoint second = maxima[1];
            bool firstIsLeft = first.X < second.X;
            if (side == CurveTools.PeakSide.Left)
            {
                return firstIsLeft ? first : second;
            }
            return firstIsLeft ? second : first;
        }

        /// <summary>
        /// The probe tone in Hz of a single tympanogram at a fixed tone; 0 for the other views.
        /// </summary>
        public static int WBTSingleTympFrequencyToInt(WBTSingleTympFrequency frequency)
        {
            switch (frequency)
            {
                case WBTSingleTympFrequency._226_Hz:
                    return 226;
                case WBTSingleTympFrequency._678_Hz:
                    return 678;
                case WBTSingleTympFrequency._800_Hz:
                    return 800;
                case WBTSingleTympFrequency._1000_Hz:
                    return 1000;
                default:
                    return 0;
            }
        }
    }
}
