/*
 * Keeps the measured DP lines of one ear sorted by their X value and rebuilds every curve and
 * marker of the graph from that list on each Redraw. Subclasses supply only the X value of a line,
 * the planned points of the settings and the settings Guid a line measured. The base class uses
 * these three to order, merge and match lines. Lines come in whole through SetData or in batches
 * through OnLineArrived, and both reset the selection before redrawing. The selection moves by
 * click or by next and previous and is reported through OnSelectedLineChanged. Overlays of other
 * sessions are separate curves kept under the caller's number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// A graph of DP points (a DP-gram over frequency or an I/O over level): the DP level of each
    /// measured point (filled where the DP was found), the noise floor under it, the points the
    /// test is still to measure, a selected point, marks of added points and overlaid sessions.
    /// </summary>
    public abstract class TestUIPoints : TestUI
    {
        /// <summary>
        /// Kept sorted by X, so selectedIndex, the drawn order of the curves and the next and
        /// previous steps all follow the X axis.
        /// </summary>
        private readonly List<DPTestLine> lines = new List<DPTestLine>();
        private readonly FilledCurve noiseCurve;
        private readonly PointsCurve dpCurve;
        private readonly PointsCurve foundCurve;
        private readonly PointsCurve plannedCurve;
        private readonly PointMarker selectionMarker;
        /// <summary>
        /// Holds only the "+" marks from AddPointMarker, so ClearMarkers removes just these and
        /// leaves the check marks.
        /// </summary>
        private readonly List<Marker> addedMarkers = new List<Marker>();
        /// <summary>
        /// Check marks are rebuilt on every Redraw, so the old ones are kept here to be removed
        /// first.
        /// </summary>
        private readonly List<TextMarker> checkMarks = new List<TextMarker>();
        /// <summary>
        /// Overlay curves under the caller's number; adding under a number already used replaces
        /// its curve.
        /// </summary>
        private readonly Dictionary<int, PointsCurve> overlays = new Dictionary<int, PointsCurve>();
        /// <summary>
        /// -1 means no selection; SelectedLine also yields null for any index outside the list.
        /// </summary>
        private int selectedIndex = -1;

        protected TestUIPoints()
        {
            noiseCurve = Chart.NewCurve<FilledCurve>();
            noiseCurve.CoordinateSystem = CoordinateSystem;
            noiseCurve.Color = Color.FromArgb(200, 200, 200);
            noiseCurve.Color2 = Color.FromArgb(235, 235, 235);
            Chart.AddCurve(1, noiseCurve);

            plannedCurve = Chart.NewCurve<PointsCurve>();
            plannedCurve.CoordinateSystem = CoordinateSystem;
            plannedCurve.PointType = PointType.VLine;
            plannedCurve.PointSize = 6;
            plannedCurve.Color = Color.DarkGray;
            plannedCurve.LineVisible = false;
            Chart.AddCurve(2, plannedCurve);

            dpCurve = Chart.NewCurve<PointsCurve>();
            dpCurve.CoordinateSystem = CoordinateSystem;
            dpCurve.PointType = PointType.Circle;
            dpCurve.PointSize = 8;
            dpCurve.LineVisible = true;
            Chart.AddCurve(5, dpCurve);

            foundCurve = Chart.NewCurve<PointsCurve>();
            foundCurve.CoordinateSystem = CoordinateSystem;
            foundCurve.PointType = PointType.Dot;
            foundCurve.PointSize = 8;
            foundCurve.LineVisible = false;
            Chart.AddCurve(6, foundCurve);

            selectionMarker = Chart.NewPointMarker(false, false, ContentAlignment.MiddleCenter);
            selectionMarker.CoordinateSystem = CoordinateSystem;
            selectionMarker.PointType = PointType.Square;
            selectionMarker.PointSize = 14;
            // Stays hidden until Redraw finds a selected line.
            selectionMarker.Hidden = true;
            Chart.AddMarker(selectionMarker);
            Curve = dpCurve;
        }

        /// <summary>
        /// The selected point's line, or null.
        /// </summary>
        public DPTestLine SelectedLine => selectedIndex >= 0 && selectedIndex < lines.Count ? lines[selectedIndex] : null;

        /// <summary>
        /// The measured lines of the ear, in point order.
        /// </summary>
        protected IReadOnlyList<DPTestLine> Lines => lines;

        public override void SetData(TestRecord testRecord)
        {
            lines.Clear();
            // A null record or no data for this ear leaves the list empty, so the Redraw below
            // clears the graph.
            RecordedData data = testRecord?.GetData(EarSide);
            if (data != null)
            {
                // OrderBy(X) keeps the list sorted, which the selection and the next and previous
                // steps rely on.
                lines.AddRange(data.Measured.TestLines.OrderBy(X));
            }

            // An index into the old list would name an unrelated line in the new one.
            selectedIndex = -1;
            Redraw();
        }

        /// <summary>
        /// Draws the ear's results of another session in the colour, under the number.
        /// </summary>
        public void AddOverlay(RecordedData data, Color color, int index)
        {
            // Data of the other ear is ignored, so an overlay does not mix ears.
            if (data == null || data.Measured.Earside != EarSide)
            {
                return;
            }

            // Removing first means a repeated number replaces the old curve instead of leaving it
            // on the chart.
            RemoveOverlayCurve(index);
            var curve = Chart.NewCurve<PointsCurve>();
            curve.CoordinateSystem = CoordinateSystem;
            curve.Color = color;
            curve.PointType = PointType.Diamond;
            curve.PointSize = 6;
            curve.LineVisible = true;
            // Only the DP level is overlaid, without noise floor or found marks.
            curve.DataList = data.Measured.TestLines.OrderBy(X).Select(line => new XYPoint(X(line), line.DpLevel)).ToList();
            overlays[index] = curve;
            Chart.AddCurve(4, curve);
        }

        /// <summary>
        /// Removes the overlay with the number; its colour, or black when there is none.
        /// </summary>
        public Color RemoveOverlay(int index)
        {
            return RemoveOverlayCurve(index);
        }

        /// <summary>
        /// Removes all overlays.
        /// </summary>
        public void ClearOverlay()
        {
            // ToList copies the keys because RemoveOverlayCurve removes entries, and changing a
            // Dictionary while enumerating it throws.
            foreach (int index in overlays.Keys.ToList())
            {
                RemoveOverlayCurve(index);
            }
        }

        /// <summary>
        /// Selects the next measured point.
        /// </summary>
        public void SelectNextPoint()
        {
            if (lines.Count == 0)
            {
                return;
            }

            // From no selection (-1) this selects the first point, and at the last point it stays
            // there: with 3 lines and index 2, Min(2, 3) keeps 2.
            Select(Math.Min(lines.Count - 1, selectedIndex + 1));
        }

        /// <summary>
        /// Selects the previous measured point.
        /// </summary>
        public void SelectPreviousPoint()
        {
            if (lines.Count == 0)
            {
                return;
            }

            // From no selection this also selects the first point, and at index 0 it stays at 0.
            Select(Math.Max(0, selectedIndex < 0 ? 0 : selectedIndex - 1));
        }

        /// <summary>
        /// Removes the marks of added points.
        /// </summary>
        public void ClearMarkers()
        {
            foreach (Marker marker in addedMarkers)
            {
                Chart.RemoveMarker(marker);
            }

            addedMarkers.Clear();
        }

        /// <summary>
        /// The X value of a line: its F2 frequency or its L1 level.
        /// </summary>
        protected abstract double X(DPTestLine line);

        /// <summary>
        /// The points the settings plan, as X values with their Guids.
        /// </summary>
        protected abstract IEnumerable<KeyValuePair<double, string>> PlannedPoints(CommonSettings settings);

        /// <summary>
        /// The Guid of the settings point a line measured.
        /// </summary>
        protected abstract string PointGuid(DPTestLine line);

        /// <summary>
        /// Marks a point added to the test at X.
        /// </summary>
        protected void AddPointMarker(double x)
        {
            // Drawn at the bottom of the Y axis in the ear's colour, where the planned ticks also
            // stand.
            var marker = new TextMarker { Text = "+", CoordinateSystem = CoordinateSystem, Color = EarColor, Position = new XYPoint(x, CoordinateSystem.YAxis.Min), Alignment = ContentAlignment.BottomCenter, TextBoxStyle = TextBoxStyle.NoFrame };
            addedMarkers.Add(marker);
            Chart.AddMarker(marker);
        }

        protected override void ClearData()
        {
            // Drops the lines, the selection and the "+" marks; no Redraw happens here.
            lines.Clear();
            selectedIndex = -1;
            ClearMarkers();
        }

        protected override void OnLineArrived(DPTestData data)
        {
            foreach (DPTestLine line in data.DataSet.OfType<DPTestLine>())
            {
                string guid = PointGuid(line);
                // A line replaces the one measured for the same settings Guid; without a Guid it
                // replaces any line within 0.5 on X. For example, with no Guid a line at 1000.3
                // replaces one at 1000 (difference 0.3), but one at 1001 is kept beside it.
                lines.RemoveAll(existing => (!string.IsNullOrEmpty(guid) && PointGuid(existing) == guid) || (string.IsNullOrEmpty(guid) && Math.Abs(X(existing) - X(line)) < 0.5));
                lines.Add(line);
            }

            // Sorting restores the X order, and because it can move lines, the old selection index
            // is dropped.
            lines.Sort((a, b) => X(a).CompareTo(X(b)));
            selectedIndex = -1;
            Redraw();
        }

        protected override void OnChartClick(Point location)
        {
            if (lines.Count == 0 || CoordinateSystem.LastCoordRect.IsEmpty)
            {
                return;
            }

            int nearest = -1;
            double distance = double.MaxValue;
            for (int i = 0; i < lines.Count; i++)
            {
                Point place = CoordinateSystem.ToScreen(new XYPoint(X(lines[i]), lines[i].DpLevel));
                // Only the horizontal screen distance counts, so a click above or below a point
                // still reaches it.
                double d = Math.Abs(place.X - location.X);
                if (d < distance)
                {
                    distance = d;
                    nearest = i;
                }
            }

            // With points at screen X 100 and 140, a click at 125 gives 25 and 15, so the second
            // point is selected; a click at 170 gives 30 at best, not under 20 pixels, and selects
            // nothing.
            if (nearest >= 0 && distance < 20)
            {
                Select(nearest);
            }
        }

        protected override void Redraw()
        {
            Color color = EarColor;
            dpCurve.Color = color;
            foundCurve.Color = color;
            // All curves are built fresh from the lines, so Redraw can be called at any time to
            // bring the graph in line with the data.
            dpCurve.DataList = lines.Select(line => new XYPoint(X(line), line.DpLevel)).ToList();
            foundCurve.DataList = lines.Where(line => line.DPFound).Select(line => new XYPoint(X(line), line.DpLevel)).ToList();
            noiseCurve.DataList = lines.Select(line => new XYPoint(X(line), line.Noise)).ToList();

            CommonSettings settings = Test?.GetTestSettings()?.CommonSettings;
            // A planned point is drawn only while no line carries its Guid, at the bottom of the Y
            // axis. For example, settings planning 1000, 2000 and 4000 Hz with a line measured for
            // 2000's Guid show ticks at 1000 and 4000.
            plannedCurve.DataList = settings == null
                ? new List<XYPoint>()
                : PlannedPoints(settings).Where(point => lines.All(line => PointGuid(line) != point.Value))
                    .Select(point => new XYPoint(point.Key, CoordinateSystem.YAxis.Min)).ToList();

            // The old check marks go first so repeated redraws don't stack them.
            foreach (TextMarker mark in checkMarks)
            {
                Chart.RemoveMarker(mark);
            }

            checkMarks.Clear();
            // The default setting is read on each redraw, so a change takes effect at the next
            // Redraw.
            if (DpSettingsDefaultValuesShowCheckmarks)
            {
                foreach (DPTestLine line in lines.Where(line => line.DPFound))
                {
                    var mark = new TextMarker { Text = "\u2713", CoordinateSystem = CoordinateSystem, Color = color, Position = new XYPoint(X(line), line.DpLevel), Alignment = ContentAlignment.BottomCenter, TextBoxStyle = TextBoxStyle.NoFrame };
                    checkMarks.Add(mark);
                    Chart.AddMarker(mark);
                }
            }

            DPTestLine selected = SelectedLine;
            // Hidden whenever selectedIndex is -1 or out of range.
            selectionMarker.Hidden = selected == null;
            if (selected != null)
            {
                selectionMarker.Color = color;
                selectionMarker.Position = new XYPoint(X(selected), selected.DpLevel);
            }

            Chart.UpdateUi();
        }

        private static bool DpSettingsDefaultValuesShowCheckmarks => DpSettingsDefaultValues.ShowDPCheckmarks;

        private void Select(int index)
        {
            // Redraw runs before the change is reported, so the marker is already placed when
            // OnSelectedLineChanged is raised.
            selectedIndex = index;
            Redraw();
            OnSelectedLineChanged(SelectedLine);
        }

        private Color RemoveOverlayCurve(int index)
        {
            // An unknown number changes nothing and returns black, which RemoveOverlay passes on.
            if (!overlays.TryGetValue(index, out PointsCurve curve))
            {
                return Color.Black;
            }

            overlays.Remove(index);
            Chart.RemoveCurve(curve);
            return curve.Color;
        }
    }
}
