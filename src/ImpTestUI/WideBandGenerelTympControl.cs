/*
 * Displays one ear's wideband tympanometry result on a chart. In single-frequency modes it shows
 * admittance (Y), conductance (G), susceptance (B) and phase curves; in band-average modes it
 * shows one absorbance curve. The chart also carries an ear-volume bar, an optional normative box
 * and area, and draggable peak-difference markers. Data is read from TestDataManager in
 * UpdateTympGraph, LoadData or OnDataReady and passed to AddNewData. AddNewData picks the lists
 * for the current WideBandTympFrequency, fills the curves and text fields, then calls AutoZoom and
 * UpdateNormativeBox. Most view state (ear, visible curves, frequency, compensation, zoom, test
 * index) is held in WBTModel, and menu handlers change it and then rebuild through ShowCurves,
 * UpdateCoordinateSystem and ResizeGraph. Initialize, run from both constructors, must come before
 * everything else because nearly every member uses the curves and text fields it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZALNERO.Common.DisplayWizard.HelperClasses;
using ZALNERO.Common.DisplayWizard.Interfaces;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.WBT.StimProvider;
using ImpCommon;
using ImpCommon.Properties;

namespace ImpTestUI
{
    /// <summary>
    /// User control that draws a single wideband tymp graph. It implements docking,
    /// session-observer, control-transfer and setting-observer interfaces, so both the display
    /// wizard and the running test session drive it through public callbacks.
    /// </summary>
    [ToolboxItem("ImpUIControls")]
    public class WideBandGenerelTympControl : ImpTestUI.TitanUserControl,
        IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        #region Properties

        /// <summary>
        /// Always true, so the GraphTitle setter always writes the chart title.
        /// </summary>
        private bool ShowGraphTitle { get; } = true;

        #endregion

        #region Variables

        #region Layout

        // Curves
        private Chart chart1;
        /// <summary>
        /// Shared coordinate system for every curve except volCurve, which gets its own in
        /// Initialize; ResizeGraph gives both the same Y range so the volume bar lines up with the
        /// curves.
        /// </summary>
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// Bar curve holding one point at x = 375 whose height is the ear volume; SetEarVolume
        /// rebuilds it and AddNewData clears it for single-frequency data.
        /// </summary>
        private BarCurve volCurve;
        /// <summary>
        /// Filled rectangle across the full pressure range between the current Y axis max and min;
        /// ResizeGraph rebuilds it and ColorChange tints it with the ear colour.
        /// </summary>
        private FilledCurve backgroundCurve;
        /// <summary>
        /// Closed five-point outline of the plotting area, rebuilt by ResizeGraph and added at
        /// order 1 in Initialize.
        /// </summary>
        private LineCurve frameCurve;
        /// <summary>
        /// Filled normative area, drawn at order -50 when shown through NormativeAreaVisable.
        /// </summary>
        private FilledCurve normativeBackgroundCurve;
        /// <summary>
        /// Dashed outline of the normative box, drawn at order -49 so it sits just above the filled
        /// area.
        /// </summary>
        private LineCurve normativeFrameCurve;
        /// <summary>
        /// Magnitude curve for single-frequency modes; AddNewData fills it with compliance minus
        /// the compensation value.
        /// </summary>
        private LineCurve yCurve;
        /// <summary>
        /// Conductance curve, computed in AddNewData as compliance times the cosine of the phase.
        /// </summary>
        private LineCurve gCurve;
        /// <summary>
        /// Susceptance curve, computed in AddNewData as compliance times the sine of the phase.
        /// </summary>
        private LineCurve bCurve;
        /// <summary>
        /// Phase curve, plotted directly from the phase list against pressure.
        /// </summary>
        private LineCurve phCurve;
        /// <summary>
        /// Absorbance curve, used only when the model is not in a single-frequency mode.
        /// </summary>
        private LineCurve absCurve;
        /// <summary>
        /// Grey band between low and high norm lists, shown by UpdateWBTympNorms in band-average
        /// modes.
        /// </summary>
        private FilledCurve wbTympNormCurve;

        // Menieres
        private PointsCurve peakPointsCurve;
        /// <summary>
        /// Draggable markers bounding the peak-difference range; their MarkerMoved handlers keep
        /// them at least RangeBuffer apart.
        /// </summary>
        private PointMarker rangeStartMarker;
        /// <summary>
        /// Upper bound of the range; it shares its Y position with rangeStartMarker when
        /// UpdatePeakData moves it.
        /// </summary>
        private PointMarker rangeEndMarker;
        /// <summary>
        /// True while UpdatePeakData repositions the markers, so the MarkerMoved handlers ignore
        /// moves made by code.
        /// </summary>
        private bool loadingMenieres;

        // Written text
        private bool loadedPeakSession;
        /// <summary>
        /// Set only around the programmatic slider assignment in SetFrequencySliderValue, so the
        /// ValueChanged handler skips its peak-difference reload.
        /// </summary>
        private bool ignoreEvent;
        /// <summary>
        /// Value that LoadPeakSession hands to MenieresVisible; UpdateTympGraph sets it when one of
        /// the stored peak entries belongs to this control and ear.
        /// </summary>
        private bool noCurve;
        /// <summary>
        /// Only one of textFieldLarge and textFieldMenieres sits in tympControlPanel at a time;
        /// SelectTextField and ResetMenieresData do the swap.
        /// </summary>
        private Tymp.TympTextFieldLarge textFieldLarge;
        private Tymp.TympTextFieldMenieres textFieldMenieres;

        // ContextMenu
        private bool initializeMenu;

        // Designer controls
        private IContainer components;
        /// <summary>
        /// Host panel for the chart, slider, ear symbol, title and text fields; its size drives all
        /// layout in the Resize handler and in ResizeGraph.
        /// </summary>
        private ZALNERO.Common.UI.Panel tympControlPanel;
        /// <summary>
        /// Zoom step buttons, wired in Initialize and disabled while the display wizard hosts the
        /// control.
        /// </summary>
        private ZALNERO.Common.UI.IconButton iconButtonDown;
        private ZALNERO.Common.UI.IconButton iconButtonUp;
        /// <summary>
        /// Designer list of menu items; contextMenuStrip1_Opening clears it and re-adds items
        /// according to licenses and the current mode.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem showYToolStripMenuItem;
        private ToolStripMenuItem showGToolStripMenuItem;
        private ToolStripMenuItem showBToolStripMenuItem;
        private ToolStripMenuItem showPhaseToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _226hzToolStripMenuItem;
        private ToolStripMenuItem _678hzToolStripMenuItem;
        private ToolStripMenuItem _800hzToolStripMenuItem;
        private ToolStripMenuItem _1000hzToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem adultAvrg226HzTo2000HzToolStripMenuItem;
        private ToolStripMenuItem childAvrg795HzTo2000HzToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem showCompensatedToolStripMenuItem;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripMenuItem showSelectedToolStripMenuItem;
        private ZALNERO.Common.UI.Panel panelEarSymbol;
        private ZALNERO.Common.UI.Label labelTympText;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ToolStripMenuItem resonanceFrequencyToolStripMenuItem;
        private ToolStripMenuItem meniereProtocolToolStripMenuItem;
        private ToolStripMenuItem frequencySelectToolStripMenuItem;
        /// <summary>
        /// Frequency slider, shown only in SelectedFrequency mode. Designer range is 200 to 8000 in
        /// snapping steps of 50; Initialize and AddNewData replace the maximum.
        /// </summary>
        private ZALNERO.Common.UI.Slider sliderFrequencySelector;

        #endregion

        #region Settings

        /// <summary>
        /// While true, contextMenuStrip1_Opening returns without rebuilding the menu.
        /// </summary>
        private bool isInDisplayWizard;
        /// <summary>
        /// Change-detection backing for NormativeBoxVisable; the frame curve is added or removed
        /// only when this flips.
        /// </summary>
        private bool normativeBoxVisable;
        private bool normativeAreaVisable;
        /// <summary>
        /// Last box limits passed to SetNormativeBox; SetupNormativeBox reads these four fields
        /// each time it rebuilds the box.
        /// </summary>
        private int normativeBoxMinPressure;
        private int normativeBoxMaxPressure;
        private double normativeBoxMinVolume;
        private double normativeBoxMaxVolume;

        #endregion

        #region Data

        /// <summary>
        /// Set by OnStartTest for an associated wideband tymp test and cleared by OnTestDone;
        /// Activate and OnDataReady do nothing while false.
        /// </summary>
        private bool runThisTest;
        /// <summary>
        /// Matrix most recently drawn or found selected. Peak-difference text and the normative box
        /// read it; ResetGraph sets it to null.
        /// </summary>
        private WideBandTympTestDataMatrix currentData;

        #endregion

        #region Modes and hanlding/interpretation of given data

        //show left or right ears graph

        private bool showLeft;

        /// <summary>
        /// With showLeft and showSelectedEar this forms the ear mode. The menu handlers set exactly
        /// one of the three, and Get/SetControlSettings persist them.
        /// </summary>
        private bool showRight;

        /// <summary>
        /// Copied from the last result passed to SetText; in resonance mode a false value hides the
        /// curves and replaces the title frequency with a dash.
        /// </summary>
        private bool isvalidvolume;

        private const int RangeBuffer = 50; // Buffer for the range when range is changed. Is subtracted/added to the slider.

        // Settings
        private bool enableMenieres;

        // User-Control
        public bool UserChangedTympFrequency { get; set; }
        /// <summary>
        /// Set to true by the curve toggle handlers; read by external code only.
        /// </summary>
        public bool UserChangedVisibleCurves { get; set; }
        /// <summary>
        /// Set from settings in SetWBTSettings and read only by UpdateWBTympNorms.
        /// </summary>
        public bool ShowWBTympNormData { private get; set; }

        /// <summary>
        /// Write-only: pushes the flag to the model, then rebuilds the normative box, because the
        /// box is shifted by WBTModel.Compensate when compensation is off.
        /// </summary>
        private bool ShowCompensated
        {
            set
            {
                WBTModel.ShowCompensated = value;
                SetupNormativeBox();
            }
        }

        /// <summary>
        /// Shared license holder; Initialize subscribes to its change event so the cached license
        /// flags stay current.
        /// </summary>
        private LicenseHolder license;

        /// <summary>
        /// In the NewTest view this returns the cached flag kept by License_LicenseChangeEvent.
        /// Otherwise it uses the flag stored with the data matrix, and treats a missing matrix as
        /// licensed.
        /// </summary>
        private bool HasAbsLicense
        {
            get
            {
                // A running test follows the live license.
                if (LogicManager.Instance().ViewState == TitanViewState.NewTest)
                {
                    return hasAbsLicense;
                }

                // A stored session follows the license recorded with its data.
                var settings = WBTModel.GetWideBandTympTestDataMatrix();
                return settings == null || settings.HasWBALicense;
            }
            set => hasAbsLicense = value;
        }

        /// <summary>
        /// Same pattern as HasAbsLicense, but outside the NewTest view it reads the flag from the
        /// test data for the current TestIndex.
        /// </summary>
        private bool HasSelectFrequencyLicense
        {
            get
            {
                if (LogicManager.Instance().ViewState == TitanViewState.NewTest)
                {
                    return hasSelectFrequency;
                }

                WideBandTympanometryTestData settings = TestDataManager.Instance().GetTestData(TestIndex) as WideBandTympanometryTestData;

                // A missing or non-wideband test data object counts as licensed.
                return settings == null || settings.HasSelectFrequencyLicense;
            }
            set => hasSelectFrequency = value;
        }

        #endregion

        /// <summary>
        /// When viewOption is Absorbance, frequency changes restore previousViewingOption before
        /// redrawing.
        /// </summary>
        private WbtViewingOption viewOption = WbtViewingOption.ShowY;
        private WbtViewingOption previousViewingOption = WbtViewingOption.ShowY;
        /// <summary>
        /// Set by the Resize handler: true only for the Large size class, where the long absorbance
        /// axis unit fits.
        /// </summary>
        private bool useLargeString = true;
        /// <summary>
        /// Cleared by UpdateFirstTime, so the axis and curve setup after the first data arrives
        /// runs once.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Gradient unit from the settings; it selects which gradient value SetText shows and which
        /// unit SetTextField writes.
        /// </summary>
        private Gradient currentGradient = Gradient.DaPa;
        /// <summary>
        /// SetEarVolume ignores positive volumes while this is false; zero or negative values are
        /// always drawn.
        /// </summary>
        private bool showVolumeGraph = true;

        private readonly LogicManager logicManager = LogicManager.Instance();


        // Zoom related
        private double zoomRatio = 1.0;

        /// <summary>
        /// Zoom step index. AutoZoom only ever raises it, the arrow buttons move it one step, and
        /// ScaleGraph converts it into ZoomRatio.
        /// </summary>
        private TympZoomIndex zoomIndex = TympZoomIndex.Default;
        #endregion
        /// <summary>
        /// Default ear mode: follow the ear selected in the session.
        /// </summary>
        private bool showSelectedEar = true;

        /// <summary>
        /// Holds view state, settings, test index, ear side and peak-difference data; most handlers
        /// change it first and then redraw from it.
        /// </summary>
        private readonly WBT.WideBandGenerelTympModel WBTModel = new WBT.WideBandGenerelTympModel();

        /// <summary>
        /// Backing value for HasAbsLicense, used only in the NewTest view.
        /// </summary>
        private bool hasAbsLicense = true;

        /// <summary>
        /// Backing value for HasSelectFrequencyLicense, used only in the NewTest view.
        /// </summary>
        private bool hasSelectFrequency = true;

        #region Interface
        /// <summary>
        /// Goes into the settings and updates all settings related to the single frequency tymp view
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "No more than validated settings are passed to this method")]
        public void SetWBTSettings(WideBandTympanometrySettings settings, int testindex)
        {
            // settings must not be null, since Equals is called on it; identical settings for the
            // same test index cause no reload.
            if (settings.Equals(WBTModel.WideBandTympanometrySettings) && testindex == TestIndex)
                return;

            WBTModel.SetWideBandTympanometrySettings(settings, testindex);

            // Read back from the model after storing, so text formatting uses the settings the
            // model now holds.
            currentGradient = WBTModel.WideBandTympanometrySettings.Gradient;

            ShowWBTympNormData = settings.ShowNormativeWBTympArea;

            // Runs before LoadData so an unlicensed frequency is replaced before any data is
            // drawn.
            UpdateLicenseView();

            LoadData();

            // Runs again here because AddNewData, which also updates the box, only runs when a
            // selected matrix exists for this ear.
            UpdateNormativeBox();

            SetTestName();
        }

        /// <summary>
        /// Returns the current wideband tympanometry settings,can be used for initializing.
        /// </summary>
        public WideBandTympanometrySettings WideBandTympanometrySettings
        {
            get { return WBTModel.WideBandTympanometrySettings; }
        }

        /// <summary>
        /// Whether to show the earside or not.
        /// </summary>
#pragma warning disable 1591
        public EarSide EarSide
#pragma warning restore 1591
        {
            // The getter is private; outside code can only set the ear.
            private get { return WBTModel.EarSide; }
            set
            {
                // Ignored until settings exist, because colouring, titles and the coordinate
                // system all read them.
                if (WBTModel.WideBandTympanometrySettings == null) return;

                WBTModel.EarSide = value;
                // The order matters: colours are set before the graph is refilled, and the title
                // follows the new data.
                ColorChange();
                UpdateTympGraph();
                SetTestName();
                ShowCurves();
                textFieldLarge.SetEarSide(value);
                textFieldMenieres.SetEarSide(value);
                // The slider is only meaningful in SelectedFrequency mode.
                sliderFrequencySelector.Visible = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency;

                WBTSingleTympFrequency freq = WBTModel.WideBandTympFrequency;
                // Band-average modes have no peak-difference markers, so they are cleared.
                // Selected-frequency mode always starts uncompensated.
                if (freq == WBTSingleTympFrequency.Adult2000_375Hz || freq == WBTSingleTympFrequency.Children2000_800Hz || freq == WBTSingleTympFrequency.OlderOrYounger)
                    ResetMenieresData();
                else if (freq == WBTSingleTympFrequency.SelectedFrequency)
                    ShowCompensated = false;

                // Restores the zoom stored in the model, then derives the step index from its
                // integer part, so the buttons and step match the restored ratio.
                ZoomRatio = WBTModel.ZoomFactor;
                zoomIndex = WBTModel.IntToZoomIndex((int)zoomRatio);
                SetZoomButtonsEnableState();
                UpdateZoomVisability();

                // Reapplies the peak-difference state for the new ear using the flag computed in
                // UpdateTympGraph.
                LoadPeakSession(noCurve, currentData);

                // Removing and re-adding at order -100 keeps the tinted background behind the
                // curves that were just re-added.
                chart1.RemoveCurve(backgroundCurve);
                chart1.AddCurve(-100, backgroundCurve);
                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// Sets the graphs title
        /// </summary>
        private string GraphTitle
        {
            set
            {
                // The title is written only when ShowGraphTitle allows it; otherwise the value is
                // dropped.
                if (ShowGraphTitle)
                    chart1.TitleText = value;
            }
        }

        /// <summary>
        /// Zooms the graph, not absolutely valid scale
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Value is between 0.5 and 128.0")]
        private double ZoomRatio
        {
            set
            {
                // Changes smaller than 0.5 are ignored. For example, going from 1.0 to 1.2 does
                // nothing, while going from 1.0 to 2.0 is applied. The value is then clamped to
                // the range 0.5 to 128.
                if (Math.Abs(zoomRatio - value) < 0.5) return;

                if (value > 128.0) value = 128.0;
                if (value < 0.5) value = 0.5;

                zoomRatio = value;
                // Axis limits and grid are recomputed from the new ratio before the model stores
                // it for later restoration by the EarSide setter.
                ResizeGraph();

                WBTModel.ZoomFactor = zoomRatio;
            }
        }

        /// <summary>
        /// Sets the WBtViewingOPtion, directly setting one of the allowed viewing options in WBT
        /// </summary>
        public WbtViewingOption ViewingOption
        {
            set
            {
                // Only the Y axis units and labels are refreshed here; the curves are not redrawn.
                viewOption = value;
                UpdateCoordinateSystem();
            }
        }

        #region Private Properties

        private int TestIndex
        {
            // The setter goes through SetTestIndex, which ignores negative or unchanged indices
            // and then reloads the data.
            get { return WBTModel.CurrentTestIndex; }
            set { SetTestIndex(value); }
        }

        // Used to set if the "normative area"graph is visible or not.
        private bool NormativeBoxVisable
        {
            set
            {
                // The frame curve is added or removed only when the value changes, but the chart
                // is refreshed on every set.
                if (normativeBoxVisable != value)
                {
                    normativeBoxVisable = value;
                    if (normativeBoxVisable)
                    {
                        if (!chart1.CurveExist(normativeFrameCurve))
                            chart1.AddCurve(-49, normativeFrameCurve);
                    }
                    else
                    {
                        if (chart1.CurveExist(normativeFrameCurve))
                            chart1.RemoveCurve(normativeFrameCurve);
                    }
                }
                chart1.UpdateUi();
            }
        }

        // Used to set if the "normative area" graph is visible or not.
        private bool NormativeAreaVisable
        {
            set
            {
                // The fill colours are reset on every set, to light grey at alpha 128, so the box
                // stays translucent over the curves.
                normativeAreaVisable = value;
                normativeBackgroundCurve.Color = Color.FromArgb(128, 240, 240, 240);
                normativeBackgroundCurve.Color2 = Color.FromArgb(128, 240, 240, 240);
                if (normativeAreaVisable)
                {
                    // Order -50 puts the area just under the dashed frame at -49.
                    if (!chart1.CurveExist(normativeBackgroundCurve))
                        chart1.AddCurve(-50, normativeBackgroundCurve);
                }
                else
                {
                    if (chart1.CurveExist(normativeBackgroundCurve))
                        chart1.RemoveCurve(normativeBackgroundCurve);
                }
            }
        }

        #endregion Private Properties
        /// <summary>
        /// Data is loaded from the displayvariable to be drawn on graph. Only call this when all needed data has been loaded.
        /// </summary>
        public void UpdateTympGraph()
        {
            // Marshals asynchronously to the UI thread, because chart and text updates must run
            // there.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateTympGraph));
                return;
            }

            // Clears any previous resonance frequency; AddNewData sets it again only in resonance
            // mode.
            WBTModel.ResonanceFrequency = double.NaN;

            TestData testdata = TestDataManager.Instance().GetTestData(TestIndex);

            // Returns when there is no test data or when either the data or the settings are not
            // wideband tymp.
            if (testdata == null || testdata.TestType != TestType.WideBandTymp || WideBandTympanometrySettings.Testtype != TestType.WideBandTymp) return;

            WideBandTympanometryTestData wideBandTestData = (WideBandTympanometryTestData)testdata;

            WideBandTympTestDataMatrix datamatrix = null;

            // If several matrices are selected for this ear, the last one in Results is used.
            foreach (var data in wideBandTestData.Results)
            {
                if (data.IsSelected() && data.EarSide == WBTModel.EarSide)
                    datamatrix = data;
            }

            // No selected result for this ear: markers, text and curves are all cleared, and the
            // first-time setup does not run.
            if (datamatrix == null)
            {
                ResetMenieresData();
                ResetTympText();
                ResetGraph();
                return;
            }

            // The matrix is locked for the whole read; OnDataReady locks the same object while it
            // adds data.
            lock (datamatrix)
            {
                // Each case checks whether any of the first one to three stored peak entries has
                // this control's number while the matrix is on this ear. With no match, or with
                // more than three entries, noCurve keeps its previous value.
                if (datamatrix.MenieresDatalist.Count != 0)
                {
                    // ReSharper disable once SwitchStatementMissingSomeCases
                    switch (datamatrix.MenieresDatalist.Count)
                    {

                        case 1:
                            if (WBTModel.TympControlNumber == datamatrix.MenieresDatalist?[0]?.Index && datamatrix.EarSide == EarSide)
                                noCurve = true;
                            break;
                        case 2:
                            if (WBTModel.TympControlNumber == datamatrix.MenieresDatalist?[0]?.Index && datamatrix.EarSide == EarSide
                                || WBTModel.TympControlNumber == datamatrix.MenieresDatalist?[1]?.Index && datamatrix.EarSide == EarSide)
                                noCurve = true;
                            break;
                        case 3:
                            if (WBTModel.TympControlNumber == datamatrix.MenieresDatalist?[0]?.Index && datamatrix.EarSide == EarSide
                                || WBTModel.TympControlNumber == datamatrix.MenieresDatalist?[1]?.Index && datamatrix.EarSide == EarSide
                                || WBTModel.TympControlNumber == datamatrix.MenieresDatalist?[2]?.Index && datamatrix.EarSide == EarSide)
                                noCurve = true;
                            break;
                    }
                }
                else
                {
                    noCurve = false;
                }
                // With no admittance curve visible there is nothing to mark, so the
                // peak-difference display is turned off.
                if (!WBTModel.ShowY && !WBTModel.ShowB && !WBTModel.ShowG && !WBTModel.ShowPhase)
                    noCurve = false;
                
                currentData = datamatrix;
                AddNewData(datamatrix);
                SetTestName();
                // The matrix already passed the ear filter above, so its ear volume is what the
                // bar shows.
                SetEarVolume(datamatrix.EarSide == WBTModel.EarSide ? datamatrix.EarVolume : 0.0, WBTModel.EarSide);
            }

            // The first drawn data also sets up the axis, curve set and compensation.
            if (firstTime)
            {
                UpdateFirstTime();
            }
        }

        /// <summary>
        /// Adds a new point in the WBTGraph
        /// </summary>
        /// <param name="data">The data matrix containing the data</param>
        private void AddNewData(WideBandTympTestDataMatrix data)
        {
            // Chooses compliance and phase lists for the current frequency mode, writes the result
            // text, and fills either the absorbance curve or the Y/G/B/phase curves. It then
            // rescales and refreshes the normative box. It is called from UpdateTympGraph,
            // LoadData and OnDataReady.
            List<double> compliance, phase;

            // Pressure values give the x coordinates. Every chosen compliance and phase list is
            // indexed with the same i, so none may be longer than this list.
            var pressures = data.Pressures;

            WBTModel.ResonanceFrequency = double.NaN;
            // Separate the data
            if (data.ViewSettings1 != null)
            {
                // Each control number 1 to 3 has its own stored view settings in the matrix; any
                // other number passes null to the model.
                WideBandTympViewSettings tempSettings = null;

                if (WBTModel.TympControlNumber == 1)
                    tempSettings = data.ViewSettings1;
                if (WBTModel.TympControlNumber == 2)
                    tempSettings = data.ViewSettings2;
                if (WBTModel.TympControlNumber == 3)
                    tempSettings = data.ViewSettings3;

                WBTModel.SetWideBandTympViewSettings(data.EarSide, tempSettings);
            }

            // The band-average mode is kept in step with the client's age: under six months the
            // adult mode becomes the child mode, and over six months the child mode becomes the
            // adult mode.
            if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Adult2000_375Hz && !WBTModel.IsOlderThan6Months())
            {
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Children2000_800Hz;
            }
            if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Children2000_800Hz && WBTModel.IsOlderThan6Months())
            {
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Adult2000_375Hz;
            }


            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (WBTModel.WideBandTympFrequency)
            {
                // Fixed probe frequencies use lists that were stored during measurement.
                case WBTSingleTympFrequency.Hz226:
                    compliance = data.Compliance226Hz;
                    phase = data.Phase226Hz;
                    SetText(data.WbtValues226Hz);
                    break;

                case WBTSingleTympFrequency.Hz678:
                    compliance = data.Compliance678Hz;
                    phase = data.Phase678Hz;
                    SetText(data.WbtValues678Hz);
                    break;

                case WBTSingleTympFrequency.Hz800:
                    compliance = data.Compliance800Hz;
                    phase = data.Phase800Hz;
                    SetText(data.WbtValues800Hz);
                    break;

                case WBTSingleTympFrequency.Hz1000:
                    compliance = data.Compliance1000Hz;
                    phase = data.Phase1000Hz;
                    SetText(data.WbtValues1000Hz);
                    break;

                case WBTSingleTympFrequency.SelectedFrequency:
                    // Admittance at an arbitrary frequency needs one reflectance record per
                    // pressure point; otherwise both lists are left empty.
                    if (data.Pressures.Count == data.ReflectanceData.Count)
                    {
                        // The slider maximum follows the data's highest reflectance frequency, but
                        // only when the data reports a positive value.
                        if (sliderFrequencySelector.Maximum != data.ReflectanceMaxFrequency)
                        {
                            if (data.ReflectanceMaxFrequency > 0)
                            {
                                sliderFrequencySelector.Maximum = data.ReflectanceMaxFrequency;
                            }
                        }
                        // 1000 Hz and 800 Hz reuse the stored lists. Any other frequency is
                        // computed from reflectance and calibration data at
                        // WBTModel.SelectedFrequency, with result values derived from the 226 Hz
                        // volume.
                        if (WBTModel.SelectedFrequency == 1000)
                        {
                            compliance = data.Compliance1000Hz;
                            phase = data.Phase1000Hz;
                            SetText(data.WbtValues1000Hz);
                        }
                        else if (WBTModel.SelectedFrequency == 800)
                        {
                            compliance = data.Compliance800Hz;
                            phase = data.Phase800Hz;
                            SetText(data.WbtValues800Hz);
                        }
                        else
                        {
                            ReflectanceTools.CalculateAdmittance(data.ReflectanceData, data.ZcCalData, WBTModel.SelectedFrequency, out compliance, out phase);
                            SetText(ReflectanceTools.CalculateWbtValues(compliance, data.Pressures, data.WbtValues226Hz.Volume, data.IsValidVolume));
                        }
                    }
                    else
                    {
                        compliance = new List<double>();
                        phase = new List<double>();
                    }
                    break;

                case WBTSingleTympFrequency.ResonanceFrequency:
                    // Without a resonance frequency this returns at once, so curves, text, zoom
                    // and chart keep their previous state.
                    if (double.IsNaN(data.ResonanceFrequency)) return;
                    WBTModel.ResonanceFrequency = data.ResonanceFrequency;
                    compliance = data.ComplianceResonanceFrequency;
                    phase = data.PhaseResonanceFrequency;
                    SetText(data.WbtValuesResonanceFrequency);
                    break;

                // Adult band mode plots absorbance averaged over its band; the 226 Hz phase list
                // fills the phase slot, which is not drawn in this mode.
                case WBTSingleTympFrequency.Adult2000_375Hz:
                    compliance = data.Absorbance226To2K;
                    phase = data.Phase226Hz;
                    SetText(data.WbtValuesAdult);
                    break;

                case WBTSingleTympFrequency.Children2000_800Hz:
                    compliance = data.Absorbance795To2K;
                    phase = data.Phase226Hz;
                    SetText(data.WbtValuesChild);
                    break;

                // OlderOrYounger picks the adult or child band from the client's age at draw time.
                case WBTSingleTympFrequency.OlderOrYounger:
                    if (WBTModel.IsOlderThan6Months())
                    {
                        compliance = data.Absorbance226To2K;
                        phase = data.Phase226Hz;
                        SetText(data.WbtValuesAdult);
                    }
                    else
                    {
                        compliance = data.Absorbance795To2K;
                        phase = data.Phase226Hz;
                        SetText(data.WbtValuesChild);
                    }
                    break;

                default:
                    compliance = new List<double>();
                    phase = new List<double>();
                    break;
            }

            // The number of drawn points comes from the compliance list; an empty list draws
            // nothing.
            int nrOfMeasuredPoints = compliance.Count;

            // Only a matrix for the displayed ear is drawn; for the other ear all curves are
            // emptied.
            if (data.EarSide == WBTModel.EarSide)
            {
                if (!WBTModel.IsSingleFrequency())
                {
                    absCurve.DataList.Clear();
                    for (int i = 0; i < nrOfMeasuredPoints; i++)
                    {
                        absCurve.DataList.Add(new XYPoint(pressures[i], compliance[i]));
                    }
                }
                else
                {
                    // Single-frequency data also clears the volume bar; the callers redraw it
                    // through SetEarVolume afterwards.
                    yCurve.DataList.Clear();
                    gCurve.DataList.Clear();
                    bCurve.DataList.Clear();
                    phCurve.DataList.Clear();
                    volCurve.DataList.Clear();
                    volCurve.DataList2.Clear();

                    double compensate;

                    // Compensation moves either the curve or the normative box. When
                    // ShowCompensated is on, the local value is subtracted from Y and the model
                    // value is 0. When it is off, the model value shifts the box up in
                    // SetupNormativeBox. In both cases the value is the frequency divided by 226,
                    // times the volume.
                    if (compliance.Count == 0)
                    {
                        compensate = 0;
                        WBTModel.Compensate = 0;
                    }
                    else
                    {
                        if (WBTModel.ShowCompensated)
                        {
                            WBTModel.Compensate = 0;
                            compensate = 0;
                            // The volume is the 226 Hz result volume or, when that is NaN, the
                            // first 226 Hz compliance sample. For example, 1.2 at 1000 Hz gives
                            // 1000/226 × 1.2 ≈ 5.31 subtracted from each Y value.
                            double volume = double.IsNaN(data.WbtValues226Hz.Volume) ? data.Compliance226Hz[0] : data.WbtValues226Hz.Volume;
                            // ReSharper disable once SwitchStatementMissingSomeCases
                            switch (WBTModel.WideBandTympFrequency)
                            {
                                case WBTSingleTympFrequency.Hz226:
                                    compensate = 1 * volume;
                                    break;

                                case WBTSingleTympFrequency.Hz678:
                                    // 678 Hz uses a factor of exactly 3.0 instead of 678/226.
                                    compensate = 3.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.Hz800:
                                    compensate = 800.0 / 226.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.Hz1000:
                                    compensate = 1000.0 / 226.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.SelectedFrequency:
                                    compensate = WBTModel.SelectedFrequency / 226.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.ResonanceFrequency:
                                    compensate = WBTModel.ResonanceFrequency / 226.0 * volume;
                                    break;
                            }
                        }
                        else
                        {
                            compensate = 0;
                            // Same volume and factors as above, but stored in the model so only
                            // the normative box moves. Modes not listed leave 0.
                            double volume = double.IsNaN(data.WbtValues226Hz.Volume) ? data.Compliance226Hz[0] : data.WbtValues226Hz.Volume;
                            WBTModel.Compensate = 0;
                            // ReSharper disable once SwitchStatementMissingSomeCases
                            switch (WBTModel.WideBandTympFrequency)
                            {
                                case WBTSingleTympFrequency.Hz226:
                                    WBTModel.Compensate = 1 * volume;
                                    break;

                                case WBTSingleTympFrequency.Hz678:
                                    WBTModel.Compensate = 3.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.Hz800:
                                    WBTModel.Compensate = 800.0 / 226.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.Hz1000:
                                    WBTModel.Compensate = 1000.0 / 226.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.SelectedFrequency:
                                    WBTModel.Compensate = WBTModel.SelectedFrequency / 226.0 * volume;
                                    break;

                                case WBTSingleTympFrequency.ResonanceFrequency:
                                    WBTModel.Compensate = WBTModel.ResonanceFrequency / 226.0 * volume;
                                    break;
                            }
                        }
                    }

                    double sinPh0 = 0;
                    double cosPh0 = 0;

                    // The G and B values are the real and imaginary parts of compliance with the
                    // phase in radians. For example, compliance 2 at phase 0 gives G = 2 and B =
                    // 0.
                    for (int i = 0; i < nrOfMeasuredPoints; i++)
                    {
                        yCurve.DataList.Add(new XYPoint(pressures[i], compliance[i] - compensate));
                        phCurve.DataList.Add(new XYPoint(pressures[i], phase[i]));
                        // When compensated, the first point's G and B are subtracted from every
                        // point, so both curves start at 0.
                        if (i == 0 && WBTModel.ShowCompensated)
                        {
                            sinPh0 = compliance[i] * Math.Sin(phase[0]);
                            cosPh0 = compliance[i] * Math.Cos(phase[0]);
                        }
                        double tempY = compliance[i] * Math.Sin(phase[i]) - sinPh0;
                        double tempx = compliance[i] * Math.Cos(phase[i]) - cosPh0;

                        gCurve.DataList.Add(new XYPoint(pressures[i], tempx));
                        bCurve.DataList.Add(new XYPoint(pressures[i], tempY));
                    }
                }
                // The peak-difference session is reloaded only when fewer than two of Y, G, B and
                // phase are visible.
                if (!IsChecksOk())
                    LoadPeakSession(noCurve, data);
            }
            else
            {
                absCurve.DataList.Clear();
                yCurve.DataList.Clear();
                gCurve.DataList.Clear();
                bCurve.DataList.Clear();
                phCurve.DataList.Clear();
            }

            // AutoZoom must see the new curve data, and UpdateNormativeBox the new Compensate
            // value, before the chart is refreshed.
            AutoZoom();
            UpdateNormativeBox();
            if (chart1 != null)
            {
                chart1.UpdateUi();
            }
        }

        private bool IsChecksOk()
        {
            // True when at least two of the four curve flags are set.
            if (WBTModel.ShowY && WBTModel.ShowG ||
                WBTModel.ShowY && WBTModel.ShowB ||
                WBTModel.ShowY && WBTModel.ShowPhase ||
                WBTModel.ShowG && WBTModel.ShowB ||
                WBTModel.ShowG && WBTModel.ShowPhase ||
                WBTModel.ShowB && WBTModel.ShowPhase)
                return true;
            return false;
        }

        /// <summary>
        /// Sets the text in the textfield regarding volume etc. from a TympPressureSweepRespons
        /// </summary>
        /// <param name="res">The TympPressureSweepRespons</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "No more than validated settings are passed to this method")]
        private void SetText(WideBandTympTestResult res)
        {
            // Marshals to the UI thread; the lambda captures res for the queued call.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => SetText(res)));
                return;
            }
            // If either text field still needs an invoke, the update is dropped.
            if (textFieldLarge.InvokeRequired || textFieldMenieres.InvokeRequired) return;
            isvalidvolume = res.IsValidVolume;
            // An invalid volume shows only the volume as invalid; compliance, gradient and
            // pressure keep their earlier text.
            if (!res.IsValidVolume)
            {
                textFieldLarge.SetVolume(res.Volume, false, 0);
                return;
            }

            if (!WBTModel.IsSingleFrequency())
            {
                textFieldLarge.HideComplianceAndGradient();
            }
            else
            {
                // double.Equals treats NaN as equal to NaN, so a missing value shows "-".
                // Otherwise compliance is shown with one invariant decimal, for example 1.234
                // becomes "1.2".
                textFieldLarge.SetCompliance(res.Compliance.Equals(double.NaN) ? "-" : res.Compliance.ToString("F1",CultureInfo.InvariantCulture));
                // The gradient shown follows the configured unit: pressure gradient as an integer,
                // volume gradient with one decimal, ratio with the invariant default of two
                // decimals.
                switch (currentGradient)
                {
                    case Gradient.DaPa:
                        if (res.PressureGradient.Equals(double.NaN))
                        {
                            textFieldLarge.SetGradient("-");
                        }
                        else
                        {
                            textFieldLarge.SetGradient(res.PressureGradient.ToString("0"));
                        }
                        break;

                    case Gradient.CentiLiter:
                        if (res.VolumeGradient.Equals(double.NaN))
                        {
                            textFieldLarge.SetGradient("-");
                        }
                        else
                        {
                            textFieldLarge.SetGradient(res.VolumeGradient.ToString("F1"));
                        }
                        break;

                    case Gradient.Ratio:
                        if (res.RatioGradient.Equals(double.NaN))
                        {
                            textFieldLarge.SetGradient("-");
                        }
                        else
                        {
                            textFieldLarge.SetGradient(res.RatioGradient.ToString("F",CultureInfo.InvariantCulture));
                        }
                        break;

                    default:
                        textFieldLarge.SetGradient("-");
                        break;
                }
            }

            // A NaN peak pressure, or one whose integer part is 32700, is shown as "-".
            if (res.TympPeakPressure.Equals(double.NaN) || (int)res.TympPeakPressure == 32700)
            {
                textFieldLarge.SetPressure("-");
            }
            else
            {
                textFieldLarge.SetPressure(res.TympPeakPressure.ToString("F0"));
            }

            if (res.Volume.Equals(double.NaN))
            {
                textFieldLarge.SetVolume(double.NaN, false, 0);
            }
            else
            {
                // The third argument is always 0 in this control.
                textFieldLarge.SetVolume(res.Volume, res.IsValidVolume,0);
            }
        }

        private void SetMenieresText(WideBandTympTestDataMatrix data)
        {
            // In selected or resonance mode, when neither compensation nor phase is shown, the
            // printed compliance values have frequency/226 × ear volume subtracted. For example,
            // 452 Hz with ear volume 1.0 subtracts 2.0. Other cases subtract nothing.
            double compensation;

            if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency
                    && !WBTModel.ShowCompensated && !WBTModel.ShowPhase)
                compensation = WBTModel.SelectedFrequency / 226.0 * data.EarVolume;
            else if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.ResonanceFrequency
                    && !WBTModel.ShowCompensated && !WBTModel.ShowPhase)
                compensation = WBTModel.ResonanceFrequency / 226.0 * data.EarVolume;
            else
                compensation = 0;

            // Pressures are printed as integers and compliance with at most one invariant decimal;
            // the compensation cancels out in the compliance difference.
            textFieldMenieres.SetPresPoint1(WBTModel.MenieresData.Point1.X.ToString("0"));
            textFieldMenieres.SetPresPoint2(WBTModel.MenieresData.Point2.X.ToString("0"));
            textFieldMenieres.SetPresDifference((WBTModel.MenieresData.Point2.X - WBTModel.MenieresData.Point1.X).ToString("0"));
            textFieldMenieres.SetCompPoint1((WBTModel.MenieresData.Point1.Y - compensation).ToString("0.#", CultureInfo.InvariantCulture));
            textFieldMenieres.SetCompPoint2((WBTModel.MenieresData.Point2.Y - compensation).ToString("0.#", CultureInfo.InvariantCulture));
            textFieldMenieres.SetCompDifference((WBTModel.MenieresData.Point2.Y - compensation - (WBTModel.MenieresData.Point1.Y - compensation)).ToString("0.#",CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Used to autozoom the graph for compliance data.
        /// Will operate in steps of 2x, so for instance
        /// it only works with zoom value 0.5, 1, 2, 4 etc.
        /// </summary>
        private void AutoZoom()
        {
            // Finds the highest Y among visible curves, starting from 0 so negative values never
            // count. Each Where filter includes the curve's show flag, so hidden curves contribute
            // nothing.
            double maxY = 0.0;
            int zoom = 0;

            foreach (var curve in yCurve.DataList.Where(curve => curve.Y > maxY && WBTModel.ShowY))
            {
                maxY = curve.Y;
            }

            foreach (var curve in bCurve.DataList.Where(curve => curve.Y > maxY && WBTModel.ShowB))
            {
                maxY = curve.Y;
            }

            foreach (var curve in gCurve.DataList.Where(curve => curve.Y > maxY && WBTModel.ShowG))
            {
                maxY = curve.Y;
            }

            foreach (var curve in phCurve.DataList.Where(curve => curve.Y > maxY && WBTModel.ShowPhase))
            {
                maxY = curve.Y;
            }

            // Picks the smallest step for which 3 × 2^zoom is at least maxY. For example, maxY 10
            // tests 3, 6, 12 and stops at zoom 2.
            while (maxY > Math.Pow(2, zoom) * 3.0)
                zoom++;

            // Auto-zoom only zooms out, comparing against the enum's underlying number; a smaller
            // required step leaves the user's zoom as it is.
            if (zoom > (int)zoomIndex)
            {
                zoomIndex = (TympZoomIndex)zoom;
                ScaleGraph();
            }

            SetZoomButtonsEnableState();
        }

        /// <summary>
        /// Used to set the y scale of the graph according to the zoom index
        /// </summary>
        private void ScaleGraph()
        {
            // Each step sets a doubled ratio from 0.5 up to 128; unlisted values leave the ratio
            // unchanged.
            switch (zoomIndex)
            {
                default:
                    break;

                case TympZoomIndex.Zoom1:
                    ZoomRatio = 0.5;
                    break;

                case TympZoomIndex.Default:
                    ZoomRatio = 1.0;
                    break;

                case TympZoomIndex.Zoom2:
                    ZoomRatio = 2.0;
                    break;

                case TympZoomIndex.Zoom4:
                    ZoomRatio = 4.0;
                    break;

                case TympZoomIndex.Zoom8:
                    ZoomRatio = 8.0;
                    break;

                case TympZoomIndex.Zoom16:
                    ZoomRatio = 16.0;
                    break;

                case TympZoomIndex.Zoom32:
                    ZoomRatio = 32.0;
                    break;

                case TympZoomIndex.Zoom64:
                    ZoomRatio = 64.0;
                    break;

                case TympZoomIndex.Zoom128:
                    ZoomRatio = 128.0;
                    break;
            }
        }

        #region DwInterface Implementation

        /// <summary>
        /// Used by DW when the control in unloaded.
        /// </summary>
        public void UnloadedByDisplayWizard() 
        {
            // Undoes LoadedByDisplayWizard by restoring the context menu and re-enabling the zoom
            // buttons.
            isInDisplayWizard = false;
            ContextMenuStrip = contextMenuStrip1;

            iconButtonDown.Enabled = true;
            iconButtonUp.Enabled = true;
        }

        #endregion DwInterface Implementation

        private void UpdateContextMenu()
        {
            // Mirrors the ear-mode flags onto the ear menu items.
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
        }

        #region Handle Left/Right or combination Graphs

        internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The model ear is set first; OnChangeSelectedEar then takes the fixed-left branch and
            // runs the full EarSide redraw.
            WBTModel.EarSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Left);
            UpdateContextMenu();
        }

        internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WBTModel.EarSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Right);
            UpdateContextMenu();
        }

        internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing Both in selected-ear mode sets the ear to Both, so the control draws in
            // black with no ear icon.
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            OnChangeSelectedEar(EarSide.Both);
            UpdateContextMenu();
        }

        #endregion Handle Left/Right or combination Graphs

        /// <summary>
        /// Used to change the coordinatesystem of the YAxis.
        /// </summary>
        private void UpdateCoordinateSystem()
        {
            // Returns until settings exist, because the unit choice reads TympViewTerm.
            if (WBTModel.WideBandTympanometrySettings == null) return;

            var axis = backgroundCurve.CoordinateSystem.YAxis;
            axis.UnitTextPosition = UnitTextPlacement.Floating;
            axis.ClearLabels();
            string addedString = "";
            // Only 226 Hz can use ml, and only when the view term is Ml; all other frequencies use
            // mmho.
            string muho = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Hz226 ?
                WBTModel.WideBandTympanometrySettings.TympViewTerm == TympViewTerm.Ml ? Resources.StringMl : Resources.StringMmho
                : Resources.StringMmho;

            switch (WBTModel.WideBandTympFrequency)
            {
                case WBTSingleTympFrequency.Hz226:
                case WBTSingleTympFrequency.Hz678:
                case WBTSingleTympFrequency.Hz800:
                case WBTSingleTympFrequency.Hz1000:
                case WBTSingleTympFrequency.ResonanceFrequency:
                case WBTSingleTympFrequency.SelectedFrequency:
                    // With phase visible, the unit gets a radian suffix because phase shares the
                    // same Y axis.
                    if (WBTModel.ShowPhase)
                    {
                        addedString = " & " + Resources.stringRadian;
                    }
                    axis.SetUnits(muho + addedString);
                    break;

                // Absorbance modes use a fixed axis from -0.1 to 1.1 with percent labels every 0.2
                // (for example 0.2 is labelled "20%"); ResizeGraph keeps the same limits and does
                // not overwrite these labels.
                case WBTSingleTympFrequency.Adult2000_375Hz:
                case WBTSingleTympFrequency.Children2000_800Hz:
                case WBTSingleTympFrequency.OlderOrYounger:
                    UpdateNormativeBox();
                    axis.TextPlacement = Placement.NoAlignment;
                    axis.TextPlacementSide = Placement.Negative;
                    axis.AxisPlacement = Placement.Negative;
                    axis.Min = -0.1;
                    axis.Max = 1.1;
                    axis.SetUnits(useLargeString ? Resources.StringAbsorbance : Resources.StringAbsorbanceShort);
                    axis.AddCustomLabel(0.0, "0%");
                    axis.AddCustomLabel(0.2, "20%");
                    axis.AddCustomLabel(0.4, "40%");
                    axis.AddCustomLabel(0.6, "60%");
                    axis.AddCustomLabel(0.8, "80%");
                    axis.AddCustomLabel(1.0, "100%");
                    break;
            }
            chart1.UpdateUi();
        }

        #region ISettingsObserver Interface

        // Is not used, do not use! Obsolete in ISettingsObserver
        /// <summary>
        /// Unused ISettingsObserver Method
        /// </summary>
        public void SetManualMode(bool isManual) { }     // Unused!

        /// <summary>
        /// Resets the text fields on LOSSTest
        /// </summary>
        private void ResetTympText()
        {
            // Puts dashes in every field and a NaN volume; band-average modes then hide compliance
            // and gradient.
            textFieldLarge.SetCompliance("-");
            textFieldLarge.SetGradient("-");
            textFieldLarge.SetPressure("-");
            textFieldLarge.SetVolume(double.NaN, false, 0);

            if (!WBTModel.IsSingleFrequency())
            {
                textFieldLarge.HideComplianceAndGradient();
            }
        }

        private void ResetMenieresData()
        {
            // Clears the peak points in the model and on the chart, removes the curve and both
            // markers, and puts the large text field back.
            WBTModel.RemovePeakPoints();
            peakPointsCurve.DataList.Clear();
            chart1.RemoveCurve(peakPointsCurve);
            chart1.RemoveMarker(rangeStartMarker);
            chart1.RemoveMarker(rangeEndMarker);
            if (tympControlPanel.Controls.Contains(textFieldMenieres))
                tympControlPanel.Controls.Remove(textFieldMenieres);
            if (!tympControlPanel.Controls.Contains(textFieldLarge))
                tympControlPanel.Controls.Add(textFieldLarge);
        }

        /// <summary>
        /// Updates the normative box if there is normative data
        /// </summary>
        private void UpdateNormativeBox()
        {
            // Rebuilds the normative box from the box settings stored with the test data. Only 226
            // Hz and 1000 Hz have box settings; every other mode hides the box and area.
            TestData testData = TestDataManager.Instance().GetTestData(TestIndex);

            if (testData == null)
                return;

            if (WideBandTympanometrySettings.Testtype != TestType.WideBandTymp)
                return;

            // The exact type is required; a derived data type also returns here.
            if (testData.GetType() != typeof(WideBandTympanometryTestData)) return;

            WideBandTympanometryTestData wideBandTestData = (WideBandTympanometryTestData)testData;

            // The last selected matrix for the ear becomes currentData; if none is selected,
            // currentData keeps its old value.
            foreach (WideBandTympTestDataMatrix data in wideBandTestData.GetWideBandTestDataLine(WBTModel.EarSide))
            {
                if (data.IsSelected())
                    currentData = data;
            }

            // Without compensation, an empty or missing matrix hides the box. With compensation
            // the box is drawn even without data.
            if (!WBTModel.ShowCompensated)
                if (currentData == null || currentData.Pressures.Count == 0)
                {
                    NormativeAreaVisable = false;
                    NormativeBoxVisable = false;
                    return;
                }

            int tempNormativeBoxMinPressure;
            int tempNormativeBoxMaxPressure;
            double tempNormativeBoxMinVolume;
            double tempNormativeBoxMaxVolume;
            

            if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Hz226)
            {
                tempNormativeBoxMaxPressure = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxMaxPressure;
                tempNormativeBoxMinPressure = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxMinPRessure;
                tempNormativeBoxMaxVolume = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxMaxVolume;
                tempNormativeBoxMinVolume = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxMinVolume;
                // Limits are stored and the box is built before its visibility is applied.
                SetNormativeBox(tempNormativeBoxMinPressure, tempNormativeBoxMaxPressure, tempNormativeBoxMinVolume, tempNormativeBoxMaxVolume);

                NormativeAreaVisable = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxVisable;
                NormativeBoxVisable = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings226Hz.NormativeBoxVisable;

            }
            else if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Hz1000)
            {
                tempNormativeBoxMaxPressure = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMaxPressure;
                tempNormativeBoxMinPressure = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMinPRessure;
                tempNormativeBoxMaxVolume = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMaxVolume;
                tempNormativeBoxMinVolume = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxMinVolume;
                SetNormativeBox(tempNormativeBoxMinPressure, tempNormativeBoxMaxPressure, tempNormativeBoxMinVolume, tempNormativeBoxMaxVolume);

                NormativeAreaVisable = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxVisable;
                NormativeBoxVisable = ((WideBandTympanometrySettings)wideBandTestData.GetTestSettings()).NormativeBoxSettings1000Hz.NormativeBoxVisable;
            }
            else
            {
                NormativeAreaVisable = false;
                NormativeBoxVisable = false;
            }
        }

        private void UpdateWBTympNorms()
        {
            // Shows the norm band only in band-average modes when enabled. The low and high lists,
            // chosen by the client's age category, form the lower and upper edges. If either list
            // is null the curve is still added, but empty.
            if (ShowWBTympNormData && !WBTModel.IsSingleFrequency())
            {
                List<XYPoint> normDataLow = WBTympNormDataHolder.Instance().GetNormDataLowList(logicManager.GetClientAgeCategory(), WBANormDataRange.BetweenNormals);
                List<XYPoint> normDataHigh = WBTympNormDataHolder.Instance().GetNormDataHighList(logicManager.GetClientAgeCategory(), WBANormDataRange.BetweenNormals);
                wbTympNormCurve.DataList.Clear();
                wbTympNormCurve.DataList2.Clear();
                if (normDataLow != null && normDataHigh != null)
                {
                    foreach (var data in normDataLow)
                    {
                        wbTympNormCurve.DataList.Add(data);
                    }
                    foreach (var data in normDataHigh)
                    {
                        wbTympNormCurve.DataList2.Add(data);
                    }
                }

                if (!chart1.CurveExist(wbTympNormCurve))
                    chart1.AddCurve(wbTympNormCurve);
            }
            else
            {
                chart1.RemoveCurve(wbTympNormCurve);
            }
        }
        #endregion

        #region Internal
        private bool MenieresVisible
        {
            set
            {
                // Setting the current value does nothing. Turning it on adds the peak-point curve
                // at order 1 plus both markers; turning it off clears everything through
                // ResetMenieresData.
                if (enableMenieres == value) return;

                enableMenieres = value;
                // noCurve follows this value, so a later LoadPeakSession call keeps the same
                // visibility.
                noCurve = value;
                WBTModel.ShowMenieres = value;
                SelectTextField();

                if (value)
                {
                    chart1.AddCurve(1, peakPointsCurve);
                    chart1.AddMarker(rangeStartMarker);
                    chart1.AddMarker(rangeEndMarker);
                }
                else
                {
                    ResetMenieresData();
                }
            }
        }

        private void UpdatePeakData(XYPoint peakPnt1, XYPoint peakPnt2)
        {
            // A NaN first point means there are no peaks; the points are cleared and the markers
            // stay where they are.
            if (double.IsNaN(peakPnt1.X))
            {
                peakPointsCurve.DataList.Clear();
                return;
            }

            loadingMenieres = true;

            peakPointsCurve.DataList.Clear();
            peakPointsCurve.DataList.Add(peakPnt1);
            peakPointsCurve.DataList.Add(peakPnt2);

            // Both markers take rangeStartMarker's Y, so they stay on one horizontal line.
            rangeStartMarker.Position = new XYPoint(peakPnt1.X, rangeStartMarker.Position.Y);
            rangeEndMarker.Position = new XYPoint(peakPnt2.X, rangeStartMarker.Position.Y);

            loadingMenieres = false;
        }

        /// <summary>
        /// Model event raised when the peak data changes; it repositions the points and markers and
        /// refreshes the chart.
        /// </summary>
        private void WBTModel_MenieresDataChanged(XYPoint peakPnt1, XYPoint peakPnt2)
        {
            UpdatePeakData(peakPnt1, peakPnt2);
            chart1.UpdateUi();
        }

        private void RangeEndMarker_MarkerMoved(XYPoint position)
        {
            // Moves made by UpdatePeakData are ignored.
            if (loadingMenieres) return;

            // Keeps the end at least RangeBuffer to the right of the start. For example, with the
            // start at -100, dragging the end to -80 snaps it back to -50, and the model is not
            // told.
            if (rangeEndMarker.Position.X < rangeStartMarker.Position.X + RangeBuffer)
            {
                rangeEndMarker.Position = new XYPoint(rangeStartMarker.Position.X + RangeBuffer, rangeEndMarker.Position.Y);
                return;
            }

            WBTModel.OnMoveMenieresMarker(WBT.TympMarkerType.Upper, position.X);
            SetMenieresText(currentData);
        }

        private void RangeStartMarker_MarkerMoved(XYPoint position)
        {
            if (loadingMenieres) return;

            // Mirror rule for the start: with the end at 100, dragging the start to 70 snaps it to
            // 50.
            if (rangeStartMarker.Position.X > rangeEndMarker.Position.X - RangeBuffer)
            {
                rangeStartMarker.Position = new XYPoint(rangeEndMarker.Position.X - RangeBuffer, rangeStartMarker.Position.Y);
                return;
            }

            WBTModel.OnMoveMenieresMarker(WBT.TympMarkerType.Lower, position.X);
            SetMenieresText(currentData);
        }

        #endregion Internal

        #region GUI Update

        private void License_LicenseChangeEvent()
        {
            // Refreshes the cached license flags that the property getters return in the NewTest
            // view, then applies them.
            HasAbsLicense = license.HasLicense(TestType.WideBandAbsorbance);
            HasSelectFrequencyLicense = license.HasLicenseToSelectFrequency;
            UpdateLicenseView();
        }

        private void UpdateLicenseView()
        {
            // Without the absorbance license, modes that need it fall back to 226 Hz. Only the
            // model and the axis change here; no redraw happens.
            if (!HasAbsLicense && !enumHelper.ValidWithNoWBALicense(WBTModel.WideBandTympFrequency))
            {
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Hz226;
                UpdateCoordinateSystem();
            }
            if (!HasSelectFrequencyLicense)
            {
                // Without the select-frequency license, modes that need it fall back through
                // SetWideBandTympFrequency, which also redraws, and the slider is hidden.
                if (!enumHelper.ValidWithNoMenieresLicense(WBTModel.WideBandTympFrequency))
                    SetWideBandTympFrequency(WBTSingleTympFrequency.Hz226);
                
                sliderFrequencySelector.Visible = false;
            }
            else
                sliderFrequencySelector.Visible = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency;
        }

        private void InitializeContextMenu()
        {
            // While initializeMenu is true, FrequencyToolStripMenuItem_CheckedChanged returns at
            // once, so setting Checked here does not re-enter the frequency change.
            initializeMenu = true;

            showYToolStripMenuItem.Checked = WBTModel.ShowY;
            showGToolStripMenuItem.Checked = WBTModel.ShowG;
            showBToolStripMenuItem.Checked = WBTModel.ShowB;
            showPhaseToolStripMenuItem.Checked = WBTModel.ShowPhase;
            showCompensatedToolStripMenuItem.Checked = WBTModel.ShowCompensated;

            _226hzToolStripMenuItem.Checked = false;
            _678hzToolStripMenuItem.Checked = false;
            _800hzToolStripMenuItem.Checked = false;
            _1000hzToolStripMenuItem.Checked = false;
            resonanceFrequencyToolStripMenuItem.Checked = false;
            frequencySelectToolStripMenuItem.Checked = false;

            adultAvrg226HzTo2000HzToolStripMenuItem.Checked = false;
            childAvrg795HzTo2000HzToolStripMenuItem.Checked = false;

            // Exactly one frequency item ends up checked; OlderOrYounger checks the adult or child
            // item depending on the client's age.
            switch (WBTModel.WideBandTympFrequency)
            {
                case WBTSingleTympFrequency.Hz226:
                    _226hzToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.Hz678:
                    _678hzToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.Hz800:
                    _800hzToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.Hz1000:
                    _1000hzToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.ResonanceFrequency:
                    resonanceFrequencyToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.SelectedFrequency:
                    frequencySelectToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.Adult2000_375Hz:
                    adultAvrg226HzTo2000HzToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.Children2000_800Hz:
                    childAvrg795HzTo2000HzToolStripMenuItem.Checked = true;
                    break;

                case WBTSingleTympFrequency.OlderOrYounger:
                    if (WBTModel.IsOlderThan6Months())
                        adultAvrg226HzTo2000HzToolStripMenuItem.Checked = true;
                    else
                        childAvrg795HzTo2000HzToolStripMenuItem.Checked = true;

                    break;

                default:
                    break;
            }
            initializeMenu = false;
        }

        private void ColorChange()
        {
            Color color;
            // Right ear is red, left is blue, and Both is black with no ear icon. Each sets a
            // background tint at alpha 30. Any other value gives grey curves and leaves the
            // background and icon unchanged.
            switch (EarSide)
            {
                case EarSide.Right:
                    color = Colors.Red;
                    backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
                    this.panelEarSymbol.BackgroundImage = (ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_red_24x24);
                    this.panelEarSymbol.Show();
                    break;

                case EarSide.Left:
                    color = Colors.Blue;
                    backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
                    this.panelEarSymbol.BackgroundImage = (ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_blue_24x24);
                    this.panelEarSymbol.Show();

                    break;

                case EarSide.Both:
                    color = Color.Black;
                    backgroundCurve.Color2 = Color.FromArgb(30, Color.Black);
                    this.panelEarSymbol.Hide();
                    break;

                default:
                    color = Color.Gray;
                    break;
            }

            // The chained assignment applies one colour to the label and to all five data curves.
            labelTympText.ForeColor = yCurve.Color = gCurve.Color = bCurve.Color = phCurve.Color = absCurve.Color = color;
        }

        #endregion GUI Update

        // Called by ControlTransferInterface
        public void Activate(int testIndex)
        {
            // Ignored unless a test this control follows is running.
            if (!runThisTest)
                return;
            // Switches to the given test if it is associated; otherwise, when no test is shown
            // yet, it takes the first associated test.
            if (AssociatedTests.Count != 0)
            {
                if (AssociatedTestsContains(testIndex))
                {
                    TestIndex = testIndex;
                }
                else if (TestIndex == -1)
                {
                    TestIndex = AssociatedTests[0];
                }
            }

            // Re-applies the ear mode so the activated test is drawn for the right ear.
            if (!showSelectedEar)
            {
                if (showLeft)
                    OnChangeSelectedEar(EarSide.Left);
                if (showRight)
                    OnChangeSelectedEar(EarSide.Right);
            }
            else
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
        }

        // Called by ControlTransferInterface
        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        // Called by ControlTransferInterface
        public void Deactivate()
        {
        }

        // Only called by "this" for Displaying another TestIndex. This is the only way to do it as of now.
#pragma warning disable 1591
        public void SetTestIndex(int testIndex)
#pragma warning restore 1591
        {
            // Ignored for non-wideband settings, negative indices, or the index already shown.
            if (WideBandTympanometrySettings.Testtype != TestType.WideBandTymp) return;

            if (testIndex < 0 || WBTModel.CurrentTestIndex == testIndex) return;

            // The ear is re-applied only when the model's ear matches the session ear.
            if (WBTModel.EarSide == LogicManager.Instance().Earside)
            {
                OnChangeSelectedEar(WBTModel.EarSide);
            }

            // Reset the Menieres.

            if (currentData != null && currentData.MenieresDatalist.Count == 0)
            {
                // A matrix with no stored peak entries turns the peak-difference display off.
                MenieresVisible = false;
            }

            currentGradient = WBTModel.WideBandTympanometrySettings.Gradient;

            sliderFrequencySelector.Visible = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency;

            // License fallbacks run before LoadData so the reloaded data is drawn in an allowed
            // mode.
            UpdateLicenseView();

            LoadData();

            UpdateNormativeBox();
        }

        /// <summary>
        /// Returns the current test index
        /// </summary>
        public int CurrentTestIndex
        {
            get { return WBTModel.CurrentTestIndex; }
        }
        #region For peakPresures/Menieres

        /// <summary>
        /// Sets the points for the peak presures to show or not.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="data"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Data is tested in method.")]
        private void LoadPeakSession(bool value, WideBandTympTestDataMatrix data)
        {
            // The peak-difference display is turned off when data or test data is missing, when
            // there are no stored entries, or in any band-average mode.
            TestData testdata = TestDataManager.Instance().GetTestData(TestIndex);
            if (data == null || testdata == null || data.MenieresDatalist.Count == 0
                || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.OlderOrYounger
                || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Adult2000_375Hz 
                || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Children2000_800Hz
                )
            {
                MenieresVisible = false;
                return;
            }
            
            // Asks the model for the curve of the active peak-difference type at the selected
            // frequency before any points are loaded.
            WBTModel.GetWBTCurve(WBTModel.ActiveMenieresCurve, WBTModel.SelectedFrequency);
            
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (data.MenieresDatalist.Count)
            {
                // For one to three entries, the first entry whose index matches this control and
                // whose own ear matches the shown ear sets visibility to value and loads its
                // points and text. With no match the display is turned off. Other counts change
                // nothing.
                default:
                    break;
                case 1:
                    if (WBTModel.TympControlNumber == data.MenieresDatalist[0].Index && data.MenieresDatalist[0].EarSide == EarSide)
                    {
                        MenieresVisible = value;
                        WBTModel.LoadPeakPoints(data);
                        SetMenieresText(data);
                    }
                    else
                    {
                        MenieresVisible = false;
                    }
                    break;
                case 2:
                    if (WBTModel.TympControlNumber == data.MenieresDatalist[0].Index && data.MenieresDatalist[0].EarSide == EarSide)
                    {
                        MenieresVisible = value;
                        WBTModel.LoadPeakPoints(data);
                        SetMenieresText(data);
                    }
                    else if (WBTModel.TympControlNumber == data.MenieresDatalist[1].Index && data.MenieresDatalist[1].EarSide == EarSide)
                    {
                        MenieresVisible = value;
                        WBTModel.LoadPeakPoints(data);
                        SetMenieresText(data);
                    }
                    else
                    {
                        MenieresVisible = false;
                    }
                    break;
                case 3:
                    if (WBTModel.TympControlNumber == data.MenieresDatalist[0].Index && data.MenieresDatalist[0].EarSide == EarSide)
                    {
                        MenieresVisible = value;
                        WBTModel.LoadPeakPoints(data);
                        SetMenieresText(data);
                    }
                    else if (WBTModel.TympControlNumber == data.MenieresDatalist[1].Index && data.MenieresDatalist[1].EarSide == EarSide)
                    {
                        MenieresVisible = value;
                        WBTModel.LoadPeakPoints(data);
                        SetMenieresText(data);
                    }
                    else if (WBTModel.TympControlNumber == data.MenieresDatalist[2].Index && data.MenieresDatalist[2].EarSide == EarSide)
                    {
                        MenieresVisible = value;
                        WBTModel.LoadPeakPoints(data);
                        SetMenieresText(data);
                    }
                    else
                    {
                        MenieresVisible = false;
                    }
                    break;
            }
        }
        #endregion
        private void LoadData()
        {
            // testType is set to wideband tymp in Initialize.
            if (testType != TestType.WideBandTymp) return;
            TestData tdata = TestDataManager.Instance().GetTestData(TestIndex);
            if (tdata == null) return;

            // Only the first selected matrix for the ear is drawn; the loop returns right after
            // it.
            foreach (var data in ((WideBandTympanometryTestData)tdata).GetWideBandTestDataLine(WBTModel.EarSide))
            {
                if (!data.IsSelected())
                    continue;
                // Outside the NewTest view the data comes from a stored session, so slider changes
                // skip the peak-difference reload.
                if (logicManager.ViewState != TitanViewState.NewTest)
                {
                    loadedPeakSession = true;
                }

                AddNewData(data);

                return;
            }
        }

        #region Overriden - Not used. But has to be here because of the implementation.
        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void ResetSettings()
        {
            // Clears all state held in the model.
            WBTModel.Clear();
        }

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void SendMessageToControls(object obj) { }

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void ShowWarning(int subIndex, string text, int level) { }

        /// <summary>
        /// Curve references are null-checked before clearing; the peak markers and text are then
        /// reset.
        /// </summary>
        public void ClearControl(int testIndex = 0, int subIndex = 0)
        {
            absCurve?.DataList.Clear();
            yCurve?.DataList.Clear();
            gCurve?.DataList.Clear();
            bCurve?.DataList.Clear();
            phCurve?.DataList.Clear();
            if (volCurve != null)
            {
                volCurve.DataList.Clear();
                volCurve.DataList2.Clear();
            }
            ResetMenieresData();
            ResetTympText();
        }
        #endregion

        #endregion

        #region IDockingControl & ControlTransferInterface Implementation

        /// <summary>
        /// Creates the control
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Control is required to be returned")]
        public UserControl Create()
        {
            // The display wizard gets a triple-tymp control, not another instance of this class.
            return new WideBandTympTripleTympControl();
        }

        /// <summary>
        /// Gets the dockstyle
        /// </summary>
        /// <returns></returns>
        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        /// <summary>
        /// Gets the default size (50,50)
        /// </summary>
        /// <returns></returns>
        public Size GetDefaultSize()
        {
            // Reuses the 50 of RangeBuffer, so the default size is 50 by 50.
            return new Size(RangeBuffer, RangeBuffer);
        }

        /// <summary>
        /// Called by DisplayWizard when the UserControl has been loaded.
        /// </summary>
        /// <param name="testes"></param>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            // The zoom buttons stay disabled while the wizard hosts the control.
            iconButtonDown.Enabled = false;
            iconButtonUp.Enabled = false;

            ContextMenuStrip = contextMenuStrip1;

            ContextMenuStrip.Items.Add(new ToolStripSeparator());
            // With no associations yet, every wideband tymp entry in the list is associated.
            bool associateAll = (AssociatedTests.Count == 0);
            // i counts every entry in testes, including other test types, so Tag and MergeIndex
            // (101 + i) use the position in the full list.
            int i = 0;
            foreach (var test in testes)
            {
                if (test.testType == DWTestType.WideBandTympanometry)
                {
                    if (associateAll)
                        AssociateWithTest(i);

                    ToolStripMenuItem item = new ToolStripMenuItem(Resources.StringShowFrom + " " + test.testName) { CheckOnClick = true, Checked = false };
                    if (AssociatedTestsContains(i))
                    {
                        item.Checked = true;
                    }
                    item.MergeIndex = 101 + i;
                    item.Tag = i;
                    ContextMenuStrip.Items.Add(item);
                    item.Click += DWAssociateTest_Click;
                }
                i++;
            }
        }

        /// <summary>
        /// Clones the control
        /// </summary>
        /// <returns></returns>
        public IDockingControl Clone()
        {
            // The copy gets the same name constant and associated tests; ear mode and view state
            // are not carried over.
            return new WideBandGenerelTympControl() { Name = ImpConstants.WideBandGeneralTympControlName, AssociatedTests = AssociatedTests };
        }

        /// <summary>
        /// Sets the settings from the template
        /// </summary>
        /// <param name="settings"></param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Fail to set settings, default are applyed")]
        public void SetControlSettings(ControlSettings settings)
        {
            // Either settings type supplies the three ear flags; if reading them throws, the
            // method returns with AssociatedTests unchanged.
            try
            {
                if (settings is WBTTripleTympControlSettings tripleSetting)
                {
                    showLeft = tripleSetting.showLeft;
                    showRight = tripleSetting.showRight;
                    showSelectedEar = tripleSetting.showSelectedEar;
                }
                else if (settings is WideBandTympanometryControlSettings control)
                {
                    showLeft = control.showLeft;
                    showRight = control.showRight;
                    showSelectedEar = control.showSelectedEar;
                }
            }
            catch (Exception)
            {
                return;
            }

            // A fixed ear mode is applied through the EarSide setter, which redraws once settings
            // exist; if both flags are set, right wins because it is applied last.
            if (!showSelectedEar)
            {
                if (showLeft) { EarSide = EarSide.Left; }
                if (showRight) { EarSide = EarSide.Right; }
            }
            else
            {
                showSelectedEar = true;
            }
            ColorChange();
            AssociatedTests = settings.AssociatedTests;
        }

        /// <summary>
        /// Gets the settings into a template
        /// </summary>
        /// <returns></returns>
        public ControlSettings GetControlSettings()
        {
            // Always saved as the triple-tymp settings type, whichever type was loaded.
            WBTTripleTympControlSettings settings = new WBTTripleTympControlSettings
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar,
                AssociatedTests = AssociatedTests
            };
            return settings;
        }
        #endregion

        #region Private Methods

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // No test, or wizard mode, leaves the current menu items as they are.
            if (TestIndex == -1 || isInDisplayWizard)
                return;

            // The menu is rebuilt on every open from the licenses and the current mode.
            contextMenuStrip1.Items.Clear();

            contextMenuStrip1.Items.Add(showYToolStripMenuItem);
            // G, B and phase need the absorbance license; Y is always offered.
            if (HasAbsLicense)
            {
                contextMenuStrip1.Items.Add(showGToolStripMenuItem);
                contextMenuStrip1.Items.Add(showBToolStripMenuItem);
                contextMenuStrip1.Items.Add(showPhaseToolStripMenuItem);
            }
            // Band-average modes draw only absorbance, so the admittance toggles are disabled.
            if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.OlderOrYounger
                || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Adult2000_375Hz
                || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Children2000_800Hz)
            {
                showYToolStripMenuItem.Enabled =
                    showGToolStripMenuItem.Enabled =
                        showBToolStripMenuItem.Enabled =
                            showPhaseToolStripMenuItem.Enabled = false;
            }
            else
            {
                showYToolStripMenuItem.Enabled =
                    showGToolStripMenuItem.Enabled =
                        showBToolStripMenuItem.Enabled =
                            showPhaseToolStripMenuItem.Enabled = true;
            }

            contextMenuStrip1.Items.Add(toolStripSeparator1);

            // 678 Hz and 800 Hz need the absorbance license; a free frequency needs both licenses.
            contextMenuStrip1.Items.Add(_226hzToolStripMenuItem);
            if (HasAbsLicense)
            {
                contextMenuStrip1.Items.Add(_678hzToolStripMenuItem);
                contextMenuStrip1.Items.Add(_800hzToolStripMenuItem);
            }
            contextMenuStrip1.Items.Add(_1000hzToolStripMenuItem);
            if (HasAbsLicense && HasSelectFrequencyLicense)
            {
                contextMenuStrip1.Items.Add(frequencySelectToolStripMenuItem);
            }

            contextMenuStrip1.Items.Add(resonanceFrequencyToolStripMenuItem);

            contextMenuStrip1.Items.Add(toolStripSeparator2);

            // Only one band-average item is offered, adult or child, chosen by the client's age.
            if (TestIndex >= 0)
            {
                contextMenuStrip1.Items.Add(WBTModel.IsOlderThan6Months() ? adultAvrg226HzTo2000HzToolStripMenuItem : childAvrg795HzTo2000HzToolStripMenuItem);
            }

            contextMenuStrip1.Items.Add(toolStripSeparator3);

            contextMenuStrip1.Items.Add(showCompensatedToolStripMenuItem);
            if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.OlderOrYounger
                 || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Adult2000_375Hz
                 || WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Children2000_800Hz)
            {
                showCompensatedToolStripMenuItem.Enabled = false;
            }
            else
            {
                showCompensatedToolStripMenuItem.Enabled = true;
            }

            // The peak-difference item needs the select-frequency license and a non-band mode.
            if (HasSelectFrequencyLicense && WBTModel.WideBandTympFrequency != WBTSingleTympFrequency.Adult2000_375Hz && WBTModel.WideBandTympFrequency != WBTSingleTympFrequency.Children2000_800Hz
               && WBTModel.WideBandTympFrequency != WBTSingleTympFrequency.OlderOrYounger)
                contextMenuStrip1.Items.Add(meniereProtocolToolStripMenuItem);

            // Check marks are synced after the items are added; InitializeContextMenu suppresses
            // the CheckedChanged handler while it does so.
            InitializeContextMenu();

            ToolStripSeparator separator = new ToolStripSeparator();
            TestData tdata = TestDataManager.Instance().GetTestData(TestIndex);
            // Without test data this returns before adding the dataset items or syncing the
            // peak-difference check.
            if (tdata == null) return;
            List<WideBandTympTestDataMatrix> data = ((WideBandTympanometryTestData)tdata).GetWideBandTestDataLine(WBTModel.EarSide);

            // Dataset items appear only when the ear has more than one matrix. They are numbered
            // from 1, each carries its matrix in Tag, and the selected one is checked.
            if (data.Count > 1)
            {
                contextMenuStrip1.Items.Add(separator);
                int i = 1;
                foreach (WideBandTympTestDataMatrix matrix in data)
                {
                    ToolStripMenuItem dataSetItem = new ToolStripMenuItem()
                    {
                        Name = "DataSet",
                        Tag = matrix,
                        Text = i + ":" + Resources.StringDataSet + " " + WBTModel.EarSide,
                        CheckOnClick = true
                    };
                    dataSetItem.Click += dataSet_Click;
                    contextMenuStrip1.Items.Add(dataSetItem);
                    if (matrix.IsSelected())
                    {
                        dataSetItem.Checked = true;
                    }
                    i++;
                }
            }
            meniereProtocolToolStripMenuItem.Checked = enableMenieres;
            e.Cancel = false;
        }

        private void dataSet_Click(object sender, EventArgs e)
        {
            // Deselects every matrix for the ear, then selects the one stored in the clicked
            // item's Tag.
            TestData tdata = TestDataManager.Instance().GetTestData(TestIndex);
            if (tdata == null) return;
            foreach (var matrix in ((WideBandTympanometryTestData)tdata).GetWideBandTestDataLine(WBTModel.EarSide))
            {
                matrix.Deselect();
            }
            ((WideBandTympTestDataMatrix)((ToolStripMenuItem)sender).Tag).Select();
            // When hosted directly in a triple-tymp control, the parent refreshes all its graphs;
            // otherwise only this control redraws.
            if (Parent.GetType() == typeof(WideBandTympTripleTympControl))
            {
                ((WideBandTympTripleTympControl)Parent).UpdateDataSet();
            }
            else
            {
                UpdateTympGraph();
            }
            ShowCurves();
            SetTestName();
            sliderFrequencySelector.Visible = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency;
        }

        //Method to change the visible curves
        private void showYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Records the active curve type before the toggle. In band-average modes the flag
            // flips without a redraw.
            WBTModel.ActiveMenieresCurve = WBTModel.GetActiveCurveType();
            WBTModel.ShowY = !WBTModel.ShowY;

            if (!WBTModel.IsSingleFrequency())
                return;
            UpdateTympGraph();
            ShowCurves();
            UserChangedVisibleCurves = true;
            if (enableMenieres)
                SetMenieresText(currentData);
        }

        private void showGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WBTModel.ActiveMenieresCurve = WBTModel.GetActiveCurveType();
            WBTModel.ShowG = !WBTModel.ShowG;
            // Showing or hiding G turns compensation off, because G and B use the first-point
            // offset only when compensated.
            ShowCompensated = false;
            if (!WBTModel.IsSingleFrequency())
                return;
            UpdateTympGraph();
            ShowCurves();
            UserChangedVisibleCurves = true;
            // WBTModel.ShowMenieres and enableMenieres are set together by MenieresVisible, so
            // both checks give the same result.
            if (WBTModel.ShowMenieres)
                SetMenieresText(currentData);
        }

        private void showBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WBTModel.ActiveMenieresCurve = WBTModel.GetActiveCurveType();
            WBTModel.ShowB = !WBTModel.ShowB;
            ShowCompensated = false;
            if (!WBTModel.IsSingleFrequency())
                return;
            UpdateTympGraph();
            ShowCurves();
            UserChangedVisibleCurves = true;
            if (enableMenieres)
                SetMenieresText(currentData);
        }

        private void showPhaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WBTModel.ActiveMenieresCurve = WBTModel.GetActiveCurveType();
            WBTModel.ShowPhase = !WBTModel.ShowPhase;
            ShowCompensated = false;
            if (!WBTModel.IsSingleFrequency())
                return;
            UpdateTympGraph();
            ShowCurves();
            // Phase adds or removes the radian suffix on the shared axis, so the units and scale
            // are rebuilt.
            UpdateCoordinateSystem();
            ResizeGraph();
            UserChangedVisibleCurves = true;
            if (enableMenieres)
                SetMenieresText(currentData);
        }

        private void showCompensatedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A manual change to compensation stops treating the data as a stored peak session.
            loadedPeakSession = false;
            // Compensation is about to turn on: G, B and phase are hidden. If Y is also hidden
            // while peak differences are shown, the peak-difference display is turned off first.
            if (!WBTModel.ShowCompensated)
            {
                if (!WBTModel.ShowY && enableMenieres)
                {
                    WBTModel.OnShowPeakDifferences(false);
                    MenieresVisible = false;
                }
                WBTModel.ShowB = false;
                WBTModel.ShowG = false;
                WBTModel.ShowPhase = false;
            }
            else
            {
                // Compensation is about to turn off: when Y is hidden, the curve recorded as
                // active for peak differences is shown again.
                if (WBTModel.ActiveMenieresCurve == WbtViewingOption.ShowG && !WBTModel.ShowY)
                    WBTModel.ShowG = true;
                if (WBTModel.ActiveMenieresCurve == WbtViewingOption.ShowB && !WBTModel.ShowY)
                    WBTModel.ShowB = true;
                if (WBTModel.ActiveMenieresCurve == WbtViewingOption.Phase && !WBTModel.ShowY)
                    WBTModel.ShowPhase = true;
            }
            ShowCompensated = !WBTModel.ShowCompensated;
            // CheckOnClick has already toggled the menu item, so its Checked state is the new
            // value.
            WBTModel.OnShowTympCompensated(showCompensatedToolStripMenuItem.Checked);
            UpdateTympGraph();
            ShowCurves();
            UpdateCoordinateSystem();
            ResizeGraph();
        }

		private void meniereProtocolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Requires current data with a peak pressure and at least one visible admittance
            // curve; otherwise nothing changes, and the next Opening re-syncs the check from
            // enableMenieres.
            if (currentData == null || double.IsNaN(currentData.PeakPressure) || (!WBTModel.ShowB && !WBTModel.ShowG && !WBTModel.ShowY && !WBTModel.ShowPhase))
                return;

            WBTModel.OnShowPeakDifferences(meniereProtocolToolStripMenuItem.Checked);
            MenieresVisible = meniereProtocolToolStripMenuItem.Checked;
            ShowCurves();
            if (enableMenieres && !loadingMenieres)
                SetMenieresText(currentData);
        }

        private void SetFrequencySliderValue(int value)
        {
            // While ignoreEvent is set, a ValueChanged raised by this assignment still redraws but
            // skips the peak-difference reload.
            ignoreEvent = true;
            sliderFrequencySelector.Value = value;
            ignoreEvent = false;
        }

        private void sliderFrequencySelector_ValueChanged(object sender, EventArgs e)
        {
            // Stores the frequency, then repeats the full redraw chain so axis, curves, box and
            // scale match the new frequency.
            WBTModel.SelectedFrequency = sliderFrequencySelector.Value;
            SetShowYGBPStatus(true);
            SetTestName();
            if (viewOption == WbtViewingOption.Absorbance)
            {
                viewOption = previousViewingOption;
            }
            UpdateZoomVisability();
            UpdateTympGraph();
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();

            sliderFrequencySelector.Visible = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency;
            AutoZoom();
            UpdateTextMarkerLegend();
            // Slider moves made by code stop here.
            if (ignoreEvent) return;

            // Only for live or manually changed data: if one of up to three stored entries belongs
            // to this control and ear, the peak differences are recomputed for the new frequency.
            if (currentData != null && currentData.MenieresDatalist != null && !loadedPeakSession)
                // ReSharper disable once SwitchStatementMissingSomeCases
                switch (currentData.MenieresDatalist.Count)
                {
                    default:
                        break;
                    case 1:
                        if (WBTModel.TympControlNumber == currentData.MenieresDatalist[0].Index
                            && currentData.MenieresDatalist[0].EarSide == EarSide)
                        {
                            WBTModel.OnShowPeakDifferences(true);
                            SetMenieresText(currentData);
                        }
                        break;
                    case 2:
                        if (WBTModel.TympControlNumber == currentData.MenieresDatalist[0].Index
                            && currentData.MenieresDatalist[0].EarSide == EarSide
                            || WBTModel.TympControlNumber == currentData.MenieresDatalist[1].Index
                            && currentData.MenieresDatalist[1].EarSide == EarSide)
                        {
                            WBTModel.OnShowPeakDifferences(true);
                            SetMenieresText(currentData);
                        }
                        break;
                    case 3:
                        if (WBTModel.TympControlNumber == currentData.MenieresDatalist[0].Index
                            && currentData.MenieresDatalist[0].EarSide == EarSide
                            || WBTModel.TympControlNumber == currentData.MenieresDatalist[1].Index
                            && currentData.MenieresDatalist[1].EarSide == EarSide
                            || WBTModel.TympControlNumber == currentData.MenieresDatalist[2].Index
                            && currentData.MenieresDatalist[2].EarSide == EarSide)
                        {
                            WBTModel.OnShowPeakDifferences(true);
                            SetMenieresText(currentData);
                        }

                        break;
                }
        }

        private void SelectTextField()
        {
            // Puts the peak-difference text field in the panel while peak differences are shown,
            // and the large field otherwise.
            if (WBTModel.ShowMenieres)
            {
                if (!tympControlPanel.Controls.Contains(textFieldMenieres))
                    tympControlPanel.Controls.Add(textFieldMenieres);

                if (tympControlPanel.Controls.Contains(textFieldLarge))
                    tympControlPanel.Controls.Remove(textFieldLarge);
            }
            else
            {
                if (tympControlPanel.Controls.Contains(textFieldMenieres))
                    tympControlPanel.Controls.Remove(textFieldMenieres);

                if (!tympControlPanel.Controls.Contains(textFieldLarge))
                    tympControlPanel.Controls.Add(textFieldLarge);
            }
        }

        #endregion Private methods

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public WideBandGenerelTympControl()
        {
            // Designer setup and chart construction come before the localised menu texts are
            // applied.
            Initialize();
            UpdateResources();
        }

        /// <summary>
        /// Constructor used when adding many WBTympControls
        /// </summary>
        /// <param name="controlnumber">The control number</param>
        public WideBandGenerelTympControl(int controlnumber)
        {
            // The control number picks ViewSettings1 to ViewSettings3 in AddNewData and is matched
            // against the Index of stored peak entries.
            WBTModel.TympControlNumber = controlnumber;
            Initialize();
            UpdateResources();
        }

        private void Initialize()
        {
            // Designer controls must exist before the text fields, slider and chart below use
            // them.
            InitializeComponent();

            textFieldLarge = new Tymp.TympTextFieldLarge { Dock = DockStyle.None };
            textFieldMenieres = new Tymp.TympTextFieldMenieres { Dock = DockStyle.None };

            sliderFrequencySelector.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.Flat;
            // Replaces the designer maximum of 8000; AddNewData may lower or raise it again from
            // the data.
            sliderFrequencySelector.Maximum = ImpConstants.FlexTympMaxFrequency;

            BackColor = Color.Transparent;
            labelTympText.ForeColor = Color.Black;
            labelTympText.Font = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Point, 0);
            // LoadData only proceeds when testType is wideband tymp.
            testType = TestType.WideBandTymp;

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // An age change can switch between the adult and child band modes.
            logicManager.AgeCategoryChanged += logicManager_ageCategoryChanged;

            // Curves
            chart1 = new Chart();
            // NewCurve only creates curves; each is drawn once AddCurve is called, from here,
            // ShowCurves or the normative setters.
            volCurve = chart1.NewCurve<BarCurve>();

            yCurve = chart1.NewCurve<LineCurve>();
            yCurve.LineStyle = LineStyle.Solid;
            yCurve.CurveTextMarker.Text = Resources.StringY;
            yCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.None;

            gCurve = chart1.NewCurve<LineCurve>();
            gCurve.LineStyle = LineStyle.Dash;
            gCurve.CurveTextMarker.Text = Resources.StringG;
            gCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.None;

            bCurve = chart1.NewCurve<LineCurve>();
            bCurve.LineStyle = LineStyle.Dot;
            bCurve.CurveTextMarker.Text = Resources.StringB;
            bCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.None;

            phCurve = chart1.NewCurve<LineCurve>();
            phCurve.LineStyle = LineStyle.DashDot;
            phCurve.CurveTextMarker.Text = Resources.StringPh;
            phCurve.CurveTextMarker.TextBoxStyle = TextBoxStyle.None;

            absCurve = chart1.NewCurve<LineCurve>();
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            frameCurve = chart1.NewCurve<LineCurve>();
            normativeBackgroundCurve = chart1.NewCurve<FilledCurve>();
            normativeFrameCurve = chart1.NewCurve<LineCurve>();
            wbTympNormCurve = chart1.NewCurve<FilledCurve>();

            backgroundCurve.Color = Color.Transparent;

            // Coordinate systems
            coordinateSystem = chart1.NewCoordinateSystem();
            // The volume bar gets its own coordinate system, which ResizeGraph keeps at the same Y
            // range.
            volCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            yCurve.CoordinateSystem = coordinateSystem;
            gCurve.CoordinateSystem = coordinateSystem;
            bCurve.CoordinateSystem = coordinateSystem;
            phCurve.CoordinateSystem = coordinateSystem;
            absCurve.CoordinateSystem = coordinateSystem;
            backgroundCurve.CoordinateSystem = coordinateSystem;
            frameCurve.CoordinateSystem = coordinateSystem;
            normativeBackgroundCurve.CoordinateSystem = coordinateSystem;
            normativeFrameCurve.CoordinateSystem = coordinateSystem;
            wbTympNormCurve.CoordinateSystem = coordinateSystem;

            wbTympNormCurve.Color = Color.FromArgb(60, Color.Gray);
            wbTympNormCurve.Color2 = Color.FromArgb(60, Color.Gray);

            // Placeholder background from -0.5 to 5.5; ResizeGraph replaces it with the real axis
            // range.
            backgroundCurve.DataList.Clear();
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList.Add(new XYPoint(-600, 5.5));
            backgroundCurve.DataList.Add(new XYPoint(450, 5.5));
            backgroundCurve.DataList2.Add(new XYPoint(-600, -0.5));
            backgroundCurve.DataList2.Add(new XYPoint(450, -0.5));
            chart1.AddCurve(backgroundCurve);

            // Chart
            GraphTitle = "";
            chart1.Location = new Point(0, 0);
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.Size = new Size(tympControlPanel.Width, tympControlPanel.Height - 40 - 63);
            chart1.TabIndex = 0;
            chart1.Dock = DockStyle.None;
            chart1.CurvesInFront = true;

            // X axis
            Axis xAxis = coordinateSystem.XAxis;
            // The pressure axis runs from -600 to 450 daPa. ResizeGraph rebuilds its labels
            // depending on chart width.
            xAxis.Min = -600;
            xAxis.Max = 450;
            xAxis.SetUnits("daPa");
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.AddCustomLabel(-600, "-600");
            xAxis.AddCustomLabel(-300, "-300");
            xAxis.AddCustomLabel(300, "300");
            xAxis.SetAutoGrid(-600, 300, 3, LineStyle.Dot);
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = Placement.Negative;
            xAxis.FloatingAxisLocation = 0;
            xAxis.UnitTextPosition = UnitTextPlacement.Floating;
            xAxis.TextPlacement = Placement.Positive;

            // Y axis
            Axis yAxis = coordinateSystem.YAxis;
            yAxis.TextPlacement = Placement.NoAlignment;
            yAxis.TextPlacementSide = Placement.NoAlignment;
            yAxis.LabelFormat = "0";
            yAxis.UnitTextPosition = UnitTextPlacement.Floating;

            tympControlPanel.Controls.Add(chart1);

            // Zoom buttons
            iconButtonUp.Image = ZALNERO.Common.UI.Properties.Resources.Up_green_24x24;
            iconButtonDown.Image = ZALNERO.Common.UI.Properties.Resources.Down_green_24x24;
            iconButtonUp.Click += iconButtonUp_Click;
            iconButtonDown.Click += iconButtonDown_Click;

            // Starting unit and range for the Y axis; UpdateCoordinateSystem and ResizeGraph
            // overwrite them once data and settings exist.
            coordinateSystem.YAxis.SetUnits("ml");
            yAxis.AxisPlacement = Placement.Negative;
            yAxis.FloatingAxisLocation = 0;
            yAxis.Min = -0.5;
            yAxis.Max = 3.5;

            // Normative box
            normativeBackgroundCurve.Color = Color.FromArgb(128, 240, 240, 240);
            normativeBackgroundCurve.Color2 = Color.FromArgb(128, 240, 240, 240);
            normativeFrameCurve.LineStyle = LineStyle.Dash;
            normativeFrameCurve.Color = Color.Black;

            // Menieres
            peakPointsCurve = chart1.NewCurve<PointsCurve>();
            peakPointsCurve.LineVisible = false;
            peakPointsCurve.Color = Color.DarkGray;
            peakPointsCurve.PointSize = 5;
            peakPointsCurve.PointType = PointType.Circle;
            peakPointsCurve.CoordinateSystem = coordinateSystem;

            // Both range markers use the shared coordinate system, and their MarkerMoved handlers
            // enforce the RangeBuffer gap.
            rangeStartMarker = chart1.NewPointMarker(true, false, ContentAlignment.BottomCenter);
            rangeStartMarker.CoordinateSystem = coordinateSystem;
            rangeStartMarker.PointType = PointType.Triangle;
            rangeStartMarker.PointSize = 15;
            rangeStartMarker.Color = Color.Black;
            rangeStartMarker.MarkerMoved += RangeStartMarker_MarkerMoved;

            rangeEndMarker = chart1.NewPointMarker(true, false, ContentAlignment.BottomCenter);
            rangeEndMarker.CoordinateSystem = coordinateSystem;
            rangeEndMarker.PointType = PointType.Triangle;
            rangeEndMarker.PointSize = 15;
            rangeEndMarker.Color = Color.Black;
            rangeEndMarker.MarkerMoved += RangeEndMarker_MarkerMoved;

            Name = ImpConstants.TympControlName;
            zoomIndex = TympZoomIndex.Default;

            frameCurve.Color = Colors.BackgroundColorDark;
            chart1.AddCurve(1, frameCurve);

            // License
            license = LicenseHolder.Instance();
            // License changes and model peak-data changes are pushed into this control by events.
            license.LicenseChangeEvent += License_LicenseChangeEvent;
            WBTModel.MenieresDataChanged += WBTModel_MenieresDataChanged;
            // Seeds the cached select-frequency flag used in the NewTest view.
            HasSelectFrequencyLicense = license.HasLicenseToSelectFrequency;
        }

        private void UpdateResources()
        {
            // Menu captions come from localised resources rather than the designer resource file.
            showYToolStripMenuItem.Text = Resources.StringShowY;
            showGToolStripMenuItem.Text = Resources.StringShowG;
            showBToolStripMenuItem.Text = Resources.StringShowB;
            showPhaseToolStripMenuItem.Text = Resources.StringShowPhase;
            _226hzToolStripMenuItem.Text = Resources._226_Hz;
            _678hzToolStripMenuItem.Text = Resources._678_Hz;
            _800hzToolStripMenuItem.Text = Resources._800_Hz;
            _1000hzToolStripMenuItem.Text = Resources._1000_Hz;
            frequencySelectToolStripMenuItem.Text = Resources.StringWBTMenuSelectedFrequency;
            resonanceFrequencyToolStripMenuItem.Text = Resources.ResonanceFrequency;
            adultAvrg226HzTo2000HzToolStripMenuItem.Text = Resources.StringWBTMenuAdultAvf375_2000;
            childAvrg795HzTo2000HzToolStripMenuItem.Text = Resources.StringWBTMenuChildAvg800_2000;
            showCompensatedToolStripMenuItem.Text = Resources.StringShowCompensated;
            meniereProtocolToolStripMenuItem.Text = Resources.StringWBTMenuPeakDifference;
        }
        #endregion
        private void WideBandGenerelTympControl_Load(object sender, EventArgs e)
        {
            // Applies the ear mode on load: the session ear in selected mode, otherwise left if
            // showLeft is set, else right.
            OnChangeSelectedEar(showSelectedEar ? LogicManager.Instance().Earside : (showLeft ? EarSide.Left : EarSide.Right));
            loadedPeakSession = false;
            UpdateZoomVisability();
        }

        /// <summary>
        /// Updates the graph size and everything else when resizing
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Int values only")]
        private void WideBandGenerelTympControl_Resize(object sender, EventArgs e)
        {
            // No layout happens until settings exist, because the absorbance unit and text fields
            // depend on the mode.
            if (WBTModel.WideBandTympanometrySettings == null) return;

            SuspendLayout();

            TitanControlSize size = TitanControlSize.Large;

            var newSize = tympControlPanel.Size;
            // The size class starts Large. It drops to Medium when height is under 400 or width
            // under 350, and to Small when height is under 300 or width under 200. For example,
            // 320 by 380 is Medium and 180 wide is Small.
            if (newSize.Height < 400) size = TitanControlSize.Medium;
            if (newSize.Width < 350) size = TitanControlSize.Medium;

            if (newSize.Height < 300) size = TitanControlSize.Small;
            if (newSize.Width < 200) size = TitanControlSize.Small;
            tympControlPanel.BackColor = Color.FromArgb(255, 255, 255);

            chart1.Location = new Point(5, 34);

            if (!WBTModel.IsSingleFrequency())
                absCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringAbsorbance, 1);

            textFieldMenieres.SetSize(size);
            textFieldLarge.SetSize(size);
            // Both text fields fill the panel width less a 5-pixel margin on each side.
            textFieldLarge.Width = textFieldMenieres.Width = tympControlPanel.Width - 10;

            SelectTextField();

            switch (size)
            {
                case TitanControlSize.Large:
                    // Large leaves 63 pixels at the bottom for the text field, so the chart height
                    // is the panel height minus 104.
                    chart1.Size = new Size(tympControlPanel.Width - 10, tympControlPanel.Height - 34 - 63 - 7);
                    textFieldMenieres.Location = textFieldLarge.Location = new Point(5, tympControlPanel.Height - 63 - 10);
                    this.sliderFrequencySelector.Location = new Point(this.tympControlPanel.Width / 3, 33);
                    sliderFrequencySelector.Width = chart1.Width / 3;
                    useLargeString = true;
                    break;

                case TitanControlSize.Medium:
                    // Medium reserves 30 pixels for a centred text field; the chart is the panel
                    // height minus 74.
                    chart1.Size = new Size(tympControlPanel.Width - 10, tympControlPanel.Height - 34 - 30 - 10);
                    chart1.Location = new Point(5, 34);
                    textFieldMenieres.Location = textFieldLarge.Location = new Point((tympControlPanel.Width - textFieldLarge.Width) / 2, tympControlPanel.Height - 30 - 10);
                    this.sliderFrequencySelector.Location = new Point(this.tympControlPanel.Width / 3, 33);
                    sliderFrequencySelector.Width = chart1.Width / 3;
                    useLargeString = false;
                    break;

                case TitanControlSize.Small:
                    // Small gives the chart everything below the title (panel height minus 44);
                    // the text field keeps its previous location.
                    chart1.Size = new Size(tympControlPanel.Width - 10, tympControlPanel.Height - 34 - 10);
                    chart1.Location = new Point(5, 34);
                    this.sliderFrequencySelector.Location = new Point(this.tympControlPanel.Width / 3 + 10, 33);
                    sliderFrequencySelector.Width = chart1.Width / 3;
                    useLargeString = false;
                    break;
            }
            SetTestName();
            ResizeGraph();
            tympControlPanel.Invalidate();
            Invalidate();

            ResumeLayout();
        }


        private void ResetGraph()
        {
            // Marshals to the UI thread before touching the chart.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(ResetGraph));
                return;
            }

            currentData = null;
            absCurve.DataList.Clear();
            yCurve.DataList.Clear();
            gCurve.DataList.Clear();
            bCurve.DataList.Clear();
            phCurve.DataList.Clear();
            // Turning off peak differences also removes their markers and restores the large text
            // field.
            MenieresVisible = false;

            // Legend labels are hidden because the curves they point to are now empty.
            yCurve.TextMarkerVisible = false;
            gCurve.TextMarkerVisible = false;
            bCurve.TextMarkerVisible = false;
            phCurve.TextMarkerVisible = false;
        }

        private void SetYAxisUnit(string value) => coordinateSystem.YAxis.SetUnits(value);
        
        private void ResizeGraph()
        {
            var size = tympControlPanel.Size;

            // Panels shorter than 35 pixels are not laid out.
            if (size.Height < 35) return;

            // The Y max is 6 × zoom (capped at 784) and the min is -max/11. The grid count is the
            // integer max, and the label interval defaults to the same value. For example, zoom 1
            // gives max 6, min about -0.55, 6 grid lines, interval 6.
            double graphMax = 6.0 * zoomRatio;

            if (graphMax > 784.0) graphMax = 784.0;
            double graphMin = -graphMax / 11;
            int interval = (int)graphMax;

            // Zoom 8 or more uses interval 24; a chart under 650 pixels tall at zoom 3 or more
            // uses 12, which overrides 24. For example, zoom 4 on a 500-pixel chart gives max 24
            // with interval 12.
            if ((int)zoomRatio >= 8) interval = 24;
            if (chart1.Height < 650 && (int)zoomRatio >= 3) interval = 12;
            int nrOfGridLines = (int)graphMax;

            // Adds 1/30 headroom above the top grid line, so 6 becomes 6.2.
            graphMax = graphMax + graphMax / 30;

            // Absorbance modes use fixed limits that match the percent labels set by
            // UpdateCoordinateSystem.
            if (!WBTModel.IsSingleFrequency())
            {
                graphMax = 1.1;
                graphMin = -0.1;
                interval = 5;
                nrOfGridLines = (int)graphMax;
            }

            Axis xAxis = coordinateSystem.XAxis;
            xAxis.ClearLabels();
            xAxis.AddCustomLabel(-600, "-600");
            // Narrow charts of 170 pixels or less drop the -300 label and the pressure unit.
            if (chart1.Width > 170)
            {
                xAxis.AddCustomLabel(-300, "-300");
                xAxis.SetUnits(Resources.StringDapa);
            }
            else
            {
                xAxis.SetUnits("");
            }
            xAxis.AddCustomLabel(300, "300");

            Axis yAxis = coordinateSystem.YAxis;
            yAxis.Max = graphMax;
            yAxis.Min = graphMin;

            // The volume bar's axis gets the same range so the bar lines up with the curves.
            volCurve.CoordinateSystem.YAxis.Max = graphMax;
            volCurve.CoordinateSystem.YAxis.Min = graphMin;

            // Background and frame are rebuilt to cover exactly the new Y range.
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

            // Numeric Y labels only in single-frequency modes; absorbance keeps its percent
            // labels.
            if (WBTModel.IsSingleFrequency())
            {
                yAxis.ClearLabels();
                yAxis.AddLabels(0, nrOfGridLines, interval);
            }

            yAxis.ClearGridLines();
            yAxis.SetAutoGrid(0, nrOfGridLines, interval, LineStyle.Solid);
        }

        private void logicManager_ageCategoryChanged(AgeCategory age)
        {
            // Single-frequency modes do not depend on age.
            if (WBTModel.IsSingleFrequency())
                return;
            // set to the value if invalid
            SetWideBandTympFrequency(WBTModel.IsOlderThan6Months() ? WBTSingleTympFrequency.Adult2000_375Hz : WBTSingleTympFrequency.Children2000_800Hz);
            UpdateWBTympNorms();
        }

        private void SetNormativeBox(int minPressure, int maxPressure, double minVolume, double maxVolume)
        {
            // Stores the limits so SetupNormativeBox can rebuild later without them, for example
            // after a compensation change.
            normativeBoxMinPressure = minPressure;
            normativeBoxMaxPressure = maxPressure;
            normativeBoxMinVolume = minVolume;
            normativeBoxMaxVolume = maxVolume;

           SetupNormativeBox();
        }

        private void SetupNormativeBox()
        {
            // Compensated curves are compared with the raw limits. Uncompensated curves still
            // include the ear-volume part, so the box is raised by WBTModel.Compensate. For
            // example, limits 0.3 to 1.5 with Compensate 1.0 become 1.3 to 2.5.
            if (WBTModel.ShowCompensated)
            {
                normativeBackgroundCurve.DataList.Clear();
                // DataList gives the top edge and DataList2 the bottom edge of the fill; the frame
                // is a closed five-point rectangle.
                normativeBackgroundCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume));
                normativeBackgroundCurve.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume));

                normativeBackgroundCurve.DataList2.Clear();
                normativeBackgroundCurve.DataList2.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume));
                normativeBackgroundCurve.DataList2.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume));

                normativeFrameCurve.DataList.Clear();
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume));
            }
            else
            {
                normativeBackgroundCurve.DataList.Clear();
                normativeFrameCurve.DataList.Clear();
                normativeBackgroundCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume + WBTModel.Compensate));
                normativeBackgroundCurve.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume + WBTModel.Compensate));

                normativeBackgroundCurve.DataList2.Clear();
                normativeBackgroundCurve.DataList2.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume + WBTModel.Compensate));
                normativeBackgroundCurve.DataList2.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume + WBTModel.Compensate));

                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume + WBTModel.Compensate));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMaxVolume + WBTModel.Compensate));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMaxPressure, normativeBoxMinVolume + WBTModel.Compensate));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMinVolume + WBTModel.Compensate));
                normativeFrameCurve.DataList.Add(new XYPoint(normativeBoxMinPressure, normativeBoxMaxVolume + WBTModel.Compensate));
            }
            chart1.UpdateUi();
        }

        #region TitanControlInterface

        // Occurs when the settings are changed
        public void SettingsChanged()
        {
        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        #region ISEssionObserver Members

        //Called when a test is started.
        public void OnStartTest(int testIndex, int subIndex)
        {
            // The model is notified of every test start, even for tests this control does not
            // follow.
            WBTModel.OnTestStart();

            bool isExtis = false;

            // Everything after this applies only to tests in AssociatedTests.
            foreach (var task in AssociatedTests)
            {
                if (task == testIndex)
                {
                    isExtis = true;
                    break;
                }
            }

            if (!isExtis)
                return;

            // Picks up a wideband tymp test: sets the index, starts live updates and applies the
            // ear mode.
            if (TestDataManager.Instance().GetTestData(testIndex).TestType == TestType.WideBandTymp)
            {
                TestIndex = testIndex;
                runThisTest = true;

                if (showSelectedEar)
                {
                    EarSide = LogicManager.Instance().Earside;
                }
                else if (showLeft)
                {
                    EarSide = EarSide.Left;
                }
                else if (showRight)
                {
                    EarSide = EarSide.Right;
                }
                ColorChange();
            }

            // Legend labels stay hidden until curves with data are shown again.
            yCurve.TextMarkerVisible = false;
            gCurve.TextMarkerVisible = false;
            bCurve.TextMarkerVisible = false;
            phCurve.TextMarkerVisible = false;
        }

        //Called when the sweep measurement of a test is done.
        public void OnDataReady(int p)
        {
            // Marshals asynchronously to the UI thread with the same argument.
            if (InvokeRequired)
            {
                // The mehod that will false an exception if a seperate
                // thread tries to change the form before its created.
                BeginInvoke(new MethodInvoker(() => OnDataReady(p)));
                return;
            }

            if (!runThisTest) return;

            if (TestIndex == -1) return;

            if (WideBandTympanometrySettings.Testtype != TestType.WideBandTymp) return;
            WideBandTympanometryTestData wideBandTestData = (WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(TestIndex);
            if (wideBandTestData == null || wideBandTestData.Results.Count == 0) return;
            // Uses the last selected result, or the first result if none is selected.
            WideBandTympTestDataMatrix data = wideBandTestData.Results[0];

            foreach (var dataMatrix in wideBandTestData.Results)
            {
                if (dataMatrix.IsSelected())
                    data = dataMatrix;
            }

            // Nothing is drawn while the matrix's CurrentIndex is 0.
            if (data.CurrentIndex == 0)
                return;

            // The same lock as in UpdateTympGraph, so reads of this matrix do not interleave.
            lock (data)
            {
                currentData = data;
                AddNewData(data);

                if (data.EarSide == WBTModel.EarSide)
                {
                    SetEarVolume(data.EarVolume, WBTModel.EarSide);
                }
                else
                {
                    SetEarVolume(0, WBTModel.EarSide);
                    return;
                }
            }

            if (firstTime)
            {
                UpdateFirstTime();
            }
        }

        private void UpdateFirstTime()
        {
            // Sets units, shows the curve set, clears firstTime, and re-applies compensation so
            // the normative box uses the new Compensate value.
            UpdateCoordinateSystem();
            ShowCurves();
            firstTime = false;
            ShowCompensated = WBTModel.ShowCompensated;
        }

        //Called when a test is done
        public void OnTestDone(int testIndex, int subIndex)
        {
            // Handles only the test the test manager reports as current; live updates then stop
            // and one final redraw follows.
            if (TestManager.Instance().CurrentTestIndex != testIndex)
                return;
            runThisTest = false;
            UpdateTympGraph();
            ShowCompensated = WBTModel.ShowCompensated;

            SetTestName();
            ShowCurves();
        }

        #region Not used Session Observers

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void OnSubTestDone(int testIndex) { }

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void OnSubTestStart(int testIndex, int subIndex) { }

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void OnTestChange(int testIndex) { }

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void OnSettingsChanged(int testIndex, int subIndex) { }

        public void InitializeUsercontrol()
        {
            // Curve references are null-checked before clearing; the volume bar is cleared last.
            absCurve?.DataList.Clear();
            yCurve?.DataList.Clear();
            gCurve?.DataList.Clear();
            bCurve?.DataList.Clear();
            phCurve?.DataList.Clear();

            if (volCurve == null)
                return;

            volCurve.DataList.Clear();
            volCurve.DataList2.Clear();
        }

        // Not used. Obsolete in ISettingsObserver:ISessionObserver
        public void OnClose() { }

        #endregion Not used

        public void OnChangeSelectedEar(EarSide side)
        {
            // Selected mode follows the side passed in; the fixed modes ignore it and always use
            // their own ear, checking right before left.
            if (showSelectedEar)
            {
                EarSide = side;
            }
            else if (showRight)
            {
                EarSide = EarSide.Right;
            }
            else if (showLeft)
            {
                EarSide = EarSide.Left;
            }
        }
        #endregion
        /// <summary>
        /// Sets the FrequencySetting of the tymp
        /// </summary>
        /// <param name="freq"></param>
        public void SetWideBandTympFrequency(WBTSingleTympFrequency freq)
        {
            // The model frequency is set first, because every later step reads it.
            WBTModel.WideBandTympFrequency = freq;

            SetShowYGBPStatus(true);
            // ml is used only for 226 Hz with the Ml view term.
            SetYAxisUnit(WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.Hz226 && WBTModel.WideBandTympanometrySettings.TympViewTerm == TympViewTerm.Ml ? Resources.StringMl : Resources.StringMmho);
            SetTestName();
            if (viewOption == WbtViewingOption.Absorbance)
            {
                viewOption = previousViewingOption;
            }
            UpdateZoomVisability();
            UpdateTympGraph();
            ShowCurves();
            UpdateCoordinateSystem();
            UpdateNormativeBox();
            ResizeGraph();
            // Set even when called from license fallbacks or age changes, not only from user
            // clicks.
            UserChangedTympFrequency = true;
            sliderFrequencySelector.Visible = WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.SelectedFrequency;
        }

        #endregion TitanControlInterface

        #region Graph and related stuff

        #region Generall Functions

        /// <summary>
        /// Recreates the textstrings that are shown on top of the graph. Call this when the textsting (fx 226 Hz probe etc.) should be changed
        /// </summary>
        private void SetTestName()
        {
            // Marshals to the UI thread and waits until a handle exists, since label widths are
            // measured below.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SetTestName));
                return;
            }

            if (!IsHandleCreated)
                return;


            // The norm band is refreshed on every title change.
            UpdateWBTympNorms();

            string testTitle;
            string testTitleShort;
            string testTitleVeryShort;

            switch (WBTModel.WideBandTympFrequency)
            {
                case WBTSingleTympFrequency.Hz226:
                    testTitle = testTitleShort = Resources.StringTymp + " " + Resources._226_Hz;
                    testTitleVeryShort = Resources._226_Hz;
                    break;

                case WBTSingleTympFrequency.Hz678:
                    testTitle = testTitleShort = Resources.StringTymp + " " + Resources._678_Hz;
                    testTitleVeryShort = Resources._678_Hz;
                    break;

                case WBTSingleTympFrequency.Hz800:
                    testTitle = testTitleShort = Resources.StringTymp + " " + Resources._800_Hz;
                    testTitleVeryShort = Resources._800_Hz;
                    break;

                case WBTSingleTympFrequency.Hz1000:
                    testTitle = testTitleShort = Resources.StringTymp + " " + Resources._1000_Hz;
                    testTitleVeryShort = Resources._1000_Hz;
                    break;

                // Also pushes the model frequency onto the slider, which may raise ValueChanged.
                case WBTSingleTympFrequency.SelectedFrequency:
                    testTitle = testTitleShort = Resources.StringTymp + " " + WBTModel.SelectedFrequency + " " + Resources.StringHz;
                    testTitleVeryShort = WBTModel.SelectedFrequency + " " + Resources.StringHz;
                    sliderFrequencySelector.Value = WBTModel.SelectedFrequency;
                    break;

                case WBTSingleTympFrequency.ResonanceFrequency:
                    double frequency = WBTModel.ResonanceFrequency;
                    string Hz = frequency.ToString(CultureInfo.InvariantCulture);
                    // Shows "-" instead of the frequency when it is NaN or when the last volume
                    // was invalid.
                    if (double.IsNaN(WBTModel.ResonanceFrequency) || !isvalidvolume)
                    {
                        Hz = "-";
                    }
                    testTitle = string.Format(Resources.stringResonanceFrequency, Hz);
                    testTitleShort = string.Format(Resources.stringResonanceFrequencyShort, Hz);
                    testTitleVeryShort = Resources.StringResonanceFrequencyVeryShort;
                    break;

                case WBTSingleTympFrequency.Adult2000_375Hz:
                    testTitle = testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympAdult375_2000;
                    testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympAdultShort;
                    testTitleVeryShort = labelTympText.Text = Resources.WBTympShortest;
                    break;

                case WBTSingleTympFrequency.Children2000_800Hz:
                    testTitle = testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympChild800_2000;
                    testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympChildShort;
                    testTitleVeryShort = labelTympText.Text = Resources.WBTympShortest;
                    break;

                case WBTSingleTympFrequency.OlderOrYounger:
                    if (WBTModel.IsOlderThan6Months())
                    {
                        testTitle = testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympAdult375_2000;
                        testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympAdultShort;
                        testTitleVeryShort = labelTympText.Text = Resources.WBTympShortest;
                    }
                    else
                    {
                        testTitle = testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympChild800_2000;
                        testTitleShort = testTitleVeryShort = labelTympText.Text = Resources.WBTympChildShort;
                        testTitleVeryShort = labelTympText.Text = Resources.WBTympShortest;
                    }
                    break;

                default:
                    testTitle = testTitleShort = Resources.StringTymp + " " + Resources._226_Hz;
                    testTitleVeryShort = Resources._226_Hz;
                    break;
            }

            // The text-field units are refreshed together with the title.
            SetTextField();

            labelTympText.Text = testTitle;
            // Tries the full, short and very short titles in turn, keeping the first that leaves
            // at least 2 pixels on each side. For example, a width of 300 with a 280-pixel label
            // and a 24-pixel icon gives -2, so the short title is tried.
            int pos = (Width - (labelTympText.Width + panelEarSymbol.Width)) / 2;
            if (pos < 2)
            {
                labelTympText.Text = testTitleShort;
                pos = (Width - (labelTympText.Width + panelEarSymbol.Width)) / 2;
            }

            if (pos < 2)
            {
                labelTympText.Text = testTitleVeryShort;
                pos = (Width - (labelTympText.Width + panelEarSymbol.Width)) / 2;
            }

            // Left puts the ear icon before the text and Right puts it after; Both centres the
            // text and places the hidden icon after it.
            switch (WBTModel.EarSide)
            {
                case EarSide.Left:
                    panelEarSymbol.Left = pos;
                    labelTympText.Left = pos + panelEarSymbol.Width;
                    break;

                case EarSide.Right:
                    panelEarSymbol.Left = pos + labelTympText.Width;
                    labelTympText.Left = pos;
                    break;

                case EarSide.Both:
                    labelTympText.Left = (Width - labelTympText.Width) / 2;
                    panelEarSymbol.Left = labelTympText.Left + labelTympText.Width;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the preasure text
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "All string are tested")]
        private void SetTextField()
        {
            // 226 Hz, and any unlisted mode, uses the configured view term; other single
            // frequencies always use mmho; band modes hide both fields.
            string term = WBTModel.WideBandTympanometrySettings.TympViewTerm == TympViewTerm.Ml ? Resources.StringMl : Resources.StringMmho;
            switch (WBTModel.WideBandTympFrequency)
            {
                case WBTSingleTympFrequency.Hz226:
                default:
                    textFieldLarge.SetComplianceUnit(term, WBTModel.WideBandTympanometrySettings.TympViewTerm);
                    if (currentGradient == Gradient.CentiLiter)
                    {
                        textFieldLarge.SetGradientUnit(term);
                    }
                    else if (currentGradient == Gradient.DaPa)
                    {
                        textFieldLarge.SetGradientUnit(Resources.StringDapa);
                    }
                    else
                    {
                        textFieldLarge.SetGradientUnit("");
                    }
                    break;
                case WBTSingleTympFrequency.OlderOrYounger:
                case WBTSingleTympFrequency.Adult2000_375Hz:
                case WBTSingleTympFrequency.Children2000_800Hz:
                    textFieldLarge.HideComplianceAndGradient();
                    break;
                case WBTSingleTympFrequency.Hz678:
                case WBTSingleTympFrequency.Hz800:
                case WBTSingleTympFrequency.Hz1000:
                case WBTSingleTympFrequency.ResonanceFrequency:
                case WBTSingleTympFrequency.SelectedFrequency:
                    textFieldLarge.SetComplianceUnit(Resources.StringMmho, WBTModel.WideBandTympanometrySettings.TympViewTerm);
                    if (currentGradient == Gradient.CentiLiter)
                    {
                        textFieldLarge.SetGradientUnit(Resources.StringMmho);
                    }
                    else if (currentGradient == Gradient.DaPa)
                    {
                        textFieldLarge.SetGradientUnit(Resources.StringDapa);
                    }
                    else
                    {
                        textFieldLarge.SetGradientUnit("");
                    }
                    break;
            }
        }
        #endregion

        #region Zoom for WBT

        private void iconButtonDown_Click(object sender, EventArgs e)
        {
            // One zoom step down, then button states, then the new ratio applied through
            // ScaleGraph.
            zoomIndex--;
            SetZoomButtonsEnableState();
            ScaleGraph();
        }

        private void iconButtonUp_Click(object sender, EventArgs e)
        {
            zoomIndex++;
            SetZoomButtonsEnableState();
            ScaleGraph();
        }

        /// <summary>
        /// Sets/Reset the enable state of the zoom increase/decrease button
        /// </summary>
        private void SetZoomButtonsEnableState()
        {
            // Up stays enabled through Zoom64, so Zoom128 is the last step; down stays enabled at
            // Default or above.
            iconButtonUp.Enabled = zoomIndex <= TympZoomIndex.Zoom64;
            iconButtonDown.Enabled = zoomIndex >= TympZoomIndex.Default;
        }

        /// <summary>
        /// Hide/show the zoom control button.
        /// </summary>
        public void UpdateZoomVisability()
        {
            // Zoom buttons only appear in single-frequency modes; absorbance uses a fixed scale.
            iconButtonUp.Visible = iconButtonDown.Visible = WBTModel.IsSingleFrequency();
        }

        #region Volume

        /// <summary>
        /// Sets the volume point on the Y axis of the graph
        /// </summary>
        /// <param name="value">A yValue</param>
        private void SetEarVolume(double value, EarSide side)
        {
            // A positive volume is skipped when the volume graph is off; zero or negative values
            // always replace the bar.
            if (value > 0 && !showVolumeGraph) return;

            volCurve.DataList.Clear();
            // The bar sits at x = 375, inside the 450 daPa right edge of the axis.
            volCurve.DataList.Add(new XYPoint(375.0, value));
            // Left ear draws blue; every other side, Both included, draws red.
            volCurve.Color = (side == EarSide.Left) ? Colors.Blue : Colors.Red;

            SetupNormativeBox();
        }

        #endregion Volume

        #endregion Perform Zoom on curves

        #endregion Graph and related stuff

        private void FrequencyToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Checked changes made by InitializeContextMenu are ignored.
            if (initializeMenu)
                return;

            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            // CheckedChanged fires on both check and uncheck, and the handler only compares the
            // sender. Clicking an already checked item unchecks it but still re-applies that mode.
            if (item.Equals(_226hzToolStripMenuItem))
            {
                WBTModel.SelectedFrequency = 226;
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Hz226;
                // 226 Hz turns compensation on when only Y is shown; every other fixed frequency
                // turns it off.
                if (!WBTModel.ShowG && !WBTModel.ShowB && !WBTModel.ShowPhase)
                    ShowCompensated = true;
                if (WBTModel.ShowMenieres)
                {
                    WBTModel.OnShowPeakDifferences(true);
                    SetMenieresText(currentData);
                }
            }
            if (item.Equals(_678hzToolStripMenuItem))
            {
                WBTModel.SelectedFrequency = 678;
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Hz678;
                ShowCompensated = false;

                if (WBTModel.ShowMenieres)
                {
                    WBTModel.OnShowPeakDifferences(true);
                    SetMenieresText(currentData);
                }
            }
            if (item.Equals(_800hzToolStripMenuItem))
            {
                WBTModel.SelectedFrequency = 800;
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Hz800;
                ShowCompensated = false;

                if (WBTModel.ShowMenieres)
                {
                    WBTModel.OnShowPeakDifferences(true);
                    SetMenieresText(currentData);
                }
            }
            if (item.Equals(_1000hzToolStripMenuItem))
            {
                WBTModel.SelectedFrequency = 1000;
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Hz1000;
                ShowCompensated = false;

                if (WBTModel.ShowMenieres)
                {
                    WBTModel.OnShowPeakDifferences(true);
                    SetMenieresText(currentData);
                }
            }
            if (item.Equals(frequencySelectToolStripMenuItem))
            {
                // A free frequency starts at the model's nearest step, or keeps the current
                // frequency when that step is 0. The slider is then moved with ignoreEvent set.
                int step = WBTModel.GetNearestFrequencyStep();
                WBTModel.SelectedFrequency = step == 0 ? WBTModel.SelectedFrequency : step;
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.SelectedFrequency;
                SetFrequencySliderValue(WBTModel.SelectedFrequency);

                ShowCompensated = false;

                if (WBTModel.ShowMenieres)
                {
                    WBTModel.OnShowPeakDifferences(true);
                    SetMenieresText(currentData);
                }
            }
            if (item.Equals(resonanceFrequencyToolStripMenuItem))
            {
                // Resonance mode keeps the current SelectedFrequency.
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.ResonanceFrequency;
                ShowCompensated = false;

                if (WBTModel.ShowMenieres)
                {
                    WBTModel.OnShowPeakDifferences(true);
                    SetMenieresText(currentData);
                }
            }

            if (item.Equals(adultAvrg226HzTo2000HzToolStripMenuItem))
            {
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Adult2000_375Hz;
                // Band modes do not support peak differences, so the display is turned off.
                MenieresVisible = false;
            }
            if (item.Equals(childAvrg795HzTo2000HzToolStripMenuItem))
            {
                WBTModel.WideBandTympFrequency = WBTSingleTympFrequency.Children2000_800Hz;
                MenieresVisible = false;
            }
            // Runs the shared redraw chain for whichever mode was set above.
            SetWideBandTympFrequency(WBTModel.WideBandTympFrequency);
        }

        /// <summary>
        /// Makes the ShowEYGBP items visible/hidden
        /// </summary>
        /// <param name="status"></param>
        private void SetShowYGBPStatus(bool status)
        {
            // Enables or disables the four curve toggles and the compensation item together.
            showYToolStripMenuItem.Enabled = status;
            showGToolStripMenuItem.Enabled = status;
            showBToolStripMenuItem.Enabled = status;
            showPhaseToolStripMenuItem.Enabled = status;
            showCompensatedToolStripMenuItem.Enabled = status;
        }

        #region IDock

        public void ShowCurves()
        {
            // Every data curve is removed first, so only the ones added below are drawn.
            chart1.RemoveCurve(phCurve);
            chart1.RemoveCurve(yCurve);
            chart1.RemoveCurve(gCurve);
            chart1.RemoveCurve(bCurve);
            chart1.RemoveCurve(absCurve);
            chart1.RemoveCurve(volCurve);

            if (!WBTModel.IsSingleFrequency())
            {
                chart1.AddCurve(absCurve);
            }
            else
            {
                // Resonance mode shows curves only when a resonance frequency exists and the
                // volume was valid. An invalid volume returns at once, so the volume bar is not
                // re-added and the axes are not rebuilt in that call.
                if (WBTModel.WideBandTympFrequency != WBTSingleTympFrequency.ResonanceFrequency || !double.IsNaN(WBTModel.ResonanceFrequency))
                {
                    if (WBTModel.WideBandTympFrequency == WBTSingleTympFrequency.ResonanceFrequency && !isvalidvolume)
                        return;
                    if (WBTModel.ShowY)
                    {
                        chart1.AddCurve(yCurve);
                    }
                    if (WBTModel.ShowG)
                    {
                        chart1.AddCurve(gCurve);
                    }
                    if (WBTModel.ShowB)
                    {
                        chart1.AddCurve(bCurve);
                    }
                    if (WBTModel.ShowPhase)
                    {
                        chart1.AddCurve(phCurve);
                    }
                }
                // Legend positions follow the new curve set.
                UpdateTextMarkerLegend();
            }
            // The volume bar is added last in every path that reaches here.
            chart1.AddCurve(volCurve);

            UpdateCoordinateSystem();
            ResizeGraph();
            chart1.Update();
        }

        private void UpdateTextMarkerLegend()
        {
            // Labels are shown only when B, G or phase is visible and Y has points. They are
            // spread along the curves: Y at the first point, B at two thirds, G at five sixths,
            // phase at the last. For example, 30 points put B at index 20, G at 25 and phase at
            // 29.
            int i = yCurve.DataList.Count;
            bool show = (WBTModel.ShowB || WBTModel.ShowG || WBTModel.ShowPhase) && i > 0;
            if (show)
            {
                yCurve.CurveTextMarker.Position = new XYPoint(yCurve.DataList[0].X, yCurve.DataList[0].Y);
                // The indices come from the Y count; AddNewData fills all four lists in one loop,
                // so they have equal length.
                bCurve.CurveTextMarker.Position = new XYPoint(bCurve.DataList[2 * i / 3].X, bCurve.DataList[2 * i / 3].Y);
                gCurve.CurveTextMarker.Position = new XYPoint(gCurve.DataList[5 * i / 6].X, gCurve.DataList[5 * i / 6].Y);
                phCurve.CurveTextMarker.Position = new XYPoint(phCurve.DataList[i - 1].X, phCurve.DataList[i - 1].Y);
            }
            yCurve.TextMarkerVisible = show;
            gCurve.TextMarkerVisible = show;
            bCurve.TextMarkerVisible = show;
            phCurve.TextMarkerVisible = show;
        }
        #endregion

        public void OnPressureMeasurementReady(int testIndex, int subIndex) { }

        /// <summary>
        /// Disposes the designer container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Diposes all UI element
        /// </summary>
        private void DisposeAllUIElements()
        {
            // Dispose context menu
            if (contextMenuStrip1 != null)
                contextMenuStrip1.Items.Clear();

            // Dispose curve + Curves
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
            if (normativeBackgroundCurve != null)
            {
                normativeBackgroundCurve.Dispose();
                normativeBackgroundCurve = null;
            }
            if (normativeFrameCurve != null)
            {
                normativeFrameCurve.Dispose();
                normativeFrameCurve = null;
            }

            coordinateSystem = null;

            DisposeAllCurves();

            // Dsiposes chart1
            if (chart1 != null)
            {
                chart1.ClearAll();
                chart1.Dispose();
            }
                
            // Disposes level boards
            if (textFieldLarge != null)
            {
                textFieldLarge.Dispose();
                textFieldLarge = null;
            }

            if (logicManager != null)
                logicManager.AgeCategoryChanged -= logicManager_ageCategoryChanged;
            
            // Be cafully when setting these! They are UI elements so have to dispose setting them to null

            chart1 = null;
            coordinateSystem = null;
        }

        /// <summary>
        /// Disposes all curves for the coordinate system
        /// Clears the datalist then sets to null
        /// </summary>
        private void DisposeAllCurves()
        {
            if (yCurve != null)
            {
                yCurve.DataList.Clear();
                yCurve = null;
            }
            if (gCurve != null)
            {
                gCurve.DataList.Clear();
                gCurve = null;
            }
            if (bCurve != null)
            {
                bCurve.DataList.Clear();
                bCurve = null;
            }
            if (phCurve != null)
            {
                phCurve.DataList.Clear();
                phCurve = null;
            }
            if (absCurve != null)
            {
                absCurve.DataList.Clear();
                absCurve = null;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-built layout: panel, slider range 200 to 8000, menu item order and event
        /// wiring. The 800 Hz item is wired through CheckStateChanged and the other frequency items
        /// through CheckedChanged; both call the same handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WideBandGenerelTympControl));
            this.tympControlPanel = new ZALNERO.Common.UI.Panel();
            this.sliderFrequencySelector = new ZALNERO.Common.UI.Slider();
            this.panelEarSymbol = new ZALNERO.Common.UI.Panel();
            this.labelTympText = new ZALNERO.Common.UI.Label();
            this.iconButtonDown = new ZALNERO.Common.UI.IconButton();
            this.iconButtonUp = new ZALNERO.Common.UI.IconButton();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.showYToolStripMenuItem = new ToolStripMenuItem();
            this.showGToolStripMenuItem = new ToolStripMenuItem();
            this.showBToolStripMenuItem = new ToolStripMenuItem();
            this.showPhaseToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this._226hzToolStripMenuItem = new ToolStripMenuItem();
            this._678hzToolStripMenuItem = new ToolStripMenuItem();
            this._800hzToolStripMenuItem = new ToolStripMenuItem();
            this.frequencySelectToolStripMenuItem = new ToolStripMenuItem();
            this._1000hzToolStripMenuItem = new ToolStripMenuItem();
            this.resonanceFrequencyToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.adultAvrg226HzTo2000HzToolStripMenuItem = new ToolStripMenuItem();
            this.childAvrg795HzTo2000HzToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.showCompensatedToolStripMenuItem = new ToolStripMenuItem();
            this.meniereProtocolToolStripMenuItem = new ToolStripMenuItem();
            this.leftToolStripMenuItem = new ToolStripMenuItem();
            this.rightToolStripMenuItem = new ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new ToolStripMenuItem();
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.tympControlPanel.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tympControlPanel
            // 
            resources.ApplyResources(this.tympControlPanel, "tympControlPanel");
            this.tympControlPanel.BackColor = Color.FromArgb(60, 255, 255, 255);
            this.tympControlPanel.Controls.Add(this.sliderFrequencySelector);
            this.tympControlPanel.Controls.Add(this.panelEarSymbol);
            this.tympControlPanel.Controls.Add(this.labelTympText);
            this.tympControlPanel.Controls.Add(this.iconButtonDown);
            this.tympControlPanel.Controls.Add(this.iconButtonUp);
            this.tympControlPanel.DropShadow = true;
            this.tympControlPanel.Name = "tympControlPanel";
            this.tympControlPanel.RoundCorners = Corners.All;
            // 
            // sliderFrequencySelector
            // 
            this.sliderFrequencySelector.BackColor = Color.Transparent;
            resources.ApplyResources(this.sliderFrequencySelector, "sliderFrequencySelector");
            this.sliderFrequencySelector.ForeColor = Color.White;
            this.sliderFrequencySelector.LargeChange = 50;
            this.sliderFrequencySelector.Maximum = 8000;
            this.sliderFrequencySelector.Minimum = 200;
            this.sliderFrequencySelector.Name = "sliderFrequencySelector";
            this.sliderFrequencySelector.PaintType = ZALNERO.Common.UI.Slider.PaintTypes.Gradient;
            this.sliderFrequencySelector.SmallChange = 50;
            this.sliderFrequencySelector.Snap = true;
            this.sliderFrequencySelector.TabStop = true;
            this.sliderFrequencySelector.Value = 200;
            this.sliderFrequencySelector.ValueChanged += new EventHandler(this.sliderFrequencySelector_ValueChanged);
            // 
            // panelEarSymbol
            // 
            resources.ApplyResources(this.panelEarSymbol, "panelEarSymbol");
            this.panelEarSymbol.Name = "panelEarSymbol";
            // 
            // labelTympText
            // 
            resources.ApplyResources(this.labelTympText, "labelTympText");
            this.labelTympText.BorderColor = Color.FromArgb(60, 0, 0, 0);
            this.labelTympText.BorderWidth = 1F;
            this.labelTympText.ForeColor = Color.Red;
            this.labelTympText.Name = "labelTympText";
            this.labelTympText.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Gradient;
            this.labelTympText.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelTympText.SubIndicatorItem01 = true;
            this.labelTympText.SubText = "";
            this.labelTympText.SubTextColor = Color.DarkGray;
            // 
            // iconButtonDown
            // 
            this.iconButtonDown.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            resources.ApplyResources(this.iconButtonDown, "iconButtonDown");
            this.iconButtonDown.ImageTransparentColor = Color.Empty;
            this.iconButtonDown.Name = "iconButtonDown";
            // 
            // iconButtonUp
            // 
            this.iconButtonUp.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            resources.ApplyResources(this.iconButtonUp, "iconButtonUp");
            this.iconButtonUp.ImageTransparentColor = Color.Empty;
            this.iconButtonUp.Name = "iconButtonUp";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.showYToolStripMenuItem,
            this.showGToolStripMenuItem,
            this.showBToolStripMenuItem,
            this.showPhaseToolStripMenuItem,
            this.toolStripSeparator1,
            this._226hzToolStripMenuItem,
            this._678hzToolStripMenuItem,
            this._800hzToolStripMenuItem,
            this.frequencySelectToolStripMenuItem,
            this._1000hzToolStripMenuItem,
            this.resonanceFrequencyToolStripMenuItem,
            this.toolStripSeparator2,
            this.adultAvrg226HzTo2000HzToolStripMenuItem,
            this.childAvrg795HzTo2000HzToolStripMenuItem,
            this.toolStripSeparator3,
            this.showCompensatedToolStripMenuItem,
            this.meniereProtocolToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // showYToolStripMenuItem
            // 
            this.showYToolStripMenuItem.CheckOnClick = true;
            this.showYToolStripMenuItem.Name = "showYToolStripMenuItem";
            resources.ApplyResources(this.showYToolStripMenuItem, "showYToolStripMenuItem");
            this.showYToolStripMenuItem.Click += new EventHandler(this.showYToolStripMenuItem_Click);
            // 
            // showGToolStripMenuItem
            // 
            this.showGToolStripMenuItem.CheckOnClick = true;
            this.showGToolStripMenuItem.Name = "showGToolStripMenuItem";
            resources.ApplyResources(this.showGToolStripMenuItem, "showGToolStripMenuItem");
            this.showGToolStripMenuItem.Click += new EventHandler(this.showGToolStripMenuItem_Click);
            // 
            // showBToolStripMenuItem
            // 
            this.showBToolStripMenuItem.CheckOnClick = true;
            this.showBToolStripMenuItem.Name = "showBToolStripMenuItem";
            resources.ApplyResources(this.showBToolStripMenuItem, "showBToolStripMenuItem");
            this.showBToolStripMenuItem.Click += new EventHandler(this.showBToolStripMenuItem_Click);
            // 
            // showPhaseToolStripMenuItem
            // 
            this.showPhaseToolStripMenuItem.CheckOnClick = true;
            this.showPhaseToolStripMenuItem.Name = "showPhaseToolStripMenuItem";
            resources.ApplyResources(this.showPhaseToolStripMenuItem, "showPhaseToolStripMenuItem");
            this.showPhaseToolStripMenuItem.Click += new EventHandler(this.showPhaseToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // _226hzToolStripMenuItem
            // 
            this._226hzToolStripMenuItem.CheckOnClick = true;
            this._226hzToolStripMenuItem.Name = "_226hzToolStripMenuItem";
            resources.ApplyResources(this._226hzToolStripMenuItem, "_226hzToolStripMenuItem");
            this._226hzToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // _678hzToolStripMenuItem
            // 
            this._678hzToolStripMenuItem.CheckOnClick = true;
            this._678hzToolStripMenuItem.Name = "_678hzToolStripMenuItem";
            resources.ApplyResources(this._678hzToolStripMenuItem, "_678hzToolStripMenuItem");
            this._678hzToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // _800hzToolStripMenuItem
            // 
            this._800hzToolStripMenuItem.CheckOnClick = true;
            this._800hzToolStripMenuItem.Name = "_800hzToolStripMenuItem";
            resources.ApplyResources(this._800hzToolStripMenuItem, "_800hzToolStripMenuItem");
            this._800hzToolStripMenuItem.CheckStateChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // frequencySelectToolStripMenuItem
            // 
            this.frequencySelectToolStripMenuItem.CheckOnClick = true;
            this.frequencySelectToolStripMenuItem.Name = "frequencySelectToolStripMenuItem";
            resources.ApplyResources(this.frequencySelectToolStripMenuItem, "frequencySelectToolStripMenuItem");
            this.frequencySelectToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // _1000hzToolStripMenuItem
            // 
            this._1000hzToolStripMenuItem.CheckOnClick = true;
            this._1000hzToolStripMenuItem.Name = "_1000hzToolStripMenuItem";
            resources.ApplyResources(this._1000hzToolStripMenuItem, "_1000hzToolStripMenuItem");
            this._1000hzToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // resonanceFrequencyToolStripMenuItem
            // 
            this.resonanceFrequencyToolStripMenuItem.CheckOnClick = true;
            this.resonanceFrequencyToolStripMenuItem.Name = "resonanceFrequencyToolStripMenuItem";
            resources.ApplyResources(this.resonanceFrequencyToolStripMenuItem, "resonanceFrequencyToolStripMenuItem");
            this.resonanceFrequencyToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // adultAvrg226HzTo2000HzToolStripMenuItem
            // 
            this.adultAvrg226HzTo2000HzToolStripMenuItem.CheckOnClick = true;
            this.adultAvrg226HzTo2000HzToolStripMenuItem.Name = "adultAvrg226HzTo2000HzToolStripMenuItem";
            resources.ApplyResources(this.adultAvrg226HzTo2000HzToolStripMenuItem, "adultAvrg226HzTo2000HzToolStripMenuItem");
            this.adultAvrg226HzTo2000HzToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // childAvrg795HzTo2000HzToolStripMenuItem
            // 
            this.childAvrg795HzTo2000HzToolStripMenuItem.CheckOnClick = true;
            this.childAvrg795HzTo2000HzToolStripMenuItem.Name = "childAvrg795HzTo2000HzToolStripMenuItem";
            resources.ApplyResources(this.childAvrg795HzTo2000HzToolStripMenuItem, "childAvrg795HzTo2000HzToolStripMenuItem");
            this.childAvrg795HzTo2000HzToolStripMenuItem.CheckedChanged += new EventHandler(this.FrequencyToolStripMenuItem_CheckedChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // showCompensatedToolStripMenuItem
            // 
            this.showCompensatedToolStripMenuItem.CheckOnClick = true;
            this.showCompensatedToolStripMenuItem.Name = "showCompensatedToolStripMenuItem";
            resources.ApplyResources(this.showCompensatedToolStripMenuItem, "showCompensatedToolStripMenuItem");
            this.showCompensatedToolStripMenuItem.Click += new EventHandler(this.showCompensatedToolStripMenuItem_Click);
            // 
            // meniereProtocolToolStripMenuItem
            // 
            this.meniereProtocolToolStripMenuItem.CheckOnClick = true;
            this.meniereProtocolToolStripMenuItem.Name = "meniereProtocolToolStripMenuItem";
            resources.ApplyResources(this.meniereProtocolToolStripMenuItem, "meniereProtocolToolStripMenuItem");
            this.meniereProtocolToolStripMenuItem.Click += new EventHandler(this.meniereProtocolToolStripMenuItem_Click);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tympControlPanel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // WideBandGenerelTympControl
            // 
            this.AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Maroon;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "WideBandGenerelTympControl";
            this.Load += new EventHandler(this.WideBandGenerelTympControl_Load);
            this.Resize += new EventHandler(this.WideBandGenerelTympControl_Resize);
            this.tympControlPanel.ResumeLayout(false);
            this.tympControlPanel.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
