/*
 * Draws one wideband absorbance curve for one ear: absorbance from 0 to 100 % against frequency
 * from 226 to 8000 Hz on a logarithmic axis. The default constructor makes a stand-alone control
 * for wideband absorbance tests. The second constructor makes a half of a
 * WideBandTympDualAbsorbanceControl for wideband tympanometry, where UseAsFirstCurve tells the two
 * halves apart. Session callbacks (OnStartTest, OnDataReady, OnTestDone) and
 * ControlTransferInterface calls (SetTestIndex, Activate, OnChangeSelectedEar) choose the test
 * index and the ear, and UpdateAbsorbanceGraph then copies the selected data line or matrix into
 * the chart. Norm bands, an overlay curve and an example-condition curve are added to and removed
 * from the chart by flags that are also written back into the test data, while resize code shares
 * space with the example panel and picks axis labels to fit.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;

using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpControls;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpCommon;
using ImpCommon.NormData;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ZALNERO.Titan.Suite.Impedance.ControlMessage;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpWideBandControls;
using ZALNERO.Common.CommonTools;
using ZALNERO.Common.CommonTools.CollectionTools;

namespace ImpTestUI
{
    public partial class WideBandAbsorbanceControl : TitanUserControl, ZALNERO.Common.DisplayWizard.Interfaces.IDockingControl, ISessionObserver, ControlTransferInterface, ISettingObserver
    {
        #region Class fields
        /// <summary>
        /// Index into TestDataManager of the test being shown; -1 means none.
        /// contextMenuStrip1_Opening and OnDataReady skip their work while it stays -1, and
        /// InitializeUsercontrol resets it to -1.
        /// </summary>
        int currentTestIndex = -1;
        /// <summary>
        /// Ear whose data is drawn: Left, Right or Selected. The default constructor seeds it from
        /// LogicManager, the ear menu items set it directly, and OnChangeSelectedEar adopts its
        /// argument only while showSelectedEar is true.
        /// </summary>
        EarSide earSide = EarSide.Left;
        /// <summary>
        /// True from OnStartTest until OnTestDone for a test this control follows; OnDataReady and
        /// Activate return at once while it is false.
        /// </summary>
        bool runThisTest = false;
        /// <summary>
        /// When true, the next NormData call reloads both norm bands from WBANormDataHolder.
        /// NormData clears it at the end of every call, so a caller that wants fresh bands must set
        /// it just before calling.
        /// </summary>
        bool updateNormDataCurves = true;

        /// <summary>
        /// Reused output buffer for Smooth2D; it is cleared at the start of each pass and its
        /// points are then copied into absorbanceCurve.
        /// </summary>
        private List<XYPoint> smoothData = new List<XYPoint>();
        /// <summary>
        /// Assigned as absorbanceCurve's data list in InitGraph; the tympanometry branch of
        /// OnDataReady refills it with frequency/absorbance pairs.
        /// </summary>
        private readonly List<XYPoint> rawData = new List<XYPoint>();

        // Graph Curves
        ZALNERO.Common.IaGraph.Chart wbaChart;
        /// <summary>
        /// Curve of the measured ear; it creates and owns the coordinate system that the overlay,
        /// condition, norm and shading curves all share.
        /// </summary>
        ZALNERO.Common.IaGraph.LineCurve absorbanceCurve;
        /// <summary>
        /// Gray curve holding the absorbance at the other pressure, or the sibling half's curve
        /// during a tympanometry run; it is only on the chart while showOverlay is true.
        /// </summary>
        ZALNERO.Common.IaGraph.LineCurve overlayCurve;
        /// <summary>
        /// Curve of the example condition picked in the example panel;
        /// examplePanel_ShowWbaExampleData removes it and re-adds it with new points on each pick.
        /// </summary>
        ZALNERO.Common.IaGraph.LineCurve conditionCurve;
        /// <summary>
        /// Full name of the shown example condition; SetLabelLocation puts it in labelConditionName
        /// and falls back to shortText when it does not fit.
        /// </summary>
        private String longText = "";
        private String shortText = "";
        /// <summary>
        /// Lets SetTestIndex run NormData once, on the first call that has a valid test index.
        /// </summary>
        private Boolean firstTime = true;
        /// <summary>
        /// Fraction of the usable height (Height - 12) that UpdateWbaExamples gives to the example
        /// panel; 0.5 splits it evenly. SetHeight and hiding the examples through
        /// SendMessageToControls rewrite it.
        /// </summary>
        private double splitRatio = 0.5;
        /// <summary>
        /// Set at the end of each constructor; WideBandAbsorbanceControl_Resize returns while it is
        /// false, because resize events during InitializeComponent would reach the example panel
        /// and curves before they exist.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// Translucent background band over the whole plot area, created once by GraphShading and
        /// tinted by ColorChange.
        /// </summary>
        ZALNERO.Common.IaGraph.FilledCurve curveShading;


        /// <summary>
        /// Filled bands between the low and high norm lists for the 10–90 % range (NormalRange) and
        /// for the 5–95 % range (NormalAndBorderline); NormData creates them on its first call.
        /// </summary>
        ZALNERO.Common.IaGraph.FilledCurve curveNormData1090;
        ZALNERO.Common.IaGraph.FilledCurve curveNormData595;

        /// <summary>
        /// Age group used to look up norm data and stamped on result data; taken from LogicManager
        /// at construction and kept current by logicManager_ageCategoryChanged.
        /// </summary>
        private AgeCategory currentAgeCategory;
        /// <summary>
        /// Pressure group for norm lookups, recomputed from showAtPeakPressure in NormData and in
        /// the age handler before every lookup.
        /// </summary>
        private PressureCategory pressureCategory;
        /// <summary>
        /// Whether the 10–90 % and 5–95 % bands are wanted; NormData adds a band to the chart only
        /// when its flag is set and norm data exists.
        /// </summary>
        private bool currentShow1090 = false;
        private bool currentShow595 = false;

        /// <summary>
        /// Set by the resize code when the chart is narrower than LargeWidth; it thins the X labels
        /// and makes SetLabelLocation hide both norm labels.
        /// </summary>
        private bool useReducedDisplay = false;
        /// <summary>
        /// showOverlay is whether overlayCurve is on the chart. userChangedOverlay becomes true on
        /// the first Overlay_Click and changes how ShowOverlayCurve reacts.
        /// </summary>
        private bool showOverlay = false;
        private bool userChangedOverlay = false;
        /// <summary>
        /// showExamples is whether the example panel gets its split share of height instead of
        /// MinHeightConst. neverShowExamples keeps the panel hidden in the tympanometry half.
        /// userChangedShowExamples stops SetTestIndex from overriding a toggle made through
        /// SendMessageToControls.
        /// </summary>
        private bool showExamples = false;
        private bool neverShowExamples = false;
        private bool userChangedShowExamples = false;
        /// <summary>
        /// Ear choice made through the menu or control settings. The menu handlers set exactly one
        /// of the three; when showSelectedEar is false and both others are set, code that applies
        /// them in order ends on Right.
        /// </summary>
        private bool showLeft = false;
        private bool showRight = false;
        private bool showSelectedEar = true;
        /// <summary>
        /// Set by LoadedByDisplayWizard; contextMenuStrip1_Opening then leaves the wizard's menu
        /// alone instead of rebuilding it.
        /// </summary>
        private bool isUsedFromDisplayWizard = false;
        /// <summary>
        /// Set through ShowAsPeak; it lets UpdateAbsorbanceGraph keep peak-pressure display even
        /// when the test settings do not ask for it.
        /// </summary>
        private bool externalControl = false;
        /// <summary>
        /// Selects the peak-pressure absorbance over the zero-pressure one for the main curve, the
        /// pressure group of the norm data and the label texts.
        /// </summary>
        private bool showAtPeakPressure = false;
        /// <summary>
        /// Height in pixels of the example panel when it is collapsed, and the smallest height
        /// SetHeight accepts.
        /// </summary>
        private const int MinHeightConst = 25;
        /// <summary>
        /// Overlay menu entry; contextMenuStrip1_Opening makes a new one each time the menu opens
        /// for a tympanometry test with a valid volume.
        /// </summary>
        private ToolStripMenuItem overlayItem;
        /// <summary>
        /// Data-set entries added for absorbance tests; CreateSelectedTestDataLineList removes them
        /// from the menu before building new ones, and Dispose unhooks their Click handlers.
        /// </summary>
        private readonly List<ToolStripMenuItem> dataSetMenuItems = new List<ToolStripMenuItem>();
        /// <summary>
        /// Number for the next data-set menu entry. CreateSelectedTestDataLineList resets it to 1,
        /// and the absorbance overload of AddTestDataLineToMenu adds a separator first while it is
        /// 1.
        /// </summary>
        private int testDataLineCount = 0;
        /// <summary>
        /// Peak pressure of the selected measurement, shown rounded in the peak-pressure label; NaN
        /// means unknown, and the label then shows "-".
        /// </summary>
        private double currentPressure = Double.NaN;
        /// <summary>
        /// The dual control this half belongs to; it stays null when the default constructor is
        /// used, so only tympanometry paths read it.
        /// </summary>
        private readonly WideBandTympDualAbsorbanceControl parentControl;
        /// <summary>
        /// True for the first of the two halves. It decides which sibling curve becomes the
        /// overlay, which overlay flag is stored, which settings block feeds the norm flags and
        /// which half builds the shared data-set menu.
        /// </summary>
        public bool UseAsFirstCurve { private get; set; } = true;
        /// <summary>
        /// 5×5 weight table. Smooth2D reads only its centre column, 5, 12, 15, 12, 5, through
        /// AverageFactor, which gives a 5-point weighted average.
        /// </summary>
        private readonly double[,] factors = { { 2, 4, 5, 4, 2 },
                                                { 4, 9, 12, 9, 4 },
                                                { 5, 12, 15, 12, 5 },
                                                { 4, 9, 12, 9, 4 },
                                                { 2, 4, 5, 4, 2 } };

        /// <summary>
        /// Example condition chosen per ear. It is copied from and back to the test data so that
        /// each ear keeps its own choice when the ear or test changes.
        /// </summary>
        internal WBAExampleCondition ExampleConditionLeft { get; private set; }
        internal WBAExampleCondition ExampleConditionRight { get; private set; }
        /// <summary>
        /// Heights below this many pixels never show examples in SetTestIndex; UpdateWbaExamples
        /// uses the same 300 as its limit for showing the panel at all.
        /// </summary>
        internal int MinExampleHeight { get; } = 300;

        /// <summary>
        /// Chart width in pixels below which the resize code uses reduced X labels and the short Y
        /// unit text.
        /// </summary>
        private const int LargeWidth = 252;
        /// <summary>
        /// Validity of the selected tympanometry matrix's volume. When it is false, peak-pressure
        /// curves are left empty and the small-width labels show "-" for the pressure.
        /// </summary>
        private bool isValidVolume = true;
        /// <summary>
        /// Set when UpdateAbsorbanceGraph finds a selected measurement for the ear; SetTestName
        /// shows a real pressure only while it is true. OnChangeSelectedEar resets it.
        /// </summary>
        private bool measurementExists = false;
        /// <summary>
        /// Kept so that Dispose can remove the AgeCategoryChanged handler from the same instance it
        /// was added to.
        /// </summary>
        private readonly LogicManager logicManager;
        /// <summary>
        /// Only created by the default constructor, so the tympanometry half has none; this is why
        /// calls on it use the null-conditional operator.
        /// </summary>
        private readonly WideBandAbsorbanceExamplePanel examplePanel;

        /// <summary>
        /// Name and Tag given to the overlay and data-set menu entries built when the menu opens.
        /// </summary>
        private const string OverlayStr = "Overlay";
        private const string DatasetStr = "Dataset";
        #endregion

        #region Constructor
        /// <summary>
        /// Stand-alone constructor for wideband absorbance tests. Age and ear are read from
        /// LogicManager before InitializeComponent, the chart is built, and then the example panel
        /// is added and wired. initialized is set only after all of this, so resize events fired
        /// earlier are ignored.
        /// </summary>
        public WideBandAbsorbanceControl()
        {
            currentAgeCategory = LogicManager.Instance().GetClientAge().AgeCategory;

            this.testType = TestType.WideBandAbsorbanceNonSequential;
            this.Name = ImpConstants.WideBandAbsorbanceControlName;

            earSide = LogicManager.Instance().Earside;

            InitializeComponent();

            // Setting up the graph features
            // For custom resizing, speeds up very much!
            DoubleBuffered = true;
            // Double buffering and user painting cut flicker while the chart and labels are
            // repainted during resizing.
            SetStyle(ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint
                |ControlStyles.SupportsTransparentBackColor,
                true);
            // The condition label starts empty and transparent, so it stays invisible until an
            // example condition is picked.
            labelConditionName.Text = "";
            labelConditionName.ForeColor = Color.Transparent;
            labelConditionName.BackColor = Color.Transparent;
            labelConditionName.Invalidate();
            InitGraph();
            MakePredictors();

            // Tooltip starts with "-" for both counts; SetTestNameToolTip puts in the measured and
            // rejected click counts once a measurement is shown.
            toolTip1.SetToolTip(labelTestName1, string.Format(ImpCommon.Properties.Resources.stringMeasuredRejected, "-", "-"));
            logicManager = LogicManager.Instance();
            logicManager.AgeCategoryChanged += logicManager_ageCategoryChanged;

            // The example panel reports a dragged height through SetHeight and a picked condition
            // through examplePanel_ShowWbaExampleData.
            examplePanel = new WideBandAbsorbanceExamplePanel();
            

            this.Controls.Add(examplePanel);

            neverShowExamples = false;

            examplePanel.SetHeight += SetHeight;
            examplePanel.ShowWbaExampleData += examplePanel_ShowWbaExampleData;

            initialized = true;

            // Fills the norm label and menu texts from the resource strings.
            UpdateResources();
        }

        /// <summary>
        /// Constructor for one half of a WideBandTympDualAbsorbanceControl. It keeps the default
        /// Left ear instead of reading LogicManager, creates no example panel and sets
        /// neverShowExamples, so UpdateWbaExamples always gives the graph the full height.
        /// </summary>
        public WideBandAbsorbanceControl(WideBandTympDualAbsorbanceControl control)
        {
            currentAgeCategory = LogicManager.Instance().GetClientAge().AgeCategory;

            testType = TestType.WideBandTympanometryNonSequential;
            this.Name = ImpConstants.WideBandAbsorbanceControlName;

            InitializeComponent();

            // Setting up the graph features
            // For custom resizing, speeds up very much!
            SetStyle(ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor, true);
            InitGraph();
            MakePredictors();

            // Saved for the tympanometry paths, which route norm changes, data-set menus and
            // overlay data through the parent.
            parentControl = control;

            logicManager = LogicManager.Instance();
            logicManager.AgeCategoryChanged += logicManager_ageCategoryChanged;

            neverShowExamples = true;

            labelConditionName.Text = "";
            labelConditionName.ForeColor = Color.Transparent;
            labelConditionName.BackColor = Color.Transparent;

            initialized = true;
            UpdateResources();
        }

        /// <summary>
        /// Puts the localized texts on the two norm labels and the two norm menu items; both
        /// constructors call it last.
        /// </summary>
        private void UpdateResources()
        {
            labelNorm10_90.Text = ImpCommon.Properties.Resources.StringNormData10_90;
            labelNorm5_95.Text = ImpCommon.Properties.Resources.StringNormData5_95;

            normData1090ToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringWBAContextMenuNormData10_90;
            normData595ToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringWBAContextmenuNormData5_95;
        }
        #endregion

        #region Example panel
        /// <summary>
        /// Handles a pick in the example panel. The condition is stored for the current ear, a
        /// Selected ear ignores the pick, and the choice is written into the selected data line or
        /// matrix and into the test data. The condition curve is then removed and, unless None was
        /// picked, re-added with the given points and colour together with its label.
        /// </summary>
        internal void examplePanel_ShowWbaExampleData(WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            // Only a concrete ear can hold an example condition; with EarSide.Selected the method
            // returns before touching data or the chart.
            if (earSide == EarSide.Left)
            {
                ExampleConditionLeft = condition;
            }
            else if (earSide == EarSide.Right)
            {
                ExampleConditionRight = condition;
            }
            else
            {
                return;
            }

            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                if (GetWideBandAbsorbanceTestDataLine() != null)
                {
                    GetWideBandAbsorbanceTestDataLine().WBAResultData.Condition = condition;
                }
            }
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                if (GetWideBandTympDataMatrix() != null)
                {
                    GetWideBandTympDataMatrix().Condition = condition;
                }
            }
            // Both ears' conditions are copied on each pick, so the test data always matches the
            // two properties here.
            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                if (currentTestIndex >= 0)
                {
                    ((WideBandAbsorbanceTestData)TestDataManager.Instance().GetTestData(currentTestIndex)).ExampleConditionLeft = ExampleConditionLeft;
                    ((WideBandAbsorbanceTestData)TestDataManager.Instance().GetTestData(currentTestIndex)).ExampleConditionRight = ExampleConditionRight;
                }
            }
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                if (currentTestIndex >= 0)
                {
                    ((WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(currentTestIndex)).ExampleConditionLeft = ExampleConditionLeft;
                    ((WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(currentTestIndex)).ExampleConditionRight = ExampleConditionRight;
                }
            }
            // The curve is removed first, so a repeated pick replaces it instead of adding it
            // twice, and picking None leaves it off the chart.
            wbaChart.RemoveCurve(conditionCurve);
            if (condition != WBAExampleCondition.None)
            {
                conditionCurve.DataList.Clear();
                foreach (XYPoint point in data)
                {
                    conditionCurve.DataList.Add(point);
                }
                conditionCurve.Color = color;
                conditionCurve.LineWidth = 1;
                // The condition curve's points are a copy of the given list, so later changes to
                // that list do not show up here.
                wbaChart.AddCurve(-6, conditionCurve);
                longText = WBAExampleDataHolder.Instance().ExampleName(condition);
                shortText = WBAExampleDataHolder.Instance().ExampleNameShort(condition);
                labelConditionName.Text = longText;
                labelConditionName.ForeColor = color;
                // Places the label with the new text, falling back to the short name if the long
                // one is wider than the chart allows.
                SetLabelLocation();
            }
            else
            {
                // Clearing both texts and making the label transparent hides the condition name
                // after None is picked.
                longText = "";
                shortText = "";
                SetLabelLocation();
                labelConditionName.ForeColor = Color.Transparent;
            }
            labelConditionName.Invalidate();
            wbaChart.Invalidate();
        }

        #endregion Example panel

        /// <summary>
        /// Runs when LogicManager reports a new age group. The age is stamped on the selected data
        /// line or matrix, each norm menu item is enabled only if a low norm list exists for the
        /// new age and pressure (and unchecked if not), and NormData(true) reloads both bands.
        /// </summary>
        private void logicManager_ageCategoryChanged(AgeCategory age)
        {
            currentAgeCategory = age;
            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                if (GetWideBandAbsorbanceTestDataLine() != null)
                {
                    GetWideBandAbsorbanceTestDataLine().WBAResultData.AgeCategory = currentAgeCategory;
                }
            }
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                if (GetWideBandTympDataMatrix() != null)
                {
                    GetWideBandTympDataMatrix().CurrentAgeCategory = currentAgeCategory;
                }
            }

            // The pressure group is recomputed before the lookups, so they match the current peak
            // or zero-pressure display.
            pressureCategory = showAtPeakPressure ? PressureCategory.PeakPressure : PressureCategory.AmbientPressure;

            if (WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalRange, pressureCategory) != null)
            {
                normData1090ToolStripMenuItem.Enabled = true;
            }
            else
            {
                normData1090ToolStripMenuItem.Enabled = false;
                normData1090ToolStripMenuItem.Checked = false;
            }

            if (WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalAndBorderline, pressureCategory) != null)
            {
                normData595ToolStripMenuItem.Enabled = true;
            }
            else
            {
                normData595ToolStripMenuItem.Enabled = false;
                normData595ToolStripMenuItem.Checked = false;
            }

            // Passing true forces NormData to rebuild the band data for the new age instead of
            // keeping the old lists.
            NormData(true);
        }


        private void MakePredictors()
        {
        }

        /// <summary>
        /// Builds the chart once. A log X axis from 226 to 8000 Hz and a Y axis from 0 to 1 with
        /// percent labels are made on absorbanceCurve's coordinate system, which the overlay and
        /// condition curves share. Only the absorbance curve is added here, and then the shading
        /// and norm bands are set up.
        /// </summary>
        private void InitGraph()
        {
            // Chart
            wbaChart = new Chart();
            wbaChart.Dock = DockStyle.None;
            // If the handle does not exist yet, SetTestName returns without touching the labels;
            // resize and update paths call it again later.
            SetTestName(false);
            wbaChart.TitleText = String.Empty;

            // Lines
            absorbanceCurve = wbaChart.NewCurve<LineCurve>();
            // The first SetUnits call is replaced by the absorbance unit set below, and labels and
            // grid lines are cleared so that only the custom ones are used.
            absorbanceCurve.CoordinateSystem = wbaChart.NewCoordinateSystem();
            absorbanceCurve.CoordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
            absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
            absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
            absorbanceCurve.CoordinateSystem.YAxis.ClearGridLines();
            absorbanceCurve.CoordinateSystem.XAxis.ClearGridLines();

            // Set up Labels, Values and Grids
            absorbanceCurve.CoordinateSystem.YAxis.Min = 0;
            absorbanceCurve.CoordinateSystem.YAxis.Max = 1;
            absorbanceCurve.CoordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringAbsorbance, 1);
            absorbanceCurve.CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.TopRight;
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0f, "0%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "10%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "20%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "30%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "40%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.6, "60%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.7, "70%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.8, "80%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.9, "90%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1f, "100%");
            absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(10, ZALNERO.Common.IaGraph.LineStyle.Dot);

            // The axis starts at 226 Hz, so the grid line listed at 1 Hz lies below the visible
            // range.
            absorbanceCurve.CoordinateSystem.XAxis.Min = 226;
            absorbanceCurve.CoordinateSystem.XAxis.Max = 8000;
            absorbanceCurve.CoordinateSystem.XAxis.SetUnits("kHz", 1);
            absorbanceCurve.CoordinateSystem.XAxis.Logarithmic = true;
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(250, ".25");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(1000, "1");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
            absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(ZALNERO.Common.IaGraph.LineStyle.Dot, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });
            absorbanceCurve.CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.TopRight;

            overlayCurve = wbaChart.NewCurve<LineCurve>();
            overlayCurve.Color = Color.Gray;
            overlayCurve.CoordinateSystem = absorbanceCurve.CoordinateSystem;

            conditionCurve = wbaChart.NewCurve<LineCurve>();
            conditionCurve.Color = Color.WhiteSmoke;
            conditionCurve.CoordinateSystem = absorbanceCurve.CoordinateSystem;

            // Add all to chart
            wbaChart.ClearAll();
            wbaChart.AddCurve(-1, absorbanceCurve);
            // rawData becomes the main curve's list, which is why OnDataReady can fill the curve
            // by adding to rawData.
            absorbanceCurve.DataList = rawData;
            panelGraph1.Controls.Add(wbaChart);

            labelTestName1.Text = ImpCommon.Properties.Resources.StringWBA;
            labelOverleayTestName.Text = ImpCommon.Properties.Resources.StringWBA;
            labelTestName1.ForeColor = Color.Black;
            labelOverleayTestName.ForeColor = Color.Gray;
            labelTestName1.Font = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Point, 0);
            // Creates the background band before NormData so the band exists when ColorChange
            // tints it.
            GraphShading();
            
            NormData();
            Invalidate();
        }

        /// <summary>
        /// Sets the main and overlay label texts. The main label names the displayed pressure and
        /// the overlay label names the other one. Controls wider than 375 px get long texts and
        /// narrower ones get short texts. The pressure number is shown only when a measurement
        /// exists, the pressure is known and, for short texts, the volume is valid. For example, a
        /// peak pressure of -45.6 shown at peak is formatted "0" as "-46", otherwise "-" is shown.
        /// Calls from other threads are queued to the UI thread.
        /// </summary>
        public void SetTestName(bool usePeakPressure)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SetTestName(usePeakPressure)));
                return;
            }
            // Without a handle BeginInvoke could not be used, and the labels are not yet laid out,
            // so the call is skipped.
            if (!IsHandleCreated)
            {
                return;
            }
            const int sizeLarge = 375;
            if (Width > sizeLarge) // Large width
            {
                if (usePeakPressure)
                {
                    labelOverleayTestName.Text = ImpCommon.Properties.Resources.StringWbaAtZeroPressure;
                    if (measurementExists && !Double.IsNaN(currentPressure))
                    {
                        labelTestName1.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressure, currentPressure.ToString("0"));
                    }
                    else
                    {
                        labelTestName1.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressure, "-");
                    }
                }
                else
                {
                    labelTestName1.Text = ImpCommon.Properties.Resources.StringWbaAtZeroPressure;
                    if (measurementExists && !Double.IsNaN(currentPressure))
                    {
                        labelOverleayTestName.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressure, currentPressure.ToString("0"));
                    }
                    else
                    {
                        labelOverleayTestName.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressure, "-");
                    }
                }
            }
            else // Small width
            {
                if (usePeakPressure)
                {
                    labelOverleayTestName.Text = ImpCommon.Properties.Resources.StringWbaAtZeroPressureShort;
                    if (measurementExists && !Double.IsNaN(currentPressure) && isValidVolume)
                    {
                        labelTestName1.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressureShort, currentPressure.ToString("0"));
                    }
                    else
                    {
                        labelTestName1.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressureShort, "-");
                    }
                }
                else
                {
                    labelTestName1.Text = ImpCommon.Properties.Resources.StringWbaAtZeroPressureShort;
                    if (measurementExists && !Double.IsNaN(currentPressure) && isValidVolume)
                    {
                        labelOverleayTestName.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressureShort, currentPressure.ToString("0"));
                    }
                    else
                    {
                        labelOverleayTestName.Text = string.Format(ImpCommon.Properties.Resources.StringWbaAtPeakPressureShort, "-");
                    }
                }
            }
            labelTestName1.Invalidate();
            labelOverleayTestName.Invalidate();
            // Text length changes label widths, so the ear icon and both labels are centred again.
            PlaceTextAndEar();
        }

        /// <summary>
        /// Lets outside callers, such as the dual parent, force a reload of the band data before
        /// redrawing.
        /// </summary>
        internal void NormData(bool update)
        {
            updateNormDataCurves = update;
            NormData();
        }

        /// <summary>
        /// Keeps the norm bands in step with age, pressure and the show flags. The two FilledCurves
        /// are created on first use. When updateNormDataCurves is set, each is filled with copies
        /// of the low and high lists for its range, and its menu item is enabled or disabled by
        /// whether a low list exists. Both bands are then taken off the chart and put back only
        /// when wanted and available, so repeated calls never stack duplicates.
        /// </summary>
        private void NormData()
        {
            // Called from InitGraph only after absorbanceCurve exists, but other callers can
            // arrive earlier, and the bands need its coordinate system.
            if (absorbanceCurve == null)
            {
                return;
            }
            CoordinateSystem mainCoord = absorbanceCurve.CoordinateSystem;
            pressureCategory = showAtPeakPressure ? PressureCategory.PeakPressure : PressureCategory.AmbientPressure;

            //Norm01
            if (curveNormData1090 == null)
                curveNormData1090 = wbaChart.NewCurve<FilledCurve>();

            if (updateNormDataCurves)
            {
                curveNormData1090.DataList.Clear();
                curveNormData1090.DataList2.Clear();
                curveNormData1090.CoordinateSystem = mainCoord;
                IList<XYPoint> normList1 = WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalRange, pressureCategory);
                if (normList1 != null)
                {
                    // A new List copies the holder's points, so chart code cannot change the
                    // holder's shared norm lists.
                    curveNormData1090.DataList = new List<XYPoint>(normList1);
                }
                IList<XYPoint> normList2 = WBANormDataHolder.Instance().GetNormDataHighList(currentAgeCategory, WBANormDataRange.NormalRange, pressureCategory);
                if (normList2 != null)
                {
                    curveNormData1090.DataList2 = new List<XYPoint>(normList2);
                }
                if (WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalRange, pressureCategory) != null)
                {
                    normData1090ToolStripMenuItem.Enabled = true;
                }
                else
                {
                    normData1090ToolStripMenuItem.Enabled = false;
                    normData1090ToolStripMenuItem.Checked = false;
                }
            }

            //Norm02
            if (curveNormData595 == null)
                curveNormData595 = wbaChart.NewCurve<FilledCurve>();

            if (updateNormDataCurves)
            {
                curveNormData595.DataList.Clear();
                curveNormData595.DataList2.Clear();
                curveNormData595.CoordinateSystem = mainCoord;
                IList<XYPoint> normList1 = WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalAndBorderline, pressureCategory);
                if (normList1 != null)
                {
                    curveNormData595.DataList = new List<XYPoint>(normList1);
                }
                IList<XYPoint> normList2 = WBANormDataHolder.Instance().GetNormDataHighList(currentAgeCategory, WBANormDataRange.NormalAndBorderline, pressureCategory);
                if (normList2 != null)
                {
                    curveNormData595.DataList2 = new List<XYPoint>(normList2);
                }
                if (WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalAndBorderline, pressureCategory) != null)
                {
                    normData595ToolStripMenuItem.Enabled = true;
                }
                else
                {
                    normData595ToolStripMenuItem.Enabled = false;
                    normData595ToolStripMenuItem.Checked = false;
                }
            }
            curveNormData1090.Color = Color.FromArgb(60, Color.Gray);
            curveNormData1090.Color2 = Color.FromArgb(60, Color.Gray);
            curveNormData595.Color = Color.FromArgb(60, Color.Gray);
            curveNormData595.Color2 = Color.FromArgb(60, Color.Gray);

            // Removing both bands first makes the add steps below idempotent, whatever the
            // previous state was.
            wbaChart.RemoveCurve(curveNormData1090);
            wbaChart.RemoveCurve(curveNormData595);

            // A band is shown only if the user wants it and a low list exists for the current age
            // and pressure; the menu item is re-checked to match.
            if (currentShow1090 && WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalRange, pressureCategory) != null)
            {
                wbaChart.AddCurve(-8, curveNormData1090);
                normData1090ToolStripMenuItem.Checked = true;
            }
            
            if (currentShow595 && WBANormDataHolder.Instance().GetNormDataLowList(currentAgeCategory, WBANormDataRange.NormalAndBorderline, pressureCategory) != null)
            {
                wbaChart.AddCurve(-10, curveNormData595);
                normData595ToolStripMenuItem.Checked = true;
            }
            SetLabelLocation();
            // The reload request is used up here, so later NormData calls only re-add curves until
            // someone sets the flag again.
            updateNormDataCurves = false;
            wbaChart.UpdateUi();
        }

        /// <summary>
        /// Creates, on the first call only, a band over the whole plot area: the lower edge runs
        /// along YAxis.Min (0) and the upper along YAxis.Max (1) from 226 to 8000 Hz. Colour 2 is
        /// transparent and colour 1 is a faint black that ColorChange later replaces with the ear
        /// colour. Later calls only refresh the chart.
        /// </summary>
        private void GraphShading()
        {
            CoordinateSystem mainCoord = absorbanceCurve.CoordinateSystem;

            //Shading
            if (curveShading == null)
            {
                curveShading = wbaChart.NewCurve<FilledCurve>();
                wbaChart.AddCurve(-20, curveShading);
                if (absorbanceCurve != null)
                {
                    curveShading.CoordinateSystem = mainCoord;
                    curveShading.DataList.Clear();
                    curveShading.DataList2.Clear();
                    curveShading.DataList.Add(new XYPoint(mainCoord.XAxis.Min, mainCoord.YAxis.Min));
                    curveShading.DataList.Add(new XYPoint(mainCoord.XAxis.Max, mainCoord.YAxis.Min));
                    curveShading.DataList2.Add(new XYPoint(mainCoord.XAxis.Min, mainCoord.YAxis.Max));
                    curveShading.DataList2.Add(new XYPoint(mainCoord.XAxis.Max, mainCoord.YAxis.Max));
                    curveShading.Color = Color.FromArgb(30, Color.Black);
                    curveShading.Color2 = Color.Transparent;
                }
            }
            wbaChart.UpdateUi();
        }

        /// <summary>
        /// Creates a clone of itself
        /// Called from IA.Common.DisplayWizard.Interfaces.IDockingControl.Clone()
        /// </summary>
        /// <returns>UserControl</returns>
        public UserControl Create()
        {
            // Returns a new stand-alone absorbance control made by the default constructor; none
            // of this instance's state is carried over.
            return new WideBandAbsorbanceControl();
        }
        /// <summary>
        /// Gets the DockStyle of the WideBandAbsorbanceControl.
        /// Called from IA.Common.DisplayWizard.Interfaces.IDockingControl.GetDockStyle()
        /// </summary>
        /// <returns>DockStyle</returns>
        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// Gets the recomended default size for the WideBandAbsorbanceControl.
        /// Called from IA.Common.DisplayWizard.Interfaces.IDockingControl.GetDefaultSize()
        /// </summary>
        /// <returns>Size</returns>
        public Size GetDefaultSize()
        {
            // Fixed 50×50 default size for the display wizard; the resize code scales the chart to
            // whatever size is actually given.
            return new Size(50, 50);
        }

        /// <summary>
        /// Always called when the WideBandAbsorbanceControl is used by the DisplayWizard.
        /// Setup the ContextMenuStrip.
        /// Called from IA.Common.DisplayWizard.Interfaces.IDockingControl.LoadedByDisplayWizard()
        /// </summary>
        /// <param name="testes">List of TestEntry</param>
        public void LoadedByDisplayWizard(List<ZALNERO.Common.DisplayWizard.HelperClasses.TestEntry> testes)
        {
            // Running position in testes; it counts every entry, not only the wideband ones, so
            // item Tags and MergeIndex values are positions in the full list.
            int i = 0;

            UpdateContextMenu();
            ContextMenuStrip = contextMenuStrip1;

            // The designer menu is replaced by the three ear choices, a separator and one "show
            // from" entry per wideband test. For testes [tympanometry, WBA, WBT] the entries get
            // Tag 1 and 2 and MergeIndex 102 and 103.
            contextMenuStrip1.Items.Clear();
            leftToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " +
                                         ImpCommon.Properties.Resources.StringLeft.ToLower();
            rightToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " +
                                          ImpCommon.Properties.Resources.StringRight.ToLower();
            showSelectedToolStripMenuItem.Text = ImpCommon.Properties.Resources.StringShow + " " +
                                                 ImpCommon.Properties.Resources.StringSelectedEar.ToLower();
            contextMenuStrip1.Items.Add(leftToolStripMenuItem);
            contextMenuStrip1.Items.Add(rightToolStripMenuItem);
            contextMenuStrip1.Items.Add(showSelectedToolStripMenuItem);
            contextMenuStrip1.Items.Add(new ToolStripSeparator());

            // With no associations stored, every wideband entry is associated while the menu is
            // built, so a fresh control follows all of them.
            bool associateAll = (AssociatedTests.Count == 0);

            foreach (ZALNERO.Common.DisplayWizard.HelperClasses.TestEntry te in testes)
            {
                if ((te.testType == ZALNERO.Common.DisplayWizard.HelperClasses.DWTestType.WideBandAbsorbance) || (te.testType == ZALNERO.Common.DisplayWizard.HelperClasses.DWTestType.WideBandTympanometry))
                {
                    if (associateAll)
                    {
                        AssociateWithTest(i);
                    }
                    var toolStripMenuItem = new ToolStripMenuItem(ImpCommon.Properties.Resources.StringShowFrom + " " + te.testName)
                                            {
                                                CheckOnClick = true,
                                                Checked = false
                                            };
                    if (AssociatedTestsContains(i))
                    {
                        toolStripMenuItem.Checked = true;
                    }
                    toolStripMenuItem.MergeIndex = 101 + i;
                    toolStripMenuItem.Tag = i;
                    ContextMenuStrip.Items.Add(toolStripMenuItem);
                    toolStripMenuItem.Click += DWAssociateTest_Click;
                }
                i++;
            }

            // Set last, so contextMenuStrip1_Opening keeps this wizard menu instead of rebuilding
            // the test menu.
            isUsedFromDisplayWizard = true;
        }

        /// <summary>
        /// Called when WideBandAbsorbanceControl loses it dockingstate in a the DisplayWizard.
        /// Called from IA.Common.DisplayWizard.Interfaces.IDockingControl.UnloadedByDisplayWizard()
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            // Attaches the menu again and hooks Opening once more, so the test-specific menu is
            // rebuilt each time the control is used outside the wizard.
            ContextMenuStrip = contextMenuStrip1;
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            isUsedFromDisplayWizard = false;
        }

        /// <summary>
        /// Clones itself and makes an exact replica.
        /// Called from IA.Common.DisplayWizard.Interfaces.IDockingControl.Clone()
        /// </summary>
        /// <returns></returns>
        public ZALNERO.Common.DisplayWizard.Interfaces.IDockingControl Clone()
        {
            // The copy takes the ear choice and test associations; example, overlay and norm state
            // start at the defaults of the default constructor.
            WideBandAbsorbanceControl clone = new WideBandAbsorbanceControl
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar,
                Name = ImpConstants.WideBandAbsorbanceControlName,
                AssociatedTests = AssociatedTests
            };
            return clone;
        }

        /// <summary>
        /// Method called at the beginning of the test/subtest.
        /// Called from IA.Titan.Suite.Impedance.ISessionObserver.OnStartTest(int testIndex, int subIndex)
        /// </summary>
        /// <param name="testIndex">The testindex</param>
        /// <param name="subIndex">The subtest index</param>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // Only a start of the test already being shown, and one that is also in
            // AssociatedTests, starts live updates here.
            if (currentTestIndex != testIndex)
            {
                return;
            }
            if (AssociatedTests.All(i => i != testIndex))
            {
                return;
            }

            TestData testData = TestDataManager.Instance().GetTestData(testIndex);
            // Live updates are started only for wideband absorbance and tympanometry tests. The
            // ear is then chosen the same way as in Activate, and the data-set menu entries are
            // rebuilt for that ear.
            if (testData.TestType == TestType.WideBandAbsorbanceNonSequential || testData.TestType == TestType.WideBandTympanometryNonSequential)
            {
                currentTestIndex = testIndex;
                runThisTest = true;
                if (showSelectedEar)
                {
                    earSide = LogicManager.Instance().Earside;
                }
                else if (showLeft)
                {
                    earSide = EarSide.Left;
                }
                else if (showRight)
                {
                    earSide = EarSide.Right;
                }
                CreateSelectedTestDataLineList(currentTestIndex);
            }
        }

        /// <summary>
        /// Called when a data ready event occurs.
        /// Called from IA.Titan.Suite.Impedance.ISessionObserver.OnDataReady(int testIndex)
        /// </summary>
        /// <param name="testIndex">The testindex</param>
        public void OnDataReady(int p)
        {
            // Session events may arrive on a worker thread, so the call is queued to the UI thread
            // before any curve or control is touched.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => OnDataReady(p)));
                return;
            }
            if (!runThisTest)
            {
                return;
            }

            // Copies the newest data into the curves. The path is chosen by both this control's
            // type and the type in the test settings, so a control never draws the other test
            // type's data.
            if (currentTestIndex != -1)
            {
                if (testType == TestType.WideBandAbsorbanceNonSequential && LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == TestType.WideBandAbsorbanceNonSequential)
                {
                    var test = (WideBandAbsorbanceTestData)TestDataManager.Instance().GetTestData(currentTestIndex);
                    if (test == null || test.WideBandTestDataLineList.Count == 0)
                    {
                        return;
                    }

                    // The line must belong to the shown ear. The current age, pressure group and
                    // band flags are stored on it, and its data is then smoothed under a lock on
                    // the line while it is copied.
                    WideBandAbsorbanceTestDataLine currentTestDataLine = test.GetWideBandTestDataLineEarSide(earSide);
                    if (currentTestDataLine != null && currentTestDataLine.earSide == earSide)
                    {
                        currentTestDataLine.WBAResultData.AgeCategory = currentAgeCategory;
                        currentTestDataLine.WBAResultData.MeasuredAgeCategory = currentAgeCategory;
                        currentTestDataLine.WBAResultData.PressureCategory = pressureCategory;
                        currentTestDataLine.WBAResultData.ShowNormCurves10_90 = currentShow1090;
                        currentTestDataLine.WBAResultData.ShowNormCurves5_95 = currentShow595;
                        absorbanceCurve.DataList.Clear();
                        lock (currentTestDataLine)
                        {
                            Smooth2D(currentTestDataLine.WBAResultData.DataList, ref smoothData);
                            foreach (var xyPoint in smoothData)
                            {
                                absorbanceCurve.DataList.Add(xyPoint);
                            }
                        }
                    }
                }
                else if (testType == TestType.WideBandTympanometryNonSequential && LogicManager.Instance().GetTestSettings(currentTestIndex).Testtype == TestType.WideBandTympanometryNonSequential)
                {
                    // Without any results there is nothing to draw yet.
                    var test = (WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(currentTestIndex);
                    if (test == null || test.Results.Count == 0)
                    {
                        return;
                    }

                    var selectedMatrix = test.Results[0];

                    // The last matrix that reports IsSelected wins; if none does, the first result
                    // is used.
                    foreach (var tempMatrix in test.Results)
                    {
                        if (tempMatrix.IsSelected())
                        {
                            selectedMatrix = tempMatrix;
                        }
                    }
                    // A matrix without frequencies has no absorbance to pair with yet.
                    if (selectedMatrix.Frequencies.Count == 0)
                    {
                        return;
                    }
                    isValidVolume = selectedMatrix.IsValidVolume;
                    int i = 0;

                    // Data of the other ear is not drawn. The frequencies and absorbance values
                    // are paired by index into rawData, and the matrix's overlay flag for this
                    // half is set from showOverlay.
                    if (earSide == selectedMatrix.EarSide)
                    {
                        try
                        {
                            lock (selectedMatrix)
                            {
                                this.absorbanceCurve.DataList.Clear();
                                rawData.Clear();
                                selectedMatrix.CurrentAgeCategory = currentAgeCategory;
                                selectedMatrix.ShowNormCurves10To90 = currentShow1090;
                                selectedMatrix.ShowNormCurves5To95 = currentShow595;
                                if (showAtPeakPressure)
                                {
                                    selectedMatrix.ShowOverlay2 = showOverlay;
                                    foreach (double y in selectedMatrix.AbsorbancePeakPressure)
                                    {
                                        rawData.Add(new XYPoint(selectedMatrix.Frequencies[i], y));
                                        i++;
                                    }
                                }
                                else
                                {
                                    selectedMatrix.ShowOverlay1 = showOverlay;
                                    this.absorbanceCurve.DataList.Clear();
                                    foreach (double y in selectedMatrix.AbsorbanceZeroPressure)
                                    {
                                        rawData.Add(new XYPoint(selectedMatrix.Frequencies[i], y));
                                        i++;
                                    }
                                }
                            }
                            overlayCurve.DataList.Clear();
                            // The overlay shows the sibling half's curve: the first half copies
                            // AbsorbanceControl2's points and the second copies
                            // AbsorbanceControl1's.
                            if (UseAsFirstCurve)
                            {
                                foreach (XYPoint point in parentControl.AbsorbanceControl2.Curve)
                                {
                                    overlayCurve.DataList.Add(point);
                                }
                            }
                            else
                            {
                                foreach (XYPoint point in parentControl.AbsorbanceControl1.Curve)
                                {
                                    overlayCurve.DataList.Add(point);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception while copying, for example from a sibling that is not
                            // yet set up, is shown in a message box instead of stopping the
                            // update.
                            ZALNERO.Common.UI.MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
            // Runs even when the branches above returned nothing new, so labels, norm bands and
            // the tooltip follow the current selection.
            UpdateAbsorbanceGraph();
            wbaChart.UpdateUi();
        }

        /// <summary>
        /// Called when it's time to update the control that the test is done.
        /// Called from IA.Titan.Suite.Impedance.ISessionObserver.OnTestDone(int testIndex)
        /// </summary>
        /// <param name="testIndex">The testindex</param>
        public void OnTestDone(int testIndex, int subIndex)
        {
            // Stops live updates and redraws from the stored data once more.
            runThisTest = false;
            UpdateAbsorbanceGraph();
            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                if (GetWideBandAbsorbanceTestDataLine() != null)
                {
                    // The final band flags and the current ear's example condition are written
                    // into the selected data line, so they are saved with the result.
                    GetWideBandAbsorbanceTestDataLine().WBAResultData.ShowNormCurves10_90 = currentShow1090;
                    GetWideBandAbsorbanceTestDataLine().WBAResultData.ShowNormCurves5_95 = currentShow595;
                    GetWideBandAbsorbanceTestDataLine().WBAResultData.Condition = earSide == EarSide.Left
                        ? ExampleConditionLeft
                        : ExampleConditionRight;
                }
            }
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                if (GetWideBandTympDataMatrix() != null)
                {
                    // Each half stores its overlay choice in its own flag: Overlay1 for the first
                    // curve and Overlay2 for the second.
                    if (UseAsFirstCurve)
                    {
                        GetWideBandTympDataMatrix().ShowOverlay1 = showOverlay;
                    }
                    else
                    {
                        GetWideBandTympDataMatrix().ShowOverlay2 = showOverlay;
                    }
                    GetWideBandTympDataMatrix().ShowNormCurves10To90 = currentShow1090;
                    GetWideBandTympDataMatrix().ShowNormCurves5To95 = currentShow595;
                    GetWideBandTympDataMatrix().Condition = earSide == EarSide.Left
                        ? ExampleConditionLeft
                        : ExampleConditionRight;
                }
            }
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex, int subIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Called when we want to reset the control.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.InitializeUsercontrol()
        /// </summary>
        public void InitializeUsercontrol()
        {
            // Empties both curves and unsets the test. SetTestIndex(-1) then lets an absorbance
            // control fall back to its first associated absorbance test, and does nothing for
            // tympanometry.
            absorbanceCurve?.DataList.Clear();
            overlayCurve?.DataList.Clear();
            currentTestIndex = -1;
            SetTestIndex(-1);
        }

        /// <summary>
        /// Called when a event occurs that closes the session.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.OnClose()
        /// </summary>
        public void OnClose()
        {

        }

        public void ResetSettings()
        {

        }

        /// <summary>
        /// Called on events when the ear side might have changed, e.g. ear, test chages.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.OnChangeSelectedEar()
        /// </summary>
        /// <param name="side"></param>
        public void OnChangeSelectedEar(EarSide side)
        {
            // Called whenever the ear may have changed. Measurement state is reset, the side is
            // adopted only when the control follows the selected ear, and the curves are emptied
            // only if the ear really changed. The example panel, tooltip, colours, shading and
            // labels are then refreshed, and UpdateAbsorbanceGraph draws the stored data for the
            // ear.
            EarSide prev = earSide;
            // These are filled in again by UpdateAbsorbanceGraph; until then the labels show "-"
            // for the pressure.
            measurementExists = false;
            currentPressure = Double.NaN;
            isValidVolume = true;
            if (showSelectedEar)
            {
                earSide = side;
            }
            if (prev != earSide)
            {
                absorbanceCurve.DataList.Clear();
                overlayCurve.DataList.Clear();
            }

            // Each ear keeps its own example condition, so the panel is switched to the one for
            // the ear now shown.
            examplePanel?.SetExample(earSide == EarSide.Left ? ExampleConditionLeft : ExampleConditionRight);
            toolTip1.SetToolTip(labelTestName1, string.Format(ImpCommon.Properties.Resources.stringMeasuredRejected, "-", "-"));
            ColorChange();
            GraphShading();
            UpdateAbsorbanceGraph();
            PlaceTextAndEar();
            wbaChart?.UpdateUi();
        }

        /// <summary>
        /// Left is drawn in blue and Right in red for the ear icon, test name, curve and a faint
        /// shading band. Selected uses black text, black shading and no ear icon. Other EarSide
        /// values leave everything as it was.
        /// </summary>
        private void ColorChange()
        {
            switch (earSide)
            {
                case (EarSide.Left):
                case (EarSide.Right):
                    panelEar1.Show();
                    panelEar1.BackgroundImage = earSide == EarSide.Left ? ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_blue_24x24 : ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_red_24x24;
                    panelEar1.Size = new Size(24, 24);
                    labelTestName1.ForeColor = earSide == EarSide.Left ? Colors.Blue : Colors.Red;
                    absorbanceCurve.Color = earSide == EarSide.Left ? Colors.Blue : Colors.Red;
                    curveShading.Color = earSide == EarSide.Left ? Color.FromArgb(30, Colors.Blue) : Color.FromArgb(30, Colors.Red);
                    break;

                case (EarSide.Selected):
                    labelTestName1.ForeColor = Color.Black;
                    curveShading.Color = Color.FromArgb(30, Color.Black);
                    panelEar1.Hide();
                    break;
            }
        }

        /// <summary>
        /// Called to activate/open/wake up the control after a test has occured.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.Activate()
        /// </summary>
        /// <param name="testIndex">The testindex</param>
        public void Activate(int testIndex)
        {
            // Does nothing unless a run is active. The test index is taken from testIndex if it is
            // associated, or from the first association when no test is set yet. The ear is then
            // applied through OnChangeSelectedEar; if both showLeft and showRight are set, the
            // second call wins and Right is shown.
            if (!runThisTest)
            {
                return;
            }
            if (AssociatedTests.Count != 0)
            {
                if (AssociatedTestsContains(testIndex))
                {
                    currentTestIndex = testIndex;
                }
                else if (currentTestIndex == -1)
                {
                    currentTestIndex = AssociatedTests[0];
                }
            }
            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    OnChangeSelectedEar(EarSide.Left);
                }
                if (showRight)
                {
                    OnChangeSelectedEar(EarSide.Right);
                }
            }
            else
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
            // The band flags are not changed here; NormData only re-adds the bands according to
            // them.
            NormData();
        }

        /// <summary>
        /// Called when the control should stop
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.DoPause()
        /// </summary>
        /// <param name="testIndex">The testindex</param>
        /// <param name="subtest">The subest index</param>
        /// <param name="value">Some value</param>
        public void DoPause(int testIndex, int subtest, int value)
        {

        }

        /// <summary>
        /// Called when we close the session and the user control should go to sleep.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.Deactivate()
        /// </summary>
        public void Deactivate()
        {
        }

        /// <summary>
        /// Called from when we are beginning a measurement
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.SetManualMode(bool isManual)
        /// </summary>
        /// <param name="isManual">If ture, its manual mode, else its the normal titan mode</param>
        public void SetManualMode(bool isManual)
        {

        }

        /// <summary>
        /// Sets the control to the displayed testIndex
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.SetTestIndex(int testIndex)
        /// </summary>
        /// <param name="testIndex">The testindex to change to</param>
        public void SetTestIndex(int testIndex)
        {
            // For an absorbance control, a negative index is replaced by the first associated test
            // at index 0 or above that is an absorbance test; if none is found, the method returns
            // below.
            if (testType == TestType.WideBandAbsorbanceNonSequential && testIndex < 0)
            {
                foreach (var i in AssociatedTests)
                {
                    if (i >= 0 && TestDataManager.Instance().GetTestData(i).TestType == TestType.WideBandAbsorbanceNonSequential)
                    {
                        testIndex = i;
                        break;
                    }
                }
            }
            if (testIndex < 0)
            {
                return;
            }
            // The first call with a usable index builds the bands once before anything is drawn.
            if (firstTime)
            {
                NormData();
                firstTime = false;
            }
            var currentTest = TestDataManager.Instance().GetTestData(testIndex);
            if (currentTest.TestType == TestType.WideBandAbsorbanceNonSequential && testType == TestType.WideBandAbsorbanceNonSequential)
            {
                // An unassociated index falls back to the first association, or is used as given
                // when there are no associations.
                if (AssociatedTestsContains(testIndex))
                {
                    currentTestIndex = testIndex;
                }
                else
                {
                    if (AssociatedTests.Count > 0)
                    {
                        currentTestIndex = AssociatedTests[0];
                    }
                    else
                    {
                        currentTestIndex = testIndex;
                    }
                }

                // Examples follow the test setting only until the user toggles them, and any
                // height below MinExampleHeight (300) hides them. A user toggle on a tall enough
                // control leaves showExamples unchanged.
                if (((WideBandAbsorbanceSettings)LogicManager.Instance().GetTestSettings(testIndex)).ShowWBAExamples && !userChangedShowExamples && Height >= MinExampleHeight)
                {
                    showExamples = true;
                }
                else if ((!((WideBandAbsorbanceSettings)LogicManager.Instance().GetTestSettings(testIndex)).ShowWBAExamples && !userChangedShowExamples) || Height < MinExampleHeight)
                {
                    showExamples = false;
                }
                // The resize code applies the new showExamples and lays out again before the
                // stored example conditions are loaded.
                WideBandAbsorbanceControl_Resize(null, null);
                ExampleConditionLeft = ((WideBandAbsorbanceTestData)currentTest).ExampleConditionLeft;
                ExampleConditionRight = ((WideBandAbsorbanceTestData)currentTest).ExampleConditionRight;
                // Passing the current ear keeps the ear but runs the full refresh: measurement
                // reset, example panel, colours and redraw.
                OnChangeSelectedEar(earSide);
            }
            else if (currentTest.TestType == TestType.WideBandTympanometryNonSequential && testType == TestType.WideBandTympanometryNonSequential)
            {
                currentTestIndex = testIndex;
                ExampleConditionLeft = ((WideBandTympanometryTestData)currentTest).ExampleConditionLeft;
                ExampleConditionRight = ((WideBandTympanometryTestData)currentTest).ExampleConditionRight;
                OnChangeSelectedEar(earSide);
            }
            examplePanel?.SetExample(earSide == EarSide.Left ? ExampleConditionLeft : ExampleConditionRight);
            wbaChart?.Invalidate();
        }

        /// <summary>
        /// Sets the band flags for the shown test. In compare view they come from the selected data
        /// line of the current ear. Otherwise they come from the test settings: for tympanometry
        /// from WbtSubAbsorbanceSettings1 in the first half and WbtSubAbsorbanceSettings2 in the
        /// second. Tympanometry changes go through the parent so both halves follow.
        /// </summary>
        public void InitiateNormData()
        {
            var currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
            if(currentTest == null)
            {
                return;
            }

            // In compare view the stored flags of the measurement are shown instead of the
            // protocol defaults.
            if (LogicManager.Instance().ViewState == TitanViewState.Compare)
            {
                if (currentTest.GetType() == typeof(WideBandAbsorbanceTestData))
                {
                    foreach (var testDataLine in ((WideBandAbsorbanceTestData)currentTest).WideBandTestDataLineList)
                    {
                        if (testDataLine.IsSelected() && testDataLine.earSide == earSide)
                        {
                            Change10_90(testDataLine.WBAResultData.ShowNormCurves10_90);
                            Change5_95(testDataLine.WBAResultData.ShowNormCurves5_95);
                        }
                    }
                }
                if (currentTest.GetType() == typeof(WideBandTympanometryTestData))
                {
                    foreach (var testDataLine in ((WideBandTympanometryTestData)currentTest).GetWideBandTestDataLine(earSide))
                    {
                        if (testDataLine.IsSelected() && testDataLine.EarSide == earSide)
                        {
                            parentControl?.Change10_90(testDataLine.ShowNormCurves10To90);
                            parentControl?.Change5_95(testDataLine.ShowNormCurves5To95);
                        }
                    }
                }
            }
            else
            {
                if (currentTest.GetType() == typeof(WideBandAbsorbanceTestData))
                {
                    var test = (WideBandAbsorbanceSettings)((WideBandAbsorbanceTestData)currentTest).GetTestSettings();
                    if (test == null)
                    {
                        return;
                    }

                    Change10_90(test.ShowNormDataFor_10_To_90_Percent_Range);
                    Change5_95(test.ShowNormDataFor_5_To_95_Percent_Range);
                }
                if (currentTest.GetType() == typeof(WideBandTympanometryTestData))
                {
                    var test = (WideBandTympanometrySettings)((WideBandTympanometryTestData)currentTest).GetTestSettings();
                    if(test == null)
                    {
                        return;
                    }

                    if (UseAsFirstCurve)
                    {
                        parentControl?.Change10_90(test.WbtSubAbsorbanceSettings1.ShowNormDataFor_10_To_90_Percent_Range);
                        parentControl?.Change5_95(test.WbtSubAbsorbanceSettings1.ShowNormDataFor_5_To_95_Percent_Range);
                    }
                    else
                    {
                        parentControl?.Change10_90(test.WbtSubAbsorbanceSettings2.ShowNormDataFor_10_To_90_Percent_Range);
                        parentControl?.Change5_95(test.WbtSubAbsorbanceSettings2.ShowNormDataFor_5_To_95_Percent_Range);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the stored data of the current test and ear. Absorbance lines are smoothed into
        /// the main curve. Tympanometry matrices give the main curve one pressure's absorbance and
        /// the overlay the other's. Pressure, volume validity, the tooltip, norm bands and label
        /// texts are updated as well. The method runs on the UI thread only and needs a handle.
        /// </summary>
        public void UpdateAbsorbanceGraph()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)UpdateAbsorbanceGraph);
                return;
            }
            if (!IsHandleCreated)
            {
                return;
            }
            TestData testData = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (testData == null)
            {
                return;
            }

            if (testData.TestType == TestType.WideBandAbsorbanceNonSequential)
            {
                WideBandAbsorbanceTestData test = (WideBandAbsorbanceTestData)testData;
                foreach (WideBandAbsorbanceTestDataLine line in test.WideBandTestDataLineList)
                {
                    // Every selected line of the shown ear is applied in turn, so if several are
                    // selected the last one ends up in the curve.
                    if (line.IsSelected() && line.earSide == earSide)
                    {
                        measurementExists = true;
                        currentPressure = line.WBAResultData.Pressure;
                        try
                        {
                            if (labelTestName1.InvokeRequired)
                            {
                                // Failures while setting the tooltip are ignored, so the curve is
                                // still drawn.
                                BeginInvoke((MethodInvoker)(() => SetTestNameToolTip(line.WBAResultData.MeasuredClicks, line.WBAResultData.RejectedClicks)));
                            }
                            else
                            {
                                SetTestNameToolTip(line.WBAResultData.MeasuredClicks, line.WBAResultData.RejectedClicks);
                            }
                        }
                        catch { }
                        absorbanceCurve.DataList.Clear();
                        Smooth2D(line.WBAResultData.DataList, ref smoothData);

                        foreach (var xyPoint in smoothData)
                        {
                            absorbanceCurve.DataList.Add(xyPoint);
                        }
                    }
                }
                // The resize code runs before the label texts are set, so the axis labels and the
                // reduced display flag match the current size.
                WideBandAbsorbanceControl_Resize(null, null);
                NormData();
                // Peak display is used when the test was run at peak pressure, or when ShowAsPeak
                // asked for it from outside and still does.
                if (((WideBandAbsorbanceSettings)test.GetTestSettings()).RunTestAtPeakPressure || (externalControl && showAtPeakPressure))
                {
                    showAtPeakPressure = true;
                }
                else
                {
                    showAtPeakPressure = false;
                }
                SetTestName(showAtPeakPressure);
            }
            else if(testType == TestType.WideBandTympanometryNonSequential)
            {
                WideBandTympanometryTestData test = (WideBandTympanometryTestData)testData;
                WideBandTympTestDataMatrix selectedMatrix = null;
                foreach (WideBandTympTestDataMatrix line in test.GetWideBandTestDataLine(earSide))
                {
                    if (line.IsSelected() && line.EarSide == earSide)
                    {
                        measurementExists = true;
                        // With an invalid volume the peak pressure is treated as unknown, so the
                        // labels show "-".
                        currentPressure = line.IsValidVolume ? line.PeakPressure : Double.NaN;
                        isValidVolume = line.IsValidVolume;
                        absorbanceCurve.DataList.Clear();
                        overlayCurve.DataList.Clear();
                        selectedMatrix = line;
                        // Zip pairs frequencies with values and stops at the shorter list. At peak
                        // pressure the main curve stays empty when the volume is invalid, and at
                        // zero pressure the overlay does.
                        if (showAtPeakPressure)
                        {
                            if (isValidVolume)
                            {
                                absorbanceCurve.DataList.AddRange(line.Frequencies.Zip(line.AbsorbancePeakPressure,
                                    (x, y) => new XYPoint(x, y)));
                            }
                            overlayCurve.DataList.AddRange(line.Frequencies.Zip(line.AbsorbanceZeroPressure,
                                (x, y) => new XYPoint(x, y)));
                        }
                        else
                        {
                            absorbanceCurve.DataList.AddRange(line.Frequencies.Zip(line.AbsorbanceZeroPressure,
                                (x, y) => new XYPoint(x, y)));
                            if (isValidVolume)
                            {
                                overlayCurve.DataList.AddRange(line.Frequencies.Zip(line.AbsorbancePeakPressure,
                                    (x, y) => new XYPoint(x, y)));
                            }
                        }
                    }
                }
                // When no matrix of the shown ear is selected, both curves stay empty instead of
                // showing another ear's data.
                if (selectedMatrix == null)
                {
                    absorbanceCurve.DataList.Clear();
                    overlayCurve.DataList.Clear();
                }
                // With an invalid volume the overlay label is shown only in the second half, and
                // only when the overlay is on.
                if (!isValidVolume)
                {
                    labelOverleayTestName.Visible = showOverlay && !UseAsFirstCurve;
                }
                else
                {
                    labelOverleayTestName.Visible = showOverlay;
                }
                NormData();
                SetTestName(showAtPeakPressure);
            }
        }
        /// <summary>
        /// Puts the measured and rejected click counts into the test name tooltip in place of the
        /// "-" placeholders.
        /// </summary>
        private void SetTestNameToolTip(int measured, int rejected)
        {
            toolTip1.SetToolTip(labelTestName1, string.Format(ImpCommon.Properties.Resources.stringMeasuredRejected, measured, rejected));
        }

        /// <summary>
        /// Called from the titanControlMessager with new messages.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.SendMessageToControls(object obj)
        /// </summary>
        /// <param name="obj">Some object containing a message</param>
        public void SendMessageToControls(object obj)
        {
            // A ShowWBAExampelsMessage toggles the example panel of an absorbance control and
            // marks the choice as the user's, so SetTestIndex no longer overrides it. Before
            // hiding, the panel's share of height is saved; for example 150 px of 500 px gives
            // splitRatio 0.3, which UpdateWbaExamples uses when the panel comes back.
            if (obj is ShowWBAExampelsMessage && testType == TestType.WideBandAbsorbanceNonSequential)
            {
                userChangedShowExamples = true;
                if (showExamples)
                {
                    showExamples = false;
                    splitRatio = (double)examplePanel.Height / Height;
                }
                else
                {
                    showExamples = true;
                }
                WideBandAbsorbanceControl_Resize(null, null);
            }
        }
        
        /// <summary>
        /// Called when we recive a new warning, e.g, when a probetest has previous probe measurements.
        /// Called from IA.Titan.Suite.Impedance.ImpUIControlSetting.ControlTransferInterface.ShowWarning(int subIndex, object sender)
        /// </summary>
        /// <param name="subIndex">Sub test index</param>
        /// <param name="text">The text to show in the warning</param>
        /// <param name="level">The level (0 or 1) of the warning</param>
        public void ShowWarning(int subIndex, string text, int level)
        {

        }

        public void ClearControl(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Empties both curves without touching the test index, flags or chart layout.
        /// </summary>
        public void ClearControl()
        {
            absorbanceCurve?.DataList.Clear();
            overlayCurve?.DataList.Clear();
        }

        /// <summary>
        /// Applies stored control settings from either the absorbance or the tympanometry settings
        /// type. If the settings are neither type, the ear flags stay as they were. A fixed ear
        /// choice sets earSide directly, with Right winning when both are set. Associations and the
        /// ear menu checks are then taken over.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                var setting = settings as WideBandAbsorbanceControlSettings;

                if (setting != null)
                {
                    showLeft = setting.showLeft;
                    showRight = setting.showRight;
                    showSelectedEar = setting.showSelectedEar;
                }
                else
                {
                    var tympanometrySettings = settings as WideBandTympanometryControlSettings;
                    if (tympanometrySettings != null)
                    {
                        showLeft = tympanometrySettings.showLeft;
                        showRight = tympanometrySettings.showRight;
                        showSelectedEar = tympanometrySettings.showSelectedEar;
                    }
                }
            }
            catch (Exception)
            {
                return;
            }

            if (!showSelectedEar)
            {
                if (showLeft)
                {
                    earSide = EarSide.Left;
                }
                if (showRight)
                {
                    earSide = EarSide.Right;
                }
            }
            else
            {
                showSelectedEar = true;
            }
            ColorChange();
            AssociatedTests = settings.AssociatedTests;
            UpdateContextMenu();
        }

        /// <summary>
        /// The menu check marks mirror the three ear flags.
        /// </summary>
        private void UpdateContextMenu()
        {
            leftToolStripMenuItem.Checked = showLeft;
            rightToolStripMenuItem.Checked = showRight;
            showSelectedToolStripMenuItem.Checked = showSelectedEar;
        }

        /// <summary>
        /// Always returns the absorbance settings type, with the ear flags and associations,
        /// whatever test type this control shows.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            return new WideBandAbsorbanceControlSettings
            {
                showLeft = showLeft,
                showRight = showRight,
                showSelectedEar = showSelectedEar,
                AssociatedTests = AssociatedTests
            };
        }

        /// <summary>
        /// Fixes the control on the left ear, no longer following the selected ear, and refreshes
        /// the data and menu checks.
        /// </summary>
        internal void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            earSide = EarSide.Left;
            showLeft = true;
            showRight = false;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Left);
            UpdateContextMenu();
        }

        internal void rightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            earSide = EarSide.Right;
            showLeft = false;
            showRight = true;
            showSelectedEar = false;
            OnChangeSelectedEar(EarSide.Right);
            UpdateContextMenu();
        }

        /// <summary>
        /// Goes back to following the selected ear. Passing Selected gives black colouring with no
        /// ear icon until another ear is passed in.
        /// </summary>
        internal void showSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showLeft = false;
            showRight = false;
            showSelectedEar = true;
            OnChangeSelectedEar(EarSide.Selected);
            UpdateContextMenu();
        }

        public void SettingsChanged()
        {

        }

        public void LoadProtocol(string selectedTestName)
        {
        }

        /// <summary>
        /// On load the graph panel gets a white background, the remembered ear choice is applied,
        /// and the band flags are taken from the data or settings.
        /// </summary>
        private void WideBandAbsorbanceControl_Load(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
            panelGraph1.BackColor = Color.White;
            if (showSelectedEar)
            {
                OnChangeSelectedEar(LogicManager.Instance().Earside);
            }
            else if (showLeft)
            {
                OnChangeSelectedEar(EarSide.Left);
            }
            else
            {
                OnChangeSelectedEar(EarSide.Right);
            }
            InitiateNormData();
        }

        /// <summary>
        /// Lays out the control. The example panel and graph panel share the height first. The
        /// chart is then fitted into the graph panel, less 45 px of height and 10 px of width, at a
        /// width-to-height ratio of 1.2. For example, a 400×345 graph panel gives 390×300, which is
        /// too wide, so the chart becomes 360×300 at (20, 40). Axis labels are thinned when the
        /// chart is narrower than 252 px or lower than 300 px.
        /// </summary>
        private void WideBandAbsorbanceControl_Resize(object sender, EventArgs e)
        {
            const double ratio = 1.2;
            const int maxWidth = LargeWidth;
            const int maxheight = 300;

            if (!initialized)
            {
                return;
            }

            UpdateWbaExamples();

            panelGraph1.Width = Width - 8;
            panelGraph1.Location = new Point(4, 4);

            var maxSize = panelGraph1.Size;
            maxSize.Height -= 45;
            int newHeight = maxSize.Height;
            int newWidth = maxSize.Width - 10;

            // Whichever side is too long for the 1.2 ratio is cut; the other side stays at its
            // maximum.
            if ((double)newWidth / newHeight >= ratio)
            {
                newWidth = (int)(newHeight * ratio);
            }
            else
            {
                newHeight = (int)(newWidth / ratio);
            }
            // Checked only here, so the example panel and graph panel are still sized if the chart
            // was never created.
            if(wbaChart == null)
            {
                return;
            }
            // At least 40 px of top margin are kept for the test name labels above the chart.
            int locY = Math.Max(40, (panelGraph1.Size.Height - newHeight - 5)/2);
            wbaChart.Location = new Point((panelGraph1.Size.Width - newWidth) / 2, locY);
            wbaChart.Size = new Size(newWidth, newHeight);

            SetTestName(showAtPeakPressure);

            // A narrow chart keeps only the .5, 2 and 8 kHz labels, and SetLabelLocation hides the
            // norm labels.
            if (newWidth < maxWidth)
            {
                absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                useReducedDisplay = true;
            }
            else
            {
                absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(250, ".25");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(1000, "1");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                useReducedDisplay = false;
            }
            if (newHeight < maxheight)
            {
                absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0f, "0%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "20%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "40%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.6, "60%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.8, "80%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1f, "100%");
            }
            else
            {
                absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0f, "0%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "10%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "20%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "30%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "40%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.6, "60%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.7, "70%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.8, "80%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.9, "90%");
                absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1f, "100%");
            }

            // The full unit text is used only when the chart is both higher than 300 px and wider
            // than 252 px.
            if (newHeight > maxheight && newWidth > maxWidth)
            {
                absorbanceCurve.CoordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringAbsorbance, 1);
            }
            else
            {
                absorbanceCurve.CoordinateSystem.YAxis.SetUnits(ImpCommon.Properties.Resources.StringAbsorbanceShort, 1);
            }

            PlaceTextAndEar();
            SetLabelLocation();
            wbaChart.UpdateUi();
            Invalidate();
        }

        /// <summary>
        /// Shares the height between the example panel and graph panel. When the control is taller
        /// than 300 px and examples are allowed, the panel gets splitRatio × (Height − 12), or
        /// MinHeightConst when collapsed, and sits under the graph. For example, Height 512 at
        /// ratio 0.5 gives a 250 px panel at y 258 and a 250 px graph. Otherwise the graph takes
        /// all but 8 px. Exceptions are ignored.
        /// </summary>
        private void UpdateWbaExamples()
        {
            const int height = 300;
            try
            {
                if (Height > height && !neverShowExamples)
                {
                    examplePanel.Show();
                    examplePanel.Width = Width - 8;
                    examplePanel.Height = (int) (splitRatio*(Height - 12));
                    if (examplePanel.Height < MinHeightConst || !showExamples)
                    {
                        examplePanel.Height = MinHeightConst;
                    }
                    panelGraph1.Height = Height - examplePanel.Height - 12;
                    examplePanel.Location = new Point(4, panelGraph1.Height + 8);
                }
                else
                {
                    examplePanel?.Hide();
                    panelGraph1.Height = Height - 8;
                }
            }
            catch { }
        }

        /// <summary>
        /// Centres the test name and ear icon as a group. For Width 300, a 100 px label and a 24 px
        /// icon, difX is 88. Left puts the icon at 88 and the labels at 112, and Right puts the
        /// labels at 88 and the icon at 188. Selected centres the labels and puts the hidden icon
        /// after them.
        /// </summary>
        private void PlaceTextAndEar()
        {
            var difX = (Width - (labelTestName1.Width + panelEar1.Width)) / 2;

            switch (earSide)
            {
                case (EarSide.Left):
                    panelEar1.Left = difX;
                    labelTestName1.Left = difX + panelEar1.Width;
                    labelOverleayTestName.Left = difX + panelEar1.Width;
                    break;

                case (EarSide.Right):
                    panelEar1.Left = difX + labelTestName1.Width;
                    labelTestName1.Left = difX;
                    labelOverleayTestName.Left = difX;
                    break;

                case (EarSide.Selected):
                    labelTestName1.Left = (Width - labelTestName1.Width) / 2;
                    labelOverleayTestName.Left = (Width - labelTestName1.Width) / 2;
                    panelEar1.Left = labelTestName1.Left + labelTestName1.Width;
                    break;
            }
        }

        /// <summary>
        /// Places the labels inside the chart's top-right corner. The 5–95 % label goes 26 px down,
        /// and the 10–90 % label goes 12 px lower when the 5–95 % label is shown. Each is shown
        /// only when its band is on the chart and the display is not reduced. The condition name
        /// goes 14 px down and switches to the short name when the long one is wider than the chart
        /// minus 60 px.
        /// </summary>
        private void SetLabelLocation()
        {
            if(InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SetLabelLocation()));
                return;
            }
            if (!IsHandleCreated)
            {
                return;
            }
            labelNorm10_90.ForeColor = Color.Black;
            labelNorm5_95.ForeColor = Color.Black;
            int adjust = 0;

            if (currentShow595 && wbaChart.CurveExist(curveNormData595) && !useReducedDisplay)
            {
                labelNorm5_95.Visible = true;
                labelNorm5_95.Location = new Point(wbaChart.Location.X + wbaChart.Size.Width - labelNorm5_95.Width - 14, wbaChart.Location.Y + 26);
                adjust += 12;
            }
            else
            {
                labelNorm5_95.Visible = false;
            }

            if (currentShow1090 && wbaChart.CurveExist(curveNormData1090) && !useReducedDisplay)
            {
                labelNorm10_90.Visible = true;
                labelNorm10_90.Location = new Point(wbaChart.Location.X + wbaChart.Size.Width - labelNorm10_90.Width - 14, wbaChart.Location.Y + 26 + adjust);
            }
            else
            {
                labelNorm10_90.Visible = false;
            }

            // The long text is set first so the width test below measures it; the short text
            // replaces it only when needed.
            labelConditionName.Text = longText;

            if (labelConditionName.Width > wbaChart.Width - 60)
            {
                labelConditionName.Text = shortText;
            }

            labelConditionName.Location = new Point(wbaChart.Location.X + wbaChart.Size.Width - labelConditionName.Width - 14, wbaChart.Location.Y + 14);
        }

        /// <summary>
        /// Rebuilds the menu each time it opens, unless no test is set or the display wizard owns
        /// the menu. Tympanometry gets an overlay entry when the volume is valid, then the norm
        /// entries. Absorbance gets the norm entries only. Either one gets numbered data-set
        /// entries, such as "2 DataSet Left", when the ear has more than one.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (currentTestIndex == -1 || isUsedFromDisplayWizard)
            {
                return;
            }

            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                contextMenuStrip1.Items.Clear();

                // With an invalid volume one of the two pressure curves is empty, so no overlay
                // entry is offered.
                if (isValidVolume)
                {
                    overlayItem = new ToolStripMenuItem
                                  {
                                      Name = OverlayStr,
                                      Tag = OverlayStr,
                                      Text = UseAsFirstCurve? ImpCommon.Properties.Resources.StringOverlayPeakCurve : ImpCommon.Properties.Resources.StringOverlayAmbientCurve,
                                      CheckOnClick = true
                                  };

                    overlayItem.Click += Overlay_Click;
                    contextMenuStrip1.Items.Insert(0, overlayItem);
                    // The new entry's check mark shows the current overlay state, since the entry
                    // is recreated on every opening.
                    overlayItem.Checked = showOverlay;
                }

                contextMenuStrip1.Items.Add(new ToolStripSeparator());
                contextMenuStrip1.Items.Add(normData1090ToolStripMenuItem);
                contextMenuStrip1.Items.Add(normData595ToolStripMenuItem);

                var currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
                if (currentTest != null)
                {
                    var wideBandList = ((WideBandTympanometryTestData)currentTest).GetWideBandTestDataLine(earSide);
                    // A single data set needs no choice, so the data-set entries only appear from
                    // two upwards.
                    if (wideBandList.Count > 1)
                    {
                        var dataLineSeperator = new ToolStripSeparator();
                        contextMenuStrip1.Items.Add(dataLineSeperator);

                        var i = 1;
                        foreach (var wideBandTympTestDataMatrix in wideBandList)
                        {
                            var testDataLineToolStripMenuItem = new ToolStripMenuItem
                                                                {
                                                                    Name = DatasetStr,
                                                                    Tag = wideBandTympTestDataMatrix,
                                                                    Text = i + " " + ImpCommon.Properties.Resources.StringDataSet + " " + earSide,
                                                                    CheckOnClick = true
                                                                };
                            var toolStripMenuItem = testDataLineToolStripMenuItem;
                            toolStripMenuItem.Click += dataSet_Click;
                            contextMenuStrip1.Items.Add(toolStripMenuItem);
                            if (wideBandTympTestDataMatrix.IsSelected())
                            {
                                toolStripMenuItem.Checked = true;
                            }
                            i++;
                        }
                    }
                }
                return;
            }
            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                contextMenuStrip1.Items.Clear();

                contextMenuStrip1.Items.Add(normData1090ToolStripMenuItem);
                contextMenuStrip1.Items.Add(normData595ToolStripMenuItem);

                var currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
                if (currentTest != null)
                {
                    var wideBandList = ((WideBandAbsorbanceTestData)currentTest).GetWideBandTestDataLine(earSide);
                    if (wideBandList.Count > 1)
                    {
                        var dataLineSeperator = new ToolStripSeparator();
                        contextMenuStrip1.Items.Add(dataLineSeperator);

                        var i = 1;
                        foreach (var wbatdl in wideBandList)
                        {
                            var testDataLineToolStripMenuItem = new ToolStripMenuItem
                                                                {
                                                                    Name = DatasetStr,
                                                                    Tag = wbatdl,
                                                                    Text = i + " " + ImpCommon.Properties.Resources.StringDataSet + " " + earSide,
                                                                    CheckOnClick = true
                                                                };
                            var toolStripMenuItem = testDataLineToolStripMenuItem;
                            toolStripMenuItem.Click += dataSet_Click;
                            contextMenuStrip1.Items.Add(toolStripMenuItem);
                            if (wbatdl.IsSelected())
                            {
                                toolStripMenuItem.Checked = true;
                            }
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the overlay curve and its label on the chart and keeps the menu check in step.
        /// userChangedOverlay is set even when ShowOverlayCurve is the caller. For a tympanometry
        /// matrix the choice is stored as Overlay1 for the first half or Overlay2 for the second.
        /// </summary>
        private void Overlay_Click(object sender, EventArgs e)
        {
            userChangedOverlay = true;
            if (!showOverlay)
            {
                labelOverleayTestName.Visible = true;
                wbaChart.AddCurve(-3, overlayCurve);
                showOverlay = true;
            }
            else
            {
                labelOverleayTestName.Visible = false;
                wbaChart.RemoveCurve(overlayCurve);
                showOverlay = false;
            }
            if (overlayItem != null)
            {
                overlayItem.Checked = showOverlay;
            }
            wbaChart.UpdateUi();
            if (testType == TestType.WideBandTympanometryNonSequential && GetWideBandTympDataMatrix() != null)
            {
                SetWBT_ShowParameter(UseAsFirstCurve ? ShowParameter.Overlay1 : ShowParameter.Overlay2, showOverlay);
            }
        }

        /// <summary>
        /// Makes the clicked data set the only selected one of the shown ear. An absorbance control
        /// redraws itself. For tympanometry the parent's shared menu checks are set so that only
        /// the clicked entry stays checked, and the parent refreshes both halves.
        /// </summary>
        private void dataSet_Click(object sender, EventArgs e)
        {
            TestData currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (currentTest == null)
            {
                return;
            }
            if (currentTest.GetType() == typeof(WideBandAbsorbanceTestData))
            {
                foreach (WideBandAbsorbanceTestDataLine wbtdl in ((WideBandAbsorbanceTestData)currentTest).GetWideBandTestDataLine(earSide))
                {
                    wbtdl.Deselect();
                }
                ((WideBandAbsorbanceTestDataLine)((ToolStripMenuItem)sender).Tag).Select();
                UpdateAbsorbanceGraph();
            }
            else if (currentTest.GetType() == typeof(WideBandTympanometryTestData))
            {
                foreach (var wbtdl in ((WideBandTympanometryTestData)currentTest).GetWideBandTestDataLine(earSide))
                {
                    wbtdl.Deselect();
                }
                ((WideBandTympTestDataMatrix)((ToolStripMenuItem)sender).Tag).Select();
                foreach (var toolStripMenuItem in parentControl.DataSetMenuItems)
                {
                    toolStripMenuItem.Checked = sender == toolStripMenuItem;
                }
                parentControl.UpdateDataSet();
            }
        }

        /// <summary>
        /// Returns the first selected absorbance data line of the shown ear, or null when no test
        /// is set, the test has another type or nothing is selected.
        /// </summary>
        private WideBandAbsorbanceTestDataLine GetWideBandAbsorbanceTestDataLine()
        {
            TestData currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (currentTest == null)
            {
                return null;
            }
            if (currentTest.GetType() == typeof(WideBandAbsorbanceTestData))
            {
                foreach (WideBandAbsorbanceTestDataLine wbtdl in ((WideBandAbsorbanceTestData)currentTest).GetWideBandTestDataLine(earSide))
                {
                    if (wbtdl.IsSelected())
                    {
                        return wbtdl;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search for tympanometry: the first selected matrix of the shown ear, or null.
        /// </summary>
        private WideBandTympTestDataMatrix GetWideBandTympDataMatrix()
        {
            TestData currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (currentTest == null)
            {
                return null;
            }
            if (currentTest.GetType() == typeof(WideBandTympanometryTestData))
            {
                foreach (var wideBandTympTestDataMatrix in ((WideBandTympanometryTestData)currentTest).GetWideBandTestDataLine(earSide))
                {
                    if (wideBandTympTestDataMatrix.IsSelected())
                    {
                        return wideBandTympTestDataMatrix;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tympanometry goes through the parent so both halves change together; an absorbance
        /// control changes only itself.
        /// </summary>
        private void normData595ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                parentControl.Change5_95(normData595ToolStripMenuItem.Checked);
            }
            else
            {
                Change5_95(normData595ToolStripMenuItem.Checked);
            }
        }

        /// <summary>
        /// Turns the 5–95 % band on or off. The band data is reloaded first, while the old flag
        /// still decides what NormData re-adds. The new flag is then stored, the band is removed
        /// and re-added to match, the choice is saved in the selected data, and the label is
        /// updated. Calls from other threads are queued to the UI thread.
        /// </summary>
        public void Change5_95(bool check)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => Change5_95(check)));
                return;
            }
            updateNormDataCurves = true;
            NormData();

            currentShow595 = check;
            normData595ToolStripMenuItem.Checked = check;
            wbaChart.RemoveCurve(curveNormData595);
            if (check)
            {
                wbaChart.AddCurve(-10, curveNormData595);
            }
            wbaChart.UpdateUi();

            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                SetABS_ShowParameter(ShowParameter.Normdata955, check);
            }
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                SetWBT_ShowParameter(ShowParameter.Normdata955, check);
            }
            labelNorm5_95.Visible = check;
            SetLabelLocation();
        }

        /// <summary>
        /// The same as Change5_95 for the 10–90 % band, which uses -8 where the 5–95 % band uses
        /// -10.
        /// </summary>
        public void Change10_90(bool check)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => Change10_90(check)));
                return;
            }
            updateNormDataCurves = true;
            NormData();

            currentShow1090 = check;
            normData1090ToolStripMenuItem.Checked = check;
            wbaChart.RemoveCurve(curveNormData1090);
            if (check)
            {
                wbaChart.AddCurve(-8, curveNormData1090);
            }
            wbaChart.UpdateUi();

            if (testType == TestType.WideBandAbsorbanceNonSequential)
            {
                SetABS_ShowParameter(ShowParameter.Normdata9010, check);
            }
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                SetWBT_ShowParameter(ShowParameter.Normdata9010, check);
            }
            labelNorm10_90.Visible = check;
            SetLabelLocation();
        }

        /// <summary>
        /// Reads the check state from the clicked item; like the 5–95 % handler, tympanometry goes
        /// through the parent.
        /// </summary>
        private void normData1090ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (testType == TestType.WideBandTympanometryNonSequential)
            {
                parentControl.Change10_90(((ToolStripMenuItem)sender).Checked);
            }
            else
            {
                Change10_90(normData1090ToolStripMenuItem.Checked);
            }
        }

        /// <summary>
        /// Saves a band flag on every selected data line returned by
        /// GetWideBandTestDataLine(EarSide.Selected) of an absorbance test; other test types are
        /// ignored.
        /// </summary>
        private void SetABS_ShowParameter(ShowParameter param, bool check)
        {
            TestData currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (currentTest == null)
            {
                return;
            }

            if (currentTest.GetType() != typeof(WideBandAbsorbanceTestData))
            {
                return;
            }

            foreach (var testDataLine in
                ((WideBandAbsorbanceTestData)currentTest)
                .GetWideBandTestDataLine(EarSide.Selected)
                .Where(testDataLine => testDataLine.IsSelected()))
            {
                if (param.Equals(ShowParameter.Normdata9010))
                {
                    testDataLine.WBAResultData.ShowNormCurves10_90 = check;
                }
                if (param.Equals(ShowParameter.Normdata955))
                {
                    testDataLine.WBAResultData.ShowNormCurves5_95 = check;
                }
            }
        }

        /// <summary>
        /// The tympanometry version of SetABS_ShowParameter; it can also save Overlay1 and
        /// Overlay2.
        /// </summary>
        private void SetWBT_ShowParameter(ShowParameter param, bool check)
        {
            TestData currentTest = TestDataManager.Instance().GetTestData(currentTestIndex);
            if (currentTest == null)
            {
                return;
            }

            if (currentTest.GetType() != typeof(WideBandTympanometryTestData))
            {
                return;
            }

            foreach (var testDataLine in
                ((WideBandTympanometryTestData)currentTest)
                .GetWideBandTestDataLine(EarSide.Selected)
                .Where(testDataLine => testDataLine.IsSelected()))
            {
                if (param.Equals(ShowParameter.Normdata9010))
                {
                    testDataLine.ShowNormCurves10To90 = check;
                }
                if (param.Equals(ShowParameter.Normdata955))
                {
                    testDataLine.ShowNormCurves5To95 = check;
                }
                if (param.Equals(ShowParameter.Overlay1))
                {
                    testDataLine.ShowOverlay1 = check;
                }
                if (param.Equals(ShowParameter.Overlay2))
                {
                    testDataLine.ShowOverlay2 = check;
                } 
            }
        }

        /// <summary>
        /// Write-only. It sets peak display and marks it as set from outside, so
        /// UpdateAbsorbanceGraph keeps it even when the test was not run at peak pressure.
        /// </summary>
        public bool ShowAsPeak
        {
            set
            {
                showAtPeakPressure = value;
                externalControl = true;
            }
        }

        /// <summary>
        /// Write-only. It toggles the overlay through Overlay_Click when the value differs or the
        /// user has not changed the overlay yet. Overlay_Click sets userChangedOverlay, so after
        /// the first call only a differing value causes a toggle.
        /// </summary>
        public new bool ShowOverlayCurve
        {
            set
            {
                if (!userChangedOverlay || showOverlay != value)
                {
                    Overlay_Click(null, null);
                }
            }
        }

        public new TestType TestType
        {
            // Write-only setter that replaces the test type chosen by the constructor.
            set { testType = value; }
        }

        /// <summary>
        /// Rebuilds the data-set menu entries for the shown ear when a run starts. Entries are
        /// numbered from 1. Lines are taken when their side equals earSide, or, when earSide is
        /// Selected, equals selectedEar. Selected lines get check marks.
        /// </summary>
        private void CreateSelectedTestDataLineList(int testIndex)
        {
            testDataLineCount = 1;
            TestData currentTest = TestDataManager.Instance().GetTestData(testIndex);
            if (currentTest == null)
            {
                return;
            }
            switch (currentTest.TestType)
            {
                case TestType.WideBandTympanometryNonSequential:
                    // Only the first half builds the shared tympanometry entries. It clears the
                    // parent's entry and selection lists, pushes its band flags through the parent
                    // and records the selected matrices there.
                    if (UseAsFirstCurve)
                    {
                        foreach (ToolStripMenuItem toolStripMenuItem in parentControl.DataSetMenuItems)
                        {
                            contextMenuStrip1.Items.Remove(toolStripMenuItem);
                        }
                        parentControl.DataSetMenuItems.Clear();
                        parentControl.SelectedTympTestDataLineList.Clear();
                        var wbt = (WideBandTympanometryTestData)currentTest;
                        parentControl.Change10_90(currentShow1090);
                        parentControl.Change5_95(currentShow595);
                        foreach (var wtdl in wbt.GetWideBandTestDataLine(earSide))
                        {
                            if (wtdl.EarSide == earSide || (earSide == EarSide.Selected && wtdl.EarSide == selectedEar))
                            {
                                var item = AddTestDataLineToMenu(ImpCommon.Properties.Resources.StringDataSet + " " + wtdl.EarSide, wtdl);
                                if (wtdl.IsSelected())
                                {
                                    item.Checked = true;
                                    parentControl.SelectedTympTestDataLineList.Add(wtdl);
                                }
                            }
                        }
                    }
                    break;

                case TestType.WideBandAbsorbanceNonSequential:
                    // Entries of an earlier run are removed from the menu first, so they are not
                    // listed twice.
                    foreach (ToolStripMenuItem toolStripMenuItem in dataSetMenuItems)
                    {
                        contextMenuStrip1.Items.Remove(toolStripMenuItem);
                    }
                    dataSetMenuItems.Clear();
                    foreach (var wtdl in ((WideBandAbsorbanceTestData)currentTest).GetWideBandTestDataLine(earSide))
                    {
                        if (wtdl.earSide == earSide || (earSide == EarSide.Selected && wtdl.earSide == selectedEar))
                        {
                            var item = AddTestDataLineToMenu(ImpCommon.Properties.Resources.StringDataSet + " " + wtdl.earSide, wtdl);
                            if (wtdl.IsSelected())
                            {
                                item.Checked = true;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds a numbered entry such as "1: DataSet Left" for an absorbance data line, tagged with
        /// the line so dataSet_Click can select it. A separator comes before the first entry of a
        /// build.
        /// </summary>
        private ToolStripMenuItem AddTestDataLineToMenu(string text, WideBandAbsorbanceTestDataLine testDataLine)
        {
            ToolStripMenuItem testDataLineToolStripMenuItem = new ToolStripMenuItem();
            if (testDataLineCount == 1)
            {
                contextMenuStrip1.Items.Add(new ToolStripSeparator());
            }

            testDataLineToolStripMenuItem.Text = testDataLineCount + ": " + text;
                                                                
            testDataLineToolStripMenuItem.Click += dataSet_Click;
            testDataLineToolStripMenuItem.Tag = testDataLine;
            contextMenuStrip1.Items.Add(testDataLineToolStripMenuItem);
            dataSetMenuItems.Add(testDataLineToolStripMenuItem);
            testDataLineCount++;
            return testDataLineToolStripMenuItem;
        }

        /// <summary>
        /// Tympanometry version. The entry goes into the parent's shared list instead of
        /// dataSetMenuItems, and no separator is added.
        /// </summary>
        private ToolStripMenuItem AddTestDataLineToMenu(string text, WideBandTympTestDataMatrix testDataLine)
        {
            ToolStripMenuItem testDataLineToolStripMenuItem = new ToolStripMenuItem
            {
                Text = testDataLineCount + ": " + text
            };
            testDataLineToolStripMenuItem.Click += dataSet_Click;
            testDataLineToolStripMenuItem.Tag = testDataLine;

            contextMenuStrip1.Items.Add(testDataLineToolStripMenuItem);
            parentControl.DataSetMenuItems.Add(testDataLineToolStripMenuItem);
            testDataLineCount++;
            return testDataLineToolStripMenuItem;
        }

        /// <summary>
        /// Points of the main curve; OnDataReady reads it from the sibling half through
        /// parentControl to fill the overlay.
        /// </summary>
        private IList<XYPoint> Curve
        {
            get
            {
                return absorbanceCurve.DataList;
            }
        }

        /// <summary>
        /// Takes a height dragged in the example panel, shows the examples and clamps the height to
        /// at least 25 px and at most Height − 12. The value is saved as a split ratio and the
        /// layout is redone. For example, Height 412 and 100 px give splitRatio 0.25.
        /// </summary>
        private void SetHeight(int height)
        {
            showExamples = true;
            if (height < MinHeightConst)
            {
                height = MinHeightConst;
            }
            if (height >= Height - 12)
            {
                height = Height - 12;
            }
            splitRatio = height / (Height - 12.0);
            WideBandAbsorbanceControl_Resize(null, null);
            this.InvalidateAll();
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// Weighted 5-point moving average of the Y values. Each point is averaged with up to two
        /// neighbours on each side using weights 5, 12, 15, 12, 5, and X values are kept. Near the
        /// edges only the existing neighbours count: the first point uses 15, 12, 5 (sum 32). For Y
        /// = 0, 0, 1, 0, 0 the middle point becomes 15/49 ≈ 0.31. An empty input gives an empty
        /// output, and exceptions are ignored.
        /// </summary>
        private void Smooth2D(List<XYPoint> original, ref List<XYPoint> smooth)
        {
            try
            {
                smooth.Clear();
                for (int ii = 0; ii < original.Count; ii++)
                {
                    int imin = Math.Max(0, ii - 2);
                    int imax = Math.Min(ii + 2, original.Count - 1);
                    double sumVal = 0;
                    double sumFactors = 0;
                    for (int i = imin; i <= imax; i++)
                    {
                        double factor = AverageFactor(i - ii, 0);
                        sumFactors += factor;
                        sumVal += factor * original[i].Y;
                    }
                    smooth.Add(new XYPoint(original[ii].X, sumVal / sumFactors));
                }
            }
            catch { }
        }

        /// <summary>
        /// Offsets from -2 to 2 are shifted to indices 0 to 4 of the weight table.
        /// </summary>
        private double AverageFactor(int i, int j)
        {
            return factors[i + 2, j + 2];
        }


        #region Dispose Method
        /// <summary>
        /// Frees the designer components, then removes the age-category handler and the data-set
        /// Click handlers so the LogicManager singleton and the menu entries no longer refer to
        /// this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            logicManager.AgeCategoryChanged -= logicManager_ageCategoryChanged;
            foreach (var toolStripMenuItem in dataSetMenuItems ?? Enumerable.Empty<ToolStripMenuItem>())
            {
                toolStripMenuItem.Click -= dataSet_Click;
            }
            dataSetMenuItems?.Clear();
        }
        #endregion

        /// <summary>
        /// Controls created by InitializeComponent; panelGraph1 contains the chart, the ear icon
        /// and all of the labels.
        /// </summary>
        private ZALNERO.Common.UI.Panel panelGraph1;
        private ZALNERO.Common.UI.Label labelTestName1;
        private ZALNERO.Common.UI.Panel panelEar1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem normData1090ToolStripMenuItem;
        private ToolStripMenuItem normData595ToolStripMenuItem;
        private ToolStripMenuItem leftToolStripMenuItem;
        private ToolStripMenuItem rightToolStripMenuItem;
        private ToolStripMenuItem showSelectedToolStripMenuItem;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanelPredictor;
        private ZALNERO.Common.UI.ToolTip toolTip1;
        private ZALNERO.Common.UI.Label labelOverleayTestName;
        private ZALNERO.Common.UI.Label labelNorm5_95;
        private ZALNERO.Common.UI.Label labelNorm10_90;
        private ZALNERO.Common.UI.Label labelConditionName;
    }
}
