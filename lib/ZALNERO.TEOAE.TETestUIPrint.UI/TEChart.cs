using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.TEOAE.TECommon;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;

namespace ZALNERO.TEOAE.TETestUIPrint.UI
{
    /// <summary>
    /// A chart of the TE screens in one coordinate system set up for its chart type: the stimulus
    /// waveform (Pa over ms), the probe check spectrum (dB over Hz), the response waveform (Pa over
    /// ms, the recording window highlighted) or the TE and noise spectra (dB SPL over Hz, with the
    /// norm data area and the screening result). A chart of the ear not selected is drawn faded.
    /// </summary>
    public class TEChart : Chart
    {
        private readonly object lockObject = new object();

        private readonly List<Curve> addedCurves = new List<Curve>();

        private TEChartType chartType;

        private bool isSelectedEar = true;

        private FilledCurve normCurve;

        private ITENormDataCollection normData;

        private NormCategory normCategory;

        private NormDataSettings lowerNormDataLimit;

        private NormDataSettings upperNormDataLimit;

        private ScreenerStatus screenerStatus;

        private double probeFitResult = double.NaN;

        private double stimulusLevel = double.NaN;

        private double reproducibilityStart = -1;

        private double reproducibilityEnd = -1;

        public TEChart()
        {
            CoordinateSystem = NewCoordinateSystem();
            ChartType = TEChartType.Response;
        }

        /// <summary>
        /// The coordinate system of the chart's curves and markers.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CoordinateSystem CoordinateSystem { get; }

        /// <summary>
        /// What the chart draws; setting it sets the axes up for it.
        /// </summary>
        public TEChartType ChartType
        {
            get { return chartType; }
            set
            {
                chartType = value;
                SetUpAxes();
                UpdateUi();
            }
        }

        /// <summary>
        /// Whether the chart belongs to the ear being tested; the other ear's charts are faded.
        /// </summary>
        public bool IsSelectedEar
        {
            get { return isSelectedEar; }
            set
            {
                isSelectedEar = value;
                UpdateUi();
            }
        }

        [DefaultValue(false)]
        public bool CanZoom { get; set; }

        [DefaultValue(false)]
        public bool ZoomAble { get; set; }

        /// <summary>
        /// Whether the chart is drawn for a printout.
        /// </summary>
        [DefaultValue(false)]
        public bool IsPrint { get; set; }

        [DefaultValue(false)]
        public new bool RenderForPrint { get; set; }

        [DefaultValue(false)]
        public bool ShowTitlePicture { get; set; }

        /// <summary>
        /// Whether the plot left of XAxisHighlightMin is greyed.
        /// </summary>
        [DefaultValue(false)]
        public bool GrayLeftSide { get; set; }

        /// <summary>
        /// Whether the plot right of XAxisHighlightMax is greyed.
        /// </summary>
        [DefaultValue(false)]
        public bool GrayRightSide { get; set; }

        /// <summary>
        /// Whether a vertical line is drawn at VerticalLine.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowVertical { get; set; }

        public double VerticalLine { get; set; }

        /// <summary>
        /// The start (X value) of the part of the plot that is not greyed.
        /// </summary>
        public double XAxisHighlightMin { get; set; }

        /// <summary>
        /// The end (X value) of the part of the plot that is not greyed.
        /// </summary>
        public double XAxisHighlightMax { get; set; }

        /// <summary>
        /// The group whose norm data the chart draws.
        /// </summary>
        public NormCategory NormCategory
        {
            get { return normCategory; }
            set
            {
                normCategory = value;
                UpdateNormCurve();
            }
        }

        /// <summary>
        /// The percentile drawn as the bottom of the norm data area.
        /// </summary>
        public NormDataSettings LowerNormDataLimit
        {
            get { return lowerNormDataLimit; }
            set
            {
                lowerNormDataLimit = value;
                UpdateNormCurve();
            }
        }

        /// <summary>
        /// The percentile drawn as the top of the norm data area.
        /// </summary>
        public NormDataSettings UpperNormDataLimit
        {
            get { return upperNormDataLimit; }
            set
            {
                upperNormDataLimit = value;
                UpdateNormCurve();
            }
        }

        /// <summary>
        /// The screening result written above the plot; none for NotAvailable.
        /// </summary>
        [DefaultValue(ScreenerStatus.NotAvailable)]
        public ScreenerStatus ScreenerStatus
        {
            get { return screenerStatus; }
            set
            {
                screenerStatus = value;
                UpdateUi();
            }
        }

        /// <summary>
        /// Sets the chart up for norm data: the norm data area behind the spectra, and the plot
        /// greyed outside the frequencies a test may use.
        /// </summary>
        public void InitNormData()
        {
            if (normCurve == null)
            {
                normCurve = NewCurve<FilledCurve>();
                normCurve.CoordinateSystem = CoordinateSystem;
                normCurve.Color = Color.FromArgb(70, 150, 150, 150);
                normCurve.Color2 = Color.FromArgb(70, 150, 150, 150);
                AddCurve(-1, normCurve);
            }

            XAxisHighlightMin = LicenseManager.Instance().MinFrequency;
            XAxisHighlightMax = LicenseManager.Instance().MaxFrequency;
            UpdateNormCurve();
        }

