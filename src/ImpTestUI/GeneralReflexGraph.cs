/*
 * Draws an acoustic-reflex style chart as a WinForms user control: a measured curve, a stimulus
 * curve, a horizontal zero line, a vertical marker line and a filled background band, all on one
 * shared X and Y axis. InitGraph must run first; it builds the chart and curves and then calls
 * ChangeGraphDisplayMode. That method sets the axis ranges, labels, grid, zero line and band from
 * the isDecay, decayTestDuration, displayPositive and displayAs_0_15 flags. Samples arrive one at
 * a time through SendMessageToControls or SendMessageToLatencyControls, or as whole lists through
 * UpdateCurves. The title, sample, label and marker methods re-post themselves to the UI thread
 * with BeginInvoke when InvokeRequired is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.IMP.Exstensions;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpCommon;

namespace ImpTestUI
{
    /// <summary>
    /// The curve and chart fields are null until InitGraph runs. Every public method except
    /// OnChangeSelectedEar and the properties dereferences them without a check, so InitGraph has
    /// to be called before any of them.
    /// </summary>
    public class GeneralReflexGraph : UserControl
    {
        private delegate void NewDataDelegateDataInfo(ReflexTestDataInfo rtdi);

        private delegate void SetGraphTitleDelegate(string text);

        /// <summary>
        /// Filled band between two edge lists: DataList runs along the top of the Y range and
        /// DataList2 along the bottom. Its Color is set to transparent, and Color2 follows the
        /// selected ear.
        /// </summary>
        private FilledCurve backgroundCurve;
        private IContainer components;
        private Chart chart1;
        /// <summary>
        /// Measured curve. Its coordinate system owns the X and Y axes that every other curve
        /// reuses, so axis changes made through it apply to all curves.
        /// </summary>
        private LineCurve reflexCurve;
        private LineCurve stimulusCurve;
        /// <summary>
        /// Two-point horizontal line at Y = 0, rebuilt by ChangeGraphDisplayMode.
        /// </summary>
        private LineCurve zeroCurve;

        /// <summary>
        /// Chooses between the millisecond X scale (false, 0 to 310) and the decay scale, whose
        /// range depends on decayTestDuration.
        /// </summary>
        private bool isDecay = true;
        /// <summary>
        /// Read only in the decay branches. The values 10, 15, 20 and 25 have their own ranges; any
        /// other value, including this default of 30, takes the 0 to 32000 default range.
        /// </summary>
        private int decayTestDuration = 30;

        /// <summary>
        /// When false, incoming Y values are negated before they are stored, and the Y axis is
        /// labelled so that the negated values read as positive magnitudes.
        /// </summary>
        private bool displayPositive = true;
        /// <summary>
        /// Vertical marker line, drawn by SetLineCurve.
        /// </summary>
        private LineCurve LatencyCurve;
        /// <summary>
        /// Picks the smaller Y span (0.15 past zero instead of 0.25); false by default.
        /// </summary>
        private bool displayAs_0_15;
        /// <summary>
        /// Text shown by toolTip1 when the pointer hovers over the chart.
        /// </summary>
        private string graphToolTip;
        private ZALNERO.Common.UI.ToolTip toolTip1;

        public GeneralReflexGraph()
        {
            InitializeComponent();
            // Double buffering with all painting done in WM_PAINT avoids flicker when the chart
            // redraws after each sample.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Setting this, DisplayPositive, DisplayAs_0_15 or DecayTestDuration only stores the
        /// value. The axes change the next time ChangeGraphDisplayMode or InitGraph runs.
        /// </summary>
        public bool IsDecay
        {
            get { return isDecay; }
            set { isDecay = value; }
        }

        /// <summary>
        /// Write-only; the decay cases in ChangeGraphDisplayMode list the durations that get their
        /// own range.
        /// </summary>
        public int DecayTestDuration
        {
            set { decayTestDuration = value; }
        }

        public bool DisplayPositive
        {
            get { return displayPositive; }
            set { displayPositive = value; }
        }

        public bool DisplayAs_0_15
        {
            get { return displayAs_0_15; }
            set { displayAs_0_15 = value; }
        }

        public string GraphToolTip
        {
            get { return graphToolTip; }
            set { graphToolTip = value; }
        }

        public void InitGraph()
        {
            // Releases the curves from any earlier call, so InitGraph can run again to rebuild the
            // chart.
            DisposeAllUIElements();
            chart1 = new Chart();
            chart1.BackColor = Color.White;
            chart1.Margin = new Padding(0);
            chart1.Dock = DockStyle.Fill;
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.MouseHover += chart1_MouseHover;
            chart1.TabIndex = 1;
            chart1.TitleText = "";
            Controls.Add(chart1);

            // The reflex curve gets the first coordinate system. Later curves get their own system
            // but are pointed at its X and Y axes, so they all scale together.
            reflexCurve = chart1.NewCurve<LineCurve>();
            reflexCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            reflexCurve.CoordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
            reflexCurve.SetCurveType(ReflexCurveType.Probe);
            // NewReflexData appends samples to this list; UpdateCurves replaces it.
            reflexCurve.DataList = new List<XYPoint>();
            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Both;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";

            zeroCurve = chart1.NewCurve<LineCurve>();
            zeroCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            // Sharing the axis objects rather than copying their ranges keeps this curve in step
            // when ChangeGraphDisplayMode later changes Min and Max on the reflex axes.
            zeroCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            zeroCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            zeroCurve.SetCurveType(ReflexCurveType.Center);

            LatencyCurve = chart1.NewCurve<LineCurve>();
            LatencyCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            LatencyCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            LatencyCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            LatencyCurve.Color = Color.Gray;
            LatencyCurve.LineStyle = LineStyle.Dopt;
            LatencyCurve.LineWidth = 2;


            // The band uses the reflex coordinate system itself rather than a new one.
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            backgroundCurve.Color = Color.Transparent;
            backgroundCurve.CoordinateSystem = reflexCurve.CoordinateSystem;
            // Must run after zeroCurve and backgroundCurve exist, since it fills both. It never
            // touches stimulusCurve, so creating that curve afterwards is fine.
            ChangeGraphDisplayMode();


            stimulusCurve = chart1.NewCurve<LineCurve>();
            stimulusCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            stimulusCurve.SetCurveType(ReflexCurveType.Stimulus);
            stimulusCurve.DataList = new List<XYPoint>();

            // ChangeGraphDisplayMode already added the band above. After ClearAll the curves are
            // added again, with the band last and with the same -1 argument used there.
            chart1.ClearAll();
            chart1.AddCurve(reflexCurve);
            chart1.AddCurve(stimulusCurve);
            chart1.AddCurve(zeroCurve);
            chart1.AddCurve(LatencyCurve);
            chart1.AddCurve(-1, backgroundCurve);
        }

        private void chart1_MouseHover(object sender, EventArgs e)
        {
            // The text is read on every hover, so a new GraphToolTip value takes effect on the
            // next hover.
            toolTip1.SetToolTip((Control) sender, graphToolTip);
        }

        public void SetGraphTitle(string text)
        {
            // Off the UI thread the call is queued with BeginInvoke and returns at once, so the
            // title is set later rather than before this method returns.
            if (InvokeRequired)
            {
                SetGraphTitleDelegate dataDelegate = SetGraphTitle;
                BeginInvoke(dataDelegate, text);
                return;
            }

            chart1.TitleText = text;
        }

        /// <summary>
        /// Both public entry points append one sample to the reflex and stimulus curves and redraw.
        /// They differ only in which private method they call, and the two bodies do the same
        /// thing.
        /// </summary>
        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
            NewReflexData(rtdi);
        }

        public void SendMessageToLatencyControls(ReflexTestDataInfo rtdi)
        {
            NewLatencyReflexData(rtdi);
        }

        private void NewReflexData(ReflexTestDataInfo rtd)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => NewReflexData(rtd)));
                return;
            }


            // The sign flip happens here, when the point is added. With displayPositive false, a
            // ReflexYData of 0.08 is stored as -0.08 and plots between the labels "0.05" (at
            // -0.05) and "0.10" (at -0.1). Points already in the list keep their stored sign if
            // the flag changes later.
            reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, !displayPositive ? -1*rtd.ReflexYData : rtd.ReflexYData));
            stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
            // The chart is redrawn after every single sample.
            chart1.UpdateUi();
        }

        private void NewLatencyReflexData(ReflexTestDataInfo rtd)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => NewLatencyReflexData(rtd)));
                return;
            }

            // Same conversion as in NewReflexData.
            reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, !displayPositive ? -1*rtd.ReflexYData : rtd.ReflexYData));
            stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
            chart1.UpdateUi();
        }

        /// <summary>
        /// Does nothing before InitGraph has created the curves. backgroundCurve exists whenever
        /// reflexCurve does after InitGraph, and no redraw is requested here.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            if (reflexCurve != null)
            {
                if (side == EarSide.Left)
                {
                    reflexCurve.Color = Color.Blue;
                    backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
                }
                else
                {
                    reflexCurve.Color = Color.Red;
                    backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
                }
            }
        }

        /// <summary>
        /// The given lists become the curves' data lists, so later appends from NewReflexData go
        /// into the caller's lists. Nothing is redrawn here; UpdateUi does that.
        /// </summary>
        public void UpdateCurves(List<XYPoint> newReflexCurve, List<XYPoint> newRStimulusCurve, EarSide earSide)
        {
            reflexCurve.DataList.Clear();
            reflexCurve.DataList = newReflexCurve;

            stimulusCurve.DataList.Clear();
            stimulusCurve.DataList = newRStimulusCurve;
        }

        /// <summary>
        /// Empties the reflex, stimulus, zero and marker lists but leaves the background band. The
        /// zero line stays empty until ChangeGraphDisplayMode rebuilds it, and nothing is redrawn
        /// until UpdateUi.
        /// </summary>
        public void Clear()
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
            zeroCurve.DataList.Clear();
            LatencyCurve.DataList.Clear();
        }

        public void UpdateUi()
        {   
            chart1.UpdateUi();
        }

        /// <summary>
        /// Rebuilds the whole axis setup from the current flags. It clears labels and grid lines on
        /// both shared axes, sets the Y range and labels, then the X range, units and labels. Last
        /// it redraws the zero line and the background band, which must come after the ranges
        /// because they read the new Min and Max values.
        /// </summary>
        public void ChangeGraphDisplayMode()
        {
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
            reflexCurve.CoordinateSystem.XAxis.ClearGridLines();

            // In negative mode the axis runs mostly below zero and each custom label shows the
            // magnitude. So the position -0.1 is labelled "0.10", and the 0.05 headroom above zero
            // is labelled "-0.05".
            if (!displayPositive)
            {
                if (displayAs_0_15)
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.05, 4, LineStyle.Solid);
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.05, 6, LineStyle.Solid);
                }
            }
            else
            {
                // In positive mode the data is not flipped, so automatic labels are used, with a
                // 0.05 margin below zero.
                if (displayAs_0_15)
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                    reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.15, 4, LineStyle.Solid);
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                    reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.25, 6, LineStyle.Solid);
                }
            }


            // Right end of the zero line. Every branch below sets it, in some cases short of the
            // axis Max (300 of 310, 17000 of 17500).
            int xGridToXMax = 0;
            if (!isDecay)
            {
                this.reflexCurve.CoordinateSystem.XAxis.Min = 0;
                this.reflexCurve.CoordinateSystem.XAxis.Max = 310;
                this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringMS, 1);
                this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(100, "100");
                this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(200, "200");
                this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(300, "300");
                this.reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(50, 300, 5, LineStyle.Solid);
                xGridToXMax = 300;
            }
            else
            {
                // Decay X positions are in thousandths of the labelled unit: position 2000 carries
                // the label "2" and 30000 carries "30".
                this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 0.001);
                switch (this.decayTestDuration)
                {
                    // Each listed duration gets an axis Max a little past it. For example, 10
                    // gives labels from 2 to 12 and a Max of 12500.
                    case 10:
                        this.reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        this.reflexCurve.CoordinateSystem.XAxis.Max = 12500;
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(6000, "6");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(12000, "12");
                        this.reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(2000, 12000, 5, LineStyle.Solid);
                        xGridToXMax = 12000;

                        break;
                    case 15:

                        this.reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        this.reflexCurve.CoordinateSystem.XAxis.Max = 17500;
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        this.reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 15000, 4, LineStyle.Solid);
                        xGridToXMax = 17000;

                        break;
                    case 20:

                        this.reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        this.reflexCurve.CoordinateSystem.XAxis.Max = 22500;
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        this.reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 20000, 3, LineStyle.Solid);
                        xGridToXMax = 22000;

                        break;
                    case 25:
                        this.reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        this.reflexCurve.CoordinateSystem.XAxis.Max = 27500;
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(25000, "25");
                        this.reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 25000, 4, LineStyle.Solid);
                        xGridToXMax = 27000;

                        break;
                    // Any duration not listed above, including the field default of 30, lands
                    // here.
                    default:
                        this.reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        this.reflexCurve.CoordinateSystem.XAxis.Max = 32000;
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(30000, "30");
                        this.reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 30000, 5, LineStyle.Solid);
                        xGridToXMax = 32000;

                        break;
                }
            }

            // The zero line runs from X = 0 to xGridToXMax at Y = 0, for example (0,0) to
            // (12000,0) for a decay duration of 10.
            var l = new List<XYPoint>();
            l.Add(new XYPoint(0, 0));
            l.Add(new XYPoint(xGridToXMax, 0));

            zeroCurve.DataList.Clear();
            zeroCurve.DataList = l;

            this.backgroundCurve.DataList.Clear();
            this.backgroundCurve.DataList2.Clear();

            // The band's top edge sits at the Y maximum and its bottom edge at the Y minimum,
            // across the full X range. For non-decay positive display with the 0.25 span, that is
            // (0,0.25) to (310,0.25) on top and (0,-0.05) to (310,-0.05) below.
            this.backgroundCurve.DataList.Add(new XYPoint(this.reflexCurve.CoordinateSystem.XAxis.Min,
                this.reflexCurve.CoordinateSystem.YAxis.Max));
            this.backgroundCurve.DataList.Add(new XYPoint(this.reflexCurve.CoordinateSystem.XAxis.Max,
                this.reflexCurve.CoordinateSystem.YAxis.Max));

            this.backgroundCurve.DataList2.Add(new XYPoint(this.reflexCurve.CoordinateSystem.XAxis.Min,
                this.reflexCurve.CoordinateSystem.YAxis.Min));
            this.backgroundCurve.DataList2.Add(new XYPoint(this.reflexCurve.CoordinateSystem.XAxis.Max,
                this.reflexCurve.CoordinateSystem.YAxis.Min));

            // The band is removed and added again with the -1 argument on every call, the same way
            // InitGraph adds it.
            this.chart1.RemoveCurve(this.backgroundCurve);
            chart1.AddCurve(-1, backgroundCurve);
        }

        public delegate void ShowLabelsDelegate(bool show);

        public void ShowLabels(bool show)
        {
            // Marshals to the UI thread the same way SetGraphTitle does.
            if (InvokeRequired)
            {
                ShowLabelsDelegate labelsDelegate = ShowLabels;
                BeginInvoke(labelsDelegate, show);
                return;
            }

            // True rebuilds the labels through ShowDefualtLabels, and false clears the labels on
            // both axes while leaving the grid lines in place. Either way the chart is redrawn.
            if (show)
            {
                ShowDefualtLabels();
            }
            else
            {
                reflexCurve.CoordinateSystem.XAxis.ClearLabels();
                reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            }
            this.chart1.UpdateUi();
        }

        /// <summary>
        /// Re-adds the labels and Y grid that ChangeGraphDisplayMode would set for the current
        /// flags. It leaves axis Min and Max, the X grid, the zero line and the band unchanged, so
        /// the labels match the ranges only if the flags have not changed since
        /// ChangeGraphDisplayMode last ran.
        /// </summary>
        public void ShowDefualtLabels()
        {
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            this.reflexCurve.CoordinateSystem.XAxis.ClearLabels();

            if (!displayPositive)
            {
                if (displayAs_0_15)
                {

                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.05, 4, LineStyle.Solid);
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.05, 6, LineStyle.Solid);
                }
            }
            else
            {
                if (displayAs_0_15)
                {
                    reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.15, 4, LineStyle.Solid);
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.25, 6, LineStyle.Solid);
                }
            }


            // X units and labels are set again here; the X range is left as it is.
            if (!isDecay)
            {
                this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringMS, 1);
                this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(100, "100");
                this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(200, "200");
                this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(300, "300");
            }
            else
            {
                switch (this.decayTestDuration)
                {
                    case 10:
                        this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 0.001);
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(6000, "6");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(12000, "12");

                        break;
                    case 15:
                        this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 0.001);
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        
                        break;
                    case 20:
                        this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 0.001);
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        break;
                    case 25:
                        this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 0.001);
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(25000, "25");

                        break;
                    default:
                        this.reflexCurve.CoordinateSystem.XAxis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 0.001);
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        this.reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(30000, "30");

                        break;
                }
            }
        }

        public delegate void ShowLineDelegate(double lineAtValue);

        /// <summary>
        /// UI-thread wrapper around SetLineCurve.
        /// </summary>
        public void ShowLine(double LineAtValue)
        {
            if (InvokeRequired)
            {
                ShowLineDelegate labelsDelegate = ShowLine;
                BeginInvoke(labelsDelegate, LineAtValue);
                return;
            }

            SetLineCurve(LineAtValue);
        }

        /// <summary>
        /// Draws a vertical segment at X = LineAtValue from the Y minimum to the Y maximum. Because
        /// LatencyCurve shares the reflex Y axis, with the 0.25 positive span the line runs from
        /// (v,-0.05) to (v,0.25). It neither marshals nor redraws, so other threads should go
        /// through ShowLine, and UpdateUi shows the result.
        /// </summary>
        public void SetLineCurve(double LineAtValue)
        {
            var l = new List<XYPoint>();
            l.Add(new XYPoint(LineAtValue, this.LatencyCurve.CoordinateSystem.YAxis.Min));
            l.Add(new XYPoint(LineAtValue, this.LatencyCurve.CoordinateSystem.YAxis.Max));

            this.LatencyCurve.DataList.Clear();
            this.LatencyCurve.DataList = l;
        }

        public void InvalidateAll()
        {
            chart1.InvalidateAll();
        }

        /// <summary>
        /// Components (the tool tip) are disposed first, then the base control, then the curves.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
            {
                DisposeAllUIElements();
            }
        }

        /// <summary>
        /// Each curve is disposed and its field set to null, so a later call, from InitGraph
        /// running again or from Dispose, skips it.
        /// </summary>
        private void DisposeAllUIElements()
        {
            //Dispose all the curves
            if (reflexCurve != null)
            {
                reflexCurve.Dispose();
                reflexCurve = null;
            }

            if (stimulusCurve != null)
            {
                stimulusCurve.Dispose();
                stimulusCurve = null;
            }

            if (zeroCurve != null)
            {
                zeroCurve.Dispose();
                zeroCurve = null;
            }

            if (LatencyCurve != null)
            {
                LatencyCurve.Dispose();
                LatencyCurve = null;
            }

            // Dispose all the ui elements
            if (chart1 != null)
                try
                {
                    // Only the field is cleared here; this method does not dispose the chart
                    // itself.
                    chart1 = null;
                }
                catch
                {
                }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralReflexGraph));
            this.toolTip1 = new ZALNERO.Common.UI.ToolTip();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // GeneralReflexGraph
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this, "$this");
            this.Name = "GeneralReflexGraph";
            this.ResumeLayout(false);

        }
    }
}
