/*
 * Draws one ear's TE band levels as bars on a WinForms control, with the norm data range, an
 * overlay test, the running counts and the screening result. Callers on any thread store the shown
 * test, overlay, running counts and end state under one lock and then call UpdateUI, which posts
 * Invalidate to the UI thread. OnPaint takes a snapshot of that state under the same lock and
 * draws from it without holding the lock. The title and result are drawn first, then the axis, the
 * bands and the counts. Every level is mapped onto a fixed -10 to 30 dB SPL scale by ToY, which
 * clips values outside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using TestStatus = ZALNERO.TEOAE.TECommon.TestStatus;

namespace ZALNERO.TEOAE.TETestUIPrint.UI
{
    /// <summary>
    /// The band bars of one ear: per band of the shown settings the TE level (in the ear's colour)
    /// over the noise level (grey) in dB SPL, the SNR above the bar, a tick for a band that passes,
    /// the norm data range, an overlaid earlier test, the running counts below, and the screening
    /// result once the test has ended. Data may arrive from any thread.
    /// </summary>
    public class EchoFFTBarView : UserControl
    {
        /// <summary>
        /// Bottom of the fixed Y scale; ToY clips lower levels to it, and a norm area with no lower
        /// limit reaches down to it.
        /// </summary>
        private const double LevelMin = -10.0;

        /// <summary>
        /// Top of the fixed Y scale; with LevelMin and the 10 dB axis step this gives five
        /// gridlines: -10, 0, 10, 20 and 30.
        /// </summary>
        private const double LevelMax = 30.0;

        /// <summary>
        /// Guards test, overlayTest, runningData, testStatus and ended, which are written from
        /// caller threads and read by the paint.
        /// </summary>
        private readonly object lockObject = new object();

        private TETest test;

        private TETest overlayTest;

        private RunningData runningData;

        private TestStatus testStatus = TestStatus.Ended;

        /// <summary>
        /// True once the shown ear's test has finished; only then may GetShownResult fall back to
        /// the test's own result.
        /// </summary>
        private bool ended;

        private ITENormDataCollection normData;

        private EarSide earSide;

        public EchoFFTBarView()
        {
            // All drawing happens in OnPaint, so double buffering with user paint avoids flicker;
            // ResizeRedraw is needed because the plot rectangle is derived from Width and Height.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            Title = string.Empty;
            // Starts with settings whose line list DrawBands checks; while it has no lines, the
            // shown test's own settings are drawn instead.
            TestSettings = new TestSettings(false);
        }

        /// <summary>
        /// The ear whose bars are drawn, in its colour (right red, left blue).
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                // Repaints because the colour, the ear taken from each test and the result all
                // depend on the side.
                UpdateUI();
            }
        }

        public string Title { get; set; }

        /// <summary>
        /// The settings whose bands are drawn.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TestSettings TestSettings { get; set; }

        public EchoViewType ViewType { get; set; }

        /// <summary>
        /// Whether the ear's test starts without waiting for a good probe fit; shown under the title.
        /// </summary>
        public bool ForcedStart { get; set; }

        public bool HasNormDataLicense { get; set; }

        public NormCategory NormCategory { get; set; }

        public NormDataSettings LowerNormDataLimit { get; set; }

        public NormDataSettings UpperNormDataLimit { get; set; }

        [DefaultValue(ScreenerStatus.NotAvailable)]
        public ScreenerStatus ScreenerStatus { get; set; }

        /// <summary>
        /// Draws the test as it stands while it runs (or as stored).
        /// </summary>
        public void UpdateRunningTest(TETest runningTest, TestStatus status, bool isHistoric, bool extend)
        {
            // Takes the same path as UpdateTest, so a running test and a stored one are handled
            // alike.
            SetTest(runningTest, status, isHistoric);
        }

        /// <summary>
        /// Draws the test of another index or session.
        /// </summary>
        public void UpdateTest(TETest shownTest, TestStatus status, bool isHistoric)
        {
            SetTest(shownTest, status, isHistoric);
        }

        /// <summary>
        /// Shows the counts of the running test, when it measures this view's ear.
        /// </summary>
        public void OnRunningData(RunningData data)
        {
            lock (lockObject)
            {
                runningData = data;
                // Marks the test as running and clears the end flag, so a result from the test
                // itself is not shown until EndTest or SetTest sets it again.
                testStatus = TestStatus.Running;
                ended = false;
            }

            UpdateUI();
        }

        /// <summary>
        /// The test of the ear has ended: its result is shown.
        /// </summary>
        public void EndTest(EarSide side, TestStatus status)
        {
            // End events for the other ear are ignored, so two views can share one event source.
            if (side != earSide)
            {
                return;
            }

            lock (lockObject)
            {
                testStatus = status;
                ended = true;
            }

            UpdateUI();
        }

        /// <summary>
        /// Draws the bars of an earlier test over the current ones; none for null.
        /// </summary>
        public void UpdateOverlay(TETest overlay)
        {
            lock (lockObject)
            {
                // Stores what Copy returns rather than the caller's object; a null overlay clears
                // it through the null-conditional.
                overlayTest = overlay?.Copy;
            }

            UpdateUI();
        }

        /// <summary>
        /// Drops the test shown (and, when asked, the running counts and result).
        /// </summary>
        public void Clear(bool clearAll)
        {
            lock (lockObject)
            {
                test = null;
                // Without clearAll only the shown test is dropped; the running counts, end flag
                // and overlay stay on screen.
                if (clearAll)
                {
                    runningData = null;
                    ended = false;
                    overlayTest = null;
                }
            }

            UpdateUI();
        }

        public void SetNormData(ITENormDataCollection collection)
        {
            normData = collection;
            // The new collection is read by DrawNormRange on the next paint.
            UpdateUI();
        }

        /// <summary>
        /// Draws the view anew; may be called from any thread.
        /// </summary>
        public void UpdateUI()
        {
            // A disposed control has no handle to invalidate, so the call is dropped.
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                // Before the handle exists BeginInvoke cannot be used; the first paint will read
                // the current state anyway. BeginInvoke does not block the calling thread.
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
            TETest shown;
            TETest overlay;
            RunningData data;
            bool isEnded;
            // Snapshot the shared fields so one paint sees a consistent state while the lock is
            // held only briefly.
            lock (lockObject)
            {
                shown = test;
                overlay = overlayTest;
                data = runningData;
                isEnded = ended;
            }

            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Any side other than Left gets the red colour.
            Color earColor = earSide == EarSide.Left ? Color.FromArgb(0, 89, 157) : Color.FromArgb(174, 27, 27);
            using (var titleFont = new Font(Font.FontFamily, 12F))
            using (var smallFont = new Font(Font.FontFamily, 8F))
            using (var titleBrush = new SolidBrush(earColor))
            using (var textBrush = new SolidBrush(ForeColor))
            {
                float top = 4;
                graphics.DrawString(Title, titleFont, titleBrush, 6, top);
                if (ForcedStart)
                {
                    graphics.DrawString(TECommon.Properties.Resources.ForcedStart, smallFont, textBrush, 6, top + titleFont.Height);
                }

                DrawScreenerResult(graphics, shown, isEnded);
                // The left inset of 40 px leaves room for the axis labels, and the top sits below
                // the title and the forced-start line. The height reserves room for the frequency
                // labels, the kHz label and two count lines. Example: Width 300 gives a plot 248
                // px wide.
                var plot = new Rectangle(40, (int)top + titleFont.Height + smallFont.Height + 8, Math.Max(0, Width - 52), Math.Max(0, Height - titleFont.Height - 4 * smallFont.Height - 40));
                // When the plot is too small, the axis, bars and counts are skipped, but the title
                // and result are already drawn.
                if (plot.Width < 10 || plot.Height < 10)
                {
                    return;
                }

                DrawAxis(graphics, plot, smallFont, textBrush);
                DrawBands(graphics, plot, shown, overlay, earColor, smallFont, textBrush);
                // The counts start two small-font lines below the plot, clear of the frequency
                // labels and the kHz caption.
                DrawCounts(graphics, new PointF(6, plot.Bottom + 2 * smallFont.Height + 4), shown, data, smallFont, textBrush);
            }
        }

        private void SetTest(TETest newTest, TestStatus status, bool isHistoric)
        {
            lock (lockObject)
            {
                // The end flag and the running counts are derived from the ear's result. A missing
                // ear gives not ended and no counts, and counts are kept only when the ear has a
                // response.
                test = newTest?.Copy;
                testStatus = status;
                TEEarResult ear = test?.GetEar(earSide);
                ended = ear != null && ear.Ended;
                runningData = ear != null && ear.HasResponse ? ear.RunningData : null;
            }

            UpdateUI();
        }

        /// <summary>
        /// The result the view shows: the one it was given, else, once the test shown has ended,
        /// the test's own pass or refer.
        /// </summary>
        public ScreenerStatus ShownResult
        {
            get
            {
                lock (lockObject)
                {
                    // Read under the lock because test and ended change together in SetTest.
                    return GetShownResult(test, ended);
                }
            }
        }

        private ScreenerStatus GetShownResult(TETest shown, bool isEnded)
        {
            // An explicitly given status wins; the test's own result is used only when that status
            // is NotAvailable and the shown test has ended.
            ScreenerStatus result = ScreenerStatus;
            if (result == ScreenerStatus.NotAvailable && shown != null && isEnded)
            {
                result = shown.GetScreenerResult(earSide);
            }

            return result;
        }

        private void DrawScreenerResult(Graphics graphics, TETest shown, bool isEnded)
        {
            ScreenerStatus result = GetShownResult(shown, isEnded);

            if (result == ScreenerStatus.NotAvailable)
            {
                return;
            }

            // Any status other than Pass is written as refer, in orange.
            string text = result == ScreenerStatus.Pass ? ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.PASS : ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.REFER;
            using (var font = new Font(Font.FontFamily, 14F, FontStyle.Bold))
            using (var brush = new SolidBrush(result == ScreenerStatus.Pass ? Color.Green : Color.DarkOrange))
            {
                SizeF size = graphics.MeasureString(text, font);
                // Right-aligned 8 px from the control's edge, level with the title.
                graphics.DrawString(text, font, brush, Width - size.Width - 8, 4);
            }
        }

        private static float ToY(Rectangle plot, double level)
        {
            double clipped = Math.Max(LevelMin, Math.Min(LevelMax, level));
            // Example: with plot bottom 200 and height 160, a level of 10 gives (10+10)/40 = 0.5,
            // so y = 120; a level of 45 is clipped to 30 and lands on the plot top.
            return (float)(plot.Bottom - (clipped - LevelMin) / (LevelMax - LevelMin) * plot.Height);
        }

        private static void DrawAxis(Graphics graphics, Rectangle plot, Font font, Brush brush)
        {
            using (var grid = new Pen(Color.Gainsboro))
            using (var axis = new Pen(Color.Gray))
            {
                // Level accumulates in exact steps of 10 from -10, so the last line at 30 is
                // included.
                for (double level = LevelMin; level <= LevelMax; level += 10)
                {
                    float y = ToY(plot, level);
                    graphics.DrawLine(grid, plot.Left, y, plot.Right, y);
                    string label = level.ToString("0", CultureInfo.CurrentCulture);
                    SizeF size = graphics.MeasureString(label, font);
                    graphics.DrawString(label, font, brush, plot.Left - size.Width - 2, y - size.Height / 2);
                }

                graphics.DrawLine(axis, plot.Left, plot.Top, plot.Left, plot.Bottom);
                graphics.DrawLine(axis, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                graphics.DrawString("dB SPL", font, brush, 2, plot.Top - font.Height - 2);
            }
        }

        private void DrawBands(Graphics graphics, Rectangle plot, TETest shown, TETest overlay, Color earColor, Font font, Brush brush)
        {
            // The view's own settings are used only when they have lines; otherwise the shown
            // test's settings are used, and with neither there is nothing to draw.
            TestSettings settings = TestSettings != null && TestSettings.TestLineData.Count > 0 ? TestSettings : shown?.Settings;
            List<TestLineSetting> lines = settings?.TestLineData ?? new List<TestLineSetting>();
            if (lines.Count == 0)
            {
                return;
            }

            // Pass ticks depend on this, because IsBandPassed is asked with the band index of the
            // test's own settings.
            bool ownBands = shown != null && shown.Settings.HasSameBands(settings);
            bool showSnr = settings.ShowSnrLabels;
            // Each band gets an equal slot, with the bar at 60% of it and at least 2 px. Example:
            // 248 px and 8 bands give a slot of 31 and a bar of 18.6, offset 6.2 into the slot.
            float slot = plot.Width / (float)lines.Count;
            float barWidth = Math.Max(2, slot * 0.6f);
            using (var signalBrush = new SolidBrush(earColor))
            using (var noiseBrush = new SolidBrush(Color.FromArgb(160, 90, 90, 90)))
            using (var normBrush = new SolidBrush(Color.FromArgb(60, 120, 120, 120)))
            using (var overlayPen = new Pen(Color.Black, 1.5f) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            using (var passPen = new Pen(Color.Green, 2.5f))
            using (var octavePen = new Pen(Color.Silver))
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    TestLineSetting line = lines[i];
                    float left = plot.Left + i * slot + (slot - barWidth) / 2;
                    // Separators go between slots only, never before the first band.
                    if (settings.OctavBandView && i > 0)
                    {
                        graphics.DrawLine(octavePen, plot.Left + i * slot, plot.Top, plot.Left + i * slot, plot.Bottom);
                    }

                    // The norm range is drawn before the bars so that they cover it.
                    DrawNormRange(graphics, normBrush, plot, line, left, barWidth);
                    TEBandResult levels = shown?.GetBandLevels(earSide, line);
                    // A NaN signal means no bar, no SNR label and no tick for that band. The noise
                    // bar is filled over the signal bar in semi-transparent grey.
                    if (levels != null && !double.IsNaN(levels.Signal))
                    {
                        float signalTop = ToY(plot, levels.Signal);
                        graphics.FillRectangle(signalBrush, left, signalTop, barWidth, plot.Bottom - signalTop);
                        if (!double.IsNaN(levels.Noise))
                        {
                            float noiseTop = ToY(plot, levels.Noise);
                            graphics.FillRectangle(noiseBrush, left, noiseTop, barWidth, plot.Bottom - noiseTop);
                        }

                        // Labels stack upward from the bar top: the SNR first, then the pass tick
                        // above it.
                        float labelTop = signalTop - font.Height - 2;
                        if (showSnr && !double.IsNaN(levels.SNR))
                        {
                            string snr = levels.SNR.ToString("0.0", CultureInfo.CurrentCulture);
                            SizeF size = graphics.MeasureString(snr, font);
                            graphics.DrawString(snr, font, brush, left + (barWidth - size.Width) / 2, labelTop);
                            labelTop -= font.Height;
                        }

                        // A negative index has no pass state, so no tick is drawn.
                        if (ownBands && levels.Index >= 0 && shown.IsBandPassed(earSide, levels.Index))
                        {
                            float x = left + barWidth / 2;
                            graphics.DrawLines(passPen, new[] { new PointF(x - 5, labelTop + 4), new PointF(x - 1, labelTop + 8), new PointF(x + 6, labelTop - 2) });
                        }
                    }

                    // The overlay outline is drawn whether or not a current test is shown.
                    TEBandResult overlayLevels = overlay?.GetBandLevels(earSide, line);
                    if (overlayLevels != null && !double.IsNaN(overlayLevels.Signal))
                    {
                        float overlayTop = ToY(plot, overlayLevels.Signal);
                        graphics.DrawRectangle(overlayPen, left, overlayTop, barWidth, plot.Bottom - overlayTop);
                    }

                    // The label is the centre frequency in kHz; without one, the geometric mean of
                    // the band edges is used. Example: 1000 and 2000 Hz give about 1414.2 Hz,
                    // written as 1.41.
                    string frequency = line.CenterFrequency > 0
                        ? (line.CenterFrequency / 1000.0).ToString("0.0#", CultureInfo.CurrentCulture)
                        : (Math.Sqrt((double)line.StartFrequency * line.EndFrequency) / 1000.0).ToString("0.0#", CultureInfo.CurrentCulture);
                    SizeF labelSize = graphics.MeasureString(frequency, font);
                    graphics.DrawString(frequency, font, brush, plot.Left + i * slot + (slot - labelSize.Width) / 2, plot.Bottom + 2);
                }

                graphics.DrawString("kHz", font, brush, plot.Right - 20, plot.Bottom + font.Height + 2);
            }
        }

        /// <summary>
        /// Draws the range between the lower and upper percentiles of the norm line whose centre
        /// frequency lies in the band.
        /// </summary>
        private void DrawNormRange(Graphics graphics, Brush brush, Rectangle plot, TestLineSetting line, float left, float width)
        {
            // Nothing is drawn without the licence flag, norm data or an upper limit.
            if (!HasNormDataLicense || normData == null || UpperNormDataLimit == NormDataSettings.None)
            {
                return;
            }

            // The band is half-open, so a norm line whose CF equals a band edge belongs to the
            // upper band.
            ITENormDataLine norm = normData.GetLines(NormCategory).FirstOrDefault(item => item.CF >= line.StartFrequency && item.CF < line.EndFrequency);
            if (norm == null)
            {
                return;
            }

            double upper = norm.GetLimit(UpperNormDataLimit);
            // Without a lower limit the area reaches LevelMin, which is the plot bottom.
            double lower = LowerNormDataLimit == NormDataSettings.None ? LevelMin : norm.GetLimit(LowerNormDataLimit);
            if (double.IsNaN(upper) || double.IsNaN(lower))
            {
                return;
            }

            float top = ToY(plot, upper);
            float bottom = ToY(plot, lower);
            // Widened 3 px on each side so it stays visible behind the bar, and at least 1 px tall
            // when the limits coincide.
            graphics.FillRectangle(brush, left - 3, top, width + 6, Math.Max(1, bottom - top));
        }

        private void DrawCounts(Graphics graphics, PointF place, TETest shown, RunningData data, Font font, Brush brush)
        {
            // Without running data neither the counts nor the end line are drawn.
            if (data == null)
            {
                return;
            }

            // The elapsed time is truncated to whole units by the int cast.
            string counts = string.Format(CultureInfo.CurrentCulture, TECommon.Properties.Resources.String_RunningCounts,
                (int)data.time, data.accepted, data.rejected, data.noiselevel, data.stimLevel);
            graphics.DrawString(counts, font, brush, place);
            TEEarResult ear = shown?.GetEar(earSide);
            if (ear != null && ear.Ended)
            {
                // A NaN total OAE is written as a dash.
                string result = string.Format(CultureInfo.CurrentCulture, TECommon.Properties.Resources.String_EndCounts,
                    double.IsNaN(ear.TotalOAE) ? "-" : ear.TotalOAE.ToString("0.0", CultureInfo.CurrentCulture), ear.Reproducibility);
                graphics.DrawString(result, font, brush, place.X, place.Y + font.Height);
            }
        }
    }
}