        /// <summary>
        /// Draws the norm data of the sheet (none for null).
        /// </summary>
        public void SetNormData(ITENormDataCollection collection)
        {
            normData = collection;
            UpdateNormCurve();
        }

        /// <summary>
        /// Shows the stimulus level (dB peSPL) the running test measures.
        /// </summary>
        public void SetProbeClickRunningData(double level)
        {
            stimulusLevel = level;
            UpdateUi();
        }

        /// <summary>
        /// Draws the stimulus anew; the running level is shown only while a test runs.
        /// </summary>
        public void UpdateProbeClick(TestStatus status)
        {
            if (status == TestStatus.Ended)
            {
                stimulusLevel = double.NaN;
            }

            FitYAxisToCurves();
            UpdateUi();
        }

        /// <summary>
        /// Shows how well (%) the stimulus in the ear matched the probe check.
        /// </summary>
        public void ShowProbeFitResult(double correlation)
        {
            probeFitResult = correlation;
            FitYAxisToCurves();
            UpdateUi();
        }

        public void HideProbeFitResult()
        {
            probeFitResult = double.NaN;
            UpdateUi();
        }

        /// <summary>
        /// Highlights the recording window (ms) and, where given (not negative), marks the window
        /// the reproducibility was measured in.
        /// </summary>
        public void SetResponseWindowParams(double start, double end, double reproStart, double reproEnd)
        {
            XAxisHighlightMin = start;
            XAxisHighlightMax = end;
            reproducibilityStart = reproStart;
            reproducibilityEnd = reproEnd;
            if (chartType == TEChartType.Response && end > 0)
            {
                SetXAxis(0, Math.Ceiling(end + 2), 5, "ms", 1.0);
            }

            UpdateUi();
        }

        /// <summary>
        /// Sets the range and label steps of the Y axis.
        /// </summary>
        public void UpdateYAxis(double max, double min, int steps)
        {
            Axis axis = CoordinateSystem.YAxis;
            axis.Min = min;
            axis.Max = max;
            axis.ClearLabels();
            axis.AddLabels(min, max, steps);
            axis.ClearGridLines();
            axis.SetAutoGrid(min, max, steps);
            UpdateUi();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle plot = CoordinateSystem.LastCoordRect;
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }

            DrawHighlight(e.Graphics, plot);
            DrawTexts(e.Graphics, plot);
            if (!isSelectedEar)
            {
                using (var fade = new SolidBrush(Color.FromArgb(90, 255, 255, 255)))
                {
                    e.Graphics.FillRectangle(fade, ClientRectangle);
                }
            }
        }

        private void SetUpAxes()
        {
            switch (chartType)
            {
                case TEChartType.Stimulus:
                    SetXAxis(0, 6, 6, "ms", 1.0);
                    UpdateYAxis(0.5, -0.5, 4);
                    break;
                case TEChartType.ProbeCheck:
                    SetXAxis(0, 6000, 6, "kHz", 0.001);
                    UpdateYAxis(80, 20, 6);
                    break;
                case TEChartType.Response:
                    SetXAxis(0, 25, 5, "ms", 1.0);
                    UpdateYAxis(1.2, -1.2, 12);
                    break;
                default:
                    SetXAxis(0, 6000, 6, "kHz", 0.001);
                    UpdateYAxis(30, -10, 4);
                    CoordinateSystem.YAxis.SetUnits("dB SPL");
                    break;
            }
        }

        private void SetXAxis(double min, double max, int steps, string unit, double factor)
        {
            Axis axis = CoordinateSystem.XAxis;
            axis.Min = min;
            axis.Max = max;
            axis.SetUnits(unit, factor);
            axis.ClearLabels();
            axis.AddLabels(min, max, steps);
            axis.ClearGridLines();
            axis.SetAutoGrid(min, max, steps);
        }

        /// <summary>
        /// Fits the Y axis of the stimulus and probe check charts to their curves.
        /// </summary>
        private void FitYAxisToCurves()
        {
            if (chartType != TEChartType.Stimulus && chartType != TEChartType.ProbeCheck)
            {
                return;
            }

            List<double> values = Curves().Where(curve => !curve.Hidden).SelectMany(curve => curve.DataList).Select(point => point.Y)
                .Where(value => !double.IsNaN(value) && !double.IsInfinity(value)).ToList();
            if (values.Count == 0)
            {
                return;
            }

            if (chartType == TEChartType.Stimulus)
            {
                double peak = Math.Max(0.1, Math.Ceiling(values.Max(Math.Abs) * 10) / 10);
                UpdateYAxis(peak, -peak, 4);
            }
            else
            {
                double top = Math.Ceiling(values.Max() / 10) * 10;
                double bottom = Math.Floor(values.Min() / 10) * 10;
                UpdateYAxis(top > bottom ? top : bottom + 10, bottom, 4);
            }
        }

