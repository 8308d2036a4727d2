/*
 * Draws one acoustic reflex graph in a topmost tool window: a reflex curve, a stimulus curve and a
 * flat zero line, all on one shared pair of axes. Points arrive in two ways. SendMessageToControls
 * adds them live, one at a time. DisplayGraphData copies a finished result from existing curves in
 * one step. ChangeGraphDisplayMode rebuilds the axis ranges, labels, grid, optional mean text and
 * the ear-tinted background from the display properties, so those properties must be set before it
 * runs. Test and subtest boundaries clear the point lists, and closing the window raises
 * CloseZoomFormEvent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.IMP.Exstensions;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpCommon;
using Resources = ImpCommon.Properties.Resources;
using Label = System.Windows.Forms.Label;
using TableLayoutPanel = System.Windows.Forms.TableLayoutPanel;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// Implements ISessionObserver so it can receive test progress. The reflex and stimulus curves
    /// are created once in the constructor, and their point lists are cleared and refilled in
    /// place. The background curve is replaced on every ChangeGraphDisplayMode call.
    /// </summary>
    public class ReflexZoomForm : Form, ISessionObserver
    {
        /// <summary>
        /// Raised with no arguments from the FormClosing handler, which InitializeComponent
        /// subscribes.
        /// </summary>
        public event CloseZoomForm CloseZoomFormEvent;
        /// <summary>
        /// Drawn red for the left ear and blue for the right. Its coordinate system holds the axes
        /// that every other curve reuses, so ChangeGraphDisplayMode only has to configure this one.
        /// </summary>
        private LineCurve reflexCurve;
        /// <summary>
        /// Plotted on the reflex axes; IsPulsedReflex switches its curve type between pulsed and
        /// continuous stimulus.
        /// </summary>
        private LineCurve stimulusCurve;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, and docked to fill
        /// groupBox1.
        /// </summary>
        private Chart chart1;
        private Label label1;
        private Label label3;
        private Label label2;
        private Label label4;
        /// <summary>
        /// Its caption shows the Reflex resource text plus descrip while live data arrives, or the
        /// caller's description after DisplayGraphData.
        /// </summary>
        private ZALNERO.Common.UI.GroupBox groupBox1;


        /// <summary>
        /// Builds the chart in a fixed order: first the reflex curve and its axes, because
        /// ChangeGraphDisplayMode reads those axes and creates backgroundCurve; then the stimulus
        /// and zero curves, which reuse the same axes.
        /// </summary>
        public ReflexZoomForm()
        {
            InitializeComponent();
            // These WinForms style flags turn on double buffering and full custom painting, which
            // reduces flicker when the chart is redrawn after every live point.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            chart1 = new Chart
            {
                BackColor = System.Drawing.Color.White,
                Dock = DockStyle.Fill,
                Location = new System.Drawing.Point(3, 23),
                Name = "chart1",
                ShowCoordinateSystems = true,
                Size = new System.Drawing.Size(439, 158),
                TabIndex = 1,
                TitleText = ""
            };
            // groupBox1 only exists after InitializeComponent, so the chart has to be added here,
            // after that call.
            groupBox1.Controls.Add(chart1);
            reflexCurve = chart1.NewCurve<LineCurve>();
            reflexCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            reflexCurve.CoordinateSystem.XAxis.Min = 0;
            // isPulsedReflex has not been set at this point and is still false, so the constructor
            // always gets 1500 here; only setting IsPulsedReflex later widens the range to 3000.
            reflexCurve.CoordinateSystem.XAxis.Max = IsPulsedReflex ? 3000 : 1500;
            // X values are milliseconds shown as seconds. The 1e-3 factor here and the label
            // arithmetic in ChangeGraphDisplayMode both divide by 1000, so 1500 reads as 1.5.
            reflexCurve.CoordinateSystem.XAxis.SetUnits(Resources.StringSecondShort, 1e-3);

            reflexCurve.CoordinateSystem.XAxis.LabelFormat = "0.0";
            reflexCurve.LineWidth = 3;
            // Runs once the reflex axes exist but before stimulusCurve does. It sets a first Y
            // range and labels and creates backgroundCurve, which the ear handlers recolor later.
            // textCurve is not created because the mean flag passed here is false.
            ChangeGraphDisplayMode(false, 0);
            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = (Placement)(-1);
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            reflexCurve.Color = System.Drawing.Color.Red;
            stimulusCurve = chart1.NewCurve<LineCurve>();
            stimulusCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            // Both axes are taken from the reflex coordinate system, so the stimulus curve is
            // scaled by whatever ChangeGraphDisplayMode sets there.
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            stimulusCurve.SetCurveType(IsPulsedReflex ? ReflexCurveType.StimulusPulsed : ReflexCurveType.Stimulus);
            // From here on the curves own these lists; later code only clears them and appends to
            // them, never assigning new lists.
            var reflexData = new List<XYPoint>();
            var stimulusData = new List<XYPoint>();
            reflexCurve.DataList = reflexData;
            stimulusCurve.DataList = stimulusData;
            // Kept only as a local. Nothing touches it after construction, and it draws a
            // horizontal line at Y 0 on the shared axes.
            var zeroCurve = chart1.NewCurve<LineCurve>();
            zeroCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            zeroCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            zeroCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            zeroCurve.SetCurveType(ReflexCurveType.Zero);
            // The baseline's two points are fixed at X 0 and X 1500; IsPulsedReflex does not
            // change them.
            var zeroData = new List<XYPoint> { new XYPoint(0, 0), new XYPoint(1500, 0) };
            zeroCurve.DataList = zeroData;

            // Resets the chart's curve collection, then adds the three line curves in this order,
            // reflex first.
            chart1.ClearAll();
            chart1.AddCurve(reflexCurve);
            chart1.AddCurve(stimulusCurve);
            chart1.AddCurve(zeroCurve);
        }

        /// <summary>
        /// Empty: the form draws nothing until data comes through SendMessageToControls or
        /// DisplayGraphData.
        /// </summary>
        public void OnStartTest(int testIndex, int subIndex)
        {
            //Nothing to do
        }

        /// <summary>
        /// Acts only on objects whose ToString returns "ReflexGrowth", and casts those to
        /// ReflexTestDataInfo; anything else is ignored. A null obj throws at the ToString call.
        /// </summary>
        public void SendMessageToControls(object obj)
        {
            if (obj.ToString() == "ReflexGrowth")
            {
                // The clone is taken before marshaling, so the queued call receives the object
                // returned by Clone rather than the caller's obj. On the UI thread the call
                // re-enters this method, passes the same check and clones once more.
                var rtd = ((ReflexTestDataInfo)obj).Clone();
                if (InvokeRequired)
                {
                    // BeginInvoke queues the call and returns at once, so the caller's thread
                    // never waits for drawing.
                    BeginInvoke((MethodInvoker)(() => SendMessageToControls(rtd)));
                    return;
                }
                // The first point of a live run sets the caption suffix and curve color and
                // empties both lists. For example, level 90 gives descrip "90", then the dB
                // resource string and a space. Right ear is blue; any other side is red.
                if (rtd.IsFirstTime)
                {
                    descrip = rtd.Level + Resources.dB + " ";
                    if (rtd.Earside == EarSide.Right)
                    {
                        reflexCurve.Color = System.Drawing.Color.Blue;
                        backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
                    }
                    else
                    {
                        reflexCurve.Color = System.Drawing.Color.Red;
                        backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
                    }

                    // Clearing here means a new run starts from empty lists even if no test-end or
                    // subtest callback cleared them first.
                    reflexCurve.DataList.Clear();
                    stimulusCurve.DataList.Clear();
                }

                // In negative mode the sign is flipped: a ReflexYData of 0.12 is plotted at -0.12.
                // There the negative axis labels show magnitudes, for example "0.10" at -0.1.
                reflexCurve.DataList.Add(!DisplayPositive ? new XYPoint(rtd.ReflexXData, -1d * rtd.ReflexYData) : new XYPoint(rtd.ReflexXData, rtd.ReflexYData));

                // The reflex point above is added on the UI thread. The stimulus point and
                // the redraw happen in NewReflexData, on the UI thread.
                NewReflexData(rtd);
            }
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            //Nothing to do
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
            //Nothing to do
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
            // nothing to do
        }

        /// <summary>
        /// Backing field. It starts false, which is why the constructor's X range is 1500.
        /// </summary>
        bool isPulsedReflex;
        /// <summary>
        /// The setter reaches into curves built by the constructor. Setting true switches the
        /// stimulus to the pulsed type and the X maximum to 3000. The X labels and grid still
        /// follow the old maximum until ChangeGraphDisplayMode runs, because they are computed from
        /// XAxis.Max there.
        /// </summary>
        public bool IsPulsedReflex
        {
            get { return isPulsedReflex; }
            set
            {
                isPulsedReflex = value;
                stimulusCurve.SetCurveType(IsPulsedReflex ? ReflexCurveType.StimulusPulsed : ReflexCurveType.Stimulus);
                reflexCurve.CoordinateSystem.XAxis.Max = IsPulsedReflex ? 3000 : 1500;
            }
        }

        /// <summary>
        /// Caption suffix built from the level of the first point of a live run. It stays empty
        /// until then, so the caption shows only the Reflex text.
        /// </summary>
        string descrip = "";

        /// <summary>
        /// Appends the stimulus point that matches the reflex point just added, refreshes the
        /// caption and redraws, giving one UpdateUi per incoming point. The InvokeRequired guard
        /// lets it run from any thread.
        /// </summary>
        private void NewReflexData(ReflexTestDataInfo rtd)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    NewReflexData(rtd);
                }));
                return;
            }
            // The stimulus Y value is plotted as received; unlike the reflex point it is not
            // negated when DisplayPositive is false.
            stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
            groupBox1.Text = Resources.Reflex + "  " + descrip;
            chart1.UpdateUi();
        }

        public void OnDataReady(int p)
        {
            //Nothing to do
        }

        /// <summary>
        /// Clears both point lists without calling UpdateUi.
        /// </summary>
        public void OnTestDone(int testIndex, int subIndex)
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
        }

        public void OnTestChange(int testIndex)
        {
            //Nothing to do
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
            //Nothing to do
        }

        public void OnSubTestDone(int testIndex)
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
        }
       
        public void OnClose()
        {
            //Nothing to do
        }

        /// <summary>
        /// Empty. Calls made through ISessionObserver reach the explicit implementation below
        /// instead, because an explicit interface member takes precedence for interface calls.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            //Nothing to do
        }
       
        public void InitializeUsercontrol()
        {
            //Nothing to do
        }

        public void ResetSettings()
        {
            //Nothing to do
        }

        /// <summary>
        /// ProbeToneFrequency, DisplayAs_0_15, EarSide and DisplaySymmetric are read only inside
        /// ChangeGraphDisplayMode. Setting them redraws nothing until that method or
        /// DisplayGraphData runs.
        /// </summary>
        public ProbeToneFrequency ProbeToneFrequency { get; set; }
        public int TestID { get; set; }
        public bool DisplayAs_0_15 { get; set; }
        public EarSide EarSide { get; set; }
        public bool DisplaySymmetric { get; set; }

        void ISessionObserver.Activate(int testIndex)
        {
            //Noting to do
        }

        void ISessionObserver.Deactivate()
        {
            //Nothing to do
        }

        /// <summary>
        /// Stores side so the next ChangeGraphDisplayMode tints the new background to match, and
        /// recolors the current curve and background straight away. Left gives red and any other
        /// value blue; nothing is redrawn here.
        /// </summary>
        void ISessionObserver.OnChangeSelectedEar(EarSide side)
        {
            EarSide = side;
            if (side == EarSide.Left)
            {
                backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
                reflexCurve.Color = System.Drawing.Color.Red;
            }
            else
            {
                reflexCurve.Color = System.Drawing.Color.Blue;
                backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
            }
        }

        /// <summary>
        /// Defaults to true. It is read when each live point is added and when the axes are built,
        /// so points already plotted keep the sign they had when added.
        /// </summary>
        public bool DisplayPositive { get; set; } = true;

        /// <summary>
        /// Clears the same two lists as OnTestDone and OnSubTestDone, so a subtest both starts and
        /// ends with empty lists.
        /// </summary>
        public void OnSubTestStart(int testIndex, int subIndex)
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
        }

        public void SetManualMode(bool isManual)
        {
            //Nothing to do
        }

        public void SetTestIndex(int testIndex)
        {
            //Nothing to do
        }

        private void ReflexZoomForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseZoomFormEvent?.Invoke();
        }

        /// <summary>
        /// Shows a finished result. If both curves are null it returns before changing anything; if
        /// only one is null, its list is left empty and only the other is drawn. Captions, colors
        /// and axes are set before points are copied.
        /// </summary>
        public void DisplayGraphData(Curve refCurve, Curve stimCurve, string description, EarSide side, bool showMeanNumberOnGraph, double meanOfArea)
        {
            if (refCurve == null && stimCurve == null) return;

            EarSide = side;
            if (side == EarSide.Left)
            {
                reflexCurve.Color = System.Drawing.Color.Red;
                backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
            }
            else
            {
                reflexCurve.Color = System.Drawing.Color.Blue;
                backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
            }
            // Runs after EarSide is stored because the new background takes its tint from EarSide.
            // The Color2 set just above applies to the background that this call then replaces.
            ChangeGraphDisplayMode(showMeanNumberOnGraph, meanOfArea);
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
            groupBox1.Text = description;
            // The first redraw shows the new axes and caption with empty lists; the second, after
            // copying, shows the points.
            chart1.UpdateUi();
            if (refCurve != null)
            {
                // Each point is rebuilt from its X and Y, so this chart's lists hold no items
                // taken from refCurve's list.
                foreach (var item in refCurve.DataList)
                {
                    reflexCurve.DataList.Add(new XYPoint(item.X, item.Y));
                }
            }
            if (stimCurve != null)
            {
                foreach (var item in stimCurve.DataList)
                {
                    stimulusCurve.DataList.Add(new XYPoint(item.X, item.Y));
                }
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// Created on the first call that asks for the mean; after that only its first label
        /// changes.
        /// </summary>
        TextCurve textCurve;

        /// <summary>
        /// Replaced on each ChangeGraphDisplayMode call and recolored by the ear handlers in
        /// between.
        /// </summary>
        FilledCurve backgroundCurve;
        /// <summary>
        /// Rebuilds the axis layout, X labels, mean text and background from the display
        /// properties. Call it again after changing any of them, or after IsPulsedReflex.
        /// </summary>
        public void ChangeGraphDisplayMode(bool showMeanNumberOnGraph, double meanOfArea)
        {
            // Labels and grid lines are cleared on both axes first because each layout branch
            // below only adds to them.
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
            reflexCurve.CoordinateSystem.XAxis.ClearGridLines();
            // Eight layouts, chosen by DisplayPositive, DisplayAs_0_15, whether the probe tone is
            // Hz_226 (ml units) or not (mmho), and DisplaySymmetric. The symmetric ranges are
            // ±0.15, ±0.3, ±0.25 and ±0.5; the negative one-sided ranges run from those minimums
            // up to 0.05.
            if (!DisplayPositive)
            {
                reflexCurve.CoordinateSystem.YAxis.ClearLabels();
                if (DisplayAs_0_15)
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz_226)
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);

                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.15, 6, LineStyle.DotMid);
                        }
                        else
                        {
                            // In this one-sided negative layout the range is -0.15 to 0.05. The
                            // custom labels show the negated value, so the mark at -0.1 reads
                            // "0.10" and the one at 0.05 reads "-0.05", matching reflex points
                            // whose sign was flipped when added.
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.05, 4, LineStyle.DotMid);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                        }
                    }
                    else
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.3, 0.3, 6, LineStyle.DotMid);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(0.05, -0.3, 4, LineStyle.DotMid);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                        }
                    }
                }
                else
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz_226)
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.25, 10, LineStyle.DotMid);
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
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.05, 6, LineStyle.DotMid);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                        }
                    }
                    else
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 10, LineStyle.DotMid);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.4, "0.40");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.5, "0.50");
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 10, LineStyle.DotMid);
                        }
                    }
                }
            }
            else
            {
                // The positive layouts mirror the negative ones: one-sided ranges start at -0.05
                // and rise to 0.15, 0.3, 0.25 or 0.5, with labels that show values as they are.
                if (DisplayAs_0_15)
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz_226)
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.15, 6, LineStyle.DotMid);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.15, 4, LineStyle.DotMid);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                        }
                    }
                    else
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.3, 0.3, 6, LineStyle.DotMid);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(0, 0.3, 3, LineStyle.DotMid);
                        }
                    }
                }
                else
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz_226)
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.25, 10, LineStyle.DotMid);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.25, 6, LineStyle.DotMid);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                        }
                    }
                    else
                    {
                        if (DisplaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.5, 0.5, 10, LineStyle.DotMid);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "0.40");
                            reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "0.50");
                            reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                            reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(0, 0.5, 5, LineStyle.DotMid);
                        }
                    }
                }
            }

            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            // The X labels sit at 0, half the maximum and the full maximum, converted from
            // milliseconds to seconds with invariant culture. Max 1500 gives "0.75" at 750 and
            // "1.5" at 1500; Max 3000 gives "1.5" and "3".
            string labLeft = ((reflexCurve.CoordinateSystem.XAxis.Max / 2000.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
            string labRight = ((reflexCurve.CoordinateSystem.XAxis.Max / 1000.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(reflexCurve.CoordinateSystem.XAxis.Max / 2, labLeft);
            reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(reflexCurve.CoordinateSystem.XAxis.Max, labRight);
            // Fifteen grid divisions, which is 100 ms each on a 1500 axis.
            reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(0, reflexCurve.CoordinateSystem.XAxis.Max, 15, LineStyle.DotMid);

            // Text for average reflex measurement
            if (showMeanNumberOnGraph)
            {
                // The mean uses the current culture, unlike the X labels: 0.123 shows as "0.12",
                // or "0,12" where the comma is the decimal separator. Values of -1 or lower show a
                // blank.
                var nfi = Thread.CurrentThread.CurrentCulture;
                string meanStr = meanOfArea > -1 ? (string.Format(nfi, "{0:0.00}", meanOfArea)) : " ";

                // Position is set only on creation. x is the X maximum minus 350, so 1150 on a
                // 1500 axis. y is 0.07 below the top (0.04 on the 0_15 scale) when positive, or
                // the same amount above the bottom when negative; for example, top 0.25 gives
                // 0.18. Later calls keep this position even if the axes change.
                if (textCurve == null)
                {
                    textCurve = chart1.NewCurve<TextCurve>();
                    textCurve.TextLabels.Add(meanStr);
                    textCurve.Font = Fonts.Normal;
                    textCurve.CoordinateSystem = chart1.NewCoordinateSystem();
                    textCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
                    textCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;

                    double x = reflexCurve.CoordinateSystem.XAxis.Max - 350;
                    if (DisplayPositive)
                    {
                        textCurve.DataList.Add(DisplayAs_0_15 == false
                            ? new XYPoint(x, reflexCurve.CoordinateSystem.YAxis.Max - 0.07)
                            : new XYPoint(x, reflexCurve.CoordinateSystem.YAxis.Max - 0.04));
                    }
                    else
                    {
                        textCurve.DataList.Add(DisplayAs_0_15 == false ?
                            new XYPoint(x, reflexCurve.CoordinateSystem.YAxis.Min + 0.07)
                            : new XYPoint(x, reflexCurve.CoordinateSystem.YAxis.Min + 0.04));
                    }

                    textCurve.TextBoxStyle = TextBoxStyle.Normal;
                    chart1.AddCurve(textCurve);
                }
                else if (textCurve.TextLabels.Count > 0)
                {
                    // Only the text is replaced; the point and axes of the existing text curve are
                    // kept.
                    textCurve.TextLabels[0] = meanStr;
                }
            }
            else if (textCurve != null && textCurve.TextLabels.Count > 0)
            {
                // The label is blanked rather than the curve removed, so it can be filled again
                // later.
                textCurve.TextLabels[0] = " ";
            }

            //rectangle
            if (backgroundCurve != null)
                chart1.RemoveCurve(backgroundCurve);
            // The previous background is removed first so only one remains. The new one fills the
            // whole plot rectangle between its top edge (DataList at the Y maximum) and bottom
            // edge (DataList2 at the Y minimum), drawn with a transparent line color.
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            backgroundCurve.Color = System.Drawing.Color.Transparent;
            // It uses the reflex coordinate system itself, so the rectangle follows that system's
            // axes.
            backgroundCurve.CoordinateSystem = reflexCurve.CoordinateSystem;
            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Max));
            backgroundCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Min));
            // Right ear gives the blue tint; any other side gives ReadGraphColor.
            backgroundCurve.Color2 = EarSide == EarSide.Right ? ImpConstants.BlueGraphColor : ImpConstants.ReadGraphColor;
            chart1.AddCurve(-1, backgroundCurve);
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            //nothing to do
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container and the base form, then drops the form's references
            // to its curves and chart.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (textCurve != null) textCurve = null;
            if (backgroundCurve != null) backgroundCurve = null;
            if (reflexCurve != null) reflexCurve = null;
            if (stimulusCurve != null) stimulusCurve = null;
            if (chart1 != null) chart1 = null;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ReflexZoomForm));
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            label3 = new Label();
            label1 = new Label();
            label2 = new Label();
            label4 = new Label();
            groupBox1 = new ZALNERO.Common.UI.GroupBox();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(label3, 0, 1);
            tableLayoutPanel2.Controls.Add(label1, 0, 0);
            tableLayoutPanel2.Controls.Add(label2, 1, 0);
            tableLayoutPanel2.Controls.Add(label4, 1, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BackColor = System.Drawing.Color.Transparent;
            label3.ForeColor = System.Drawing.Color.White;
            label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.ForeColor = System.Drawing.Color.White;
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.ForeColor = System.Drawing.Color.White;
            label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.ForeColor = System.Drawing.Color.White;
            label4.Name = "label4";
            // 
            // groupBox1
            // 
            groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Trim;
            groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.PaintType = ZALNERO.Common.UI.GroupBox.PaintTypes.Flush;
            groupBox1.TabStop = false;
            // 
            // ReflexZoomForm
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ReflexZoomForm";
            TopMost = true;
            FormClosing += ReflexZoomForm_FormClosing;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
