/*
 * Sets a fixed colour, width and dash style on a graph curve according to its reflex curve type.
 */
using System.Drawing;
using ZALNERO.Common.IaGraph;

namespace ZALNERO.IMP.Exstensions
{
    public static class CurveExtensions
    {
        public static void SetCurveType(this LineCurve curve, ReflexCurveType type)
        {
            // A type with no case here leaves the curve unchanged.
            switch (type)
            {
                // Reflex keeps the curve's existing colour and changes only width and style.
                case ReflexCurveType.Reflex:
                    curve.LineWidth = 2;
                    curve.LineStyle = LineStyle.Solid;
                    break;
                case ReflexCurveType.ReflexZero:
                    curve.Color = Color.Gray;
                    curve.LineStyle = LineStyle.ThickDot;
                    curve.LineWidth = 1;
                    break;
                case ReflexCurveType.ReflexStimuliContinuous:
                    curve.Color = Color.Black;
                    curve.LineWidth = 2;
                    curve.LineStyle = LineStyle.Solid;
                    break;
                case ReflexCurveType.ReflexStimuliPulsed:
                    curve.Color = Color.Black;
                    curve.LineWidth = 4;
                    curve.LineStyle = LineStyle.ThickDot;
                    break;
                // Uses the same colour and dash as ReflexStimuliPulsed, but with width 1 instead
                // of 4.
                case ReflexCurveType.ReflexStimuliPulsedPrint:
                    curve.Color = Color.Black;
                    curve.LineWidth = 1;
                    curve.LineStyle = LineStyle.ThickDot;
                    break;                    
            }

        }
    }
}
