/*
 * Draws a chart control's curves and markers in their coordinate systems, with axes, labels, grid
 * lines, unit texts and a title, either on screen in OnPaint or into a print rectangle through
 * RenderForPrint. The curve, marker and coordinate system lists are guarded by locks and copied
 * before use, and UpdateUi sends the repaint request to the UI thread, so callers on other threads
 * can change the chart. Each render with a non-empty area first runs LayOut, which collects the
 * coordinate systems in use, sizes the margins from labels, unit texts and title, and stores the
 * resulting plot rectangle in each system's LastCoordRect. Mouse dragging converts through that
 * stored rectangle, so it only moves markers once a layout has happened. Drawing then follows a
 * fixed order: title, grid, axes with the curves behind or in front of them, and the markers last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A chart control: draws its curves and markers in their coordinate systems, with the axes, labels,
    /// grid lines and title, on screen (OnPaint) or into a rectangle of a printout (RenderForPrint).
    /// Curves are drawn in rising order of the number they were added with; movable markers can be
    /// dragged with the mouse.
    /// </summary>
    public class Chart : UserControl
    {
        /// <summary>
        /// Length in pixels of a label tick; PlotArea adds it to the room of every label row, so
        /// margins fit the ticks DrawAxis draws.
        /// </summary>
        private const int TickLength = 4;
        /// <summary>
        /// Pixels between tick, label and plot edge; DrawAxis uses Gap / 2, integer 2 here, beside
        /// Y labels and above unit texts.
        /// </summary>
        private const int Gap = 4;

        /// <summary>
        /// Curves with their drawing order; every access is under a lock, and Render and LayOutPlot
        /// copy the list before iterating, so a curve added or removed from another thread does not
        /// change a list being drawn.
        /// </summary>
        private readonly List<CurveEntry> curves = new List<CurveEntry>();
        private readonly List<Marker> markers = new List<Marker>();
        private readonly List<CoordinateSystem> systems = new List<CoordinateSystem>();
        /// <summary>
        /// Grows by one on every AddCurve and becomes the entry's Sequence, which breaks ties
        /// between curves of equal order.
        /// </summary>
        private int addCount;
        /// <summary>
        /// The marker grabbed by a left press; OnMouseMove moves it until the button is released,
        /// the marker is removed or the chart is cleared.
        /// </summary>
        private Marker draggedMarker;
        private Font titleTextFont;

        public Chart()
        {
            // Double-buffered user painting with a redraw on every resize keeps the chart from
            // flickering, and lets a transparent BackColor show the parent.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            TitleText = string.Empty;
            TitleTextColor = Color.Black;
            titleTextFont = new Font(FontFamily.GenericSansSerif, 12F);
            // -1 on every side makes PlotArea size all four margins from the content; a side set
            // to zero or more is used exactly as given.
            CustomMargin = new Padding(-1);
            ShowCoordinateSystems = true;
            ShowGridLines = true;
            CurvesInFront = true;
        }

        /// <summary>
        /// The text drawn centred above the plot; none when empty.
        /// </summary>
        [DefaultValue("")]
        public string TitleText { get; set; }

        public Color TitleTextColor { get; set; }

        public Font TitleTextFont
        {
            get { return titleTextFont; }
            // A null value is ignored and the earlier font kept, so LayOut and Render can measure
            // and draw the title with it.
            set { titleTextFont = value ?? titleTextFont; }
        }

        /// <summary>
        /// The room in pixels between the control's border and the plot on each side; a side below zero
        /// is sized to what its labels, unit texts and the title need.
        /// </summary>
        public Padding CustomMargin { get; set; }

        /// <summary>
        /// Whether the axes with their labels are drawn.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowCoordinateSystems { get; set; }

        [DefaultValue(true)]
        public bool ShowGridLines { get; set; }

        /// <summary>
        /// Whether the curves are drawn over the grid and axes (true) or under them.
        /// </summary>
        [DefaultValue(true)]
        public bool CurvesInFront { get; set; }

        /// <summary>
        /// The ear whose results the chart shows.
        /// </summary>
        public EarSide EarSide { get; set; }

        /// <summary>
        /// Draws without anti-aliasing, as plain GDI does.
        /// </summary>
        [DefaultValue(false)]
        public bool ForceGdiDrawing { get; set; }

        /// <summary>
        /// A marker that follows the mouse over the plot (along the directions it may move); none when null.
        /// </summary>
        [DefaultValue(null)]
        public Marker LockMarkerToMouse { get; set; }

        /// <summary>
        /// Makes a curve belonging to this chart; it is drawn once it is added with AddCurve.
        /// </summary>
        public T NewCurve<T>() where T : Curve, new()
        {
            // The curve only records this chart as its parent; it is not in the curves list, so
            // not drawn or laid out, until AddCurve.
            return new T { Parent = this };
        }

        /// <summary>
        /// Makes a new coordinate system for curves and markers of this chart, laid out in the chart's
        /// plot at once and whenever the chart is resized.
        /// </summary>
        public CoordinateSystem NewCoordinateSystem()
        {
            var system = new CoordinateSystem();
            // Kept in this list so LayOutPlot can give the system a plot area even while no curve
            // or marker uses it.
            lock (systems)
            {
                systems.Add(system);
            }
            // Sets the new system's LastCoordRect at once when the control already has a size, so
            // callers can convert coordinates before the first paint.
            LayOutPlot();
            return system;
        }

        /// <summary>
        /// Makes a point marker that the mouse may drag along X and/or Y, placed against its position
        /// by the alignment; it is drawn once it is added with AddMarker.
        /// </summary>
        public PointMarker NewPointMarker(bool movableX, bool movableY, ContentAlignment alignment)
        {
            return new PointMarker { MovableX = movableX, MovableY = movableY, Alignment = alignment, Parent = this };
        }

        /// <summary>
        /// Makes a marker showing the picture, movable and placed like NewPointMarker.
        /// </summary>
        public BitmapMarker NewBitmapMarker(Bitmap bitmap, bool movableX, bool movableY, ContentAlignment alignment)
        {
            return new BitmapMarker { Bitmap = bitmap, MovableX = movableX, MovableY = movableY, Alignment = alignment, Parent = this };
        }

        /// <summary>
        /// Adds a curve with drawing order 0.
        /// </summary>
        public void AddCurve(Curve curve)
        {
            AddCurve(0, curve);
        }

        /// <summary>
        /// Adds a curve, or moves it to a new drawing order; lower orders are drawn first (further back).
        /// </summary>
        public void AddCurve(double order, Curve curve)
        {
            if (curve == null)
            {
                return;
            }
            lock (curves)
            {
                // Dropping the old entry first keeps each curve in the list once; re-adding gives
                // it a new sequence, so at equal orders it moves in front: A (sequence 0) and B
                // (sequence 1) at order 0, then AddCurve(0, A) gives A sequence 2, drawn after B.
                curves.RemoveAll(entry => entry.Curve == curve);
                curves.Add(new CurveEntry(order, addCount++, curve));
            }
            // Set here as well, so a curve not made by NewCurve also gets this chart as parent.
            curve.Parent = this;
            UpdateUi();
        }

        public void RemoveCurve(Curve curve)
        {
            lock (curves)
            {
                curves.RemoveAll(entry => entry.Curve == curve);
            }
            UpdateUi();
        }

        public bool CurveExist(Curve curve)
        {
            lock (curves)
            {
                return curves.Any(entry => entry.Curve == curve);
            }
        }

        public void AddMarker(Marker marker)
        {
            if (marker == null)
            {
                return;
            }
            lock (markers)
            {
                // Adding the same marker twice leaves one entry, so it is drawn once and a single
                // RemoveMarker takes it off.
                if (!markers.Contains(marker))
                {
                    markers.Add(marker);
                }
            }
            marker.Parent = this;
            UpdateUi();
        }

        public void RemoveMarker(Marker marker)
        {
            lock (markers)
            {
                markers.Remove(marker);
            }
            // Ends a drag in progress, so OnMouseMove no longer moves a marker that is off the
            // chart.
            if (draggedMarker == marker)
            {
                draggedMarker = null;
            }
            UpdateUi();
        }

        public bool MarkerExist(Marker marker)
        {
            lock (markers)
            {
                return markers.Contains(marker);
            }
        }

        /// <summary>
        /// Removes every curve and marker.
        /// </summary>
        public void ClearAll()
        {
            lock (curves)
            {
                curves.Clear();
            }
            lock (markers)
            {
                markers.Clear();
            }
            draggedMarker = null;
            UpdateUi();
        }

        /// <summary>
        /// Asks for the chart to be drawn anew; may be called from any thread.
        /// </summary>
        public void UpdateUi()
        {
            // Calls arriving after the control is disposed are ignored.
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // BeginInvoke needs a window handle, so without one the request is dropped; the
                // first paint after the handle exists draws the current state anyway.
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(Invalidate));
                }
                return;
            }
            Invalidate();
        }

        /// <summary>
        /// Draws the chart and every control on it anew.
        /// </summary>
        public void InvalidateAll()
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    // Queues this same method on the UI thread, where InvokeRequired is false and
                    // Invalidate(true) repaints the chart and its child controls.
                    BeginInvoke(new MethodInvoker(InvalidateAll));
                }
                return;
            }
            Invalidate(true);
        }

        /// <summary>
        /// Draws the chart into a rectangle of a printout.
        /// </summary>
        public void RenderForPrint(Graphics graphics, Rectangle rectangle)
        {
            // Render changes the smoothing mode and text hint; saving and restoring the state
            // hands the caller's printout Graphics back as it was.
            GraphicsState state = graphics.Save();
            try
            {
                Render(graphics, rectangle);
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientRectangle);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Lays the plot out again so the coordinate systems' LastCoordRect matches the new
            // size before the next paint or drag.
            LayOutPlot();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left press on a movable marker starts a drag; any other press leaves nothing
            // dragged.
            draggedMarker = e.Button == MouseButtons.Left ? MovableMarkerAt(e.Location) : null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A dragged marker wins over LockMarkerToMouse; when neither is set, or the chosen one
            // is hidden, only the cursor shape is updated.
            Marker follow = draggedMarker ?? LockMarkerToMouse;
            if (follow != null && !follow.Hidden)
            {
                MoveMarker(follow, e.Location);
            }
            else
            {
                // A hand cursor shows that a left press here would pick up a marker.
                Cursor = MovableMarkerAt(e.Location) != null ? Cursors.Hand : Cursors.Default;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            draggedMarker = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearAll();
            }
            base.Dispose(disposing);
        }

        private Marker MovableMarkerAt(Point location)
        {
            // Searching from the last marker finds the one drawn on top first, since DrawMarkers
            // draws in list order.
            foreach (Marker marker in Enumerable.Reverse(SnapshotMarkers()))
            {
                // Hidden markers, markers movable in neither direction and markers without a
                // coordinate system cannot be grabbed.
                if (marker.Hidden || (!marker.MovableX && !marker.MovableY) || marker.CoordinateSystem == null)
                {
                    continue;
                }
                Point place = marker.CoordinateSystem.ToScreen(marker.Position);
                SizeF size = marker.PickSize;
                RectangleF box = GraphDrawing.Align(place, size, marker.Alignment);
                // Three pixels of slack on each side make small markers easier to hit.
                box.Inflate(3, 3);
                if (box.Contains(location))
                {
                    return marker;
                }
            }
            return null;
        }

        private void MoveMarker(Marker marker, Point location)
        {
            // Without a stored plot area there is nothing to convert the mouse position through,
            // so the marker stays where it is.
            if (marker.CoordinateSystem == null || marker.CoordinateSystem.LastCoordRect.IsEmpty)
            {
                return;
            }
            XYPoint value = marker.CoordinateSystem.FromScreen(location);
            XYPoint old = marker.Position;
            // Only the directions the marker may move in take the mouse value; with MovableX only,
            // a marker at (1000, 20) dragged to a point reading (2000, 35) ends at (2000, 20).
            marker.Position = new XYPoint(marker.MovableX ? value.X : old.X, marker.MovableY ? value.Y : old.Y);
            // Repaints directly, since mouse events arrive on the UI thread.
            Invalidate();
        }

        /// <summary>
        /// Lays the plot out in the chart's client area, so its coordinate systems know their plot area
        /// before the chart is drawn (a printout sets its axes from it, then prints without drawing on screen).
        /// </summary>
        private void LayOutPlot()
        {
            // A control with no area gives no plot; the systems keep the rectangle they had.
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                return;
            }
            Curve[] laidOutCurves;
            lock (curves)
            {
                laidOutCurves = curves.Select(entry => entry.Curve).ToArray();
            }
            CoordinateSystem[] laidOutSystems;
            lock (systems)
            {
                laidOutSystems = systems.ToArray();
            }
            // A throwaway 1 by 1 bitmap supplies a Graphics for measuring text outside a paint
            // event.
            using (var bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Passes the registered systems too, so systems without curves or markers also get
                // a plot area; the axis list and title height are not needed here.
                LayOut(graphics, ClientRectangle, laidOutCurves, SnapshotMarkers(), laidOutSystems, out _, out _);
            }
        }

        private Marker[] SnapshotMarkers()
        {
            lock (markers)
            {
                return markers.ToArray();
            }
        }

        private void Render(Graphics graphics, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            // These settings change the Graphics passed in, which is why RenderForPrint saves and
            // restores its state.
            graphics.SmoothingMode = ForceGdiDrawing ? SmoothingMode.None : SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = ForceGdiDrawing ? TextRenderingHint.SystemDefault : TextRenderingHint.AntiAlias;

            Curve[] drawnCurves;
            lock (curves)
            {
                // Copy sorted by order, then by sequence, so curves of equal order are drawn in
                // the order they were added; the lock is held only while copying.
                drawnCurves = curves.OrderBy(entry => entry.Order).ThenBy(entry => entry.Sequence).Select(entry => entry.Curve).ToArray();
            }
            Marker[] drawnMarkers = SnapshotMarkers();
            // Layout uses the same Graphics that draws, so text measured for margins matches the
            // text drawn on screen or paper; only the systems of the drawn curves and markers are
            // updated here.
            Rectangle plot = LayOut(graphics, bounds, drawnCurves, drawnMarkers, new CoordinateSystem[0], out List<AxisView> axes, out float titleHeight);

            // The title is drawn before the plot check, so a chart too small for a plot still
            // shows it.
            if (titleHeight > 0)
            {
                using (var brush = new SolidBrush(TitleTextColor))
                using (var format = new StringFormat { Alignment = StringAlignment.Center })
                {
                    graphics.DrawString(TitleText, TitleTextFont, brush, new RectangleF(bounds.Left, bounds.Top, bounds.Width, titleHeight + 2), format);
                }
            }
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }

            // Drawing order: grid, curves when they go behind, axes with labels, curves when they
            // go in front, then markers over everything.
            if (ShowGridLines)
            {
                DrawGrid(graphics, plot, axes);
            }
            if (!CurvesInFront)
            {
                DrawCurves(graphics, plot, drawnCurves);
            }
            if (ShowCoordinateSystems)
            {
                foreach (AxisView view in axes)
                {
                    DrawAxis(graphics, bounds, plot, view);
                }
            }
            if (CurvesInFront)
            {
                DrawCurves(graphics, plot, drawnCurves);
            }
            DrawMarkers(graphics, plot, drawnMarkers);
        }

        /// <summary>
        /// Places the plot in <paramref name="bounds"/> and records it as the last plot area of the
        /// coordinate systems of the curves and markers (and of <paramref name="laidOutSystems"/>).
        /// </summary>
        private Rectangle LayOut(Graphics graphics, Rectangle bounds, Curve[] drawnCurves, Marker[] drawnMarkers, CoordinateSystem[] laidOutSystems, out List<AxisView> axes, out float titleHeight)
        {
            // Systems come from curves first, then markers, then the extra ones; nulls are dropped
            // and Distinct keeps each system's first occurrence.
            List<CoordinateSystem> plotSystems = drawnCurves.Select(curve => curve.CoordinateSystem)
                .Concat(drawnMarkers.Select(marker => marker.CoordinateSystem))
                .Concat(laidOutSystems)
                .Where(system => system != null).Distinct().ToList();
            // An Axis object shared by several systems yields one view, so its labels and grid
            // lines are drawn once; the first system listing it supplies the other axis that
            // places a floating line.
            var seen = new HashSet<Axis>();
            // OrderBy is stable, so axes with the same OrderIndex keep the system order, each
            // system's X axis before its Y axis.
            axes = plotSystems.SelectMany(system => new[] { new AxisView(system, true), new AxisView(system, false) })
                .Where(view => view.Axis != null && seen.Add(view.Axis))
                .OrderBy(view => view.Axis.OrderIndex).ToList();

            titleHeight = 0;
            if (!string.IsNullOrEmpty(TitleText))
            {
                titleHeight = graphics.MeasureString(TitleText, TitleTextFont).Height;
            }
            Rectangle plot = PlotArea(graphics, bounds, titleHeight, axes);
            foreach (CoordinateSystem system in plotSystems)
            {
                // Every laid-out system gets this same rectangle, which marker dragging later
                // converts through.
                system.LastCoordRect = plot;
            }
            return plot;
        }

        private Rectangle PlotArea(Graphics graphics, Rectangle bounds, float titleHeight, List<AxisView> axes)
        {
            // Height of one line in the control's font, used for the unit-text rows and the
            // minimum top margin.
            float lineHeight = graphics.MeasureString("0", Font).Height;
            float left = 0, right = 0, bottom = 0, top = 0;
            bool unitAbove = false, unitBelow = false, unitRight = false, unitLeftTurned = false;
            float unitRightWidth = 0, widestX = 0;
            if (ShowCoordinateSystems)
            {
                foreach (AxisView view in axes)
                {
                    Font font = view.Axis.NormalFont ?? Font;
                    float labelHeight = graphics.MeasureString("0", font).Height;
                    List<KeyValuePair<double, string>> labels = view.Axis.GetLabels();
                    // The widest label sets the room a Y label row needs, and for X axes half of
                    // it is kept at the left and right for labels centred on the plot borders.
                    float widest = labels.Count == 0 ? 0 : labels.Max(label => graphics.MeasureString(label.Value, font).Width);
                    foreach (LabelRow row in view.LabelRows())
                    {
                        // An axis without labels reserves no room for its label rows.
                        if (labels.Count == 0)
                        {
                            break;
                        }
                        // An X row towards Max lies above its line and takes room at the top,
                        // otherwise at the bottom; rows drawn at the axis line reserve this room
                        // too.
                        if (view.IsX)
                        {
                            widestX = Math.Max(widestX, widest);
                            if (row.TowardsMax)
                            {
                                top = Math.Max(top, labelHeight + TickLength + Gap);
                            }
                            else
                            {
                                bottom = Math.Max(bottom, labelHeight + TickLength + Gap);
                            }
                        }
                        else if (row.TowardsMax)
                        {
                            // Y rows take width on the right or left; a widest label of 20 px
                            // needs 20 + 4 + 2 × 4 = 32 px.
                            right = Math.Max(right, widest + TickLength + 2 * Gap);
                        }
                        else
                        {
                            left = Math.Max(left, widest + TickLength + 2 * Gap);
                        }
                    }
                    // Unit texts are counted even when the axis has no labels.
                    if (string.IsNullOrEmpty(view.Axis.UnitText))
                    {
                        continue;
                    }
                    if (view.IsX)
                    {
                        // A Floating X unit sits right of the plot and widens the right margin;
                        // one drawn just below the axis stays inside the plot and needs no room;
                        // any other position adds a line under the labels.
                        if (view.Axis.UnitTextPosition == UnitTextPlacement.Floating)
                        {
                            unitRight = true;
                            unitRightWidth = Math.Max(unitRightWidth, graphics.MeasureString(view.Axis.UnitText, font).Width);
                        }
                        else if (view.Axis.UnitTextPosition != UnitTextPlacement.ImmediatelyBelowAxis)
                        {
                            unitBelow = true;
                        }
                    }
                    else if (view.Axis.UnitTextPosition == UnitTextPlacement.Vertical)
                    {
                        // A Vertical Y unit is turned and drawn at the left edge; any other Y unit
                        // goes above the plot.
                        unitLeftTurned = true;
                    }
                    else
                    {
                        unitAbove = true;
                    }
                }
            }
            // Unit room is added once per side after the largest label row is known; a label width
            // of 32 plus a turned unit with line height 13 gives 32 + 13 + 4 = 49.
            left += unitLeftTurned ? lineHeight + Gap : 0;
            bottom += unitBelow ? lineHeight : 0;
            top += titleHeight + (unitAbove ? lineHeight + Gap : 0);
            // Half the widest X label plus Gap keeps a label centred on the right border inside
            // the control.
            right = Math.Max(right, widestX / 2 + Gap);
            right += unitRight ? unitRightWidth + Gap : 0;
            Padding custom = CustomMargin;
            // A side set to zero or more in CustomMargin wins; otherwise the computed room is
            // rounded up, kept at least half the widest X label on the left, half a line plus Gap
            // on top for a Y label centred on the top border, and Gap at the bottom; 49.2 on the
            // left gives 50.
            int marginLeft = custom.Left >= 0 ? custom.Left : (int)Math.Ceiling(Math.Max(left, Math.Max(widestX / 2, Gap)));
            int marginRight = custom.Right >= 0 ? custom.Right : (int)Math.Ceiling(right);
            int marginTop = custom.Top >= 0 ? custom.Top : (int)Math.Ceiling(Math.Max(top, lineHeight / 2 + Gap));
            int marginBottom = custom.Bottom >= 0 ? custom.Bottom : (int)Math.Ceiling(Math.Max(bottom, Gap));
            // The extra -1 keeps the right and bottom border lines, drawn at plot.Right and
            // plot.Bottom, inside the bounds.
            return new Rectangle(bounds.Left + marginLeft, bounds.Top + marginTop,
                bounds.Width - marginLeft - marginRight - 1, bounds.Height - marginTop - marginBottom - 1);
        }

        private static void DrawGrid(Graphics graphics, Rectangle plot, List<AxisView> axes)
        {
            foreach (AxisView view in axes)
            {
                foreach (GridLine line in view.Axis.GetGridLines())
                {
                    // Grid lines outside the axis range, or with a style GraphDrawing.IsInvisible
                    // reports as invisible, are skipped.
                    if (!view.Axis.Contains(line.Value) || GraphDrawing.IsInvisible(line.Style))
                    {
                        continue;
                    }
                    float place = view.Place(line.Value, plot);
                    using (Pen pen = GraphDrawing.CreatePen(GraphDrawing.GridColor(line.Style), line.Width, line.Style))
                    {
                        // X grid lines run vertically at the value's place, Y grid lines
                        // horizontally.
                        if (view.IsX)
                        {
                            graphics.DrawLine(pen, place, plot.Top, place, plot.Bottom);
                        }
                        else
                        {
                            graphics.DrawLine(pen, plot.Left, place, plot.Right, place);
                        }
                    }
                }
            }
        }

        private void DrawAxis(Graphics graphics, Rectangle bounds, Rectangle plot, AxisView view)
        {
            Axis axis = view.Axis;
            Font font = axis.NormalFont ?? Font;
            // Pixel across the plot where the axis line runs: a plot border or the floating
            // location.
            float line = view.LinePosition(plot);
            using (var pen = new Pen(Color.FromArgb(90, 90, 90)))
            using (var brush = new SolidBrush(ForeColor))
            {
                if (view.IsX)
                {
                    graphics.DrawLine(pen, plot.Left, line, plot.Right, line);
                }
                else
                {
                    graphics.DrawLine(pen, line, plot.Top, line, plot.Bottom);
                }
                List<KeyValuePair<double, string>> labels = axis.GetLabels();
                float lineHeight = graphics.MeasureString("0", font).Height;
                foreach (LabelRow row in view.LabelRows())
                {
                    // Border rows sit at the plot edge TowardsMax picks; the other rows follow the
                    // axis line, even when it floats inside the plot.
                    float at = row.AtBorder ? view.BorderPosition(plot, row.TowardsMax) : line;
                    foreach (KeyValuePair<double, string> label in labels)
                    {
                        // Labels outside Min to Max, with a tiny tolerance, are skipped.
                        if (!axis.Contains(label.Key))
                        {
                            continue;
                        }
                        float place = view.Place(label.Key, plot);
                        SizeF size = graphics.MeasureString(label.Value, font);
                        if (view.IsX)
                        {
                            // Screen Y grows downwards, so towards Max (the top) means minus: the
                            // tick goes up and the label sits above it, centred on the value.
                            float towards = row.TowardsMax ? -1 : 1;
                            graphics.DrawLine(pen, place, at, place, at + towards * TickLength);
                            float y = row.TowardsMax ? at - TickLength - size.Height : at + TickLength;
                            graphics.DrawString(label.Value, font, brush, place - size.Width / 2, y);
                        }
                        else
                        {
                            // For Y the Max side is the right: labels there start Gap / 2 past the
                            // tick, labels on the left end Gap / 2 before it.
                            float towards = row.TowardsMax ? 1 : -1;
                            graphics.DrawLine(pen, at, place, at + towards * TickLength, place);
                            float x = row.TowardsMax ? at + TickLength + Gap / 2 : at - TickLength - Gap / 2 - size.Width;
                            graphics.DrawString(label.Value, font, brush, x, place - size.Height / 2);
                        }
                    }
                }
                DrawUnitText(graphics, bounds, plot, view, line, lineHeight, brush);
            }
        }

        private void DrawUnitText(Graphics graphics, Rectangle bounds, Rectangle plot, AxisView view, float line, float lineHeight, Brush brush)
        {
            string text = view.Axis.UnitText;
            Font font = view.Axis.NormalFont ?? Font;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            SizeF size = graphics.MeasureString(text, font);
            if (view.IsX)
            {
                // One label line below the ticks under the axis line.
                float below = line + TickLength + lineHeight;
                switch (view.Axis.UnitTextPosition)
                {
                    // A Vertical X unit has no turned form and is drawn like UnderLabel, centred
                    // under the plot.
                    case UnitTextPlacement.UnderLabel:
                    case UnitTextPlacement.Vertical:
                        graphics.DrawString(text, font, brush, plot.Left + (plot.Width - size.Width) / 2, below);
                        break;
                    case UnitTextPlacement.Left:
                        graphics.DrawString(text, font, brush, plot.Left, below);
                        break;
                    case UnitTextPlacement.ImmediatelyBelowAxis:
                        // Right-aligned just above the line, inside the plot, which is why
                        // PlotArea reserves no room for it.
                        graphics.DrawString(text, font, brush, plot.Right - size.Width, line - size.Height - 1);
                        break;
                    case UnitTextPlacement.Floating:
                        // Right of the plot and vertically centred on the line, in the room
                        // PlotArea kept through unitRightWidth.
                        graphics.DrawString(text, font, brush, plot.Right + Gap, line - size.Height / 2);
                        break;
                    default:
                        graphics.DrawString(text, font, brush, plot.Right - size.Width, below);
                        break;
                }
                return;
            }
            switch (view.Axis.UnitTextPosition)
            {
                case UnitTextPlacement.Vertical:
                    GraphicsState state = graphics.Save();
                    // Moves the origin to the left edge at the plot's middle plus half the text
                    // width; after turning by -90 degrees the text reads bottom to top, centred on
                    // the plot height.
                    graphics.TranslateTransform(bounds.Left + 1, plot.Top + (plot.Height + size.Width) / 2);
                    graphics.RotateTransform(-90);
                    graphics.DrawString(text, font, brush, 0, 0);
                    graphics.Restore(state);
                    break;
                case UnitTextPlacement.Left:
                    graphics.DrawString(text, font, brush, line - size.Width, plot.Top - size.Height - Gap / 2);
                    break;
                case UnitTextPlacement.ImmediatelyBelowAxis:
                    graphics.DrawString(text, font, brush, line + TickLength, plot.Top);
                    break;
                default:
                    // An axis line in the right half gets its unit right-aligned to it, otherwise
                    // centred on it; the start is kept at or right of the left edge of the bounds.
                    float x = line > plot.Left + plot.Width / 2 ? line - size.Width : line - size.Width / 2;
                    graphics.DrawString(text, font, brush, Math.Max(x, bounds.Left), plot.Top - size.Height - Gap / 2);
                    break;
            }
        }

        private static void DrawCurves(Graphics graphics, Rectangle plot, Curve[] drawnCurves)
        {
            GraphicsState state = graphics.Save();
            // Clips to the plot plus one pixel, since Rectangle.Right and Bottom lie just outside
            // the rectangle yet values at Max land exactly there; intersecting keeps any clip the
            // caller set.
            graphics.SetClip(new Rectangle(plot.Left, plot.Top, plot.Width + 1, plot.Height + 1), CombineMode.Intersect);
            foreach (Curve curve in drawnCurves)
            {
                // Hidden curves and curves without a coordinate system are skipped.
                if (!curve.Hidden && curve.CoordinateSystem != null)
                {
                    curve.Draw(graphics, plot);
                }
            }
            // Restores the clip, so the markers drawn afterwards may reach over the plot border.
            graphics.Restore(state);
        }

        private void DrawMarkers(Graphics graphics, Rectangle plot, Marker[] drawnMarkers)
        {
            foreach (Marker marker in drawnMarkers)
            {
                if (marker.Hidden || marker.CoordinateSystem == null)
                {
                    continue;
                }
                XYPoint position = marker.Position;
                // Markers are placed through the rectangle of this layout and drawn without
                // clipping.
                PointF place = marker.CoordinateSystem.ToScreen(position.X, position.Y, plot);
                // Positions GraphDrawing.IsValid rejects are not drawn; markers get the control's
                // font as their default.
                if (GraphDrawing.IsValid(place))
                {
                    marker.Draw(graphics, place, Font);
                }
            }
        }

        /// <summary>
        /// A curve with the order it was added with.
        /// </summary>
        private sealed class CurveEntry
        {
            internal CurveEntry(double order, int sequence, Curve curve)
            {
                Order = order;
                Sequence = sequence;
                Curve = curve;
            }

            internal double Order { get; }

            /// <summary>
            /// Number from addCount, ordering curves of equal Order by when they were added.
            /// </summary>
            internal int Sequence { get; }

            internal Curve Curve { get; }
        }

        /// <summary>
        /// Where a row of labels of an axis goes: at the axis line or at a plot border, and to which side.
        /// </summary>
        private struct LabelRow
        {
            /// <summary>
            /// False places the row at the axis line instead of a plot border.
            /// </summary>
            internal bool AtBorder;
            /// <summary>
            /// True puts the labels on the axis's Max side: above an X line, right of a Y line.
            /// </summary>
            internal bool TowardsMax;
        }

        /// <summary>
        /// An axis of a coordinate system seen as X or Y axis of the plot.
        /// </summary>
        private sealed class AxisView
        {
            internal AxisView(CoordinateSystem system, bool isX)
            {
                System = system;
                IsX = isX;
            }

            internal CoordinateSystem System { get; }

            internal bool IsX { get; }

            internal Axis Axis
            {
                get { return IsX ? System.XAxis : System.YAxis; }
            }

            private Axis Other
            {
                // The axis across this one, whose scale places a floating axis line.
                get { return IsX ? System.YAxis : System.XAxis; }
            }

            /// <summary>
            /// The pixel along the plot where a value of this axis lies.
            /// </summary>
            internal float Place(double value, Rectangle plot)
            {
                // With Y from 0 to 100 on a plot with Bottom 210 and Height 200, value 25 gives
                // fraction 0.25 and pixel 210 - 50 = 160, as screen Y grows downwards.
                double fraction = Axis.ToFraction(value);
                return IsX ? (float)(plot.Left + fraction * plot.Width) : (float)(plot.Bottom - fraction * plot.Height);
            }

            /// <summary>
            /// The pixel across the plot where the axis line is drawn.
            /// </summary>
            internal float LinePosition(Rectangle plot)
            {
                Placement placement = Axis.AxisPlacement;
                // A floating axis sits where FloatingAxisLocation falls on the other axis, clamped
                // to the plot; NaN passes through Math.Max and Math.Min and so is caught after
                // them, falling back to the min border.
                if ((placement & Placement.FLOATING) != 0)
                {
                    double fraction = Math.Max(0, Math.Min(1, Other.ToFraction(Axis.FloatingAxisLocation)));
                    if (double.IsNaN(fraction))
                    {
                        fraction = 0;
                    }
                    return IsX ? (float)(plot.Bottom - fraction * plot.Height) : (float)(plot.Left + fraction * plot.Width);
                }
                // A non-floating axis lies on the max border only when AtMaxBorder holds,
                // otherwise on the min border.
                return BorderPosition(plot, AtMaxBorder);
            }

            /// <summary>
            /// The pixel across the plot of its min or max border.
            /// </summary>
            internal float BorderPosition(Rectangle plot, bool max)
            {
                if (IsX)
                {
                    return max ? plot.Top : plot.Bottom;
                }
                return max ? plot.Right : plot.Left;
            }

            private bool AtMaxBorder
            {
                get
                {
                    Placement placement = Axis.AxisPlacement;
                    // Max alone means the max border; Min, both bits or neither mean the min
                    // border.
                    return (placement & Placement.Max) != 0 && (placement & Placement.Min) == 0;
                }
            }

            /// <summary>
            /// The rows of labels: outside the plot borders TextPlacementSide names, else at the axis line
            /// on the side(s) TextPlacement names (away from the plot by default, towards it for Inside).
            /// </summary>
            internal IEnumerable<LabelRow> LabelRows()
            {
                // Only the Min and Max bits of TextPlacementSide count here.
                Placement side = Axis.TextPlacementSide & Placement.Both;
                bool floating = (Axis.AxisPlacement & Placement.FLOATING) != 0;
                // Both sides named: a row at each plot border, whatever the axis placement.
                if (side == Placement.Both)
                {
                    yield return new LabelRow { AtBorder = true, TowardsMax = false };
                    yield return new LabelRow { AtBorder = true, TowardsMax = true };
                    yield break;
                }
                // A single named side is used as a border row unless a non-floating axis already
                // sits on that border; then the rows below place labels at the line, which is that
                // same border.
                if (side == Placement.Max && (floating || !AtMaxBorder))
                {
                    yield return new LabelRow { AtBorder = true, TowardsMax = true };
                    yield break;
                }
                if (side == Placement.Min && (floating || AtMaxBorder))
                {
                    yield return new LabelRow { AtBorder = true, TowardsMax = false };
                    yield break;
                }
                Placement text = Axis.TextPlacement;
                Placement sides = text & Placement.Both;
                // Inside turns labels into the plot: towards Max for a floating axis or one at the
                // min border, towards Min for one at the max border.
                if ((text & Placement.Inside) != 0)
                {
                    yield return new LabelRow { TowardsMax = floating || !AtMaxBorder };
                }
                else if (sides == Placement.Both)
                {
                    yield return new LabelRow { TowardsMax = false };
                    yield return new LabelRow { TowardsMax = true };
                }
                else if (sides != 0)
                {
                    // One named side of TextPlacement gives one row on that side.
                    yield return new LabelRow { TowardsMax = sides == Placement.Max };
                }
                else
                {
                    // No side named: labels go towards the border the axis line sits on, so away
                    // from the plot for an axis on a border.
                    yield return new LabelRow { TowardsMax = AtMaxBorder };
                }
            }
        }
    }
}
