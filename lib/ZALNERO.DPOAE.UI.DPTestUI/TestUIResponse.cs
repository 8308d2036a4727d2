/*
 * Draws the spectrum of one DP measurement with triangles at the DP, F1 and F2 frequencies, and
 * refits the X axis to that spectrum on each redraw. The shown point is set through Data, and each
 * arriving line replaces it, so the graph follows the measurement until another point is set.
 * Every change to Data redraws at once, while ClearData only drops the point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// The response: the ear canal spectrum around one DP point, with the primaries F1 and F2 and
    /// the DP frequency marked; the point last measured, or the one selected in the DP graph.
    /// </summary>
    public class TestUIResponse : TestUI
    {
        private readonly LineCurve spectrum;
        private readonly PointsCurve tones;
        /// <summary>
        /// Only its first DPTestLine is drawn.
        /// </summary>
        private DPTestData data;

        public TestUIResponse()
        {
            spectrum = Chart.NewCurve<LineCurve>();
            spectrum.CoordinateSystem = CoordinateSystem;
            Chart.AddCurve(1, spectrum);
            tones = Chart.NewCurve<PointsCurve>();
            tones.CoordinateSystem = CoordinateSystem;
            tones.PointType = PointType.Triangle;
            tones.PointSize = 7;
            tones.LineVisible = false;
            Chart.AddCurve(2, tones);
            Curve = spectrum;
            CoordinateSystem.XAxis.SetUnits("Hz");
            CoordinateSystem.YAxis.SetUnits("dB SPL");
            // A starting X range that stays until a spectrum sets its own.
            SetAxes(500, 4000);
        }

        /// <summary>
        /// The point whose spectrum is shown.
        /// </summary>
        public override DPTestData Data
        {
            get => data;
            set
            {
                data = value;
                Redraw();
            }
        }

        protected override void ClearData()
        {
            data = null;
        }

        protected override void OnLineArrived(DPTestData arrived)
        {
            // Going through the property redraws right away.
            Data = arrived;
        }

        protected override void Redraw()
        {
            DPTestLine line = data?.DataSet.OfType<DPTestLine>().FirstOrDefault();
            spectrum.Color = EarColor;
            tones.Color = Color.Black;
            // No data, no line or an empty spectrum clears both curves rather than keeping the
            // last one.
            if (line == null || line.MeasurementData.Count == 0)
            {
                spectrum.DataList = new List<XYPoint>();
                tones.DataList = new List<XYPoint>();
                Chart.UpdateUi();
                return;
            }

            double xMin = line.MeasurementData.Min(point => point.X);
            double xMax = line.MeasurementData.Max(point => point.X);
            // The X axis spans the spectrum itself: data from 1800 to 2600 Hz gives labels and a
            // range from 1800 to 2600.
            SetAxes(xMin, xMax);
            spectrum.DataList = line.MeasurementData.ToList();
            // F1 and F2 are drawn at their levels L1 and L2, capped at the Y axis top that SetAxes
            // has just set, so a level of 85 is drawn at 80; the DP point is not capped.
            tones.DataList = new List<XYPoint>
            {
                new XYPoint(line.DpFrequency, line.DpLevel),
                new XYPoint(line.F1, Math.Min(CoordinateSystem.YAxis.Max, line.L1)),
                new XYPoint(line.F2, Math.Min(CoordinateSystem.YAxis.Max, line.L2))
            };
            Chart.UpdateUi();
        }

        private void SetAxes(double xMin, double xMax)
        {
            // An equal or reversed range is widened to one unit above xMin, so a single point at
            // 2000 gives 2000 to 2001 and the range is not zero wide.
            if (xMax <= xMin)
            {
                xMax = xMin + 1;
            }

            Axis x = CoordinateSystem.XAxis;
            // Labels and grid lines are cleared first because this runs on every redraw and would
            // otherwise add them again.
            x.ClearLabels();
            x.ClearGridLines();
            x.AddLabels(xMin, xMax, 4);
            x.LabelFormat = "0";
            Axis y = CoordinateSystem.YAxis;
            y.ClearLabels();
            y.AddLabels(-40, 80, 6);
            y.SetAutoGrid(-40, 80, 6, LineStyle.Dot);
            SetRange(xMin, xMax, -40, 80);
        }
    }
}
