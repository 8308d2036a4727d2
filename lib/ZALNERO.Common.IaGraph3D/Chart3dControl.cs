/*
 * Draws a 3D chart by projecting three axes and a list of curves into a cube. Each change, such as
 * adding a curve, turning on the grid, setting the legend or changing the view, goes through
 * Redraw. Redraw asks for a repaint unless SuspendUpdate holds drawing back, and it passes the
 * request to the UI thread when needed. OnPaint renders into a new bitmap through Render, which
 * builds a Projection from the spin, tilt and zoom and then draws the grid, the frame, the
 * surfaces, the other curves, the labels and the legend, in that order. SetViewingMode moves spin,
 * tilt and zoom from the current view to the target one timer tick at a time and raises
 * RotationDone at the end. Mouse drags and the wheel set the view at once and stop any animation.
 * Each SuspendUpdate needs a matching ResumeUpdate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// A 3D chart control: draws its surfaces and lines in a cube with three labelled axes, seen from a
    /// viewing mode (spin about the upright axis, tilt and zoom). Changing the mode turns the view in
    /// animation steps and raises RotationDone at the end; the mouse turns (drag) and zooms (wheel) the view.
    /// </summary>
    public class Chart3dControl : UserControl
    {
        /// <summary>
        /// MinZoom and MaxZoom limit only the wheel; ApplyView and the four-argument SetViewingMode
        /// take any zoom.
        /// </summary>
        private const double MinZoom = 0.3;
        private const double MaxZoom = 5;
        /// <summary>
        /// The fewest pixels an axis must span on screen before its labels are drawn.
        /// </summary>
        private const double MinLabelledAxisLength = 30;

        /// <summary>
        /// Guarded by a lock because Redraw may be called from other threads; Render draws from a
        /// copy of this list.
        /// </summary>
        private readonly List<Curve3D> curves = new List<Curve3D>();
        private readonly Timer animationTimer;
        /// <summary>
        /// The view state: spin and tilt in degrees and zoom as a factor on the projection scale.
        /// </summary>
        private ViewingMode viewingMode = ViewingMode.Caricature;
        private double spinAngle;
        private double flipAngle;
        private double zoomValue = 1;
        /// <summary>
        /// At the 15 ms timer interval, 20 steps take about 300 ms.
        /// </summary>
        private int animationSteps = 20;
        private int animationStep;
        /// <summary>
        /// Both arrays hold spin, tilt and zoom in that order, matching ApplyView.
        /// </summary>
        private double[] animationStart;
        private double[] animationTarget;
        /// <summary>
        /// A nesting count, so suspends can be stacked.
        /// </summary>
        private int suspendCount;
        /// <summary>
        /// The last rendered picture, owned by the control; it is disposed when it is replaced and
        /// in Dispose.
        /// </summary>
        private Bitmap lastImage;
        /// <summary>
        /// Null unless a left-button drag is in progress.
        /// </summary>
        private Point? dragStart;
        private bool showGridLines;
        /// <summary>
        /// Null until LegendBarSetup is called; once set, Render keeps a 70 px strip free for it.
        /// </summary>
        private LegendBar legend;

        public Chart3dControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            XAxis = new Axis3D();
            YAxis = new Axis3D();
            ZAxis = new Axis3D();
            // Caristature is not one of the cases in PresetAngles, so the start view is the
            // default -35 degrees spin and 28 degrees tilt.
            double[] angles = PresetAngles(viewingMode);
            spinAngle = angles[0];
            flipAngle = angles[1];
            // A Windows Forms timer, so ticks run on the UI thread and change the view there.
            animationTimer = new Timer { Interval = 15 };
            animationTimer.Tick += AnimationTimerTick;
        }

        /// <summary>
        /// Raised when the view has turned to the mode last set.
        /// </summary>
        public event Action RotationDone;

        public Axis3D XAxis { get; }

        public Axis3D YAxis { get; }

        public Axis3D ZAxis { get; }

        public void AddCurve(Curve3D curve)
        {
            if (curve == null)
            {
                return;
            }
            lock (curves)
            {
                // A curve that is already in the list is not added twice, but it is still parented
                // and redrawn.
                if (!curves.Contains(curve))
                {
                    curves.Add(curve);
                }
            }
            // Parent lets SurfaceCurve.TriggerDataSetupUpdate reach Redraw.
            curve.Parent = this;
            Redraw();
        }

        public void RemoveCurve(Curve3D curve)
        {
            lock (curves)
            {
                // A null curve or one not in the list leaves the list as it is, and the chart is
                // still redrawn.
                curves.Remove(curve);
            }
            Redraw();
        }

        /// <summary>
        /// Sets the colours a surface's heights run through, from ZAxis Min to Max.
        /// </summary>
        public void SetColorMapping(Color[] colors, SurfaceCurve curve)
        {
            if (curve == null || colors == null || colors.Length == 0)
            {
                return;
            }
            // The array is cloned, so later changes to the caller's array don't change the ramp.
            curve.Colors = (Color[])colors.Clone();
            Redraw();
        }

        /// <summary>
        /// Whether grid lines are drawn on the floor and back walls of the cube at the labels.
        /// </summary>
        public void GridLines(bool show)
        {
            showGridLines = show;
            Redraw();
        }

        /// <summary>
        /// Shows a colour bar beside the cube with labels from min to max in steps, each followed by the unit
        /// (100, 0, 20, "%" labels 0% to 100% by 20).
        /// </summary>
        public void LegendBarSetup(double max, double min, double step, string unit)
        {
            // Each call replaces the legend; a null unit becomes an empty suffix.
            legend = new LegendBar(max, min, step, unit ?? string.Empty);
            Redraw();
        }

        /// <summary>
        /// The number of steps a change of viewing mode is animated in; 0 turns the view at once.
        /// </summary>
        public void SetAnimationSteps(int steps)
        {
            // Negative counts are treated as 0, the immediate path.
            animationSteps = Math.Max(0, steps);
        }

        /// <summary>
        /// Turns the view to a viewing mode, keeping the zoom, and raises RotationDone when it is there.
        /// </summary>
        public void SetViewingMode(ViewingMode mode)
        {
            viewingMode = mode;
            double[] angles = PresetAngles(mode);
            // The zoom stays at its current value; only the angles come from the mode.
            animationTarget = new[] { angles[0], angles[1], zoomValue };
            if (animationSteps == 0)
            {
                // Stopping the timer keeps a running animation from overwriting the view that is
                // set here.
                animationTimer.Stop();
                ApplyView(animationTarget);
                OnRotationDone();
                return;
            }
            // The animation starts from wherever the view is now, so a mode change during an
            // animation or after a drag continues from that point. Spin is interpolated without
            // wrapping: after drags have left spin at 400, animating to -35 turns through 435
            // degrees.
            animationStart = new[] { spinAngle, flipAngle, zoomValue };
            animationStep = 0;
            animationTimer.Start();
        }

        /// <summary>
        /// Sets the view at once to a viewing mode with its own spin and tilt angles (degrees) and zoom.
        /// </summary>
        public void SetViewingMode(ViewingMode mode, double spin, double flip, double zoom)
        {
            // No animation runs and RotationDone is not raised on this path.
            animationTimer.Stop();
            viewingMode = mode;
            ApplyView(new[] { spin, flip, zoom });
        }

        /// <summary>
        /// The current viewing mode, spin and tilt angles (degrees) and zoom.
        /// </summary>
        public void GetViewingMode(out ViewingMode mode, out double spin, out double flip, out double zoom)
        {
            mode = viewingMode;
            spin = spinAngle;
            flip = flipAngle;
            zoom = zoomValue;
        }

        /// <summary>
        /// Holds back drawing (the last picture stays) until ResumeUpdate, while data is changed.
        /// </summary>
        public void SuspendUpdate()
        {
            suspendCount++;
        }

        public void ResumeUpdate()
        {
            // The count never goes below 0. Redraw still returns early until the outermost resume.
            suspendCount = Math.Max(0, suspendCount - 1);
            Redraw();
        }

        /// <summary>
        /// The chart drawn at its size on white, for a printout.
        /// </summary>
        public Bitmap Print()
        {
            // Bitmap needs a positive size, so a collapsed control gives a 1 by 1 image.
            var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // Render is called directly, so Print draws even while updates are suspended.
                Render(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            }
            return bitmap;
        }

        /// <summary>
        /// Asks for the chart to be drawn anew unless drawing is held back; may be called from any thread.
        /// </summary>
        internal void Redraw()
        {
            if (suspendCount > 0 || IsDisposed)
            {
                return;
            }
            // Invalidate must run on the UI thread. Without a window handle BeginInvoke can't be
            // used, so the request is dropped.
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(Invalidate));
                }
                return;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // While updates are suspended the last picture is reused. If none has been drawn yet,
            // the chart is rendered normally.
            if (suspendCount > 0 && lastImage != null)
            {
                e.Graphics.DrawImageUnscaled(lastImage, 0, 0);
                return;
            }
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            // Rendering goes into a bitmap of its own so that it can be kept as lastImage.
            Bitmap image = new Bitmap(Width, Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                Render(graphics, ClientRectangle);
            }
            e.Graphics.DrawImageUnscaled(image, 0, 0);
            // The old picture is disposed only after the new one has been drawn.
            if (lastImage != null)
            {
                lastImage.Dispose();
            }
            lastImage = image;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                dragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart == null)
            {
                return;
            }
            animationTimer.Stop();
            // 0.5 degrees per pixel: a drag 40 px to the right adds 20 degrees of spin. dragStart
            // moves with each event, so each step adds only the latest movement.
            double spin = spinAngle + (e.X - dragStart.Value.X) * 0.5;
            // Tilt is clamped to -90 through 90 degrees; spin is left unbounded.
            double flip = Math.Max(-90, Math.Min(90, flipAngle + (e.Y - dragStart.Value.Y) * 0.5));
            dragStart = e.Location;
            ApplyView(new[] { spin, flip, zoomValue });
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragStart = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each 120-unit wheel notch multiplies the zoom by 1.1. Two notches towards the user
            // (-240) divide it by 1.21. The result is clamped to 0.3 through 5.
            double zoom = zoomValue * Math.Pow(1.1, e.Delta / 120.0);
            ApplyView(new[] { spinAngle, flipAngle, Math.Max(MinZoom, Math.Min(MaxZoom, zoom)) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped first, so no tick can run on a disposed control.
                animationTimer.Stop();
                animationTimer.Dispose();
                if (lastImage != null)
                {
                    lastImage.Dispose();
                    lastImage = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Spin and tilt angles (degrees) of each viewing mode: the slanted 3D view, the absorbance view
        /// along the pressure axis (Flipped), the pressure view along the frequency axis and the view from above.
        /// </summary>
        private static double[] PresetAngles(ViewingMode mode)
        {
            // Flipped (0, 0) looks along the Y axis, Pressure (90, 0) looks along the X axis,
            // FrontView (0, 90) looks from above, and any other mode gets the slanted view.
            switch (mode)
            {
                case ViewingMode.Flipped:
                    return new double[] { 0, 0 };
                case ViewingMode.Pressure:
                    return new double[] { 90, 0 };
                case ViewingMode.FrontView:
                    return new double[] { 0, 90 };
                default:
                    return new double[] { -35, 28 };
            }
        }

        private void ApplyView(double[] view)
        {
            // No clamping happens here; callers limit tilt and zoom where needed.
            spinAngle = view[0];
            flipAngle = view[1];
            zoomValue = view[2];
            Redraw();
        }

        private void AnimationTimerTick(object sender, EventArgs e)
        {
            animationStep++;
            // share is the fraction of the way done, capped at 1. Math.Max guards against division
            // by zero if the step count is set to 0 during an animation. With 20 steps, tick 5
            // gives 0.25, so a spin from -35 to 90 stands at -35 + 125 * 0.25 = -3.75.
            double share = Math.Min(1, animationStep / (double)Math.Max(1, animationSteps));
            var view = new double[3];
            for (int k = 0; k < 3; k++)
            {
                view[k] = animationStart[k] + (animationTarget[k] - animationStart[k]) * share;
            }
            ApplyView(view);
            // The last tick lands exactly on the target before RotationDone is raised.
            if (share >= 1)
            {
                animationTimer.Stop();
                OnRotationDone();
            }
        }

        private void OnRotationDone()
        {
            // The handler is copied first, so one removed between the check and the call is still
            // safe to invoke.
            Action handler = RotationDone;
            if (handler != null)
            {
                handler();
            }
        }

        private void Render(Graphics graphics, Rectangle bounds)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Without a legend the cube uses the full width.
            var area = new RectangleF(bounds.Left, bounds.Top, bounds.Width - (legend != null ? 70 : 0), bounds.Height);
            var projection = new Projection(XAxis, YAxis, ZAxis, spinAngle, flipAngle, zoomValue, area);
            Curve3D[] drawn;
            lock (curves)
            {
                // Drawing happens from the copy, outside the lock.
                drawn = curves.ToArray();
            }
            // The grid goes first so that the frame, curves and labels are drawn over it.
            if (showGridLines)
            {
                DrawGrid(graphics, projection);
            }
            DrawFrame(graphics, projection);
            // Surfaces are drawn before all other curves, so lines such as grid curves stay on
            // top. Each group keeps the order in which it was added.
            foreach (Curve3D curve in drawn.OfType<SurfaceCurve>().Concat(drawn.Where(curve => !(curve is SurfaceCurve))))
            {
                if (curve.Visible)
                {
                    curve.Draw(graphics, projection);
                }
            }
            DrawLabels(graphics, projection);
            if (legend != null)
            {
                // The legend takes the colour ramp of the first surface; with no surface it draws
                // nothing.
                legend.Draw(graphics, new RectangleF(area.Right, bounds.Top, 70, bounds.Height), drawn.OfType<SurfaceCurve>().FirstOrDefault(), Font, ForeColor);
            }
        }

        private static void DrawFrame(Graphics graphics, Projection projection)
        {
            // The cube spans -0.5 to 0.5 across and -0.3 to 0.3 upright, since HeightRatio is 0.6.
            double low = -Projection.HeightRatio / 2;
            double high = Projection.HeightRatio / 2;
            var floor = new[]
            {
                new Projection.Vector(-0.5, -0.5, low), new Projection.Vector(0.5, -0.5, low),
                new Projection.Vector(0.5, 0.5, low), new Projection.Vector(-0.5, 0.5, low),
            };
            using (var pen = new Pen(Color.FromArgb(90, 90, 90)))
            {
                // The floor outline and the one upright edge at x -0.5, y 0.5.
                graphics.DrawPolygon(pen, floor.Select(projection.Screen).ToArray());
                graphics.DrawLine(pen, projection.Screen(new Projection.Vector(-0.5, 0.5, low)), projection.Screen(new Projection.Vector(-0.5, 0.5, high)));
            }
        }

        private void DrawGrid(Graphics graphics, Projection projection)
        {
            double low = -Projection.HeightRatio / 2;
            double high = Projection.HeightRatio / 2;
            using (var pen = new Pen(Color.FromArgb(200, 200, 200)))
            {
                foreach (KeyValuePair<double, string> label in XAxis.GetLabels())
                {
                    // An axis value is mapped to its fraction of the axis, then shifted so 0.5
                    // lands on the cube centre.
                    double u = XAxis.ToFraction(label.Key) - 0.5;
                    Line(graphics, pen, projection, new Projection.Vector(u, -0.5, low), new Projection.Vector(u, 0.5, low));
                }
                foreach (KeyValuePair<double, string> label in YAxis.GetLabels())
                {
                    double v = YAxis.ToFraction(label.Key) - 0.5;
                    Line(graphics, pen, projection, new Projection.Vector(-0.5, v, low), new Projection.Vector(0.5, v, low));
                }
                foreach (KeyValuePair<double, string> label in ZAxis.GetLabels())
                {
                    // Z fractions are scaled by HeightRatio: a fraction of 1 gives 0.3, the top of
                    // the cube.
                    double w = (ZAxis.ToFraction(label.Key) - 0.5) * Projection.HeightRatio;
                    // Each Z label gets a line on the back wall (y 0.5) and one on the side wall
                    // (x -0.5).
                    Line(graphics, pen, projection, new Projection.Vector(-0.5, 0.5, w), new Projection.Vector(0.5, 0.5, w));
                    Line(graphics, pen, projection, new Projection.Vector(-0.5, -0.5, w), new Projection.Vector(-0.5, 0.5, w));
                }
                // These outer upright edges of the two walls complete the grid box.
                Line(graphics, pen, projection, new Projection.Vector(0.5, 0.5, low), new Projection.Vector(0.5, 0.5, high));
                Line(graphics, pen, projection, new Projection.Vector(-0.5, -0.5, low), new Projection.Vector(-0.5, -0.5, high));
            }
        }

        private void DrawLabels(Graphics graphics, Projection projection)
        {
            double low = -Projection.HeightRatio / 2;
            using (var brush = new SolidBrush(ForeColor))
            {
                // Labels sit just outside the floor edge, at 0.58 from the centre; the unit text
                // sits further out, at 0.72.
                DrawAxisLabels(graphics, brush, projection, XAxis, value => new Projection.Vector(XAxis.ToFraction(value) - 0.5, -0.58, low),
                    new Projection.Vector(0, -0.72, low));
                DrawAxisLabels(graphics, brush, projection, YAxis, value => new Projection.Vector(0.58, YAxis.ToFraction(value) - 0.5, low),
                    new Projection.Vector(0.72, 0, low));
                // Z labels stand beside the upright edge, and the Z unit sits just above the top
                // of the cube.
                DrawAxisLabels(graphics, brush, projection, ZAxis, value => new Projection.Vector(-0.55, 0.5, (ZAxis.ToFraction(value) - 0.5) * Projection.HeightRatio),
                    new Projection.Vector(-0.55, 0.5, Projection.HeightRatio / 2 + 0.08));
            }
        }

        private void DrawAxisLabels(Graphics graphics, Brush brush, Projection projection, Axis3D axis, Func<double, Projection.Vector> place, Projection.Vector unitPlace)
        {
            // Measuring the projected span finds axes that point at the viewer. In Flipped (spin
            // 0, tilt 0) the Y axis projects to a single point, so its span of 0 px is under 30
            // and it gets no labels.
            PointF start = projection.Screen(place(axis.Min));
            PointF end = projection.Screen(place(axis.Max));
            double length = Math.Sqrt((end.X - start.X) * (end.X - start.X) + (end.Y - start.Y) * (end.Y - start.Y));
            if (double.IsNaN(length) || length < MinLabelledAxisLength)
            {
                // The axis points at the viewer; its labels would fall on one spot.
                return;
            }
            // An offset in cube units added to each label position; three entries, for X, Y and Z.
            double[] offset = axis.LabelOffset;
            foreach (KeyValuePair<double, string> label in axis.GetLabels())
            {
                Projection.Vector cube = place(label.Key);
                // Labels whose position is NaN or infinite are skipped.
                if (!cube.IsValid)
                {
                    continue;
                }
                PointF point = projection.Screen(new Projection.Vector(cube.X + offset[0], cube.Y + offset[1], cube.Z + offset[2]));
                if (axis != ZAxis)
                {
                    // Floor labels hang below their place, clear of the floor edge.
                    point.Y += Font.Height / 2f;
                }
                DrawCentered(graphics, label.Value, brush, point);
            }
            if (!string.IsNullOrEmpty(axis.UnitText))
            {
                PointF point = projection.Screen(unitPlace);
                if (axis != ZAxis)
                {
                    // A floor axis writes its unit a line below its labels.
                    point.Y += Font.Height * 1.5f;
                }
                DrawCentered(graphics, axis.UnitText, brush, point);
            }
        }

        /// <summary>
        /// Centres the text on the point in both directions, using the control's font.
        /// </summary>
        private void DrawCentered(Graphics graphics, string text, Brush brush, PointF point)
        {
            SizeF size = graphics.MeasureString(text, Font);
            graphics.DrawString(text, Font, brush, point.X - size.Width / 2, point.Y - size.Height / 2);
        }

        private static void Line(Graphics graphics, Pen pen, Projection projection, Projection.Vector from, Projection.Vector to)
        {
            // A line is drawn only when both ends are finite.
            if (from.IsValid && to.IsValid)
            {
                graphics.DrawLine(pen, projection.Screen(from), projection.Screen(to));
            }
        }

        /// <summary>
        /// The colour bar beside the cube with its labels.
        /// </summary>
        private sealed class LegendBar
        {
            private readonly double max;
            private readonly double min;
            private readonly double step;
            private readonly string unit;

            internal LegendBar(double max, double min, double step, string unit)
            {
                this.max = max;
                this.min = min;
                this.step = step;
                this.unit = unit;
            }

            internal void Draw(Graphics graphics, RectangleF area, SurfaceCurve surface, Font font, Color textColor)
            {
                // Nothing is drawn without a surface or with a zero range; the latter also keeps
                // the division at 529 from dividing by zero.
                if (surface == null || max == min)
                {
                    return;
                }
                // The bar is 14 px wide, 8 px in from the strip's edge, and covers the middle 60%
                // of its height.
                var bar = new RectangleF(area.Left + 8, area.Top + area.Height * 0.2f, 14, area.Height * 0.6f);
                for (int y = 0; y < (int)bar.Height; y++)
                {
                    // The top row takes share 1, the ramp's last colour; lower rows move towards
                    // share 0.
                    double share = 1 - y / (double)bar.Height;
                    using (var pen = new Pen(surface.ColorAt(share)))
                    {
                        graphics.DrawLine(pen, bar.Left, bar.Top + y, bar.Right, bar.Top + y);
                    }
                }
                using (var frame = new Pen(Color.FromArgb(90, 90, 90)))
                using (var brush = new SolidBrush(textColor))
                {
                    graphics.DrawRectangle(frame, bar.X, bar.Y, bar.Width, bar.Height);
                    double low = Math.Min(min, max);
                    double high = Math.Max(min, max);
                    // A step of 0 or less gives just two labels: the low and high ends.
                    double increment = step > 0 ? step : high - low;
                    // The tolerance of a thousandth of a step keeps the top label despite
                    // rounding: 0 to 1 by 0.1 still reaches 1.
                    for (double value = low; value <= high + increment / 1000; value += increment)
                    {
                        // The value is placed by its share of max - min from the bottom of the
                        // bar: with min 0 and max 100, a value of 20 sits 20% up.
                        float y = (float)(bar.Bottom - (value - min) / (max - min) * bar.Height);
                        // Up to two decimals, in the current culture, followed by the unit.
                        string text = value.ToString("0.##", CultureInfo.CurrentCulture) + unit;
                        SizeF size = graphics.MeasureString(text, font);
                        graphics.DrawString(text, font, brush, bar.Right + 3, y - size.Height / 2);
                    }
                }
            }
        }
    }
}