        private IEnumerable<Curve> Curves()
        {
            lock (lockObject)
            {
                return addedCurves.ToList();
            }
        }

        /// <summary>
        /// Keeps track of the curves added, for fitting the axes to them.
        /// </summary>
        public new void AddCurve(Curve curve)
        {
            lock (lockObject)
            {
                if (!addedCurves.Contains(curve))
                {
                    addedCurves.Add(curve);
                }
            }

            base.AddCurve(curve);
        }

        private void UpdateNormCurve()
        {
            if (normCurve == null)
            {
                return;
            }

            var upper = new List<XYPoint>();
            var lower = new List<XYPoint>();
            if (normData != null && upperNormDataLimit != NormDataSettings.None)
            {
                foreach (ITENormDataLine line in normData.GetLines(normCategory))
                {
                    double top = line.GetLimit(upperNormDataLimit);
                    double bottom = lowerNormDataLimit == NormDataSettings.None ? CoordinateSystem.YAxis.Min : line.GetLimit(lowerNormDataLimit);
                    if (!double.IsNaN(top) && !double.IsNaN(bottom))
                    {
                        upper.Add(new XYPoint(line.CF, top));
                        lower.Add(new XYPoint(line.CF, bottom));
                    }
                }
            }

            normCurve.DataList = upper;
            normCurve.DataList2 = lower;
            UpdateUi();
        }

        private void DrawHighlight(Graphics graphics, Rectangle plot)
        {
            using (var gray = new SolidBrush(Color.FromArgb(60, 128, 128, 128)))
            {
                if (XAxisHighlightMax > XAxisHighlightMin)
                {
                    int left = CoordinateSystem.ToScreen(new XYPoint(XAxisHighlightMin, 0)).X;
                    int right = CoordinateSystem.ToScreen(new XYPoint(XAxisHighlightMax, 0)).X;
                    if (GrayLeftSide && left > plot.Left)
                    {
                        graphics.FillRectangle(gray, plot.Left, plot.Top, Math.Min(left, plot.Right) - plot.Left, plot.Height);
                    }

                    if (GrayRightSide && right < plot.Right)
                    {
                        int start = Math.Max(right, plot.Left);
                        graphics.FillRectangle(gray, start, plot.Top, plot.Right - start, plot.Height);
                    }
                }
            }

            using (var pen = new Pen(Color.DimGray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            {
                if (ShowVertical)
                {
                    DrawVertical(graphics, pen, plot, VerticalLine);
                }

                if (reproducibilityStart >= 0 && reproducibilityEnd > reproducibilityStart)
                {
                    DrawVertical(graphics, pen, plot, reproducibilityStart);
                    DrawVertical(graphics, pen, plot, reproducibilityEnd);
                }
            }
        }

        private void DrawVertical(Graphics graphics, Pen pen, Rectangle plot, double value)
        {
            int x = CoordinateSystem.ToScreen(new XYPoint(value, 0)).X;
            if (x >= plot.Left && x <= plot.Right)
            {
                graphics.DrawLine(pen, x, plot.Top, x, plot.Bottom);
            }
        }

        private void DrawTexts(Graphics graphics, Rectangle plot)
        {
            string text = null;
            Color color = ForeColor;
            if (chartType == TEChartType.Stimulus && !double.IsNaN(stimulusLevel))
            {
                text = stimulusLevel.ToString("0.0", CultureInfo.CurrentCulture) + " dB peSPL";
            }
            else if (chartType == TEChartType.ProbeCheck && !double.IsNaN(probeFitResult))
            {
                text = TECommon.Properties.Resources.ProbeFit + " " + probeFitResult.ToString("0", CultureInfo.CurrentCulture) + " %";
            }
            else if (chartType == TEChartType.FFTResponse && screenerStatus != ScreenerStatus.NotAvailable)
            {
                text = screenerStatus == ScreenerStatus.Pass ? ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.PASS : ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.REFER;
                color = screenerStatus == ScreenerStatus.Pass ? Color.Green : Color.DarkOrange;
            }

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            using (var font = new Font(Font.FontFamily, chartType == TEChartType.FFTResponse ? 14F : Font.Size, FontStyle.Bold))
            using (var brush = new SolidBrush(color))
            using (var format = new StringFormat { Alignment = StringAlignment.Far })
            {
                SizeF size = graphics.MeasureString(text, font);
                float top = chartType == TEChartType.FFTResponse ? Math.Max(0, plot.Top - size.Height - 2) : plot.Top + 2;
                graphics.DrawString(text, font, brush, new RectangleF(plot.Left, top, plot.Width - 4, size.Height + 2), format);
            }
        }
    }
}
