/*
 * Shows probe-check, stimulus and response-waveform charts for the left and right ear and keeps
 * them in step with the TestManager passed to Initialize. The constructor builds every curve and
 * marker once. The event handlers then replace the curves' DataList contents from a copied TETest
 * or from live probe data, deriving the noise (A−B) and average ((A+B)/2) curves from buffers A
 * and B. Bulk data reaches the UI thread through BeginInvoke and OnBulkData2, and updates to the
 * curve lists from different handlers are serialised on lockObject. The ResponseViewType setter
 * decides which response curves and A/B markers are visible. ProbeView_Resize turns the response
 * chart's axis scale into table column widths. Initialize must run before any handler fires and
 * before SetEar or Clear, because they read testManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.Annotations;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.TEOAE;
using ZALNERO.Common.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommon.Properties;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestUIPrint.UI;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    public partial class ProbeView : UserControl
    {
        /// <summary>
        /// Ear chosen through SetEar. The probe and bulk handlers ignore events whose
        /// testManager.EarSide differs from it. It also picks which ear's probe-fit result changes
        /// at test start and end, and which columns single-ear layout keeps.
        /// </summary>
        private EarSide earside;
        /// <summary>
        /// Assigned only by Initialize and null before that call.
        /// </summary>
        private TestManager testManager;
        /// <summary>
        /// Read only by SetTableLayout to choose the row heights.
        /// </summary>
        private ProbeViewType curveview;
        /// <summary>
        /// True only while OnBulkData2 rewrites the curves. All four marker-moved handlers return
        /// at once while it is set, so a marker moved during a bulk refresh leaves the buffer
        /// curves unshifted.
        /// </summary>
        private bool bulkData = false;
        /// <summary>
        /// Number of extra recursive layout passes left for ProbeView_Resize. Activate sets it and
        /// each extra pass lowers it by one.
        /// </summary>
        private int timestoupdate;
        /// <summary>
        /// Last value accepted by the BulkVersion setter. It starts at 0, so a first bulk with
        /// version 0 leaves the response Y axes untouched.
        /// </summary>
        private int currentBulkVersion;
        /// <summary>
        /// One probe curve per ear, drawn on the shaded probe-check charts.
        /// </summary>
        private readonly LineCurve probeCurveLeft;
        private readonly LineCurve probeCurveRight;

        /// <summary>
        /// Stimulus (click) curves, one per ear, on the stimulus charts.
        /// </summary>
        private readonly LineCurve clickCurveLeft;
        private readonly LineCurve clickCurveRight;

        /// <summary>
        /// Buffer A and B curves per ear, shown together in Buffer view. Dragging an A or B marker
        /// shifts the whole matching curve vertically.
        /// </summary>
        private readonly LineCurve responseBufALeft;
        private readonly LineCurve responseBufBLeft;

        private readonly LineCurve responseBufARight;
        private readonly LineCurve responseBufBRight;


        /// <summary>
        /// Pointwise A minus B for each ear, visible only in Noise view.
        /// </summary>
        private readonly LineCurve responseNoiseLeft;
        private readonly LineCurve responseNoiseRight;

        /// <summary>
        /// Pointwise mean of A and B for each ear, visible only in Average view.
        /// </summary>
        private readonly LineCurve responseAverageLeft;
        private readonly LineCurve responseAverageRight;

        /// <summary>
        /// Draggable triangle markers, one per buffer. SetWaveformMarkers places each on a sample
        /// of its own buffer.
        /// </summary>
        private readonly PointMarker responseLeftAMarker;
        private readonly PointMarker responseLeftBMarker;
        private readonly PointMarker responseRightAMarker;
        private readonly PointMarker responseRightBMarker;

        /// <summary>
        /// Sample indexes where the markers sit. GetXIndex derives the A index from
        /// RecordingWindowStart and the B index from RecordingWindowEnd.
        /// </summary>
        private int leftAMarkerIndex;
        private int leftBMarkerIndex;
        private int rightAMarkerIndex;
        private int rightBMarkerIndex;
        /// <summary>
        /// Once true, later refreshes reuse the stored indexes so a marker stays on the same
        /// sample. They are reset on session load, test start and test index change, or when the B
        /// index no longer fits the B buffer.
        /// </summary>
        private bool leftMarkerIndexFound = false;
        private bool rightMarkerIndexFound = false;

        /// <summary>
        /// Last vertical shift applied to each buffer by its marker handler: marker Y minus the
        /// sample's Y before the shift.
        /// </summary>
        private double leftAOffset = 0d;
        private double leftBOffset = 0d;
        private double rightAOffset = 0d;
        private double rightBOffset = 0d;

        /// <summary>
        /// Backing field for the ResponseViewType setter. SetWaveformMarkers also reads it to
        /// decide whether newly placed markers may be shown.
        /// </summary>
        private ResponseViewType responseView;

        /// <summary>
        /// Stores the manager and subscribes every data and lifecycle handler. Each call adds
        /// another set of subscriptions, so calling it twice makes every handler run twice per
        /// event.
        /// </summary>
        public void Initialize([NotNull]TestManager tm)
        {
            testManager = tm;
            testManager.OnBulkData += tm_onBulkData;
            testManager.OnRunningData += tm_onRunningData;
            testManager.OnProbeData += tm_onProbeData;
            testManager.OnTestIndexChange += tm_TestIndexChange;
            testManager.OnTmSessionLoaded += tm_onSessionLoaded;
            testManager.OnStartTest += tm_onStartTest;
            testManager.OnEndTest += tm_onEndTest;
            testManager.OnProtocolLoaded += tm_onProtocolLoaded;
        }

        /// <summary>
        /// True shows both ears side by side. ProbeView_Resize reads it, and SetDualView changes
        /// it.
        /// </summary>
        private bool dualView = true;
        /// <summary>
        /// Test index of the last bulk refresh. It is -1 after a session load, so the next
        /// OnBulkData2 refreshes both ears.
        /// </summary>
        private int currentIndex = -1;

        /// <summary>
        /// Held by the probe, bulk, test-index and clear paths while they replace or clear curve
        /// lists.
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// Curves and markers are created after InitializeComponent because they come from the
        /// designer's charts. Each response chart ends up holding four curves and two markers.
        /// </summary>
        public ProbeView()
        {
            InitializeComponent();
            UpdateResources();

            // Both probe and response rows are shown until SetCurveView and SetTableLayout change
            // it.
            curveview = ProbeViewType.Both;
            // NewCurve only creates a curve. It is tied to the chart's coordinate system and
            // attached with AddCurve further down.
            probeCurveLeft = shadedChartProbeLeft.NewCurve<LineCurve>();
            probeCurveRight = shadedChartProbeRight.NewCurve<LineCurve>();
            clickCurveLeft = teChartClickLeft.NewCurve<LineCurve>();
            clickCurveRight = teChartClickRight.NewCurve<LineCurve>();
            responseBufALeft = teChartClickResponceLeft.NewCurve<LineCurve>();
            responseBufBLeft = teChartClickResponceLeft.NewCurve<LineCurve>();
            responseBufARight = teChartClickResponceRight.NewCurve<LineCurve>();
            responseBufBRight = teChartClickResponceRight.NewCurve<LineCurve>();
            responseNoiseLeft = teChartClickResponceLeft.NewCurve<LineCurve>();
            responseNoiseRight = teChartClickResponceRight.NewCurve<LineCurve>();
            responseAverageLeft = teChartClickResponceLeft.NewCurve<LineCurve>();
            responseAverageRight = teChartClickResponceRight.NewCurve<LineCurve>();

            probeCurveLeft.CoordinateSystem = shadedChartProbeLeft.CoordinateSystem;
            probeCurveRight.CoordinateSystem = shadedChartProbeRight.CoordinateSystem;
            clickCurveLeft.CoordinateSystem = teChartClickLeft.CoordinateSystem;
            clickCurveRight.CoordinateSystem = teChartClickRight.CoordinateSystem;
            responseBufALeft.CoordinateSystem = teChartClickResponceLeft.CoordinateSystem;
            responseBufBLeft.CoordinateSystem = teChartClickResponceLeft.CoordinateSystem;
            responseBufARight.CoordinateSystem = teChartClickResponceRight.CoordinateSystem;
            responseBufBRight.CoordinateSystem = teChartClickResponceRight.CoordinateSystem;

            responseNoiseLeft.CoordinateSystem = teChartClickResponceLeft.CoordinateSystem;
            responseNoiseRight.CoordinateSystem = teChartClickResponceRight.CoordinateSystem;

            responseAverageLeft.CoordinateSystem = teChartClickResponceLeft.CoordinateSystem;
            responseAverageRight.CoordinateSystem = teChartClickResponceRight.CoordinateSystem;
            

            // Buffer colours come from TEConstants, so the A/B markers below can match their
            // curves.
            probeCurveLeft.Color = Color.DarkOrange;
            probeCurveRight.Color = Color.DarkOrange;
            clickCurveLeft.Color = Color.Gray;
            clickCurveRight.Color = Color.Gray;
            responseBufALeft.Color = TEConstants.ResponseColorA;
            responseBufBLeft.Color = TEConstants.ResponseColorB;
            responseBufARight.Color = TEConstants.ResponseColorA;
            responseBufBRight.Color = TEConstants.ResponseColorB;
            responseNoiseLeft.Color = Color.Gray;
            responseNoiseRight.Color = Color.Gray;
            responseAverageLeft.Color = Colors.Blue;
            responseAverageRight.Color = Colors.Red;

            clickCurveLeft.LineWidth = 1.0f;
            clickCurveLeft.LineWidth = 1.0f;
            responseBufALeft.LineWidth = 1.0f;
            responseBufBLeft.LineWidth =1.0f;
            responseBufARight.LineWidth = 1.0f;
            responseBufBRight.LineWidth = 1.0f;
            responseNoiseLeft.LineWidth = 1.0f;
            responseNoiseRight.LineWidth = 1.0f;
            // Noise and average start hidden. The ResponseViewType assignment at the end of the
            // constructor applies the same rule again.
            responseNoiseLeft.Hidden = true;
            responseNoiseRight.Hidden = true;
            responseAverageLeft.LineWidth = 1.0f;
            responseAverageRight.LineWidth = 1.0f;
            responseAverageLeft.Hidden = true;
            responseAverageRight.Hidden = true;

            shadedChartProbeLeft.AddCurve(probeCurveLeft);
            shadedChartProbeRight.AddCurve(probeCurveRight);
            teChartClickLeft.AddCurve(clickCurveLeft);
            teChartClickRight.AddCurve(clickCurveRight);
            teChartClickResponceLeft.AddCurve(responseBufALeft);
            teChartClickResponceLeft.AddCurve(responseBufBLeft);
            teChartClickResponceRight.AddCurve(responseBufARight);
            teChartClickResponceRight.AddCurve(responseBufBRight);
            teChartClickResponceLeft.AddCurve(responseNoiseLeft);
            teChartClickResponceRight.AddCurve(responseNoiseRight);
            teChartClickResponceLeft.AddCurve(responseAverageLeft);
            teChartClickResponceRight.AddCurve(responseAverageRight);

            // Markers are created per response chart and bound to that chart's coordinate system,
            // so their positions use the same X/Y units as the buffer points.
            responseLeftAMarker = teChartClickResponceLeft.NewPointMarker(false, true, ContentAlignment.MiddleCenter);
            responseLeftBMarker = teChartClickResponceLeft.NewPointMarker(false, true, ContentAlignment.MiddleCenter);
            responseRightAMarker = teChartClickResponceRight.NewPointMarker(false, true, ContentAlignment.MiddleCenter);
            responseRightBMarker = teChartClickResponceRight.NewPointMarker(false, true, ContentAlignment.MiddleCenter);

            responseLeftAMarker.PointType = PointType.Triangle;
            responseLeftBMarker.PointType = PointType.Triangle;
            responseRightAMarker.PointType = PointType.Triangle;
            responseRightBMarker.PointType = PointType.Triangle;

            responseLeftAMarker.PointSize = 10;
            responseLeftBMarker.PointSize = 10;
            responseRightAMarker.PointSize = 10;
            responseRightBMarker.PointSize = 10;
   
            responseLeftAMarker.Color = TEConstants.ResponseColorA;
            responseLeftBMarker.Color = TEConstants.ResponseColorB;
            responseRightAMarker.Color = TEConstants.ResponseColorA;
            responseRightBMarker.Color = TEConstants.ResponseColorB;

            responseLeftAMarker.CoordinateSystem = teChartClickResponceLeft.CoordinateSystem; 
            responseLeftBMarker.CoordinateSystem = teChartClickResponceLeft.CoordinateSystem; 
            responseRightAMarker.CoordinateSystem = teChartClickResponceRight.CoordinateSystem;
            responseRightBMarker.CoordinateSystem = teChartClickResponceRight.CoordinateSystem;

            teChartClickResponceLeft.AddMarker(responseLeftAMarker);
            teChartClickResponceLeft.AddMarker(responseLeftBMarker);
            teChartClickResponceRight.AddMarker(responseRightAMarker);
            teChartClickResponceRight.AddMarker(responseRightBMarker);

            // Markers stay hidden until buffer data exists. SetWaveformMarkers or the view setter
            // shows them.
            responseLeftAMarker.Hidden = true;
            responseLeftBMarker.Hidden = true;
            responseRightAMarker.Hidden = true;
            responseRightBMarker.Hidden = true;

            // Each marker's handler shifts only its own buffer curve.
            responseLeftAMarker.MarkerMoved += responseLeftAMarker_MarkerMoved;
            responseLeftBMarker.MarkerMoved += responseLeftBMarker_MarkerMoved;
            responseRightAMarker.MarkerMoved += responseRightAMarker_MarkerMoved;
            responseRightBMarker.MarkerMoved += responseRightBMarker_MarkerMoved;

            // Localised titles replace the placeholder titles set by the designer.
            teChartClickLeft.TitleText = Resources.Stimulus;
            teChartClickRight.TitleText = Resources.Stimulus;
            shadedChartProbeLeft.TitleText = Resources.ProbeCheck;
            shadedChartProbeRight.TitleText = Resources.ProbeCheck;
            teChartClickResponceLeft.TitleText = Resources.ResponseWaveform;
            teChartClickResponceRight.TitleText = Resources.ResponseWaveform;

            // Both response charts share one context menu, so a view choice always applies to both
            // ears at once.
            teChartClickResponceRight.ContextMenu = contextmenu1;
            teChartClickResponceLeft.ContextMenu = contextmenu1;

            // Assigned through the setter so the menu check marks and curve visibility start out
            // consistent.
            ResponseViewType = ResponseViewType.Buffer;
        }

        /// <summary>
        /// Loads the localised texts of the three context-menu items.
        /// </summary>
        private void UpdateResources()
        {
            menuItemBuffer.Text = global::ZALNERO.TEOAE.TECommon.Properties.Resources.TEGraphMenuABBuffer;
            menuItemNoise.Text = global::ZALNERO.TEOAE.TECommon.Properties.Resources.TEGraphmenuNoise;
            menuItemAverage.Text = global::ZALNERO.TEOAE.TECommon.Properties.Resources.TEGraphMenuAverage;
        }

        /// <summary>
        /// Setter-only property. It stores the view, syncs the radio check marks, hides all eight
        /// response curves and four markers, then shows only the set for the chosen view and
        /// redraws both response charts.
        /// </summary>
        private ResponseViewType ResponseViewType
        {
            set
            {
                responseView = value;
                menuItemAverage.Checked = (responseView == ResponseViewType.Average);
                menuItemNoise.Checked = (responseView == ResponseViewType.Noise);
                menuItemBuffer.Checked = (responseView == ResponseViewType.Buffer);

                // Everything is hidden first so that switching views never leaves curves from the
                // previous view visible.
                responseBufALeft.Hidden = true;
                responseBufBLeft.Hidden = true;
                responseBufARight.Hidden = true;
                responseBufBRight.Hidden = true;
                responseNoiseLeft.Hidden = true;
                responseNoiseRight.Hidden = true;
                responseAverageLeft.Hidden = true;
                responseAverageRight.Hidden = true;

                responseLeftAMarker.Hidden = true;
                responseLeftBMarker.Hidden = true;
                responseRightAMarker.Hidden = true;
                responseRightBMarker.Hidden = true;

                switch (responseView)
                {
                    case ResponseViewType.Average:
                        responseAverageLeft.Hidden = false;
                        responseAverageRight.Hidden = false;
                        break;
                    case ResponseViewType.Noise:
                        responseNoiseLeft.Hidden = false;
                        responseNoiseRight.Hidden = false;
                        break;
                    case ResponseViewType.Buffer:
                        responseBufALeft.Hidden = false;
                        responseBufBLeft.Hidden = false;
                        responseBufARight.Hidden = false;
                        responseBufBRight.Hidden = false;
                        // Markers of an ear appear only when both of its buffers have points. For
                        // example, left A with 200 points and left B empty keeps the left markers
                        // hidden.
                        if ((responseBufALeft.DataList.Count > 0) && (responseBufBLeft.DataList.Count > 0))
                        {
                            responseLeftAMarker.Hidden = false;
                            responseLeftBMarker.Hidden = false;
                        }
                        if ((responseBufARight.DataList.Count > 0) && (responseBufBRight.DataList.Count > 0))
                        {
                            responseRightAMarker.Hidden = false;
                            responseRightBMarker.Hidden = false;
                        }
                        break;
                }

                teChartClickResponceLeft.UpdateUi();
                teChartClickResponceRight.UpdateUi();
            }
        }

        /// <summary>
        /// Moves the right B curve so its marked sample follows the marker. For example, a marker
        /// dragged to Y 0.3 whose sample is at 0.1 gives offset 0.2, which is added to every point.
        /// It does nothing during a bulk refresh or when the stored index is past the end of the
        /// list.
        /// </summary>
        private void responseRightBMarker_MarkerMoved(XYPoint position)
        {
            if (bulkData) return;
            if (responseBufBRight.DataList.Count <= rightBMarkerIndex) return;
            rightBOffset = position.Y - responseBufBRight.DataList[rightBMarkerIndex].Y;
            for (int i = 0; i < responseBufBRight.DataList.Count; i++)
            {
                responseBufBRight.DataList[i] = new XYPoint(responseBufBRight.DataList[i].X, responseBufBRight.DataList[i].Y + rightBOffset);
            }
            teChartClickResponceRight.UpdateUi();
        }

        /// <summary>
        /// Same as the right B handler, applied to the right A buffer and rightAMarkerIndex.
        /// </summary>
        private void responseRightAMarker_MarkerMoved(XYPoint position)
        {
            if (bulkData) return;
            if (responseBufARight.DataList.Count <= rightAMarkerIndex) return;
            rightAOffset = position.Y - responseBufARight.DataList[rightAMarkerIndex].Y;
            for (int i = 0; i < responseBufARight.DataList.Count; i++)
            {
                responseBufARight.DataList[i] = new XYPoint(responseBufARight.DataList[i].X, responseBufARight.DataList[i].Y + rightAOffset);
            }
            teChartClickResponceRight.UpdateUi();
        }

        /// <summary>
        /// Same shift rule for the left B buffer, using leftBMarkerIndex.
        /// </summary>
        private void responseLeftBMarker_MarkerMoved(XYPoint position)
        {
            if (bulkData) return;
            if (responseBufBLeft.DataList.Count <= leftBMarkerIndex) return;
            leftBOffset = position.Y - responseBufBLeft.DataList[leftBMarkerIndex].Y;
            for (int i = 0; i < responseBufBLeft.DataList.Count; i++)
            {
                responseBufBLeft.DataList[i] = new XYPoint(responseBufBLeft.DataList[i].X, responseBufBLeft.DataList[i].Y + leftBOffset);
            }
            teChartClickResponceLeft.UpdateUi();
        }

        /// <summary>
        /// Same shift rule for the left A buffer, using leftAMarkerIndex.
        /// </summary>
        private void responseLeftAMarker_MarkerMoved(XYPoint position)
        {
            if (bulkData) return;
            if (responseBufALeft.DataList.Count <= leftAMarkerIndex) return;
            leftAOffset = position.Y - responseBufALeft.DataList[leftAMarkerIndex].Y;
            for (int i = 0; i < responseBufALeft.DataList.Count; i++)
            {
                responseBufALeft.DataList[i] = new XYPoint(responseBufALeft.DataList[i].X, responseBufALeft.DataList[i].Y + leftAOffset);
            }
            teChartClickResponceLeft.UpdateUi();
        }

        /// <summary>
        /// Fills every curve from a copy of the first test, taken from the current session or, if
        /// that is empty, the loaded session. It does nothing when iscurrent is false or neither
        /// session has tests. Afterwards it places markers, switches to Buffer view and shows or
        /// hides the fit result per ear.
        /// </summary>
        private void tm_onSessionLoaded(bool iscurrent)
        {
            currentIndex = -1;
            TETest td = null;
            if (iscurrent)
            {
                if (testManager.DataManagerObj.CurrentSession.Tests.Count > 0)
                    td = testManager.DataManagerObj.CurrentSession.Tests[0].Copy;
                else if (testManager.DataManagerObj.LoadedSession.Tests.Count > 0)
                    td = testManager.DataManagerObj.LoadedSession.Tests[0].Copy;
            }

            // With no test both ears keep their previous curves, but currentIndex is still -1.
            if (td == null) return;
            probeCurveLeft.DataList = new List<XYPoint>(td.LeftProbeData);
            clickCurveLeft.DataList = new List<XYPoint>(td.LeftSpikeData);
            responseBufALeft.DataList = new List<XYPoint>(td.LeftBufferA);
            responseBufBLeft.DataList = new List<XYPoint>(td.LeftBufferB);
            responseNoiseLeft.DataList = GetAccumulatedNoise(td.LeftBufferA, td.LeftBufferB);
            responseAverageLeft.DataList = GetAverageResponse(td.LeftBufferA, td.LeftBufferB);

            // The stimulus chart is told the current test status along with its new click data.
            teChartClickLeft.UpdateProbeClick(testManager.TestStatus);

            probeCurveRight.DataList = new List<XYPoint>(td.RightProbeData);
            clickCurveRight.DataList = new List<XYPoint>(td.RightSpikeData);
            responseBufARight.DataList = new List<XYPoint>(td.RightBufferA);
            responseBufBRight.DataList = new List<XYPoint>(td.RightBufferB);
            responseNoiseRight.DataList = GetAccumulatedNoise(td.RightBufferA, td.RightBufferB);
            responseAverageRight.DataList = GetAverageResponse(td.RightBufferA, td.RightBufferB);

            teChartClickRight.UpdateProbeClick(testManager.TestStatus);

            // Cleared so SetWaveformMarkers recomputes the indexes from this test's recording
            // window instead of reusing old ones.
            rightMarkerIndexFound = leftMarkerIndexFound = false;

            SetWaveformMarkers(EarSide.Left, td);
            SetWaveformMarkers(EarSide.Right, td);

            // Set after the lists are filled so the setter's data-count checks see the new
            // buffers.
            ResponseViewType = ResponseViewType.Buffer;
            // A correlation of zero or below is treated as no result and hides the fit display.
            if (td.RightProbeCheckCorrelation > 0)
                shadedChartProbeRight.ShowProbeFitResult(td.RightProbeCheckCorrelation);
            else
                shadedChartProbeRight.HideProbeFitResult();

            if (td.LeftProbeCheckCorrelation > 0)
                shadedChartProbeLeft.ShowProbeFitResult(td.LeftProbeCheckCorrelation);
            else
                shadedChartProbeLeft.HideProbeFitResult();

            // Redraws the probe and response charts after all lists and markers have changed.
            shadedChartProbeLeft.UpdateUi();
            shadedChartProbeRight.UpdateUi();
            teChartClickResponceRight.UpdateUi();
            teChartClickResponceLeft.UpdateUi();
        }

        /// <summary>
        /// Hides the probe-fit result of this view's ear, returns to Buffer view, and forces marker
        /// indexes to be recomputed. It then applies the current test's recording window to both
        /// response charts, passing -1 for the last two parameters as the non-session-protocol path
        /// in tm_TestIndexChange does.
        /// </summary>
        private void tm_onStartTest(bool extend)
        {
            if (earside == EarSide.Left)
                shadedChartProbeLeft.HideProbeFitResult();
            if (earside == EarSide.Right)
                shadedChartProbeRight.HideProbeFitResult();
    
            ResponseViewType = ResponseViewType.Buffer;
            rightMarkerIndexFound = leftMarkerIndexFound = false;

            TestSettings ts = testManager.DataManagerObj.CurrentSession.Tests[testManager.CurrentTestIndex].Settings;
            teChartClickResponceLeft.SetResponseWindowParams(ts.RecordingWindowStart, ts.RecordingWindowEnd, -1, -1);
            teChartClickResponceRight.SetResponseWindowParams(ts.RecordingWindowStart, ts.RecordingWindowEnd, -1, -1);
        }

        /// <summary>
        /// Shows the test's stimFFTCorr as the probe-fit result, on this view's ear only.
        /// </summary>
        private void tm_onEndTest(EndTestData passresult)
        {
            if (earside == EarSide.Left)
                shadedChartProbeLeft.ShowProbeFitResult(passresult.stimFFTCorr);
            if (earside == EarSide.Right)
                shadedChartProbeRight.ShowProbeFitResult(passresult.stimFFTCorr);

        }

        /// <summary>
        /// Reloads both ears from the test at index, from the loaded session when historic and the
        /// current session otherwise. When the test has data for the manager's ear, a bulk refresh
        /// is queued through tm_onBulkData. That refresh runs later on the UI thread, after this
        /// method's own synchronous update.
        /// </summary>
        private void tm_TestIndexChange(int index, bool keepUISettings)
        {
            TeSession session = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession : testManager.DataManagerObj.CurrentSession;
            TETest td = session.Tests[index];

            rightMarkerIndexFound = leftMarkerIndexFound = false;
            // tm_onBulkData still returns without queuing when this view's ear differs from the
            // manager's ear.
            if (session.Tests.Count > index && (td.HasData(testManager.EarSide)))
                tm_onBulkData(index);

            lock (lockObject)
            {
                // An ear with data gets fresh copies of all its lists. An ear without data has its
                // lists emptied and its fit result hidden.
                if (td.HasData(EarSide.Left))
                {
                    responseBufALeft.DataList = new List<XYPoint>(td.LeftBufferA);
                    responseBufBLeft.DataList = new List<XYPoint>(td.LeftBufferB);
                    responseNoiseLeft.DataList = GetAccumulatedNoise(td.LeftBufferA, td.LeftBufferB);
                    responseAverageLeft.DataList = GetAverageResponse(td.LeftBufferA, td.LeftBufferB);
                    probeCurveLeft.DataList = new List<XYPoint>(td.LeftProbeData);
                    clickCurveLeft.DataList = new List<XYPoint>(td.LeftSpikeData);
                    shadedChartProbeLeft.ShowProbeFitResult(td.LeftProbeCheckCorrelation);
                }
                else
                {
                    responseBufALeft.DataList.Clear();
                    responseBufBLeft.DataList.Clear();
                    responseAverageLeft.DataList.Clear();
                    responseNoiseLeft.DataList.Clear();

                    probeCurveLeft.DataList = new List<XYPoint>();
                    clickCurveLeft.DataList = new List<XYPoint>();
                    shadedChartProbeLeft.HideProbeFitResult();
                }

                if (td.HasData(EarSide.Right))
                {
                    responseBufARight.DataList = new List<XYPoint>(td.RightBufferA);
                    responseBufBRight.DataList = new List<XYPoint>(td.RightBufferB);
                    responseNoiseRight.DataList = GetAccumulatedNoise(td.RightBufferA, td.RightBufferB);
                    responseAverageRight.DataList = GetAverageResponse(td.RightBufferA, td.RightBufferB);
                    probeCurveRight.DataList = new List<XYPoint>(td.RightProbeData);
                    clickCurveRight.DataList = new List<XYPoint>(td.RightSpikeData);
                    shadedChartProbeRight.ShowProbeFitResult(td.RightProbeCheckCorrelation);
                }
                else
                {
                    responseBufARight.DataList.Clear();
                    responseBufBRight.DataList.Clear();
                    responseAverageRight.DataList.Clear();
                    responseNoiseRight.DataList.Clear();

                    probeCurveRight.DataList = new List<XYPoint>();
                    clickCurveRight.DataList = new List<XYPoint>();
                    shadedChartProbeRight.HideProbeFitResult();
                }

                // The response X range defaults to the recording window but follows the actual
                // buffer A data, with the right ear preferred. For example, right A with X from
                // 2.5 to 20 gives a range of 2.5 to 20 whatever the settings say.
                double startx = td.Settings.RecordingWindowStart;
                double endx = td.Settings.RecordingWindowEnd;
                if (responseBufARight.DataList.Count > 0)
                {
                    startx = responseBufARight.DataList[0].X;
                    endx = responseBufARight.DataList[responseBufARight.DataList.Count - 1].X;
                }
                else if (responseBufALeft.DataList.Count > 0)
                {
                    startx = responseBufALeft.DataList[0].X;
                    endx = responseBufALeft.DataList[responseBufALeft.DataList.Count - 1].X;
                }

                // Only session protocols pass the wave reproducibility bounds. Other tests pass -1
                // for both.
                if (td.Settings.IsSessionProtocol)
                {
                    teChartClickResponceRight.SetResponseWindowParams(startx, endx, td.Settings.WaveReproducabilityStart, td.Settings.WaveReproducabilityEnd);
                    teChartClickResponceLeft.SetResponseWindowParams(startx, endx, td.Settings.WaveReproducabilityStart, td.Settings.WaveReproducabilityEnd);
                }
                else
                {
                    teChartClickResponceLeft.SetResponseWindowParams(startx, endx, -1, -1);
                    teChartClickResponceRight.SetResponseWindowParams(startx, endx, -1, -1);
                }
            }
            
            // Applied last so marker visibility reflects the lists just loaded.
            ResponseViewType = ResponseViewType.Buffer;
        }

        /// <summary>
        /// Applies the first protocol test's recording window to both response charts. It returns
        /// without change when there is no protocol or it has no tests.
        /// </summary>
        private void tm_onProtocolLoaded()
        {
            if (testManager.SettingHolderObj.CurrentProtocol == null || testManager.SettingHolderObj.CurrentProtocol.Tests.Count == 0) return;
            TestSettings settings = testManager.SettingHolderObj.CurrentProtocol.Tests[0];
            teChartClickResponceLeft.SetResponseWindowParams(settings.RecordingWindowStart, settings.RecordingWindowEnd, -1, -1);
            teChartClickResponceRight.SetResponseWindowParams(settings.RecordingWindowStart, settings.RecordingWindowEnd, -1, -1);
        }

        /// <summary>
        /// The three menu handlers only set the view. The setter does the visibility work and
        /// redraws the charts.
        /// </summary>
        private void bufferMenuItem_Click(object sender, EventArgs e)
        {
            ResponseViewType = ResponseViewType.Buffer;
        }

        private void noiseMenuitem_Click(object sender, EventArgs e)
        {
            ResponseViewType = ResponseViewType.Noise;
        }

        private void AverageMenuitem_Click(object sender, EventArgs e)
        {
            ResponseViewType = ResponseViewType.Average;
        }

        /// <summary>
        /// Lets tm_onProbeData re-invoke itself on the UI thread.
        /// </summary>
        private delegate void OnProbeDelegate(TEProbeData probedata);

        /// <summary>
        /// Handles live probe data for this view's ear only, and never while showing historic data.
        /// A call from another thread is re-posted to the UI thread with BeginInvoke and returns at
        /// once. spikeFrequency becomes the probe curve and spikeTime the click curve.
        /// </summary>
        private void tm_onProbeData(TEProbeData probedata)
        {
            if (earside != testManager.EarSide || testManager.IsHistoric) return;
            if (InvokeRequired)
            {
                OnProbeDelegate d = tm_onProbeData;
                BeginInvoke(d, probedata);
                return;
            }
            // Only the ear matching testManager.EarSide is updated, so the other ear keeps its
            // curves.
            lock (lockObject)
            {
                if (testManager.EarSide == EarSide.Left)
                {
                    probeCurveLeft.DataList = new List<XYPoint>(probedata.spikeFrequency);
                    clickCurveLeft.DataList = new List<XYPoint>(probedata.spikeTime);
                    shadedChartProbeLeft.UpdateUi();
                    teChartClickLeft.UpdateProbeClick(testManager.TestStatus);

                    teChartClickResponceLeft.UpdateUi();
                }
                if (testManager.EarSide == EarSide.Right)
                {
                    probeCurveRight.DataList = new List<XYPoint>(probedata.spikeFrequency);
                    clickCurveRight.DataList = new List<XYPoint>(probedata.spikeTime);
                    shadedChartProbeRight.UpdateUi();
                    teChartClickRight.UpdateProbeClick(testManager.TestStatus);

                    teChartClickResponceRight.UpdateUi();
                }
            }
        }

        /// <summary>
        /// Copies the test on the calling thread, from the loaded session when historic and the
        /// current session otherwise. It then queues OnBulkData2 on the UI thread, so the curves
        /// are built from that snapshot even if the session changes before the refresh runs.
        /// </summary>
        private void tm_onBulkData(int testIndex)
        {
            if (earside != testManager.EarSide)
                return;

            TETest td = testManager.IsHistoric ? testManager.DataManagerObj.LoadedSession.Tests[testIndex].Copy : testManager.DataManagerObj.CurrentSession.Tests[testIndex].Copy;
            BeginInvoke(new MethodInvoker(delegate { OnBulkData2(testIndex, td); }));//MethodInvoker uses no arguments.
        }

        /// <summary>
        /// Rebuilds all curves and markers for one or both ears under the lock, with bulkData set
        /// so marker handlers do not shift buffers. While testing the same index as the last
        /// refresh, only this view's ear is rebuilt. For example, with earside Right, status
        /// Testing and currentIndex equal to testIndex, the left block is skipped. A new index or
        /// any status other than Testing rebuilds both ears.
        /// </summary>
        private void OnBulkData2(int testIndex, TETest td)
        {
            lock (lockObject)
            {
                bulkData = true;

                if (testManager.TestStatus != TestStatus.Testing || earside == EarSide.Left || currentIndex != testIndex)
                {
                    probeCurveLeft.DataList = new List<XYPoint>(td.LeftProbeData);
                    clickCurveLeft.DataList = new List<XYPoint>(td.LeftSpikeData);
                    responseBufALeft.DataList = new List<XYPoint>(td.LeftBufferA);
                    responseBufBLeft.DataList = new List<XYPoint>(td.LeftBufferB);
                    responseNoiseLeft.DataList = GetAccumulatedNoise(td.LeftBufferA, td.LeftBufferB);
                    responseAverageLeft.DataList = GetAverageResponse(td.LeftBufferA, td.LeftBufferB);

                    SetWaveformMarkers(EarSide.Left, td);

                    shadedChartProbeLeft.UpdateUi();
                    teChartClickLeft.UpdateProbeClick(testManager.TestStatus);

                    teChartClickResponceLeft.UpdateUi();
                }

                // Can rescale both response Y axes before the right ear is drawn.
                BulkVersion = td.BulkVersion;

                if (testManager.TestStatus != TestStatus.Testing || earside == EarSide.Right || currentIndex != testIndex)
                {
                    probeCurveRight.DataList = new List<XYPoint>(td.RightProbeData);
                    clickCurveRight.DataList = new List<XYPoint>(td.RightSpikeData);
                    responseBufARight.DataList = new List<XYPoint>(td.RightBufferA);
                    responseBufBRight.DataList = new List<XYPoint>(td.RightBufferB);
                    responseNoiseRight.DataList = GetAccumulatedNoise(td.RightBufferA, td.RightBufferB);
                    responseAverageRight.DataList = GetAverageResponse(td.RightBufferA, td.RightBufferB);

                    SetWaveformMarkers(EarSide.Right, td);

                    shadedChartProbeRight.UpdateUi();
                    teChartClickRight.UpdateProbeClick(testManager.TestStatus);

                    teChartClickResponceRight.UpdateUi();
                }
                // Recorded so the next bulk refresh for the same index during testing rebuilds
                // only this view's ear.
                currentIndex = testIndex;
                bulkData = false;
            }
        }

        /// <summary>
        /// Returns A minus B per sample, using A's X values and A's length, so B needs at least as
        /// many points as A. For example, A.Y 0.5 and B.Y 0.3 give 0.2.
        /// </summary>
        private List<XYPoint> GetAccumulatedNoise(List<XYPoint> abuf, List<XYPoint> bbuf)
        {
            List<XYPoint> noise = new List<XYPoint>();
            for (int n = 0; n < abuf.Count; n++)
            {
                noise.Add(new XYPoint(abuf[n].X, abuf[n].Y - bbuf[n].Y));
            }
            return noise;
        }

        /// <summary>
        /// Returns the mean of A and B per sample, again over A's length with A's X values. For
        /// example, 0.5 and 0.3 give 0.4.
        /// </summary>
        private List<XYPoint> GetAverageResponse(List<XYPoint> abuf, List<XYPoint> bbuf)
        {
            List<XYPoint> noise = new List<XYPoint>();
            for (int n = 0; n < abuf.Count; n++)
            {
                noise.Add(new XYPoint(abuf[n].X, (abuf[n].Y + bbuf[n].Y) / 2));
            }
            return noise;
        }
        
        /// <summary>
        /// Returns the index of the last point whose X is at most val, assuming X rises along the
        /// list. For X = 0,1,2,3: val 1.5 stops at index 2 (X 2 &gt; 1.5) and returns 1, val 5
        /// returns 3, and val -1 returns 0. A one-point list always gives 0.
        /// </summary>
        private int GetXIndex(double val, IList<XYPoint> list)
        {
            for (int n = 1; n < list.Count; n++)
            {
                if(list[n].X > val)
                    return n-1;
            }
            if (val >= list[list.Count - 1].X) return list.Count - 1;
                return 0;
        }

        /// <summary>
        /// Places one ear's A/B markers on samples of the test's buffers, reusing stored indexes
        /// while the found flag holds and the B index still fits. When either buffer is empty, both
        /// markers of that ear are hidden.
        /// </summary>
        private void SetWaveformMarkers(EarSide side, TETest td)
        {
            if (side == EarSide.Right)
            {
                if ((td.RightBufferA.Count > 0) && (td.RightBufferB.Count > 0))
                {
                    //Throw away old markers if it is not visible.
                    if (rightBMarkerIndex >= td.RightBufferB.Count)
                        rightMarkerIndexFound = false;

                    // New indexes come from the recording window edges. The markers are unhidden
                    // here only in Buffer view, and otherwise the view setter controls them.
                    if (rightMarkerIndexFound == false)
                    {
                        rightAMarkerIndex = GetXIndex(td.Settings.RecordingWindowStart, td.RightBufferA);
                        rightBMarkerIndex = GetXIndex(td.Settings.RecordingWindowEnd, td.RightBufferB);
                        rightMarkerIndexFound = true;
                        if (responseView == ResponseViewType.Buffer)
                        {
                            responseRightAMarker.Hidden = false;
                            responseRightBMarker.Hidden = false;
                        }
                    }

                    // Positions are set on every call so the markers follow the refreshed sample
                    // values, including after a drag-shift.
                    responseRightAMarker.Position = td.RightBufferA[rightAMarkerIndex];
                    responseRightBMarker.Position = td.RightBufferB[rightBMarkerIndex];
                }
                else
                {
                    responseRightAMarker.Hidden = true;
                    responseRightBMarker.Hidden = true;
                }
            }

            // Left-ear counterpart of the right-ear block, with the same index reuse and hiding
            // rules.
            if (side == EarSide.Left)
            {
                if ((td.LeftBufferA.Count > 0) && (td.LeftBufferB.Count > 0))
                {
                    //Throw away old markers if it is not visible.
                    if (leftBMarkerIndex >= td.LeftBufferB.Count)
                    leftMarkerIndexFound = false;
            
                    if (leftMarkerIndexFound == false)
                    {
                        leftAMarkerIndex = GetXIndex(td.Settings.RecordingWindowStart, td.LeftBufferA);
                        leftBMarkerIndex = GetXIndex(td.Settings.RecordingWindowEnd, td.LeftBufferB);
                        leftMarkerIndexFound = true;
                        if (responseView == ResponseViewType.Buffer)
                        {
                            responseLeftAMarker.Hidden = false;
                            responseLeftBMarker.Hidden = false;
                        }
                    }
                    responseLeftAMarker.Position = td.LeftBufferA[leftAMarkerIndex];
                    responseLeftBMarker.Position = td.LeftBufferB[leftBMarkerIndex];
                }
                else
                {
                    responseLeftAMarker.Hidden = true;
                    responseLeftBMarker.Hidden = true;
                }
            }
        }

        /// <summary>
        /// Lets tm_onRunningData re-invoke itself on the UI thread.
        /// </summary>
        private delegate void OnRunningDataDelegate(RunningData rData);

        /// <summary>
        /// Passes the running stimulus level to the stimulus chart of the manager's current ear.
        /// Unlike the probe handler, it does not compare against this view's ear.
        /// </summary>
        private void tm_onRunningData(RunningData rData)
        {
            if (InvokeRequired)
            {
                OnRunningDataDelegate d = tm_onRunningData;
                BeginInvoke(d, rData);
                return;
            }

            if (testManager.EarSide == EarSide.Left)
                teChartClickLeft.SetProbeClickRunningData(rData.stimLevel);
            if (testManager.EarSide == EarSide.Right)
                teChartClickRight.SetProbeClickRunningData(rData.stimLevel);
        }

        /// <summary>
        /// Selects this view's ear and fetches a copy of the current test from the loaded or
        /// current session. When the index is valid but that session has no tests, it returns
        /// before the chart selection flags change. The other ear's probe curve is reloaded from
        /// the test, and markers are refreshed only for historic data.
        /// </summary>
        public void SetEar(EarSide side)
        {
            earside = side;
            TETest td = null;
            if (testManager.CurrentTestIndex >= 0)
            {
                if (testManager.IsHistoric && testManager.DataManagerObj.LoadedSession.Tests.Count > 0)
                    td = testManager.DataManagerObj.LoadedSession.Tests[testManager.CurrentTestIndex].Copy;
                else if (!testManager.IsHistoric && testManager.DataManagerObj.CurrentSession.Tests.Count > 0)
                    td = testManager.DataManagerObj.CurrentSession.Tests[testManager.CurrentTestIndex].Copy;
                else
                    return;
            }
            // The charts of the chosen ear are marked selected and the other ear's charts
            // unselected.
            if (earside == EarSide.Right)
            {
                shadedChartProbeRight.IsSelectedEar = true;
                teChartClickResponceRight.IsSelectedEar = true;
                teChartClickRight.IsSelectedEar = true;

                shadedChartProbeLeft.IsSelectedEar = false;
                teChartClickResponceLeft.IsSelectedEar = false;
                teChartClickLeft.IsSelectedEar = false;

                if (td != null && td.HasData(EarSide.Left))
                    probeCurveLeft.DataList = new List<XYPoint>(td.LeftProbeData);
            }
            if (earside == EarSide.Left)
            {
                shadedChartProbeRight.IsSelectedEar = false;
                teChartClickResponceRight.IsSelectedEar = false;
                teChartClickRight.IsSelectedEar = false;

                shadedChartProbeLeft.IsSelectedEar = true;
                teChartClickResponceLeft.IsSelectedEar = true;
                teChartClickLeft.IsSelectedEar = true;

                if (td != null && td.HasData(EarSide.Right))
                    probeCurveRight.DataList = new List<XYPoint>(td.RightProbeData);
            }
            // Uses side, which equals earside at this point.
            if (td != null && testManager.IsHistoric)
                SetWaveformMarkers(side, td);
        }

        /// <summary>
        /// Only stores the choice. It takes effect at the next SetTableLayout.
        /// </summary>
        public void SetCurveView(ProbeViewType view)
        {
            curveview = view;
        }

        /// <summary>
        /// Only stores the flag. Columns and panel widths change at the next ProbeView_Resize.
        /// </summary>
        public void SetDualView(bool dual)
        {
            dualView = dual;
        }

        /// <summary>
        /// Recomputes the column widths, then sets row heights. Row 0 holds the probe and stimulus
        /// charts and row 1 the response waveforms. ProbeCheck gives 100/0, ResponseView gives
        /// 0/100, and anything else 50/50.
        /// </summary>
        public void SetTableLayout()
        {
            tableLayoutPanelProbeView.SuspendLayout();
            ProbeView_Resize(null, null);

            if (curveview == ProbeViewType.ProbeCheck)
            {
                tableLayoutPanelProbeView.RowStyles[0].Height = 100;
                tableLayoutPanelProbeView.RowStyles[1].Height = 0;
            }
            else if (curveview == ProbeViewType.ResponseView)
            {
                tableLayoutPanelProbeView.RowStyles[0].Height = 0;
                tableLayoutPanelProbeView.RowStyles[1].Height = 100;
            }
            else
            {
                tableLayoutPanelProbeView.RowStyles[0].Height = 50;
                tableLayoutPanelProbeView.RowStyles[1].Height = 50;
            }
            tableLayoutPanelProbeView.ResumeLayout();
        }

        /// <summary>
        /// Any side other than Left clears the right ear and any side other than Right clears the
        /// left, so a value that is neither clears both. Probe and click curves are kept unless
        /// clearProbe is true. Response buffers, noise and average are always emptied, with their
        /// markers and fit result hidden.
        /// </summary>
        public void Clear(EarSide side, bool clearProbe)
        {
            lock (lockObject)
            {
                if (side != EarSide.Left)
                {
                    if (clearProbe)
                    {
                        probeCurveRight.DataList.Clear();
                        clickCurveRight.DataList.Clear();
                    }
                    responseRightAMarker.Hidden = true;
                    responseRightBMarker.Hidden = true;
                    responseBufARight.DataList.Clear();
                    responseBufBRight.DataList.Clear();
                    responseNoiseRight.DataList.Clear();
                    responseAverageRight.DataList.Clear();
                    teChartClickRight.UpdateProbeClick(testManager.TestStatus);
                    teChartClickResponceRight.UpdateUi();
                    shadedChartProbeRight.HideProbeFitResult(); 
                    shadedChartProbeRight.UpdateUi();
                }
                if (side != EarSide.Right)
                {
                    if (clearProbe)
                    {
                        probeCurveLeft.DataList.Clear();
                        clickCurveLeft.DataList.Clear();
                    }
                    responseLeftAMarker.Hidden = true;
                    responseLeftBMarker.Hidden = true;
                    responseBufALeft.DataList.Clear();
                    responseBufBLeft.DataList.Clear();
                    responseNoiseLeft.DataList.Clear();
                    responseAverageLeft.DataList.Clear();
                    teChartClickLeft.UpdateProbeClick(testManager.TestStatus);
                    teChartClickResponceLeft.UpdateUi();
                    shadedChartProbeLeft.HideProbeFitResult();
                    shadedChartProbeLeft.UpdateUi();
                }
            }
        }

        /// <summary>
        /// Sizes the response panels and the four columns. Columns 0 and 1 hold the right stimulus
        /// and probe charts, and 2 and 3 the left ones. The stimulus column gets the pixel width of
        /// 7 X units on the response chart plus 49 pixels, as a share of the width. For example,
        /// width 800 and 151 pixels give (151+49)·100/800 = 25% stimulus and 75% probe. In dual
        /// view these are halved to 12.5% and 37.5% per ear.
        /// </summary>
        public void ProbeView_Resize(object sender, EventArgs e)
        {
            int screenWidth;
            if (dualView)
            {
                screenWidth = Size.Width / 2;
                panelWaveformRight.Width = screenWidth;
                panelWaveformleft.Width = screenWidth;
            }
            else
            {
                screenWidth = Size.Width;
                if (earside == EarSide.Left)
                {
                    panelWaveformleft.Width = screenWidth;
                    panelWaveformRight.Width = 0;
                }
                else
                {
                    panelWaveformRight.Width = screenWidth;
                    panelWaveformleft.Width = 0;
                }
            }
            // Only width values below 2 pixels return early, before any column is changed.
            if (screenWidth < 2)
                return; //Do not calculate if the width is so small it can't be drawn - can happen 1 pixel screen due to orderding of resize events.
            float rightPercentual = 0;
            float leftPercentual = 0;
            int pos;
            // Single-view left measures on the left response chart. Right-only and dual view
            // measure on the right one.
            if ((!dualView) && earside == EarSide.Left)
            {
                pos = teChartClickResponceLeft.CoordinateSystem.ToScreen(new XYPoint(7d, 0d)).X - teChartClickResponceLeft.CoordinateSystem.ToScreen(new XYPoint(0d, 0d)).X;
                leftPercentual = (100f * (pos + 49)) / screenWidth;
                rightPercentual = 100 - leftPercentual;
            }
            else if ((!dualView) && earside == EarSide.Right)
            {
                pos = teChartClickResponceRight.CoordinateSystem.ToScreen(new XYPoint(7d, 0d)).X - teChartClickResponceRight.CoordinateSystem.ToScreen(new XYPoint(0d, 0d)).X;
                rightPercentual = (100f * (pos + 49)) / screenWidth;
                leftPercentual = 100 - rightPercentual;
            }
            else if (dualView)
            {
                pos = teChartClickResponceRight.CoordinateSystem.ToScreen(new XYPoint(7d, 0d)).X - teChartClickResponceRight.CoordinateSystem.ToScreen(new XYPoint(0d, 0d)).X;
                leftPercentual = (100f * (pos + 49)) / screenWidth;
                rightPercentual = 100 - leftPercentual;
            }
            // A share above 100% makes the other side negative. Then the previous column widths
            // are kept.
            if (rightPercentual < 0 || leftPercentual < 0)
                return;

            // Single-view left collapses the right ear's columns 0 and 1 to zero.
            if ((!dualView) && earside == EarSide.Left)
            {     
                tableLayoutPanelProbeView.ColumnStyles[0].Width = 0;
                tableLayoutPanelProbeView.ColumnStyles[1].Width = 0;
                tableLayoutPanelProbeView.ColumnStyles[2].Width = leftPercentual;
                tableLayoutPanelProbeView.ColumnStyles[3].Width = rightPercentual;
            }
            else if ((!dualView) && earside == EarSide.Right)
            {
                tableLayoutPanelProbeView.ColumnStyles[2].Width = 0;
                tableLayoutPanelProbeView.ColumnStyles[3].Width = 0;
                tableLayoutPanelProbeView.ColumnStyles[0].Width = rightPercentual;
                tableLayoutPanelProbeView.ColumnStyles[1].Width = leftPercentual;
            }
            else if (dualView)
            {
                leftPercentual = leftPercentual /2;
                rightPercentual = rightPercentual /2;
                tableLayoutPanelProbeView.ColumnStyles[0].Width = leftPercentual;
                tableLayoutPanelProbeView.ColumnStyles[1].Width = rightPercentual;
                tableLayoutPanelProbeView.ColumnStyles[2].Width = leftPercentual;
                tableLayoutPanelProbeView.ColumnStyles[3].Width = rightPercentual;
            }
            // After Activate(n), one resize runs n+1 passes in all. Each pass reads the chart
            // coordinate mapping again after the previous pass changed the layout.
            if (timestoupdate > 0)
            {
                timestoupdate--;
                ProbeView_Resize(null, null);
            }
        }

        /// <summary>
        /// Sets how many extra layout passes the next ProbeView_Resize performs.
        /// </summary>
        public void Activate(int timesToUpdate)
        {
            timestoupdate = timesToUpdate;
        }

        /// <summary>
        /// Rescales both response Y axes when the bulk version changes and does nothing for a
        /// repeated version. Version 2 or higher uses UpdateYAxis(0.4, -0.4, 4), and lower versions
        /// use UpdateYAxis(1.2, -1.2, 12).
        /// </summary>
        private int BulkVersion
        {
            set
            {
                if (value == currentBulkVersion) return;
                currentBulkVersion = value;
                if (currentBulkVersion >= 2)
                {
                    teChartClickResponceLeft.UpdateYAxis(0.4, -0.4, 4);
                    teChartClickResponceRight.UpdateYAxis(0.4, -0.4, 4);
                }
                else
                {
                    teChartClickResponceLeft.UpdateYAxis(1.2, -1.2, 12);
                    teChartClickResponceRight.UpdateYAxis(1.2, -1.2, 12);
                }
            }
        }
    }
}
