/*
 * A Windows Forms control that plots tympanometry data against pressure: admittance (Y) curves,
 * their conductance (G = Y·cos phase) and susceptance (B = Y·sin phase) parts, an ear-volume bar,
 * a tinted background band, a frame and an optional normative box. UpdateGraph rebuilds every
 * curve from stored test data lines, while AddDataPoint appends live points to the newest Y, G and
 * B curves after moving onto the UI thread. The zoom ratio, changed by the arrow buttons, by
 * ScaleGraph or by auto-zoom, drives ResizeGraph, which recomputes the y range, background, frame
 * and maxY. In manual mode a marker dragged by the mouse sends the desired pressure through one
 * background worker, and unrecorded points go to a tracer curve that a second worker empties from
 * the front. Compensation and the normative box shift both use the ear volume times the ratio set
 * by SetPropeFrequency, which is 0 until that method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using ZALNERO.Common.UI;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;

namespace ImpTestUI
{
    [ToolboxItem("ImpUIControls")]
    public partial class GenerelTympControl : IaUserControl
    {
        #region parameters

        /// <summary>
        /// Multiplying a phase in degrees by this gives radians for Math.Cos and Math.Sin, so 90
        /// degrees becomes about 1.5708.
        /// </summary>
        const double DegreesToRadiansFactor = 0.017453292519943295;

        /// <summary>
        /// Singleton that receives the manual pressure requests built in
        /// ManualtypmSendPressure_DoWork.
        /// </summary>
        readonly LogicManager logicManager = LogicManager.Instance();
        ZALNERO.Common.IaGraph.Chart chart1;
        /// <summary>
        /// Volume bar: a single point at x = 375, drawn on its own coordinate system whose y range
        /// ResizeGraph keeps equal to the main one.
        /// </summary>
        BarCurve volCurve;
        /// <summary>
        /// Filled band between the top and bottom of the y range from -600 to 450 daPa; its Color2
        /// tint is set by the EarSide setter.
        /// </summary>
        FilledCurve backgroundCurve;
        /// <summary>
        /// Closed five-point outline around the plot area, rebuilt by ResizeGraph.
        /// </summary>
        LineCurve frameCurve;
        /// <summary>
        /// Normative box fill and dashed outline, filled in by SetupNormativeBox from the
        /// normativeBox* fields.
        /// </summary>
        FilledCurve normativeBackground;
        LineCurve normativeFrame;
        /// <summary>
        /// Probe frequency divided by 226; multiplied by the ear volume it gives the compensation
        /// and the normative box shift.
        /// </summary>
        double convertionRatioBetweenMlMmoh;
        /// <summary>
        /// While true, ShowY, ShowG and ShowB only store their flag and leave the chart's curves
        /// alone.
        /// </summary>
        bool isInDisplayWizard;

        bool showY = true;
        bool showG;
        bool showB;
        bool showCompensated;
        /// <summary>
        /// Amount subtracted from every Y value while showCompensated is on; only SetEarVolume
        /// updates it, and only while compensation is on.
        /// </summary>
        double compensate;

        CoordinateSystem coordinateSystem;
        /// <summary>
        /// Current y-axis maximum from ResizeGraph; with AutoZoom, any plotted point above it
        /// doubles ZoomRatio.
        /// </summary>
        double maxY;
        string graphTitle;
        bool normativeBoxVisable;
        /// <summary>
        /// Normative box bounds: pressures in daPa along x, volumes along the y axis.
        /// </summary>
        int normativeBoxMinPressure;
        int normativeBoxMaxPressure;
        double normativeBoxMinVolume;
        double normativeBoxMaxVolume;
        /// <summary>
        /// Last ear volume passed to SetEarVolume, with NaN stored as 0.
        /// </summary>
        double volume;
        /// <summary>
        /// Points received in manual mode while not recording; RemoveDefaultPoints_Worker removes
        /// them one at a time from the front.
        /// </summary>
        PointsCurve manualModeTracer;
        bool isManualMode;

        /// <summary>
        /// One curve per test data line in each list, kept at equal length by UpdateGraph;
        /// AddDataPoint and ResetGraph work on the last entry of each.
        /// </summary>
        List<LineCurve> yCurves;
        List<LineCurve> gCurves;
        List<LineCurve> bCurves;
        /// <summary>
        /// True while the mouse is over the chart; it enables marker dragging and blocks outside
        /// pressure updates to the marker.
        /// </summary>
        bool isSelected;
        EarSide earSide = EarSide.Left;
        /// <summary>
        /// Vertical line at the measured pressure, moved by SetPressure and shown or hidden by
        /// ShowPressureMarker and HidePressureMarker.
        /// </summary>
        readonly PointMarker truePressureMarker;
        bool isRecording;
        /// <summary>
        /// Compensation setting saved when manual mode starts and restored when it ends.
        /// </summary>
        bool oldShowCompensated;
        PointMarker bottomMarker;
        bool showVolumeGraph = true;
        bool showGraphTitle = true;
        double zoomRatio = 1.0;
        /// <summary>
        /// Step index moved by the arrow buttons; ScaleGraph maps it to a ZoomRatio.
        /// </summary>
        TympZoomIndex zoomIndex;

        readonly BackgroundWorker backgroundWorker;
        /// <summary>
        /// The handler is kept in a field so the same delegate instance is attached to the worker's
        /// DoWork.
        /// </summary>
        readonly DoWorkEventHandler removeDefaultPoints;

        readonly BackgroundWorker backgroundWorkerManualtympSendPressure;
        readonly DoWorkEventHandler manualtympSendPressure;
        /// <summary>
        /// Set on the UI thread by bottomMarker_MarkerMoved and cleared by the send worker;
        /// together with desiredPosition it hands the newest drag position across threads.
        /// </summary>
        bool newDesiredPressureAvailebel = false;
        int desiredPosition = 0;

        #endregion

        #region Constructor + Setup

        /// <summary>
        /// Order matters: the chart and both coordinate systems must exist before the axes are set
        /// up and before InitVolumeCurves runs, and the three curve lists must exist before
        /// UpdateGraph or AddDataPoint use them.
        /// </summary>
        public GenerelTympControl()
        {
            InitializeComponent();
            // Field initializers have run but no curve or chart has been created yet, so every
            // disposal step here finds a null field or an empty event subscription.
            DisposeAllUIElements();
            chart1 = new ZALNERO.Common.IaGraph.Chart();
            volCurve = chart1.NewCurve<BarCurve>();
            // ReSharper disable once UseObjectOrCollectionInitializer
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            // ReSharper disable once UseObjectOrCollectionInitializer
            frameCurve = chart1.NewCurve<LineCurve>();
            // ReSharper disable once UseObjectOrCollectionInitializer
            normativeBackground = chart1.NewCurve<FilledCurve>();
            // ReSharper disable once UseObjectOrCollectionInitializer
            normativeFrame = chart1.NewCurve<LineCurve>();
            // The main colour stays transparent; only Color2, set by the EarSide setter, tints the
            // background.
            backgroundCurve.Color = Color.Transparent;
            // The Y, G and B curves, the background, frame, normative box, markers and tracer
            // share this coordinate system; the volume bar gets a second one so its axis text can
            // sit on the other side.
            coordinateSystem = chart1.NewCoordinateSystem();
            volCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            backgroundCurve.CoordinateSystem = coordinateSystem;
            frameCurve.CoordinateSystem = coordinateSystem;
            normativeBackground.CoordinateSystem = coordinateSystem;
            normativeFrame.CoordinateSystem = coordinateSystem;
            // -100 is the lowest order value used in this control; the normative box uses -50 and
            // -49, the tracer -10 and the frame 1.
            chart1.AddCurve(-100, backgroundCurve);
            bottomMarker = chart1.NewPointMarker(true, false, ContentAlignment.TopCenter);
            bottomMarker.CoordinateSystem = coordinateSystem;
            truePressureMarker = chart1.NewPointMarker(false, false, ContentAlignment.TopCenter);
            truePressureMarker.CoordinateSystem = coordinateSystem;
            PointMarker dummyMarker = chart1.NewPointMarker(false, false, ContentAlignment.TopCenter);
            dummyMarker.CoordinateSystem = coordinateSystem;
            // Selection follows mouse hover over the chart, not clicks: entering sets isSelected
            // and leaving clears it.
            chart1.MouseEnter += bottomMarker_MarkerSelected;
            chart1.MouseLeave += bottomMarker_MarkerDeselected;
            bottomMarker.MarkerMoved += bottomMarker_MarkerMoved;
            GraphTitle = "";
            chart1.BackColor = Color.Transparent;
            chart1.Location = new System.Drawing.Point(0, 0);
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.Size = tympControlPanel.Size;
            chart1.TabIndex = 0;
            chart1.Dock = DockStyle.Bottom;
            chart1.CurvesInFront = true;

            Axis xAxis = coordinateSystem.XAxis;
            // Pressure axis runs from -600 to 450 daPa, with labels at -600, -300 and 300 and a
            // dotted grid between -600 and 300.
            xAxis.Min = -600;
            xAxis.Max = 450;
            xAxis.SetUnits("daPa", 1);
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.AddCustomLabel(-600, "-600");
            xAxis.AddCustomLabel(-300, "-300");
            xAxis.AddCustomLabel(300, "300");
            xAxis.SetAutoGrid(-600, 300, 3, LineStyle.Dotted);
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = Placement.Min;
            xAxis.FloatingAxisLocation = 0.0;
            xAxis.UnitTextPosition = UnitTextPlacement.UnderLabel;
            xAxis.TextPlacement = Placement.Center;

            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Both;
            yAxis.TextPlacementSide = Placement.Both;
            yAxis.LabelFormat = "0";
            yAxis.UnitTextPosition = UnitTextPlacement.UnderLabel;

            tympControlPanel.Controls.Add(chart1);
            iconButtonUp.Image = ZALNERO.Common.UI.Properties.Resources.Up_green_24x24;
            iconButtonDown.Image = ZALNERO.Common.UI.Properties.Resources.Down_green_24x24;

            iconButtonUp.Click += iconButtonUp_Click;
            iconButtonDown.Click += iconButtonDown_Click;

            coordinateSystem.YAxis.SetUnits("ml", 1);
            yAxis.AxisPlacement = Placement.Min;
            yAxis.FloatingAxisLocation = 0.0;
            // Starting y range only; ResizeGraph replaces it with a value based on the panel size
            // and zoom ratio.
            yAxis.Min = -0.5;
            yAxis.Max = 3.5;
            // InitVolumeCurves reads chart1.Width and volCurve's coordinate system, both created
            // above.
            InitVolumeCurves();
            bottomMarker.PointType = PointType.Square;
            bottomMarker.PointSize = 15;
            bottomMarker.Color = Color.Black;
            truePressureMarker.PointType = PointType.VLine;
            truePressureMarker.PointSize = 15;
            truePressureMarker.Color = Color.Black;
            // The measured-pressure marker starts at 0 daPa.
            truePressureMarker.Position = new XYPoint(0, 0);
            dummyMarker.PointType = PointType.Diamond;
            dummyMarker.PointSize = 15;
            dummyMarker.Color = Color.Black;
            manualModeTracer = chart1.NewCurve<PointsCurve>();
            manualModeTracer.CoordinateSystem = coordinateSystem;
            manualModeTracer.PointSize = 3;
            manualModeTracer.PointType = PointType.Dot;
            manualModeTracer.Color = Color.Black;
            // The tracer starts with one default(XYPoint) entry, which the trimming worker removes
            // once manual mode starts.
            manualModeTracer.DataList.Add(default(XYPoint));

            // Both fill colours are white at alpha 128, so the curves behind the box stay visible.
            normativeBackground.Color = Color.FromArgb(128, Color.White);
            normativeBackground.Color2 = Color.FromArgb(128, Color.White);
            normativeFrame.LineStyle = LineStyle.Dashed;
            normativeFrame.Color = Color.Black;

            // Replaces the name set by the designer with the shared constant.
            Name = ImpCommon.ImpConstants.TympControlName;

            // Matches the starting zoomRatio of 1.0 that ScaleGraph gives for this index.
            zoomIndex = TympZoomIndex.x100;

            yCurves = new List<LineCurve>();
            gCurves = new List<LineCurve>();
            bCurves = new List<LineCurve>();

            frameCurve.Color = ZALNERO.Common.UI.Colors.BackgroundColorDark;
            chart1.AddCurve(1, frameCurve);

            removeDefaultPoints = this.RemoveDefaultPoints_Worker;
            backgroundWorker = new BackgroundWorker();

            manualtympSendPressure = this.ManualtypmSendPressure_DoWork;
            backgroundWorkerManualtympSendPressure = new BackgroundWorker();

            // DisposeAllCurves removes this subscription and UpdateGraph adds it again.
            TestManager.Instance().NewManualPressure += GenerelTympControl_newManualPressure;
        }

        public void InvalidateAll()
        {
            this.chart1.InvalidateAll();
        }

        #endregion

        #region Manual mode

        /// <summary>
        /// Runs on the worker thread. It loops while manual mode is on or the tracer still holds
        /// points, posting one removal per pass to the UI thread. It sleeps 40 ms while fewer than
        /// 40 points remain and 5 ms otherwise, so a backlog of 100 points drains at one point per
        /// 5 ms until 39 are left. Any exception, such as the tracer being set to null during
        /// disposal, ends the loop silently.
        /// </summary>
        void RemoveDefaultPoints_Worker(object sender, DoWorkEventArgs e)
        {
            if (manualModeTracer == null)
                return;

            if (isManualMode == false)
                return;

            try
            {
                while (isManualMode == true || manualModeTracer.DataList.Count > 0)
                {
                    RemoveDefaultPoints();
                    Thread.Sleep(manualModeTracer.DataList.Count < 40 ? 40 : 5);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clearing the flag before sending means a drag that lands during the send sets it again
        /// and forces another pass, so the newest position is always sent, while positions replaced
        /// before a pass starts are never sent.
        /// </summary>
        void ManualtypmSendPressure_DoWork(object sender, DoWorkEventArgs e)
        {
            while (this.newDesiredPressureAvailebel == true)
            {
                this.newDesiredPressureAvailebel = false;
                ManualTympTestInfo testInfo = new ManualTympTestInfo()
                {
                    desiredPressure = this.desiredPosition,
                    isRecording = this.isRecording
                };
                // CurrentTestIndex is -1 unless the owner has set it.
                logicManager.SetManualTestInfo(CurrentTestIndex, testInfo);
            }
        }

        delegate void RemoveDefaultPointsDelegate();
        /// <summary>
        /// Posts itself to the UI thread when called from the worker and returns; on the UI thread
        /// it drops the oldest tracer point and redraws.
        /// </summary>
        void RemoveDefaultPoints()
        {
            if (InvokeRequired)
            {
                RemoveDefaultPointsDelegate dlg = RemoveDefaultPoints;
                BeginInvoke(dlg);
                return;
            }

            if (manualModeTracer.DataList.Count > 0)
            {
                manualModeTracer.DataList.RemoveAt(0);
                manualModeTracer.DataChanged();
                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// In manual mode, this flag decides whether AddDataPoint sends points to the tracer or to
        /// the newest Y, G and B curves; it is also sent with every desired pressure.
        /// </summary>
        public void StartRecording()
        {
            isRecording = true;
        }

        public void StopRecording()
        {
            isRecording = false;
        }
        #endregion

        #region Data

        delegate void DataReadyDelegate(double x, double y, double p);

        /// <summary>
        /// x is pressure, y is admittance and phase is in degrees. A call from another thread is
        /// queued with BeginInvoke and returns at once. Points are dropped when no Y curve exists,
        /// for example after SetManualMode(true) rebuilds an empty graph. With y = 1.0 and phase =
        /// 60, G gets 0.5 and B about 0.866; with compensation 0.9, a y of 1.2 is plotted as 0.3.
        /// </summary>
        public void AddDataPoint(double x, double y, double phase)
        {
            if (InvokeRequired)
            {
                DataReadyDelegate dlg = AddDataPoint;
                BeginInvoke(dlg, x, y, phase);
                return;
            }

            if (isManualMode && !isRecording)
            {
                manualModeTracer.DataList.Add(new XYPoint(x, y));
            }
            else
            {
                // gCurves and bCurves are indexed the same way below, so this check covers all
                // three lists.
                if (yCurves.Count == 0)
                {
                    return;
                }

                if (showCompensated)
                {
                    yCurves[yCurves.Count - 1].DataList.Add(new XYPoint(x, y - compensate));
                    gCurves[gCurves.Count - 1].DataList.Add(new XYPoint(x, (y - compensate) * Math.Cos(phase * DegreesToRadiansFactor)));
                    bCurves[bCurves.Count - 1].DataList.Add(new XYPoint(x, (y - compensate) * Math.Sin(phase * DegreesToRadiansFactor)));
                    // Each point above maxY doubles the ratio once; the ZoomRatio setter reruns
                    // ResizeGraph, so later points are compared with the new maxY.
                    if ((y - compensate) > maxY && AutoZoom)
                    {
                        ZoomRatio *= 2;
                    }
                }
                else
                {
                    yCurves[yCurves.Count - 1].DataList.Add(new XYPoint(x, y));
                    gCurves[gCurves.Count - 1].DataList.Add(new XYPoint(x, y * Math.Cos(phase * DegreesToRadiansFactor)));
                    bCurves[bCurves.Count - 1].DataList.Add(new XYPoint(x, y * Math.Sin(phase * DegreesToRadiansFactor)));
                    if (y > maxY && AutoZoom)
                    {
                        ZoomRatio *= 2;
                    }
                }
            }

            // In manual mode the square marker follows the latest pressure unless the mouse is
            // over the chart, where the user may be dragging it.
            if (!isSelected && isManualMode)
            {
                var pos = bottomMarker.Position;
                pos.X = x;
                bottomMarker.Position = pos;
            }

            chart1.UpdateUi();
        }
        #endregion

        #region Public interface

        private void ScaleGraph()
        {
            // Any other index leaves ZoomRatio unchanged.
            switch (zoomIndex)
            {
                case TympZoomIndex.x50_100_200:
                    ZoomRatio = 0.5;
                    break;
                case TympZoomIndex.x100:
                    ZoomRatio = 1;
                    break;
                case TympZoomIndex.x200:
                    ZoomRatio = 2;
                    break;
                case TympZoomIndex.x400:
                    ZoomRatio = 4;
                    break;
            }
        }

        /// <summary>
        /// Paired with UnloadedByDisplayWizard; between the two, the Show methods change only their
        /// flags.
        /// </summary>
        public void LoadedByDisplayWizard()
        {
            isInDisplayWizard = true;
            chart1.UpdateUi();
        }

        public void UnloadedByDisplayWizard()
        {
            isInDisplayWizard = false;
        }

        /// <summary>
        /// Changes only the field used for curve label colours when curves are built, without the
        /// background tint the EarSide setter applies.
        /// </summary>
        public void ChangeSelectedEar(EarSide side)
        {
            earSide = side;
        }

        /// <summary>
        /// Does nothing when the mode is already set. isManualMode is set before UpdateGraph, so
        /// the empty rebuild already adds the marker and tracer back; the checks below cover the
        /// chart state that follows. Leaving manual mode restores the saved compensation setting
        /// and removes the marker and tracer.
        /// </summary>
        public void SetManualMode(bool isManual)
        {
            if (isManual != isManualMode)
            {
                isManualMode = isManual;
                if (isManual == true)
                {
                    oldShowCompensated = showCompensated;
                    ShowCompensated(false);
                    // An empty list leaves no Y, G or B curves, so until UpdateGraph is given data
                    // lines, unrecorded points go to the tracer and recorded points are dropped.
                    UpdateGraph(new List<TympanometryTestDataLine>());
                    if (!chart1.CurveExist(manualModeTracer))
                    {
                        chart1.AddCurve(-10, manualModeTracer);
                    }
                    chart1.AddMarker(bottomMarker);
                    isRecording = false; //just to make sure...
                    //Clear all default points left in the list Asynchronously
                    if (backgroundWorker.IsBusy != true)
                    {
                        // Start the asynchronous operation.
                        backgroundWorker.DoWork += removeDefaultPoints;
                        backgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    ShowCompensated(oldShowCompensated);
                    if (chart1.MarkerExist(bottomMarker))
                    {
                        chart1.RemoveMarker(bottomMarker);
                    }
                    if (chart1.CurveExist(manualModeTracer))
                    {
                        chart1.RemoveCurve(manualModeTracer);
                    }
                    chart1.UpdateUi();
                }
            }
        }

        /// <summary>
        /// Only drags made while the mouse is over the chart count. The position is clamped to
        /// MinPressure..MaxPressure and truncated toward zero: with -400..200, a drag to 250.7
        /// sends 200 and a drag to -12.9 sends -12. Both bounds default to 0.
        /// </summary>
        private void bottomMarker_MarkerMoved(XYPoint position)
        {
            if (!isSelected)
            {
                return;
            }

            if (position.X < MinPressure)
            {
                position.X = MinPressure;
            }
            if (position.X > MaxPressure)
            {
                position.X = MaxPressure;
            }

            desiredPosition = (int)position.X;
            this.newDesiredPressureAvailebel = true;

            // The handler is taken off before it is added, so however many moves there are, each
            // RunWorkerAsync runs ManualtypmSendPressure_DoWork once.
            backgroundWorkerManualtympSendPressure.DoWork -= manualtympSendPressure;
            backgroundWorkerManualtympSendPressure.DoWork += manualtympSendPressure;
            if (this.backgroundWorkerManualtympSendPressure.IsBusy != true)
            {
                // Start the asynchronous operation.
                backgroundWorkerManualtympSendPressure.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Ignored while the mouse is over the chart so an outside update does not fight a drag in
        /// progress. The exact type test also skips subclasses of TympanometryTest.
        /// </summary>
        void GenerelTympControl_newManualPressure(Test tympTest)
        {
            if (isSelected)
            {
                return;
            }
            if (tympTest.GetType() != typeof(TympanometryTest))
            {
                return;
            }
            TympanometryTest tympanometryTest = (TympanometryTest)tympTest;
            bottomMarker.Position = new XYPoint(tympanometryTest.DesiredManualPressure, 0);
        }

        /// <summary>
        /// The flag is always stored, even in the wizard, so the setting is applied when
        /// UpdateGraph next rebuilds the curves.
        /// </summary>
        public void ShowY(bool show)
        {
            showY = show;
            if (isInDisplayWizard)
            {
                return;
            }
            if (show)
            {
                foreach (var yCurve in yCurves)
                {
                    chart1.AddCurve(yCurve);
                }
            }
            else
            {
                foreach (var yCurve in yCurves)
                {
                    chart1.RemoveCurve(yCurve);
                }
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// All three events use the same delegate type and pass the new flag value.
        /// </summary>
        public event ShowCompensatedChangedDelegate ShowCompensatedChanged;
        public event ShowCompensatedChangedDelegate ShowBChanged;
        public event ShowCompensatedChangedDelegate ShowGChanged;

        /// <summary>
        /// Showing G turns compensation off, because G and B are built from uncompensated values
        /// only when shown together with it switched off here. ShowGChanged fires before the wizard
        /// check, so listeners hear of the change even there.
        /// </summary>
        public void ShowG(bool show)
        {
            showG = show;
            if (showG)
            {
                ShowCompensated(false);
            }
            ShowGChanged?.Invoke(showG);
            if (isInDisplayWizard)
            {
                return;
            }
            if (show)
            {
                foreach (var gCurve in gCurves)
                {
                    chart1.AddCurve(gCurve);
                }
            }
            else
            {
                foreach (var gCurve in gCurves)
                {
                    chart1.RemoveCurve(gCurve);
                }
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// Same pattern as ShowG, for the B curves and ShowBChanged.
        /// </summary>
        public void ShowB(bool show)
        {
            showB = show;
            if (showB)
            {
                ShowCompensated(false);
            }
            ShowBChanged?.Invoke(showB);
            if (isInDisplayWizard)
            {
                return;
            }
            if (show)
            {
                foreach (var bCurve in bCurves)
                {
                    chart1.AddCurve(bCurve);
                }
            }
            else
            {
                foreach (var bCurve in bCurves)
                {
                    chart1.RemoveCurve(bCurve);
                }
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// When turning on, ShowB(false) and ShowG(false) run while showCompensated is still false,
        /// so their own ShowCompensated(false) calls see no change and return, which stops the
        /// recursion. Curves already drawn keep their values; only curves built later by
        /// UpdateGraph and points added later by AddDataPoint use the new setting.
        /// </summary>
        public void ShowCompensated(bool show)
        {
            if (show != showCompensated)
            {
                if (show)
                {
                    ShowB(false);
                    ShowG(false);
                }
                showCompensated = show;
                ShowCompensatedChanged?.Invoke(show);
                SetupNormativeBox();
            }
        }

        /// <summary>
        /// Non-left mouse buttons are ignored; events that are not mouse events, such as keyboard
        /// clicks, pass. The check runs before the decrement and relies on the enum's order: from
        /// x100 the index drops to x50_100_200 and the down button is disabled.
        /// </summary>
        void iconButtonDown_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            iconButtonUp.Enabled = true;
            if (zoomIndex <= TympZoomIndex.x100)
            {
                iconButtonDown.Enabled = false;
            }
            zoomIndex--;
            ScaleGraph();
        }

        /// <summary>
        /// Mirror of the down button: from x200 the index rises to x400 and the up button is
        /// disabled.
        /// </summary>
        void iconButtonUp_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
            iconButtonDown.Enabled = true;
            if (zoomIndex >= TympZoomIndex.x200)
            {
                iconButtonUp.Enabled = false;
            }
            zoomIndex++;
            ScaleGraph();
        }

        public void SetZoomVisible(bool visible)
        {
            iconButtonUp.Visible = visible;
            iconButtonDown.Visible = visible;
        }

        /// <summary>
        /// Integer division sets the bar width: a 600-pixel chart gives 10, and a 300-pixel chart
        /// gives 5, which is raised to the minimum of 7. This axis puts its text on the Max side,
        /// opposite the main y axis.
        /// </summary>
        private void InitVolumeCurves()
        {
            volCurve.BarWidth = Math.Max(chart1.Width / 60, 7);
            volCurve.Color = ZALNERO.Common.UI.Colors.Red;
            Axis yAxis = volCurve.CoordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.Max;
            yAxis.TextPlacementSide = Placement.Max;
            yAxis.Min = -0.5;
            yAxis.Max = 3.5;
            yAxis.LabelFormat = "0";
            yAxis.SetUnits("ml", 1);
            yAxis.AxisPlacement = Placement.Min;
            yAxis.UnitTextPosition = UnitTextPlacement.UnderLabel;
            Axis xAxis = volCurve.CoordinateSystem.XAxis;
            xAxis.Min = -600;
            xAxis.Max = 450;
            xAxis.AxisPlacement = Placement.Min;

            //=====Add Some labels========
            int numerator = 3;
            yAxis.AddLabels(0, numerator, numerator);
            chart1.AddCurve(volCurve);
        }

        /// <summary>
        /// A NaN value is stored and plotted as 0. While the volume graph is hidden, a positive
        /// value returns early, after storing the volume but before the bar or normative box
        /// changes; zero, negative and NaN values still rebuild both. The bar is blue only for
        /// EarSide.Left, and red for every other side.
        /// </summary>
        public void SetEarVolume(double value, EarSide earside)
        {
            volume = double.IsNaN(value) ? 0 : value;
            if (showCompensated)
            {
                // Compensation is taken from the stored volume, so a NaN value gives 0 here. It is
                // scaled by probe frequency / 226, so 1.0 ml at 678 Hz gives 3.0.
                compensate = volume * convertionRatioBetweenMlMmoh;
            }
            if (value > 0 && !showVolumeGraph)
                return;
            volCurve.DataList.Clear();
            volCurve.DataList.Add(new XYPoint(375, double.IsNaN(value) ? 0 : value));
            volCurve.Color = (earside == EarSide.Left) ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            SetupNormativeBox();
        }

        /// <summary>
        /// Drops all old Y, G and B curves, clears the chart and adds back the fixed curves, the
        /// manual-mode items and, if it was shown, the measured-pressure marker. Curves are built
        /// even when hidden so the Show methods can add them later.
        /// </summary>
        public void UpdateGraph(List<TympanometryTestDataLine> testDataLines)
        {
            DisposeAllCurves();
            TestManager.Instance().NewManualPressure += GenerelTympControl_newManualPressure;
            // Read before ClearAll so the marker's visibility is kept across the rebuild.
            bool showMarker = this.chart1.MarkerExist(truePressureMarker);
            chart1.ClearAll();
            volCurve.DataList.Clear();
            chart1.AddCurve(-100, backgroundCurve);
            chart1.AddCurve(volCurve);

            // Only the normative box needs re-adding here when visible; NormativeBoxVisable adds
            // it on change.
            if (normativeBoxVisable)
            {
                chart1.AddCurve(-50, normativeBackground);
                chart1.AddCurve(-49, normativeFrame);
            }

            chart1.AddCurve(1, frameCurve);
            yCurves.Clear();
            gCurves.Clear();
            bCurves.Clear();

            if (isManualMode)
            {
                chart1.AddMarker(bottomMarker);
                chart1.AddCurve(-10, manualModeTracer);
            }

            if (showMarker)
            {
                chart1.AddMarker(truePressureMarker);
            }

            // Runs before the curves are built, so with compensation on, compensate comes from the
            // first line's ear volume; the other lines' volumes are not used.
            if (testDataLines.Count != 0)
                SetEarVolume(testDataLines[0].EarChannelVolume, testDataLines[0].earSide);
            // Curve labels are shown only when G or B is displayed and the curve has at least one
            // point.
            bool showMarkers = showG || showB;
            // Starts at 1 so CreateCurveY draws the first line solid, the second dashed, the third
            // dotted and any later ones solid.
            int index = 1;
            foreach (TympanometryTestDataLine testDataLine in testDataLines)
            {
                LineCurve yCurve = CreateCurveY(testDataLine, index++);
                if (showMarkers && yCurve.DataList.Count > 0)
                {
                    yCurve.TextMarkerVisible = true;
                }
                else
                {
                    yCurve.TextMarkerVisible = false;
                }
                yCurves.Add(yCurve);
                if (showY)
                {
                    chart1.AddCurve(yCurve);
                }

                LineCurve gCurve = CreateCurveG(testDataLine);
                if (showMarkers && gCurve.DataList.Count > 0)
                {
                    gCurve.TextMarkerVisible = true;
                }
                else
                {
                    gCurve.TextMarkerVisible = false;
                }
                gCurves.Add(gCurve);
                if (showG)
                {
                    chart1.AddCurve(gCurve);
                }

                LineCurve bCurve = CreateCurveB(testDataLine);
                if (showMarkers && bCurve.DataList.Count > 0)
                {
                    bCurve.TextMarkerVisible = true;
                }
                else
                {
                    bCurve.TextMarkerVisible = false;
                }
                bCurves.Add(bCurve);
                if (showB)
                {
                    chart1.AddCurve(bCurve);
                }
            }
            chart1.Invalidate(true);
        }

        /// <summary>
        /// The label colour comes from the control's earSide, while the line colour comes from the
        /// data line's own ear side. Each stored point above maxY doubles ZoomRatio when AutoZoom
        /// is on, up to the setter's limit of 4. The label sits on the first point.
        /// </summary>
        private LineCurve CreateCurveY(TympanometryTestDataLine testDataLine, int etfIndex)
        {
            LineCurve yCurve = chart1.NewCurve<LineCurve>();
            yCurve.CurveTextMarker.Color = (earSide == EarSide.Left) ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            yCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoFrame;
            yCurve.CurveTextMarker.Text = ImpCommon.Properties.Resources.StringY;
            yCurve.Color = testDataLine.earSide == EarSide.Left ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            yCurve.LineStyle = LineStyle.Solid;
            if (etfIndex == 2)
            {
                yCurve.LineStyle = LineStyle.Dashed;
            }
            if (etfIndex == 3)
            {
                yCurve.LineStyle = LineStyle.Dotted;
            }
            List<XYPoint> values = new List<XYPoint>();

            ResultData resultData = testDataLine.ResultData;
            for (int i = 0; i < resultData.DataList.Count; i++)
            {
                if (showCompensated)
                {
                    values.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i) - compensate));
                    if (((resultData.GetY(i) - compensate) > maxY) && (AutoZoom))
                    {
                        ZoomRatio *= 2;
                    }
                }
                else
                {
                    values.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i)));
                    if ((resultData.GetY(i) > maxY) && (AutoZoom))
                    {
                        ZoomRatio *= 2;
                    }
                }
            }
            yCurve.DataList = values;
            yCurve.CoordinateSystem = coordinateSystem;

            if (values.Count > 0)
            {
                yCurve.CurveTextMarker.Position = new XYPoint(values[0].X, values[0].Y);
            }
            return yCurve;
        }

        /// <summary>
        /// With compensation on, G is (Y - compensate) · cos(phase). The label sits at index
        /// (int)(count · 5/6), so 12 points put it on index 10 and a single point puts it on index
        /// 0.
        /// </summary>
        private LineCurve CreateCurveG(TympanometryTestDataLine testDataLine)
        {
            LineCurve gCurve = chart1.NewCurve<LineCurve>();
            gCurve.CurveTextMarker.Color = (earSide == EarSide.Left) ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            gCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoFrame;
            gCurve.CurveTextMarker.Text = ImpCommon.Properties.Resources.StringG;
            gCurve.Color = testDataLine.earSide == EarSide.Left ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            gCurve.LineStyle = LineStyle.Dashed;
            List<XYPoint> values = new List<XYPoint>();

            ResultData resultData = testDataLine.ResultData;
            for (int i = 0; i < resultData.DataList.Count; i++)
            {
                if (showCompensated)
                {
                    values.Add(new XYPoint(resultData.GetX(i), (resultData.GetY(i) - compensate) * Math.Cos(resultData.GetPhase(i) * DegreesToRadiansFactor)));
                }
                else
                {
                    values.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i) * Math.Cos(resultData.GetPhase(i) * DegreesToRadiansFactor)));
                }
            }
            gCurve.DataList = values;
            gCurve.CoordinateSystem = coordinateSystem;

            if (values.Count > 0)
            {
                gCurve.CurveTextMarker.Position = new XYPoint(values[(int)(values.Count * 5.0 / 6.0)].X, values[(int)(values.Count * 5.0 / 6.0)].Y);
            }
            return gCurve;
        }

        /// <summary>
        /// Same as CreateCurveG, with sin(phase) and the label at index (int)(count · 2/3), so 12
        /// points put it on index 8.
        /// </summary>
        private LineCurve CreateCurveB(TympanometryTestDataLine testDataLine)
        {
            LineCurve bCurve = chart1.NewCurve<LineCurve>();
            bCurve.CurveTextMarker.Color = (earSide == EarSide.Left) ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            bCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.NoFrame;
            bCurve.CurveTextMarker.Text = ImpCommon.Properties.Resources.StringB;
            bCurve.Color = testDataLine.earSide == EarSide.Left ? ZALNERO.Common.UI.Colors.Blue : ZALNERO.Common.UI.Colors.Red;
            bCurve.LineStyle = LineStyle.Dotted;
            List<XYPoint> values = new List<XYPoint>();
            ResultData resultData = testDataLine.ResultData;
            for (int i = 0; i < resultData.DataList.Count; i++)
            {
                if (showCompensated)
                {
                    values.Add(new XYPoint(resultData.GetX(i), (resultData.GetY(i) - compensate) * Math.Sin(resultData.GetPhase(i) * DegreesToRadiansFactor)));
                }
                else
                {
                    values.Add(new XYPoint(resultData.GetX(i), resultData.GetY(i) * Math.Sin(resultData.GetPhase(i) * DegreesToRadiansFactor)));
                }
            }

            bCurve.DataList = values;
            bCurve.CoordinateSystem = coordinateSystem;

            if (values.Count > 0)
            {
                bCurve.CurveTextMarker.Position = new XYPoint(values[(int)(values.Count * 2.0 / 3.0)].X, values[(int)(values.Count * 2.0 / 3.0)].Y);
            }
            return bCurve;
        }

        delegate void ResetGraphDelegate();
        /// <summary>
        /// Empties only the newest Y, G and B curves, the ones AddDataPoint fills, so a live run
        /// can restart. Each list must hold at least one curve, because index Count - 1 is -1
        /// otherwise.
        /// </summary>
        public void ResetGraph()
        {
            if (InvokeRequired)
            {
                ResetGraphDelegate dlg = ResetGraph;
                BeginInvoke(dlg);
                return;
            }
            yCurves[yCurves.Count - 1].DataList.Clear();
            bCurves[bCurves.Count - 1].DataList.Clear();
            gCurves[gCurves.Count - 1].DataList.Clear();
        }

        /// <summary>
        /// The ratio is value / 226, so 1000 Hz gives about 4.42. The unit is ml only for 226 Hz
        /// with the Admittance view term and mmho otherwise. compensate and the normative box keep
        /// their old values until SetEarVolume or SetupNormativeBox run again.
        /// </summary>
        public void SetPropeFrequency(int value, TympViewTerm viewTerm = TympViewTerm.Admittance)
        {
            convertionRatioBetweenMlMmoh = value / 226.0;
            
            coordinateSystem.YAxis.SetUnits((value == 226 && viewTerm == TympViewTerm.Admittance) ? ImpCommon.Properties.Resources.StringMl : ImpCommon.Properties.Resources.StringMmho, 1);
        }

        /// <summary>
        /// Does nothing while the panel is shorter than 35 pixels. For a 330 x 225 panel at zoom 1:
        /// (225 - 65) / ((330 - 30) · 0.2857142857142857) gives about 1.87, so the axis runs from
        /// about -0.28 to 1.87 with integer labels 0 to 1. At zoom 4 it would be about 7.47, giving
        /// labels 0 to 7. yMax is capped at 15.
        /// </summary>
        public void ResizeGraph()
        {
            Size size = tympControlPanel.Size;
            if (size.Height < 35)
            {
                return;
            }
            size.Height -= 25;
            chart1.Size = size;
            int width = tympControlPanel.Width;
            double yMax = (tympControlPanel.Height - 35 - 30) / ((width - 30) * 0.2857142857142857) * ZoomRatio;
            if (yMax > 15)
            {
                yMax = 15;
            }
            double yMin = -yMax * 0.15;

            int numerator = (int)yMax;
            Axis yAxis = coordinateSystem.YAxis;
            yAxis.Max = yMax;
            // maxY is the auto-zoom threshold used in AddDataPoint and CreateCurveY.
            maxY = yMax;
            yAxis.Min = yMin;
            // The volume bar's axis gets the same range, so bar heights line up with the main
            // axis.
            volCurve.CoordinateSystem.YAxis.Max = yMax;
            volCurve.CoordinateSystem.YAxis.Min = yMin;

            // The background band and frame are rebuilt to span -600..450 at the new limits.
            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList.Add(new XYPoint(-600, yAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(450, yAxis.Max));
            backgroundCurve.DataList2.Add(new XYPoint(-600, yAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(450, yAxis.Min));

            frameCurve.DataList.Clear();
            frameCurve.DataList.Add(new XYPoint(-600, yAxis.Max));
            frameCurve.DataList.Add(new XYPoint(450, yAxis.Max));
            frameCurve.DataList.Add(new XYPoint(450, yAxis.Min));
            frameCurve.DataList.Add(new XYPoint(-600, yAxis.Min));
            frameCurve.DataList.Add(new XYPoint(-600, yAxis.Max));

            yAxis.ClearLabels();
            yAxis.AddLabels(0, numerator, numerator);
            yAxis.SetAutoGrid(0, numerator, numerator, LineStyle.Solid);
        }

        private void bottomMarker_MarkerSelected(object sender, EventArgs e)
        {
            isSelected = true;
        }

        private void bottomMarker_MarkerDeselected(object sender, EventArgs e)
        {
            isSelected = false;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Clamp bounds for marker drags in bottomMarker_MarkerMoved; both are 0 until set.
        /// </summary>
        public int MaxPressure { get; set; }
        public int MinPressure { get; set; }

        /// <summary>
        /// Hiding the title blanks only the chart text; graphTitle is kept, so showing it again
        /// restores the title.
        /// </summary>
        public bool ShowGraphTitle
        {
            get
            {
                return showGraphTitle;
            }
            set
            {
                showGraphTitle = value;
                chart1.TitleText = showGraphTitle ? graphTitle : "";
            }
        }

        /// <summary>
        /// None keeps the previous tint, and any value outside the enum throws. The background is
        /// removed and added back at order -100 after Color2 changes. The new side also sets the
        /// label colour of curves built later.
        /// </summary>
        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                earSide = value;
                switch (earSide)
                {
                    case EarSide.None:
                        break;
                    case EarSide.Right:
                        backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
                        break;
                    case EarSide.Left:
                        backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                        break;
                    case EarSide.Both:
                        backgroundCurve.Color2 = Color.FromArgb(30, Color.Black);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                chart1.RemoveCurve(backgroundCurve);
                chart1.AddCurve(-100, backgroundCurve);
                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// Test index sent with each manual pressure request; -1 until the owner sets it.
        /// </summary>
        public int CurrentTestIndex { get; set; } = -1;

        public bool IsRunning { get; set; }

        public string GraphTitle
        {
            get
            {
                return graphTitle;
            }
            set
            {
                graphTitle = value;
                if (ShowGraphTitle)
                {
                    chart1.TitleText = value;
                }
            }
        }

        /// <summary>
        /// Hiding the graph calls SetEarVolume(0, Right), which leaves a zero-height red bar, sets
        /// the stored volume to 0 and, while compensation is off, empties the normative box.
        /// </summary>
        public bool ShowVolumeGraph
        {
            get
            {
                return showVolumeGraph;
            }
            set
            {
                showVolumeGraph = value;
                if (!value)
                {
                    SetEarVolume(0, EarSide.Right);
                }
                chart1.UpdateUi();
            }
        }

        public bool AutoZoom { get; set; }

        public event ZoomFactorChangedDelegate ZoomFactorChanged;

        /// <summary>
        /// Changes smaller than 0.0001 are ignored, and values are clamped to 0.5..4. The equality
        /// test runs before clamping, so asking for 8 while at 4 still sets 4, reruns ResizeGraph
        /// and raises ZoomFactorChanged. Setting this directly does not move zoomIndex or the
        /// button states.
        /// </summary>
        public double ZoomRatio
        {
            get
            {
                return zoomRatio;
            }
            set
            {
                if (Math.Abs(zoomRatio - value) < 0.0001)
                {
                    return;
                }
                if (value > 4)
                {
                    value = 4.0;
                }
                if (value < 0.5)
                {
                    value = 0.5;
                }
                zoomRatio = value;
                ResizeGraph();
                ZoomFactorChanged?.Invoke(zoomRatio);
            }
        }

        /// <summary>
        /// Adds the outline at -49 and the fill at -50 only when the value changes, and removes
        /// each only if it is on the chart.
        /// </summary>
        public bool NormativeBoxVisable
        {
            get
            {
                return normativeBoxVisable;
            }
            set
            {
                if (normativeBoxVisable == value)
                {
                    return;
                }
                normativeBoxVisable = value;
                if (normativeBoxVisable)
                {
                    chart1.AddCurve(-49, normativeFrame);
                    chart1.AddCurve(-50, normativeBackground);
                }
                else
                {
                    if (chart1.CurveExist(normativeFrame))
                    {
                        chart1.RemoveCurve(normativeFrame);
                    }
                    if (chart1.CurveExist(normativeBackground))
                    {
                        chart1.RemoveCurve(normativeBackground);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the bounds and redraws the box at once, using the current compensation setting
        /// and volume.
        /// </summary>
        public void SetNormativeBox(int minPressure, int maxPressure, double minVolume, double maxVolume)
        {
            normativeBoxMinPressure = minPressure;
            normativeBoxMaxPressure = maxPressure;
            normativeBoxMinVolume = minVolume;
            normativeBoxMaxVolume = maxVolume;
            SetupNormativeBox();
        }

        /// <summary>
        /// With compensation on, the box uses the given volumes as they stand, since the curves
        /// already have the ear volume taken off. With it off, the box is raised by volume · ratio:
        /// bounds 0.3..1.5 with 1.0 ml at 226 Hz become 1.3..2.5. A volume within 0.000001 of zero
        /// empties the fill's upper edge and the outline, then returns without redrawing.
        /// </summary>
        private void SetupNormativeBox()
        {
            if (showCompensated)
            {
                normativeBackground.DataList.Clear();
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume));
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume));
                normativeBackground.DataList2.Clear();
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume));
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume));
                normativeFrame.DataList.Clear();
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume));
            }
            else
            {
                normativeBackground.DataList.Clear();
                normativeFrame.DataList.Clear();
                if (Math.Abs(volume) < 0.000001)
                {
                    return;
                }

                double volChange = volume * convertionRatioBetweenMlMmoh;

                normativeBackground.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume + volChange));
                normativeBackground.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume + volChange));
                normativeBackground.DataList2.Clear();
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume + volChange));
                normativeBackground.DataList2.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume + volChange));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume + volChange));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume + volChange));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume + volChange));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume + volChange));
                normativeFrame.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume + volChange));
            }
            chart1.UpdateUi();
        }

        /// <summary>
        /// Only the measured pressure is used, placing the vertical marker at that x and y = 0.
        /// </summary>
        internal void SetPressure(int measured, int target)
        {
            truePressureMarker.Position = new XYPoint(measured, 0);
            chart1.UpdateUi();
        }

        /// <summary>
        /// Adding is skipped when the marker is already on the chart; reset moves it back to 0
        /// daPa. UpdateGraph keeps the marker on the chart across rebuilds.
        /// </summary>
        internal void ShowPressureMarker(bool reset)
        {
            if (!chart1.MarkerExist(truePressureMarker))
            {
                chart1.AddMarker(truePressureMarker);
            }
            if (reset)
            {
                truePressureMarker.Position = new XYPoint(0, 0);
            }
        }

        /// <summary>
        /// Removal is skipped when the marker is absent, but the chart is redrawn either way.
        /// </summary>
        internal void HidePressureMarker()
        {
            if (chart1.MarkerExist(truePressureMarker))
            {
                chart1.RemoveMarker(truePressureMarker);
            }
            chart1.UpdateUi();
        }
        #endregion

        #region DPI FIX PER CONTROL

        /// <summary>
        /// Last scale applied by the Paint handler; starting at 1 means 96 DPI never sets new
        /// fonts.
        /// </summary>
        double xFactor = 1;
        
        /// <summary>
        /// Fonts change only when the DPI scale changes. At 144 DPI the factor is 96/144 ≈ 0.667,
        /// and the size is (0.667 + 0.333/2) · 10 ≈ 8.33 pixels. This is only half the shrink a
        /// full 0.667 scale would give.
        /// </summary>
        private void GenerelTympControl_Paint(object sender, PaintEventArgs e)
        {
            double newxFactor = 96.0 / e.Graphics.DpiX;
            if (Math.Abs(newxFactor - xFactor) > 0.00001)
            {
                xFactor = newxFactor;
                double labelFontSize = ((xFactor+(1.0-xFactor)/2.0) * 10);
                coordinateSystem.XAxis.NormalFont = new Font("Tahoma", (float)labelFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
                coordinateSystem.YAxis.NormalFont = new Font("Tahoma", (float)labelFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
            }
        }


        #endregion

        #region DISPOSAL
        /// <summary>
        /// Designer components and the base control are disposed first; the chart objects are
        /// released afterwards, only when disposing is true.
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
        /// Clears every chart object reference and the event links to chart1 and the marker.
        /// Clearing the tracer with isManualMode false makes the trimming worker's loop condition
        /// false, and once the tracer is null that loop throws into its empty catch; either way the
        /// worker stops.
        /// </summary>
        private void DisposeAllUIElements()
        {
            if (volCurve != null)
            {
                volCurve.Dispose();
                volCurve = null;
            }
            if (backgroundCurve != null)
            {
                backgroundCurve.Dispose();
                backgroundCurve = null;
            }
            if (frameCurve != null)
            {
                frameCurve.Dispose();
                frameCurve = null;
            }
            if (normativeBackground != null)
            {
                normativeBackground.Dispose();
                normativeBackground = null;
            }
            if (normativeFrame != null)
            {
                normativeFrame.Dispose();
                normativeFrame = null;
            }
            coordinateSystem = null;
            if (manualModeTracer != null)
            {
                isManualMode = false;
                manualModeTracer.DataList.Clear();
                manualModeTracer.Dispose();
                manualModeTracer = null;
            }
            // DisposeAllCurves also unsubscribes from TestManager. UpdateGraph calls it too and
            // subscribes again, so a graph refresh keeps manual pressure updates to this control.
            DisposeAllCurves();
            yCurves = null;
            bCurves = null;
            gCurves = null;
            if (chart1 != null)
            {
                chart1.MouseEnter -= bottomMarker_MarkerSelected;
                chart1.MouseLeave -= bottomMarker_MarkerDeselected;
            }
            if (bottomMarker != null)
            {
                bottomMarker.MarkerMoved -= bottomMarker_MarkerMoved;
                bottomMarker = null;
            }
            chart1 = null;
            coordinateSystem = null;
        }

        /// <summary>
        /// Disposes each Y, G and B curve and clears the lists while keeping the list objects for
        /// the next UpdateGraph. A list that is null is skipped. It then drops the
        /// NewManualPressure subscription if the test manager instance exists.
        /// </summary>
        private void DisposeAllCurves()
        {
            if (yCurves != null)
            {
                for (int i = 0; i < yCurves.Count; i++)
                {
                    yCurves[i].Dispose();
                    yCurves[i] = null;
                }
                yCurves.Clear();
            }
            if (gCurves != null)
            {
                for (int i = 0; i < gCurves.Count; i++)
                {
                    gCurves[i].Dispose();
                    gCurves[i] = null;
                }
                gCurves.Clear();
            }
            if (bCurves != null)
            {
                for (int i = 0; i < bCurves.Count; i++)
                {
                    bCurves[i].Dispose();
                    bCurves[i] = null;
                }
                bCurves.Clear();
            }
            if (TestManager.Instance() != null)
            {
                TestManager.Instance().NewManualPressure -= GenerelTympControl_newManualPressure;
            }
        }

        #endregion
    }
}
