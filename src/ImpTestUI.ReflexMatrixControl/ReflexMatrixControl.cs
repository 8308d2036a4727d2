using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.IMP.Exstensions;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using Panel = ZALNERO.Common.UI.Panel;
using Button = System.Windows.Forms.Button;
using ToolTip = System.Windows.Forms.ToolTip;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// Each instance shows one ear of one test at a time. earSide and TestID select which stored
    /// data the grid reads and which incoming samples it accepts, so both must be set before data
    /// is loaded.
    /// </summary>
    public class ReflexMatrixControl : UserControl
    {
        /// <summary>
        /// The captions are read from the resources once, when the control is constructed. A later
        /// culture change does not update these fields, and they are used for the stimulus-button
        /// text, the corner button and the view-toggle caption.
        /// </summary>
        private readonly string strContra = Resources.Contra;
        private readonly string strIpsi = Resources.Ipsi;
        private readonly string strDBHL = Resources.dBHL;
        private readonly string strGraphView = Resources.StringGraphView;
        private readonly string strNumberView = Resources.StringNumberView;

        /// <summary>
        /// Background that marks a cell as an invalid stimulus combination. ValidateCombination
        /// sets it, and Space handling and RunManualTest compare against it to refuse a test, so
        /// every one of these places must use this one field.
        /// </summary>
        private readonly Color dimColor;
        /// <summary>
        /// Fully transparent white, used as the normal cell background. Resetting a cell to this
        /// colour is also how a pass marking is removed.
        /// </summary>
        private readonly Color graphColor = Color.FromArgb(0, Color.White);
        /// <summary>
        /// Background of intensity menu entries above 100 dB, set in GenerateLevelContextMenu.
        /// </summary>
        private readonly Color highlightMenuItemColor = Color.FromArgb(255, 224, 56);
        /// <summary>
        /// Corner button under the stimulus column and beside the level strip that shows the dB HL
        /// caption. It is created once here and added back to the child controls on every redraw.
        /// </summary>
        private readonly Button lastCornerButton;
        /// <summary>
        /// Stimulus captions used to build the ipsi and contra "add row" submenus. The items are
        /// used through ToString, and the click handlers map that text back to a Stimulus.
        /// </summary>
        private readonly List<object> ipsiStimulusGeneralList;
        private readonly List<object> contraStimulusGeneralList;
        /// <summary>
        /// Light green background of a cell marked as passed. It is both a display colour and
        /// state: EndOfSubTest compares a chart's BackColor with it to stop a row run early.
        /// </summary>
        private readonly Color passColor = Color.FromArgb(192, 235, 192);
        /// <summary>
        /// Buttons along the bottom, where index i belongs to column i and shows levelList[i]. They
        /// are rebuilt by InitLevelLabelList whenever the level list changes.
        /// </summary>
        private readonly List<Button> levelLabelList;
        /// <summary>
        /// Buttons on the left, where index i belongs to row i. They are rebuilt by
        /// InitStimulusLabelList whenever rows change, and their Tag holds the row index as text.
        /// </summary>
        private readonly List<Button> stimulusLabelList;

        /// <summary>
        /// The row and column that menu commands act on, such as delete, add, indicate threshold
        /// and retest. They start at -1, meaning nothing chosen. Clicking a stimulus button changes
        /// only the row, without moving the selected cell.
        /// </summary>
        private int currentColumnIndex = -1, currentRowIndex = -1;
        /// <summary>
        /// Optional stored layout given through SetDataMatrix. Besides building the grid, it is
        /// used only to drop a row when a row is deleted.
        /// </summary>
        private DataMatrix dataMatrix;

        /// <summary>
        /// DisplayAll fits the whole grid into the control. The other modes enlarge the fitted
        /// cells inside a scrolling panel, and Zoom steps through the modes as integers.
        /// </summary>
        private DisplayMode displayMode;
        private bool disposingInProgress;
        /// <summary>
        /// The ear whose stored data is shown and whose incoming samples are accepted. It also
        /// selects blue or red for curves and the background band.
        /// </summary>
        private EarSide earSide = EarSide.LeftEarSide;

        /// <summary>
        /// At most one enlarged window is open. The field is null when none is open, and both
        /// CloseZoomForm and CloseZoomFormFun reset it.
        /// </summary>
        private ReflexZoomForm zoomForm;

        private GraphMatrix graphMatrix;

        /// <summary>
        /// Ipsilateral or contralateral output per row, parallel to stimulusEnumList. Both lists
        /// must have the same length and order as the grid rows.
        /// </summary>
        private List<Output> OutputList { get; set; } = new List<Output>();

        /// <summary>
        /// Per-cell background bands and zero baselines are kept in flat lists, in creation order
        /// rather than grid order, so they can be recoloured and disposed together. UpdateBGColor
        /// finds a cell's band by searching this list.
        /// </summary>
        private List<FilledCurve> listOfFilledCurve;
        private List<LineCurve> listOfZeroCurve;

        /// <summary>
        /// Number-view labels, the same shape as graphMatrix. Each label also carries the reflex
        /// state of its cell.
        /// </summary>
        private LabelMatrix labelMatrix;
        private bool manualMode;
        /// <summary>
        /// Column currently being tested in a whole-row run, or -1 when no row run is active.
        /// </summary>
        private int manualTestColIndexWhenAllRowRunnig = -1;

        /// <summary>
        /// Measured reflex curve per cell, drawn in the ear colour.
        /// </summary>
        private CurveMatrix reflexMatrix;

        /// <summary>
        /// ReflexTestClick starts a test only while isSpeakersCursor is true. Space and
        /// RunManualTest force it on for one call and then restore it from
        /// originalIsSpeakersCursor, which holds the last value given to SetCursorToSpeakers.
        /// </summary>
        private bool isSpeakersCursor;
        private bool originalIsSpeakersCursor;
        /// <summary>
        /// When true, the EarSide setter may change the ear. When false, the ear stays fixed and
        /// only the colours and curves are refreshed.
        /// </summary>
        private bool showSelectedEar = true;
        private bool showLeft;

        private bool showRight;
        private IContainer components;

        /// <summary>
        /// Stimulus trace per cell. It shares the reflex curve's axes, so it is always drawn on the
        /// same scale.
        /// </summary>
        private CurveMatrix stimulusMatrix;
        /// <summary>
        /// Stimulus per row, parallel to OutputList. It is used for captions, validation and the
        /// manual test request.
        /// </summary>
        private List<Stimulus> stimulusEnumList = new List<Stimulus>(10);
        /// <summary>
        /// Row captions in two forms. The normal form is used for tall rows, and the small form,
        /// without spaces, for rows shorter than 50 pixels in the fitted layout.
        /// </summary>
        private readonly List<string> stimulusLabelListNormalFormat = new List<string>();
        private readonly List<string> stimulusLabelListSmallFormat = new List<string>();

        /// <summary>
        /// Paint draws a white frame over oldSelectedControl and an orange frame around
        /// selectedControl. Every selection change saves the previous chart here first so its frame
        /// is erased.
        /// </summary>
        private Chart selectedControl;
        private Chart oldSelectedControl;
        /// <summary>
        /// Keyboard position of the selected cell. It is used to find the chart again after the
        /// grid is rebuilt, because chart objects are recreated.
        /// </summary>
        private int selectedControlRowNumber;
        private int selectedControlColumnNumber;
        /// <summary>
        /// Flags read by Paint. The highlight flags choose row, column or single-cell frames. The
        /// remove flags ask for one pass that paints every frame white, after which Paint clears
        /// them.
        /// </summary>
        private bool shallHighlightColumn;
        private bool shallRemoveHighlightColumn;
        private bool shallHighlightRow;
        private bool shallRemoveHighlightRow;
        /// <summary>
        /// Both pens are 5 pixels wide, so the white pen fully covers an orange frame drawn at the
        /// same place.
        /// </summary>
        private Pen whitePen = new Pen(Color.White, 5);
        private Pen highlightedPen = new Pen(Color.Orange, 5);
        private bool useIntegrationInReflexDetection;
        /// <summary>
        /// Exists only when showMeanNumberOnGraph was true when InitMatrix ran. Every use goes
        /// through a null check for that reason.
        /// </summary>
        private TextCurveMatrix textCurveMatrix;
        /// <summary>
        /// Level per column in dB. It is kept sorted ascending after each addition, so a column's
        /// index equals its rank.
        /// </summary>
        private List<int> levelList;
        private bool showMeanNumberOnGraph;
        private Panel panel1;
        /// <summary>
        /// When true, the Y axis is mirrored around zero instead of extending mainly to one side.
        /// UpdateReflexCurves recomputes it from the menu check and from negative means.
        /// </summary>
        private bool displaySymmetric;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem display5ToolStripMenuItem;
        private ContextMenuStrip deleteRowContextMenuStrip;
        private ToolStripMenuItem deleteRowToolStripMenuItem;
        private ContextMenuStrip DeleteColumnContextMenuStrip;
        private ToolStripMenuItem deleteColumnToolStripMenuItem;
        private ToolTip toolTip1;
        private ToolTip ContraToolTip;
        private ToolStripMenuItem RemoveIndication;
        private ToolStripMenuItem IndicateThreshold;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem stimulusToolStripMenuItem1;
        private ToolStripMenuItem intensitiesToolStripMenuItem1;
        private ToolStripMenuItem ipsiToolStripMenuItem;
        private ToolStripMenuItem contraToolStripMenuItem;
        private ToolStripMenuItem changeViewToolStripMenuItem;
        private ToolStripMenuItem retestStimulusToolStripMenuItem;
        /// <summary>
        /// True while a whole-row retest is running. EndOfSubTest moves the run on one column per
        /// finished sub-test.
        /// </summary>
        private bool runManualAllRow;
        private ToolStripMenuItem symmetricScalingToolStripMenuItem;
        /// <summary>
        /// True shows charts, false shows number labels. The choice is stored in the test settings
        /// by changeViewToolStripMenuItem_Click.
        /// </summary>
        private bool drawAsGraph = true;
        /// <summary>
        /// Chooses between the ml ranges for 226 Hz and the mmho ranges for other tones in
        /// ChangeGraphDisplayMode. It is updated from each cell's last data line or from the test
        /// settings before a manual test or an edit.
        /// </summary>
        private ProbeToneFrequency probeToneFrequency;

        /// <summary>
        /// Cleared by UpdateObserver while observers are notified and exposed through
        /// AllowDrawning.
        /// </summary>
        private bool allowDrawning = true;

        /// <summary>
        /// Sign convention of the display. When false, live samples are mirrored and the axis range
        /// extends below zero.
        /// </summary>
        private bool displayPositive = true;

        public ReflexMatrixControl()
        {
            // InitializeComponent must run first: the menu items it creates are filled by
            // InitStimulusToolStripMenuItem and captioned by UpdateResources further down.
            InitializeComponent();
            // The control paints its own selection frames in Paint. Double buffering with all
            // painting in WM_PAINT keeps the repeated Refresh calls from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            dimColor = Color.FromArgb(224, 224, 224);
            // The button and level lists start empty. They are filled by SetLevelList,
            // SetStimulusEnumList or SetDataMatrix before a grid is drawn.
            stimulusLabelList = new List<Button>(10);
            levelLabelList = new List<Button>(10);
            levelList = new List<int>(10);
            ipsiStimulusGeneralList = StimulusDictionary.GetIpsiStimulusTextList();
            contraStimulusGeneralList = StimulusDictionary.GetContraStimulusTextList();
            // The corner button is created once. Its position, size, colour and caption are set
            // again by each DrawMatrix pass.
            lastCornerButton = new Button
            {
                FlatStyle = FlatStyle.Flat,
                AutoSize = true,
                Location = new Point(0, 0),
                Name = "numberLabel1",
                Size = new Size(29, 13),
                TabIndex = 0,
                Text = ""
            };
            // Any focus the corner button receives is passed straight back to the selected cell,
            // so arrow keys keep moving through the grid.
            lastCornerButton.Enter += RemoveFocus;
            InitStimulusToolStripMenuItem();

            UpdateResources();
        }

        public bool UseIntegrationInReflexDetection
        {
            get => useIntegrationInReflexDetection;

            set => useIntegrationInReflexDetection = value;
        }

        /// <summary>
        /// Must be set before InitMatrix or SetDataMatrix. The text-curve matrix is only created at
        /// that point, and turning it on later shows no means.
        /// </summary>
        public bool ShowMeanNumberOnGraph
        {
            get => showMeanNumberOnGraph;

            set => showMeanNumberOnGraph = value;
        }

        public bool IsActivate { get; set; }

        /// <summary>
        /// The setter only stores the value. The axes change the next time a cell's display mode is
        /// rebuilt, for example by UpdateReflexCurves or a manual test start.
        /// </summary>
        public ProbeToneFrequency ProbeToneFrequency
        {
            get => probeToneFrequency;

            set => probeToneFrequency = value;
        }

        public EarSide EarSide
        {
            get => earSide;
            set
            {
                // The ear changes only while the grid follows the selected ear. Colours and curves
                // are refreshed either way.
                if (showSelectedEar)
                {
                    earSide = value;
                }
                // Left ear is blue and right ear is red; other code relies on the same mapping.
                Color newColor = (earSide == EarSide.LeftEarSide) ? Color.Blue : Color.Red;
                // The order matters: curve colours first, then the band colour, then a reload of
                // the stored data for the ear, and finally UpdateUi on every chart so the changes
                // are drawn.
                ChangeCurvesColor(newColor);
                UpdateGraphColor();
                UpdateReflexCurves();
                UpdateCurves();
            }
        }

        public bool ShowSelectedEar
        {
            get => showSelectedEar;
            set
            {
                // Turning this on also reads the logic manager's ear at once. Turning it off keeps
                // the current ear as it is.
                showSelectedEar = value;
                if (value)
                {
                    // Following the selected ear takes over the ear that is currently active in
                    // the logic manager.
                    earSide = LogicManager.Instance().Earside;
                }
            }
        }

        public bool ShowLeft
        {
            get => showLeft;

            set
            {
                // The ear is set directly, bypassing the showSelectedEar check, and nothing is
                // recoloured or reloaded. The curves keep their old colour and data until the
                // EarSide setter or UpdateReflexCurves runs.
                showLeft = value;
                earSide = EarSide.LeftEarSide;
            }
        }

        public bool ShowRight
        {
            get => showRight;

            set
            {
                // Same as ShowLeft for the right ear: the field is set without recolouring or
                // reloading.
                showRight = value;
                earSide = EarSide.RightEarSide;
            }
        }

        /// <summary>
        /// Raised by ReflexTestClick just before the manual test request is handed to the logic
        /// manager.
        /// </summary>
        public event StartManualTest StartManualTestEvent;
        public bool IndividualReflexSelection { get; set; }

        /// <summary>
        /// Selects the narrower 0.15 ml or 0.3 mmho axis ranges in ChangeGraphDisplayMode and the
        /// smaller inset of the mean text in InitGraph.
        /// </summary>
        public bool DisplayAs015 { get; set; }

        public DisplayMode DisplayMode
        {
            get => displayMode;
            set
            {
                // Only the mode and the selection frame change here. The layout is rebuilt the
                // next time DrawMatrix runs, for example on resize.
                displayMode = value;
                SetDefaultHighlightControl();
            }
        }

        /// <summary>
        /// Key into the test data manager and the test settings. SendMessageToControls drops
        /// samples whose test id differs.
        /// </summary>
        public int TestID { get; set; }

        public bool ManualMode
        {
            get => manualMode;
            set
            {
                // Switching on wires the click handlers of the row and column buttons, and
                // switching off removes them. Any row run flag is cleared, while the run's column
                // index is left as it is.
                manualMode = value;
                ChangeControlToManualMode(value);
                runManualAllRow = false;
            }
        }

        /// <summary>
        /// Read only by EndOfSubTest. With ReflexCriteriaAndPass, a passed cell ends a row run.
        /// </summary>
        public StopCriteria Stopcriteria { get; set; } = StopCriteria.ReflexCriteriaAndPass;

        /// <summary>
        /// Read when a cell is built, for the 3000 or 1500 ms time axis and the stimulus trace
        /// type, and when the zoom window is updated. Cells built earlier keep their axis.
        /// </summary>
        public bool IsPulsedReflexes { get; set; }

        public bool AllowDrawning
        {
            get => allowDrawning;

            set => allowDrawning = value;
        }

        public bool DrawAsGraph
        {
            get => drawAsGraph;

            // The setter does not redraw. DrawMatrix must run for the grid to switch between
            // charts and labels.
            set => drawAsGraph = value;
        }

        public bool DisplayPositive
        {
            // UpdateReflexCurves passes this flag to the stored data when reloading, while
            // NewReflexData mirrors live samples itself. The axis ranges must match whichever sign
            // is in use.
            get => displayPositive;

            set => displayPositive = value;
        }

        /// <summary>
        /// Carries the pressure text, formatted with the invariant culture, and the probe-tone text
        /// from the chosen cell's last data line.
        /// </summary>
        public event UpdateMainGraphTitle UpdateMainGraphTitleEvent;

        public EarSide ImpCurrentSelectedEarSide { get; set; } = EarSide.LeftEarSide;

        public void SetDefaultHighlightControl()
        {
            // The chart is looked up again at the remembered keyboard position, so after a rebuild
            // the frame lands on the new chart object at the same coordinates. oldSelectedControl
            // is not changed here, so Paint erases whatever frame it last recorded.
            if (graphMatrix != null)
            {
                selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                ChangeSelectedControl();
                selectedControl?.Focus();
            }
        }

        /// <summary>
        /// Called from outside to close the zoom window. The reference is cleared so the next
        /// Ctrl+Z or menu click opens a fresh window.
        /// </summary>
        public void CloseZoomForm()
        {
            if (zoomForm != null)
            {
                // The handler is removed before Close, so closing does not call back into
                // CloseZoomFormFun.
                zoomForm.CloseZoomFormEvent -= CloseZoomFormFun;
                zoomForm.Close();
                zoomForm = null;
            }
        }

        /// <summary>
        /// Called by the zoom window when it closes itself. Only the reference and the subscription
        /// are dropped, because the form is already closing.
        /// </summary>
        public void CloseZoomFormFun()
        {
            if (zoomForm != null)
            {
                zoomForm.CloseZoomFormEvent -= CloseZoomFormFun;
            }

            zoomForm = null;
        }

        /// <summary>
        /// Asks every chart to redraw from its curves. It is needed after curve data, colours or
        /// axes change, because changing a curve alone does not repaint its chart.
        /// </summary>
        public void UpdateCurves()
        {
            if (graphMatrix == null)
            {
                return;
            }

            for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
            {
                for (int j = 0; j < graphMatrix.GetNumberOfColumns(); j++)
                {
                    graphMatrix.GetGraphControl(i, j).UpdateUi();
                }
            }
        }

        /// <summary>
        /// Does nothing before the grid exists. Otherwise it passes InvalidateAll to each chart.
        /// </summary>
        public void InvalidateAll()
        {
            if (graphMatrix != null)
            {
                for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
                {
                    for (int j = 0; j < graphMatrix.GetNumberOfColumns(); j++)
                    {
                        graphMatrix.GetGraphControl(i, j).InvalidateAll();
                    }
                }
            }
        }

        public void DrawMatrix()
        {
            if (graphMatrix != null)
            {
                // DisplayAll fits all cells into the control. The zoom modes lay out enlarged
                // cells in a scrolling panel. A mode not listed here leaves the current layout as
                // it is.
                switch (displayMode)
                {
                    case DisplayMode.DisplayAll:
                        DrawMatrixPercent();
                        break;

                    case DisplayMode.Small:
                    case DisplayMode.SmallPlus:
                    case DisplayMode.Medium:
                    case DisplayMode.MediumPlus:
                    case DisplayMode.Large:
                        DrawMatrixAbsolute();
                        break;
                }
            }
        }

        public void SetCursorToSpeakers(bool speakercursor)
        {
            // The call is dropped before anything is stored when the grid does not exist yet, so a
            // cursor choice made before InitMatrix is lost.
            if (graphMatrix == null)
            {
                return;
            }

            isSpeakersCursor = speakercursor;
            // The user's choice is remembered separately because isSpeakersCursor is forced on for
            // a moment whenever a test is started from the keyboard or a row run.
            originalIsSpeakersCursor = isSpeakersCursor;
            UpdateCursor();
        }

        public void EndOfSubTest()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(EndOfSubTest));
                return;
            }

            // While a whole row is being retested, each finished sub-test moves to the next
            // column. With the reflex-criteria-and-pass stop rule, a cell already painted in the
            // pass colour ends the run early. This method can be called from the test thread, so
            // it re-posts itself to the UI thread first.
            if (runManualAllRow)
            {
                // The pass check looks at the column just finished, before the index moves on. For
                // example, a pass at column 1 stops the run there, and columns 2 and later are not
                // tested.
                if (Stopcriteria == StopCriteria.ReflexCriteriaAndPass && graphMatrix.GetGraphControl(currentRowIndex, manualTestColIndexWhenAllRowRunnig) != null)
                {
                    if (graphMatrix.GetGraphControl(currentRowIndex, manualTestColIndexWhenAllRowRunnig).BackColor == passColor)
                    {
                        manualTestColIndexWhenAllRowRunnig = -1;
                        runManualAllRow = false;
                        return;
                    }
                }

                manualTestColIndexWhenAllRowRunnig++;
                // Running past the last column ends the row run and resets the column index to -1,
                // meaning "no run".
                if (manualTestColIndexWhenAllRowRunnig == graphMatrix.GetNumberOfColumns())
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                    runManualAllRow = false;
                    return;
                }
                // RunManualTest itself ends the run if this next cell is dimmed as an invalid
                // combination.
                RunManualTest(currentRowIndex, manualTestColIndexWhenAllRowRunnig);
            }
            else
            {
                // When no row run is active, the column index is reset as well, so a later run
                // always starts from a clean state.
                manualTestColIndexWhenAllRowRunnig = -1;
                runManualAllRow = false;
            }
        }

        public void DisposeAllGraphs()
        {
            // The grid's event handlers are removed before each chart is disposed, so no disposed
            // chart keeps this control alive through its handlers. Labels are cleared separately,
            // by DisposeAllReflexLabels.
            if (graphMatrix != null)
            {
                for (int row = 0; row < graphMatrix.GetNumberOfRows(); row++)
                {
                    for (int col = 0; col < graphMatrix.GetNumberOfColumns(); col++)
                    {
                        Chart control = graphMatrix.GetGraphControl(row, col);
                        if (control != null)
                        {
                            control.Click -= ReflexMatrixControl_Click_1;
                            control.MouseClick -= ReflexMatrixControl_MouseClick;
                            control.PreviewKeyDown -= ReflexMatrixControl_PreviewKeyDown;
                            control.MouseHover -= ControlMouseHover;
                            control.Dispose();
                        }
                    }
                }
                graphMatrix.Clear();
            }
        }

        public void DisposeAllReflexCurves()
        {
            // Each DisposeAll curve method only forwards to its matrix and does nothing when that
            // matrix was never created.
            reflexMatrix?.DeleteAllCurveRef();
        }

        public void DisposeAllTextCurves()
        {
            textCurveMatrix?.DeleteAllCurveRef();
        }

        public void DisposeAllStimulusCurves()
        {
            stimulusMatrix?.DeleteAllCurveRef();
        }

        /// <summary>
        /// The filter runs on the calling thread, before NewReflexData moves the work to the UI
        /// thread.
        /// </summary>
        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
            // Data for the other ear or for another test is ignored, because this grid shows one
            // ear of one test.
            if (rtdi.Earside != earSide)
            {
                return;
            }

            if (rtdi.RtTestId != TestID)
            {
                return;
            }

            NewReflexData(rtdi);
        }

        /// <summary>
        /// Only the row buttons are rebuilt, not the grid. Captions are filled only for rows that
        /// already have an output entry, so the output list needs to be set first for the captions
        /// to appear.
        /// </summary>
        public void SetStimulusEnumList(List<Stimulus> list)
        {
            stimulusEnumList = list;
            InitStimulusLabelList();
        }

        /// <summary>
        /// Reloads every cell from the stored data of the current ear: curves, colours, axes, mean
        /// texts, label states and pass backgrounds. It returns without any change when the test is
        /// missing or is not a reflex test, and skips each part whose shape does not match the
        /// on-screen matrices.
        /// </summary>
        public void UpdateReflexCurves()
        {
            Color newColor = (earSide == EarSide.LeftEarSide) ? Color.Blue : Color.Red;

            TestData td = TestDataManager.Instance().GetTestData(TestID);
            if (td == null)
            {
                return;
            }

            if ((td.TestType != TestType.ReflexTest) && (td.TestType != TestType.ReflexTestPulsed))
            {
                return;
            }

            // The cast is safe here because the two test types checked above are the reflex kinds.
            ReflexTestData rd = (td as ReflexTestData);

            // Three views of the same stored matrix: the reflex curves, already signed to match
            // displayPositive, the stimulus traces, and the per-cell reflex state.
            List<List<XYPointList>> data = rd.GetReflexMatrixData(earSide).GetMatrixDataList(earSide, displayPositive);
            List<List<XYPointList>> stimulus = rd.GetReflexMatrixData(earSide).GetMatrixStimulusDataList(earSide);
            List<List<ReflexLabalMode>> lb = rd.GetReflexMatrixData(earSide).GetReflexDetectedMatrix(earSide);

            if (data != null && reflexMatrix != null)
            {
                // The stored matrix and the on-screen matrices must have the same shape. If a row
                // or column edit is in progress and they differ, the update is skipped instead of
                // indexing out of range.
                if (data.Count != reflexMatrix.GetNumberOfRows())
                {
                    return;
                }

                if (data[0].Count != reflexMatrix.GetNumberOfColumns())
                {
                    return;
                }

                for (int row = 0; row < data.Count; row++)
                {
                    // The symmetric flag is reset from the menu check at every row and then forced
                    // on by any negative mean in the row. Because of this, one negative cell also
                    // widens the scale of the cells that follow it.
                    displaySymmetric = symmetricScalingToolStripMenuItem.Checked;
                    for (int col = 0; col < data[0].Count; col++)
                    {
                        // A null last data line means the cell has never been measured. Its axes
                        // then keep their current range, and only its curve and colour are reset
                        // below.
                        ReflexTestDataLine lastDataLine = (ReflexTestDataLine)rd.GetReflexMatrixData(earSide).GetTestData(row, col).GetLastDataLine();

                        if (lastDataLine != null)
                        {
                            // NaN means no mean is available, and it must not trigger symmetric
                            // scaling.
                            if (!double.IsNaN(lastDataLine.MeanOfArea) && lastDataLine.MeanOfArea < 0.0)
                            {
                                displaySymmetric = true;
                            }

                            // Each measured cell gets axes for its own probe tone, because the
                            // field is set before ChangeGraphDisplayMode. After the loop, the
                            // field holds the tone of the last measured cell.
                            probeToneFrequency = lastDataLine.ProbeToneFrequency;

                            // The axes are rebuilt with displaySymmetric as it stands at this
                            // cell, so the order of cells within the row decides which ones get
                            // the wider scale.
                            ChangeGraphDisplayMode(graphMatrix.GetGraphControl(row, col), (LineCurve)reflexMatrix.GetCurve(row, col), (LineCurve)stimulusMatrix.GetCurve(row, col));
                        }

                        reflexMatrix.GetCurve(row, col).Color = newColor;
                        // The curve takes the stored point list for its cell, replacing whatever
                        // live samples it held.
                        reflexMatrix.GetCurve(row, col).DataList = data[row][col].PointList;

                        if (stimulus != null && stimulusMatrix.GetCurve(row, col) != null)
                        {
                            stimulusMatrix.GetCurve(row, col).DataList = stimulus[row][col].PointList;
                        }

                        if (showMeanNumberOnGraph)
                        {
                            TextCurve tc = textCurveMatrix?.GetCurve(row, col);
                            if (tc != null && lastDataLine != null)
                            {
                                // A mean of -1 or NaN is treated as no value, and the label is
                                // blanked with a space instead.
                                if (lastDataLine.MeanOfArea != -1d && !double.IsNaN(lastDataLine.MeanOfArea))
                                {
                                    // The mean is shown with two decimals in the current thread
                                    // culture. For example, 0.1234 becomes "0.12" with a point or
                                    // "0,12" with a comma.
                                    string mean = String.Format(Thread.CurrentThread.CurrentCulture, "{0:0.00}", (lastDataLine.MeanOfArea));
                                    if (0 < tc.TextLabels.Count)
                                    {
                                        tc.TextLabels[0] = mean;
                                    }
                                }
                                else if (textCurveMatrix.GetCurve(row, col) != null && 0 < tc.TextLabels.Count)
                                {
                                    tc.TextLabels[0] = " ";
                                }
                            }
                        }
                    }
                }
            }

            // The label and background part runs on its own and also runs when the curve data is
            // null. Shape mismatches here skip only this part.
            if (lb != null)
            {
                if (labelMatrix != null)
                {
                    if (lb.Count != labelMatrix.GetNumberOfRows())
                    {
                        return;
                    }

                    if (lb[0].Count != labelMatrix.GetNumberOfColumns())
                    {
                        return;
                    }

                    for (int row = 0; row < lb.Count; row++)
                    {
                        for (int col = 0; col < lb[0].Count; col++)
                        {
                            if (labelMatrix.GetLabelControl(row, col) != null)
                            {
                                labelMatrix.GetLabelControl(row, col).ReflexLabalMode = lb[row][col];
                                labelMatrix.GetLabelControl(row, col).Refresh();
                                // The pass colour is set directly. Any other state goes back
                                // through ValidateCombination, which restores either the dimmed or
                                // the normal background.
                                if (lb[row][col] == ReflexLabalMode.Pass)
                                {
                                    // A passed cell gets the pass colour directly.
                                    graphMatrix.GetGraphControl(row, col).BackColor = passColor;
                                }
                                else
                                {
                                    ValidateCombination(row, col);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears one row for the ear currently shown. It runs on the UI thread and does nothing
        /// before the grid exists.
        /// </summary>
        public void ClearCurves(int rowIndex, EarSide eSide)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ClearCurves(rowIndex, eSide)));
                return;
            }

            if (earSide != eSide)
            {
                return;
            }

            if (graphMatrix == null)
            {
                return;
            }

            // Curves are emptied before the backgrounds are reset. Each curve matrix is checked
            // for null, because the text matrix exists only when means are shown.
            reflexMatrix?.ClearCurves(rowIndex);
            stimulusMatrix?.ClearCurves(rowIndex);
            textCurveMatrix?.ClearCurves(rowIndex);

            // The row's background is reset first, and validation then re-dims the invalid cells.
            graphMatrix?.Clear(rowIndex, graphColor);
            for (int row = rowIndex; row < graphMatrix.GetNumberOfRows(); row++)
            {
                for (int col = 0; col < graphMatrix.GetNumberOfColumns(); col++)
                {
                    ValidateCombination(rowIndex, col);
                    graphMatrix.GetGraphControl(rowIndex, col).UpdateUi();
                }
            }
            // The row's labels go back to no reflex state, so the number view matches the emptied
            // curves.
            for (int col = 0; col < labelMatrix.GetNumberOfColumns(); col++)
            {
                if (labelMatrix.GetLabelControl(rowIndex, col) != null)
                {
                    labelMatrix.GetLabelControl(rowIndex, col).ReflexLabalMode = ReflexLabalMode.None;
                    labelMatrix.GetLabelControl(rowIndex, col).Refresh();
                }
            }
        }

        /// <summary>
        /// Thread-safe form of ClearOneCurve. It ignores requests for the other ear and requests
        /// made before the grid exists.
        /// </summary>
        public void ClearOneCurve(int r, int c, EarSide side)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ClearOneCurve(r, c, side)));
                return;
            }

            if (earSide != side)
            {
                return;
            }

            if (graphMatrix == null)
            {
                return;
            }

            ClearOneCurve(r, c);
        }

        /// <summary>
        /// Clears every cell through ClearOneCurve. Backgrounds, including pass colours, are left
        /// as they are.
        /// </summary>
        public void ClearAllCurve()
        {
            if (graphMatrix == null)
            {
                return;
            }

            for (int r = 0; r < graphMatrix.GetNumberOfRows(); r++)
            {
                for (int c = 0; c < graphMatrix.GetNumberOfColumns(); c++)
                {
                    ClearOneCurve(r, c);
                }
            }
        }

        /// <summary>
        /// The cell's background is left as it is, so a pass colour stays. ReflexTestClick resets
        /// the background separately when a new test starts.
        /// </summary>
        public void ClearOneCurve(int r, int c)
        {
            // Indices outside the grid are ignored.
            if (r < 0 || graphMatrix.GetNumberOfRows() <= r || c < 0 || graphMatrix.GetNumberOfColumns() <= c)
            {
                return;
            }

            reflexMatrix.GetCurve(r, c).DataList.Clear();
            stimulusMatrix.GetCurve(r, c).DataList.Clear();

            // The null-conditional makes the comparison false when there is no text matrix, so the
            // label write is skipped.
            if (0 < textCurveMatrix?.GetCurve(r, c).TextLabels.Count)
            {
                textCurveMatrix.GetCurve(r, c).TextLabels[0] = "";
            }

            // The chart is redrawn after its curves change, so the emptied cell shows at once.
            graphMatrix.GetGraphControl(r, c).UpdateUi();

            // The number-view label is reset together with the chart, so both views agree.
            labelMatrix.GetLabelControl(r, c).ReflexLabalMode = ReflexLabalMode.None;
            labelMatrix.GetLabelControl(r, c).Refresh();
        }

        public void SetOutputList(List<Output> list)
        {
            // The list is kept by reference. Later row inserts and deletes change the caller's
            // list object too.
            OutputList = list;
        }

        public void SetLevelList(List<int> list)
        {
            // The list is kept by reference, so adding or deleting a column later also adds, sorts
            // or removes entries in the caller's list.
            levelList = list;
            InitLevelLabelList();
        }

        /// <summary>
        /// All old cells, curves and labels are disposed before new ones are built. Negative sizes
        /// leave the grid empty.
        /// </summary>
        public void InitMatrix(int row, int column)
        {
            // The old grid is torn down before the sizes are checked, so a call with a negative
            // size leaves an empty control.
            DisposeAllElements();

            if (0 <= row && 0 <= column)
            {
                graphMatrix = new GraphMatrix(row, column);
                labelMatrix = new LabelMatrix(row, column);
                reflexMatrix = new CurveMatrix(row, column);
                stimulusMatrix = new CurveMatrix(row, column);
                // The text matrix exists only when means are shown. Every later use has to allow
                // for it being null.
                if (showMeanNumberOnGraph)
                {
                    textCurveMatrix = new TextCurveMatrix(row, column);
                }
                // Fresh lists are created for each build. The old bands and baselines were
                // disposed by DisposeAllElements.
                listOfFilledCurve = new List<FilledCurve>();
                listOfZeroCurve = new List<LineCurve>();
                // Charts are built before labels, because InitGraph also adds the curves and
                // validates the cell. DrawMatrix then positions everything, and the highlight is
                // set last so it finds the new chart objects.
                InitGraphControl();
                InitNumberLabelControl();
                DrawMatrix();
                SetDefaultHighlightControl();
            }
        }

        /// <summary>
        /// Runs InitLabel for every cell. It assumes labelMatrix has the same shape as graphMatrix.
        /// </summary>
        public void InitNumberLabelControl()
        {
            for (int r = 0; r < graphMatrix.GetNumberOfRows(); r++)
            {
                for (int c = 0; c < graphMatrix.GetNumberOfColumns(); c++)
                {
                    InitLabel(r, c);
                }
            }
        }

        /// <summary>
        /// Runs InitGraph for every cell. It assumes the curve matrices were created with the same
        /// shape as graphMatrix.
        /// </summary>
        public void InitGraphControl()
        {
            for (int r = 0; r < graphMatrix.GetNumberOfRows(); r++)
            {
                for (int c = 0; c < graphMatrix.GetNumberOfColumns(); c++)
                {
                    InitGraph(r, c);
                }
            }
        }

        public int GetSelectedGraphRow()
        {
            // This is the menu target row, which a stimulus-button click also sets, so it may
            // differ from the row of the framed cell.
            return currentRowIndex;
        }

        public int GetSelectedGraphColumn()
        {
            return currentColumnIndex;
        }

        /// <summary>
        /// The row settings are read from column 0 and the levels from row 0, so every row is
        /// assumed to have one stimulus and every column one level.
        /// </summary>
        public void SetDataMatrix(DataMatrix datamatrix)
        {
            dataMatrix = datamatrix;

            if (dataMatrix != null)
            {
                // New list objects are created, so lists given earlier through SetOutputList or
                // SetLevelList are no longer shared.
                stimulusEnumList = new List<Stimulus>(10);
                OutputList = new List<Output>(10);
                levelList = new List<int>(10);

                for (int r = 0; r < dataMatrix.GetNumberOfRows(); r++)
                {
                    ReflexData rd = dataMatrix.GetReflexData(r, 0);
                    OutputList.Add(rd.Output);
                    stimulusEnumList.Add(rd.Stimulus);
                }

                for (int c = 0; c < dataMatrix.GetNumberOfColumns(); c++)
                {
                    ReflexData rd = dataMatrix.GetReflexData(0, c);
                    levelList.Add(rd.Level);
                }
                // The buttons must exist before InitMatrix: InitLabel copies the level text, and
                // DrawMatrix measures the first level button to size the strips.
                InitLevelLabelList();
                InitStimulusLabelList();
                InitMatrix(dataMatrix.GetNumberOfRows(), dataMatrix.GetNumberOfColumns());

                // Observers are attached only after InitMatrix has created the charts they notify.
                for (int r = 0; r < dataMatrix.GetNumberOfRows(); r++)
                {
                    for (int c = 0; c < dataMatrix.GetNumberOfColumns(); c++)
                    {
                        // Each stored cell notifies its chart directly, so the cell and chart must
                        // be at the same row and column.
                        dataMatrix.GetReflexData(r, c).AttachObserver(graphMatrix.GetGraphControl(r, c));
                    }
                }
            }
        }

        public void Zoom(bool isUpDirection)
        {
            int number = (int)displayMode;

            // The display mode is treated as an integer and clamped to 0..5, so zooming never
            // leaves the enum range. Grid objects that do not exist yet only get the mode stored;
            // drawing is skipped until they exist.
            if (isUpDirection)
            {
                if (number + 1 <= 5)
                {
                    number++;
                }
                else
                {
                    number = 5;
                }
            }
            else
            {
                if (number - 1 >= 0)
                {
                    number--;
                }
                else
                {
                    number = 0;
                }
            }

            displayMode = (DisplayMode)number;

            if (graphMatrix == null)
            {
                return;
            }

            // After the layout is rebuilt, each chart redraws its curves at the new size, and
            // Refresh repaints the selection frame.
            DrawMatrix();
            for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
            {
                for (int j = 0; j < graphMatrix.GetNumberOfColumns(); j++)
                {
                    graphMatrix.GetGraphControl(i, j).UpdateUi();
                }
            }

            Refresh();
        }

        private void InitLabel(int ro, int co)
        {
            // Location and size set here are placeholders; DrawMatrix places and sizes every
            // label.
            ReflexLabel label = labelMatrix.GetLabelControl(ro, co);
            label.AutoSize = false;
            label.Location = new Point(42, 95);
            label.Name = "rowLabel";
            label.Size = new Size(34, 13);
            // The "row,col" tag is the only link from a clicked label back to its cell, and it is
            // renumbered after row and column edits.
            string tag = ro + "," + co;
            label.Tag = tag;
            label.TabIndex = ro * co + co;
            label.TabStop = true;
            // The label shows its column's level. Labels of columns beyond the level list are left
            // without text.
            if (0 <= co && co < levelLabelList.Count)
            {
                label.Text = levelLabelList[co].Text;
            }
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Enabled = true;
            label.Visible = true;
            label.BackColor = Color.White;
            label.BorderStyle = BorderStyle.None;
            // Labels use the same handlers as charts, so clicking, right-clicking, keys and hover
            // behave the same in number view.
            label.Click += ReflexMatrixControl_Click_1;
            label.MouseClick += ReflexMatrixControl_MouseClick;
            label.PreviewKeyDown += ReflexMatrixControl_PreviewKeyDown;
            label.MouseHover += ControlMouseHover;

            // Validation runs again after the label exists, so the label's Enabled state matches
            // its chart.
            ValidateCombination(ro, co);
        }

        private void DisposeAllElements()
        {
            // Resize events raised while cells are being removed would redraw a half-cleared grid.
            // The flag makes ReflexMatrixControl_Resize skip them.
            disposingInProgress = true;

            // Curve objects are released before the charts that draw them are disposed.
            DisposeAllListOfFilledCurve();
            DisposeAllListOfZeroCurve();
            DisposeAllStimulusCurves();
            DisposeAllReflexCurves();
            DisposeAllReflexLabels();
            DisposeAllGraphs();

            disposingInProgress = false;
        }

        private void DisposeAllReflexLabels()
        {
            // Labels are only cleared from their matrix here, not disposed one by one.
            labelMatrix?.Clear();
        }

        private void InitStimulusToolStripMenuItem()
        {
            // Both submenus are built once at construction. contextMenuStrip1_Opening later
            // rebuilds or empties the ipsi list depending on the probe tone.
            ipsiToolStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < ipsiStimulusGeneralList.Count; i++)
            {
                // Name and Text are both the stimulus caption, and the click handler maps the Text
                // back to a Stimulus.
                ToolStripMenuItem t = new ToolStripMenuItem
                {
                    Name = ipsiStimulusGeneralList[i].ToString(),
                    Size = new Size(120, 22),
                    Text = ipsiStimulusGeneralList[i].ToString()
                };
                t.Click += addIpsiToolStripMenuItem_Click;
                ipsiToolStripMenuItem.DropDownItems.Add(t);
            }
            contraToolStripMenuItem.DropDownItems.Clear();
            foreach (object s in contraStimulusGeneralList)
            {
                ToolStripMenuItem t = new ToolStripMenuItem
                {
                    Name = s.ToString(),
                    Size = new Size(120, 22),
                    Text = s.ToString()
                };
                t.Click += addContraToolStripMenuItem_Click;
                contraToolStripMenuItem.DropDownItems.Add(t);
            }
        }

        private void NewReflexData(ReflexTestDataInfo rtd)
        {
            // Applies one incoming sample to one cell on the UI thread: the reflex and stimulus
            // points are appended, the first sample moves the selection, and the label state, pass
            // colour, mean text and redraw follow.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => NewReflexData(rtd)));
                return;
            }

            if (reflexMatrix == null)
            {
                return;
            }

            // Row and Col are assumed to lie inside the grid. No bounds check is made before the
            // curves are looked up.
            Curve cc = reflexMatrix.GetCurve(rtd.Row, rtd.Col);

            // A NaN reflex X skips only the reflex point. The stimulus point of the same sample is
            // still added below.
            if (!double.IsNaN(rtd.ReflexXData))
            {
                // When the display is negative, samples are mirrored here. The stored data keeps
                // its own sign, so the axis ranges set in ChangeGraphDisplayMode must match this
                // flip.
                cc.DataList.Add(new XYPoint(rtd.ReflexXData, (!DisplayPositive) ? -1 * rtd.ReflexYData : rtd.ReflexYData));
            }

            Curve stim = stimulusMatrix.GetCurve(rtd.Row, rtd.Col);
            if (stim != null && !double.IsNaN(rtd.StimulusXData))
            {
                stim.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
            }

            // The first sample of a test moves both the keyboard position and the menu target to
            // that cell, so the frame follows the measurement.
            if (rtd.IsFirstTime)
            {
                selectedControlColumnNumber = rtd.Col;
                selectedControlRowNumber = rtd.Row;
                currentColumnIndex = selectedControlColumnNumber;
                currentRowIndex = selectedControlRowNumber;
                oldSelectedControl = selectedControl;
                selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                ChangeSelectedControl();
            }

            // The label state is updated on every sample, so the number view shows detection as it
            // happens.
            if (labelMatrix?.GetLabelControl(rtd.Row, rtd.Col) != null)
            {
                labelMatrix.GetLabelControl(rtd.Row, rtd.Col).ReflexLabalMode = rtd.ReflexDetected;
                labelMatrix.GetLabelControl(rtd.Row, rtd.Col).Refresh();
            }

            // Only a pass is painted here. Other states leave the background unchanged until
            // UpdateReflexCurves or a clear runs.
            if (rtd.ReflexDetected == ReflexLabalMode.Pass && graphMatrix.GetGraphControl(rtd.Row, rtd.Col) != null)
            {
                Chart c = graphMatrix.GetGraphControl(rtd.Row, rtd.Col);
                c.BackColor = passColor;
                c.UpdateUi();
            }

            if (showMeanNumberOnGraph && textCurveMatrix != null)
            {
                if (!double.IsNaN(rtd.MeanOfArea))
                {
                    TextCurve tc = textCurveMatrix.GetCurve(rtd.Row, rtd.Col);
                    if (tc != null)
                    {
                        // The text position is recomputed from the current axis end. For example,
                        // it is 1150 on a 1500 ms axis and 2650 on a 3000 ms axis, and Y is kept.
                        double xPosition = cc.CoordinateSystem.XAxis.Max - 350;
                        tc.DataList[0] = new XYPoint(xPosition, tc.DataList[0].Y);
                        string mean = String.Format(Thread.CurrentThread.CurrentCulture, "{0:0.00}", (rtd.MeanOfArea));
                        if (0 < tc.TextLabels.Count)
                        {
                            tc.TextLabels[0] = mean;
                        }
                    }
                }
            }

            // The chart is redrawn once per sample, after all of the cell's curves and labels have
            // changed.
            if (graphMatrix.GetGraphControl(rtd.Row, rtd.Col) != null)
            {
                graphMatrix.GetGraphControl(rtd.Row, rtd.Col).UpdateUi();
            }

            // A negative mean cannot be shown on the one-sided scale. A full refresh makes
            // UpdateReflexCurves switch that grid to symmetric scaling.
            if (!double.IsNaN(rtd.MeanOfArea) && rtd.MeanOfArea < 0.0)
            {
                UpdateReflexCurves();
            }
        }

        private void DisposeAllListOfFilledCurve()
        {
            // Does nothing before the first InitMatrix. Each entry is disposed, set to null and
            // then removed with the rest.
            if (listOfFilledCurve == null)
            {
                return;
            }

            for (int i = 0; i < listOfFilledCurve.Count; i++)
            {
                listOfFilledCurve[i]?.Dispose();
                listOfFilledCurve[i] = null;
            }
            listOfFilledCurve.Clear();
        }

        private void DisposeAllListOfZeroCurve()
        {
            // Same pattern as the band list: entries are disposed, set to null, and the list is
            // cleared.
            if (listOfZeroCurve == null)
            {
                return;
            }

            for (int i = 0; i < listOfZeroCurve.Count; i++)
            {
                listOfZeroCurve[i]?.Dispose();
                listOfZeroCurve[i] = null;
            }
            listOfZeroCurve.Clear();
        }

        /// <summary>
        /// Recolours every band in the grid at once, because the bands are kept in one flat list.
        /// </summary>
        private void UpdateGraphColor()
        {
            // Only the fill colour of the background band follows the ear. The curve colour is set
            // separately in ChangeCurvesColor.
            Color lightGray = (earSide == EarSide.LeftEarSide) ? ImpConstants.BlueGraphColor : ImpConstants.ReadGraphColor;

            if (listOfFilledCurve == null)
            {
                return;
            }

            foreach (FilledCurve curve in listOfFilledCurve)
            {
                curve.Color2 = lightGray;
            }
        }

        /// <summary>
        /// Called once from the constructor. The view-toggle caption set here is replaced each time
        /// the main menu opens, according to the current view.
        /// </summary>
        private void UpdateResources()
        {
            display5ToolStripMenuItem.Text = Resources.ShowLargeGraph;
            changeViewToolStripMenuItem.Text = Resources.StringReflexMenuChangeView;
            symmetricScalingToolStripMenuItem.Text = Resources.String_SymmetricScaling;
            RemoveIndication.Text = Resources.StringReflexMenuRemoveIndication;
            IndicateThreshold.Text = Resources.StringReflexMenuIndicateThreshold;
            stimulusToolStripMenuItem1.Text = Resources.StringReflexMenuAddStimulusRow;
            ipsiToolStripMenuItem.Text = Resources.Ipsi;
            contraToolStripMenuItem.Text = Resources.Contra;
            deleteRowToolStripMenuItem.Text = Resources.StringReflexMenuDeleteRow;
            retestStimulusToolStripMenuItem.Text = Resources.StringReflexMenuRetestStimulus;
            intensitiesToolStripMenuItem1.Text = Resources.StringReflexMenuAddIntensityColumn;
            deleteColumnToolStripMenuItem.Text = Resources.StringReflexMenuDeleteColumn;
        }

        /// <summary>
        /// Builds one cell: a reflex curve with its own coordinate system, a stimulus trace, an
        /// optional mean text, a zero baseline and a background band, all sharing the reflex axes.
        /// It then sets the tag and handlers and validates the cell.
        /// </summary>
        private void InitGraph(int ro, int co)
        {
            // Location, size and tab index set here are placeholders; DrawMatrix places and sizes
            // the chart.
            Chart chart = graphMatrix.GetGraphControl(ro, co);
            chart.BorderStyle = BorderStyle.None;
            chart.AutoSize = false;
            chart.BackColor = graphColor;
            chart.Location = new Point(3, 0);
            chart.Name = "";
            chart.Size = new Size(35, 13);
            chart.TabIndex = 0;
            string tag = ro + "," + co;
            chart.Tag = tag;
            chart.Margin = new Padding(0, 0, 0, 0);
            chart.AutoScaleMode = AutoScaleMode.None;

            // The curve is added to the chart before its coordinate system is assigned. The axes
            // below belong to this reflex curve.
            LineCurve reflexCurve = chart.NewCurve<LineCurve>();
            reflexCurve.SetCurveType(ReflexCurveType.Reflex);
            chart.AddCurve(reflexCurve);
            reflexCurve.CoordinateSystem = chart.NewCoordinateSystem();

            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            // The X range must be set before AddReflexLabels, which reads Max to place and write
            // the tick labels.
            reflexCurve.CoordinateSystem.XAxis.Min = 0;
            // Pulsed stimuli get a 3-second time window, continuous ones 1.5 seconds.
            reflexCurve.CoordinateSystem.XAxis.Max = IsPulsedReflexes ? 3000 : 1500;
            reflexCurve.CoordinateSystem.XAxis.SetUnits(Resources.StringSecondShort, 0.001);
            AddReflexLabels(reflexCurve);
            // The Y range is set after the X range, because ChangeGraphDisplayMode also rebuilds
            // the X labels from the final Max.
            ChangeGraphDisplayMode(reflexCurve);
            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Inside | Placement.Start;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            reflexCurve.Color = earSide == EarSide.LeftEarSide ? Color.Blue : Color.Red;

            // The reflex curve is registered in the matrix at its row and column, where the data
            // loaders and NewReflexData look it up.
            reflexMatrix.AddCurve(reflexCurve, ro, co);
            // Every cell starts with its own empty list, so samples for one cell never appear in
            // another.
            reflexCurve.DataList = new List<XYPoint>();

            LineCurve stimulusCurve = chart.NewCurve<LineCurve>();
            stimulusCurve.CoordinateSystem = chart.NewCoordinateSystem();
            // The stimulus, text, zero and fill curves share the reflex curve's axis objects, so
            // rescaling the reflex axes moves all of them together.
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            // The stimulus trace type follows the pulsed setting, so cells created before that
            // setting changes keep the old type.
            stimulusCurve.SetCurveType(IsPulsedReflexes ? ReflexCurveType.ProbePulsedStimulus : ReflexCurveType.ProbeStimulus);
            stimulusMatrix.AddCurve(stimulusCurve, ro, co);
            chart.AddCurve(stimulusCurve);

            // The mean text is added only when the text matrix exists, so cells built while means
            // are off have no text curve.
            if (showMeanNumberOnGraph && textCurveMatrix != null)
            {
                TextCurve tc = chart.NewCurve<TextCurve>();
                tc.TextLabels.Add(" ");
                tc.Font = Fonts.Normal;
                tc.CoordinateSystem = chart.NewCoordinateSystem();
                tc.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
                tc.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
                // The mean text is placed 350 ms before the end of the axis (1150 of 1500, or 2650
                // of 3000), matching the Max - 350 used in NewReflexData.
                double x = IsPulsedReflexes ? 2650 : 1150;
                double displace = DisplayAs015 ? 0.04 : 0.07;
                // The text sits just inside the open edge of the scale: below Max when the display
                // is positive, above Min when it is negative. A smaller inset is used on the
                // smaller 0.15 scale.
                double y = (DisplayPositive) ? reflexCurve.CoordinateSystem.YAxis.Max - displace : reflexCurve.CoordinateSystem.YAxis.Min + displace;
                tc.DataList.Add(new XYPoint(x, y));
                tc.TextBoxStyle = TextBoxStyle.NoTextboxes;
                textCurveMatrix.AddCurve(tc, ro, co);
                chart.AddCurve(tc);
            }

            LineCurve zeroCurve = chart.NewCurve<LineCurve>();
            zeroCurve.CoordinateSystem = chart.NewCoordinateSystem();
            zeroCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            zeroCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            zeroCurve.SetCurveType(ReflexCurveType.Zero);
            chart.AddCurve(zeroCurve);

            // The baseline's end uses the X Max at creation, so it spans exactly the cell's time
            // axis.
            listOfZeroCurve.Add(zeroCurve);
            // A horizontal baseline at y = 0 across the whole time axis.
            zeroCurve.DataList = new List<XYPoint>()
            {
                new XYPoint(0.0, 0.0),
                new XYPoint(zeroCurve.CoordinateSystem.XAxis.Max,0.0)
            };

            FilledCurve currentFilledCurve = chart.NewCurve<FilledCurve>();
            currentFilledCurve.Color = Color.Transparent;
            currentFilledCurve.CoordinateSystem = chart.NewCoordinateSystem();
            currentFilledCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            currentFilledCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            currentFilledCurve.DataList.Clear();
            currentFilledCurve.DataList2.Clear();
            // The band spans the full axis rectangle and is filled with the ear colour.
            // UpdateBGColor reshapes it whenever the Y range changes.
            currentFilledCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Max));
            currentFilledCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Max));
            currentFilledCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Min));
            currentFilledCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Min));
            // The band's second colour follows the ear. UpdateGraphColor changes it later when the
            // ear changes.
            currentFilledCurve.Color2 = (earSide == EarSide.LeftEarSide) ? ImpConstants.BlueGraphColor : ImpConstants.ReadGraphColor;
            listOfFilledCurve.Add(currentFilledCurve);
            chart.AddCurve(-1, currentFilledCurve);

            // Axes start hidden. DrawMatrix turns them on only when the cell is tall enough.
            chart.ShowCoordinateSystems = false;

            chart.TitleText = "";
            chart.TabIndex = ro * co + co;
            // The chart has no context menu of its own. A right click goes through
            // ReflexMatrixControl_MouseClick, which shows contextMenuStrip1.
            chart.ContextMenu = null;
            chart.Click += ReflexMatrixControl_Click_1;
            chart.MouseClick += ReflexMatrixControl_MouseClick;
            chart.PreviewKeyDown += ReflexMatrixControl_PreviewKeyDown;

            chart.MouseHover += ControlMouseHover;

            ValidateCombination(ro, co);
        }

        private void AddReflexLabels(LineCurve curve)
        {
            // Sets the text for the labels on the X axis.
            curve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            // The X axis is in milliseconds and is shown in seconds through a unit factor of
            // 0.001. The three custom labels sit at 0, Max/2 and Max, with their text divided by
            // 2000 and 1000. For example, Max 1500 gives "0.75" at 750 and "1.5" at 1500; the
            // pulsed Max of 3000 gives "1.5" and "3". InvariantCulture keeps the decimal point the
            // same in every culture.
            String textForLabel2 = (curve.CoordinateSystem.XAxis.Max / 2000).ToString(CultureInfo.InvariantCulture);
            String textForLabel3 = (curve.CoordinateSystem.XAxis.Max / 1000).ToString(CultureInfo.InvariantCulture);
            curve.CoordinateSystem.XAxis.AddCustomLabel(curve.CoordinateSystem.XAxis.Max / 2, textForLabel2);
            curve.CoordinateSystem.XAxis.AddCustomLabel(curve.CoordinateSystem.XAxis.Max, textForLabel3);
        }

        /// <summary>
        /// Rebuilds one cell's axes for the current ear, sign, scale and probe tone. It does
        /// nothing when the chart or the reflex curve is null, and it links the stimulus trace to
        /// the rebuilt reflex axes again.
        /// </summary>
        private void ChangeGraphDisplayMode(Chart c, LineCurve reflexCurve, LineCurve stimulusCurve)
        {
            if (c != null && reflexCurve != null)
            {

                // Labels and grid lines are cleared first, so the new range does not keep ticks
                // from the old one.
                reflexCurve.CoordinateSystem.YAxis.ClearLabels();
                reflexCurve.CoordinateSystem.XAxis.ClearLabels();
                reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
                reflexCurve.CoordinateSystem.XAxis.ClearGridLines();
                ChangeGraphDisplayMode(reflexCurve);
                reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Inside | Placement.Start;
                reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
                reflexCurve.Color = earSide == EarSide.LeftEarSide ? Color.Blue : Color.Red;

                stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
                stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            }
        }

        private void ChangeGraphDisplayMode(LineCurve reflexCurve)
        {
            // In each branch, the fixed end of the range sits at 0.05 past zero and the other end
            // carries the deflection. Symmetric mode mirrors that end. Ranges are in ml for a 226
            // Hz probe and in mmho otherwise, and the 0.15 option halves or shrinks the span.
            if (!displayPositive)
            {
                reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                if (DisplayAs015)
                {
                    if (probeToneFrequency == ProbeToneFrequency.Hz226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0, -0.3, 3);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                    }
                }
                else
                {
                    // Negative, full scale: 226 Hz gives -0.25 to 0.05 ml, or -0.25 to 0.25 when
                    // symmetric.
                    if (probeToneFrequency == ProbeToneFrequency.Hz226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                    }
                    else
                    {
                        // Negative, full scale, other tones: -0.5 to 0.05 mmho, or -0.5 to 0.5
                        // when symmetric.
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0, -0.5, 5);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                    }
                }
            }
            else
            {
                reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = -0.05;
                if (DisplayAs015)
                {
                    // Positive, 0.15 scale: 226 Hz gives -0.05 to 0.15 ml, or -0.15 to 0.15 when
                    // symmetric.
                    if (probeToneFrequency == ProbeToneFrequency.Hz226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.3;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.3, -0.3, 6);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0, 0.3, 3);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                    }
                }
                else
                {
                    // Positive, full scale: 226 Hz gives -0.05 to 0.25 ml with six labels, or
                    // -0.25 to 0.25 with ten when symmetric.
                    if (probeToneFrequency == ProbeToneFrequency.Hz226)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1);
                    }
                    else
                    {
                        // Positive, full scale, other tones: -0.05 to 0.5 mmho, or -0.5 to 0.5
                        // when symmetric.
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.5;
                        if (displaySymmetric)
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0.5, -0.5, 10);
                        }
                        else
                        {
                            reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                            reflexCurve.CoordinateSystem.YAxis.AddLabels(0, 0.5, 5);
                        }
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMmho, 1);
                    }
                }
                // Only the positive branch reshapes the background band to the new range.
                UpdateBGColor(reflexCurve);
            }
            // Setting the axis range can leave old tick labels behind, so they are rebuilt from
            // the final Max.
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            AddReflexLabels(reflexCurve);
        }

        /// <summary>
        /// Finds the band that belongs to the curve's chart by searching the flat list, then
        /// resizes it to the curve's current axis rectangle.
        /// </summary>
        private void UpdateBGColor(Curve c)
        {
            if (listOfFilledCurve == null)
            {
                return;
            }

            foreach (FilledCurve fc in listOfFilledCurve)
            {
                if (c.Parent.CurveExist(fc))
                {
                    fc.DataList.Clear();
                    fc.DataList2.Clear();
                    fc.DataList.Add(new XYPoint(c.CoordinateSystem.XAxis.Min, c.CoordinateSystem.YAxis.Max));
                    fc.DataList.Add(new XYPoint(c.CoordinateSystem.XAxis.Max, c.CoordinateSystem.YAxis.Max));
                    fc.DataList2.Add(new XYPoint(c.CoordinateSystem.XAxis.Min, c.CoordinateSystem.YAxis.Min));
                    fc.DataList2.Add(new XYPoint(c.CoordinateSystem.XAxis.Max, c.CoordinateSystem.YAxis.Min));
                }
            }
        }

        private void DrawMatrixPercent()
        {
            // No layout is done on a disposed control. This pass can be reached from a late
            // resize.
            if (IsDisposed)
            {
                return;
            }

            // Every redraw rebuilds the child control list from scratch, so controls left out here
            // disappear.
            Controls.Clear();
            if (graphMatrix != null)
            {
                SuspendLayout();

                // An empty grid adds no children at all, because the Controls list was cleared
                // above.
                if (0 < graphMatrix.GetNumberOfColumns() && 0 < graphMatrix.GetNumberOfRows())
                {
                    // The text of the first level button is measured, so a non-empty grid needs at
                    // least one level button.
                    Size textSize = TextRenderer.MeasureText(levelLabelList[0].Text, levelLabelList[0].Font);
                    int levelLabelLength;
                    // The level-label strip is 5% of the control height, but never less than the
                    // text height plus 10. For example, height 600 gives 30, which is kept because
                    // 30 > 15 + 9 for 15-pixel text; height 300 would give 15, so 25 is used
                    // instead.
                    if (ClientRectangle.Height * 5 / 100 > textSize.Height + 9)
                    {
                        levelLabelLength = ClientRectangle.Height * 5 / 100;
                    }
                    else
                    {
                        levelLabelLength = textSize.Height + 10;
                    }

                    // The stimulus-label column is 20 pixels wider than the level strip and at
                    // least 50 pixels wide.
                    int stimulusLabelWidh = levelLabelLength + 20;
                    if (stimulusLabelWidh < 50)
                    {
                        stimulusLabelWidh = 50;
                    }

                    int graphWidh, graphHeight;
                    CalculateGraphWidhHeight(stimulusLabelWidh, levelLabelLength, out graphWidh, out graphHeight);

                    // Axes and labels are drawn only when a cell is taller than 17 lines of label
                    // text. For example, 13-pixel text needs cells taller than 221 pixels; smaller
                    // cells show the bare curve.
                    bool showCoordinateSystem = textSize.Height * 17 < graphHeight;

                    // Cells start to the right of the stimulus column, 2 pixels from the top. The
                    // 2-pixel offset matches the newY + 2 used for the stimulus buttons, so rows
                    // line up with their captions.
                    Point p = new Point(stimulusLabelWidh, 2);
                    for (int row = 0; row < graphMatrix.GetNumberOfRows(); row++)
                    {
                        for (int col = 0; col < graphMatrix.GetNumberOfColumns(); col++)
                        {
                            Chart graph = graphMatrix.GetGraphControl(row, col);
                            // Cells that are being disposed are skipped. The position then does
                            // not advance for them.
                            if (graph.Disposing == false)
                            {
                                graph.Location = p;
                                // Each cell is drawn 2 pixels smaller than its slot, which leaves
                                // a 2-pixel gap between neighbouring cells.
                                graph.Size = new Size(graphWidh - 2, graphHeight - 2);
                                graph.ShowCoordinateSystems = showCoordinateSystem;

                                if (drawAsGraph)
                                {
                                    Controls.Add(graphMatrix.GetGraphControl(row, col));
                                    graphMatrix.GetGraphControl(row, col).Refresh();
                                }
                                else
                                {
                                    ReflexLabel label = labelMatrix.GetLabelControl(row, col);
                                    label.Location = p;
                                    label.Size = new Size(graphWidh - 2, graphHeight - 2);
                                    Controls.Add(label);
                                }

                                // The next cell starts one full slot to the right. After each row,
                                // X goes back to the stimulus column and Y moves down one slot.
                                p.X = p.X + graphWidh;
                            }
                        }

                        p.X = stimulusLabelWidh;
                        p.Y = p.Y + graphHeight;
                    }

                    for (int i = 0; i < stimulusLabelList.Count; i++)
                    {
                        // Row i's button is placed at row i's Y. For example, with 100-pixel rows,
                        // row 2 starts at y 202.
                        int newY = i * graphHeight;
                        int newX = 0;
                        stimulusLabelList[i].Location = new Point(newX, newY + 2);
                        stimulusLabelList[i].Size = new Size(stimulusLabelWidh - 3, graphHeight - 3);
                        // Rows shorter than 50 pixels use the compact stimulus text, aligned
                        // top-left.
                        if (graphHeight < 50)
                        {
                            stimulusLabelList[i].Text = stimulusLabelListSmallFormat[i];
                            stimulusLabelList[i].TextAlign = ContentAlignment.TopLeft;
                        }
                        else
                        {
                            stimulusLabelList[i].Text = stimulusLabelListNormalFormat[i];
                            stimulusLabelList[i].TextAlign = ContentAlignment.MiddleCenter;
                        }
                        Controls.Add(stimulusLabelList[i]);
                    }

                    for (int i = 0; i < levelLabelList.Count; i++)
                    {
                        // The level strip sits below the last row. For example, 4 rows of 100
                        // pixels put it at y 402.
                        int newY = graphHeight * graphMatrix.GetNumberOfRows();
                        int newX = stimulusLabelWidh + i * graphWidh;
                        levelLabelList[i].Location = new Point(newX, newY + 2);
                        levelLabelList[i].Size = new Size(graphWidh - 3, levelLabelLength - 3);
                        levelLabelList[i].TextAlign = ContentAlignment.MiddleCenter;
                        Controls.Add(levelLabelList[i]);
                    }

                    // The corner button sits under the stimulus column at the same height as the
                    // level strip.
                    lastCornerButton.Location = new Point(0, graphHeight * stimulusLabelList.Count + 2);
                    lastCornerButton.Size = new Size(stimulusLabelWidh - 3, levelLabelLength - 3);
                    lastCornerButton.BackColor = ZALNERO.Common.UI.Colors.GreenLight;
                    lastCornerButton.TabStop = false;
                    lastCornerButton.Font = Fonts.Header5;
                    lastCornerButton.Text = strDBHL;
                    lastCornerButton.FlatAppearance.BorderSize = 0;
                    lastCornerButton.FlatStyle = FlatStyle.Flat;
                    Controls.Add(lastCornerButton);
                }
                // Layout is resumed without an immediate layout pass, because every position was
                // set explicitly above.
                ResumeLayout(false);
            }
        }

        private void DrawMatrixAbsolute()
        {
            // Unlike the fitted pass, this one does not check IsDisposed or skip charts that are
            // being disposed.
            Controls.Clear();
            if (graphMatrix != null)
            {
                SuspendLayout();

                if (0 < graphMatrix.GetNumberOfColumns() && 0 < graphMatrix.GetNumberOfRows())
                {
                    // A new scrolling panel is created on every absolute redraw, replacing the one
                    // removed by Controls.Clear.
                    panel1 = new Panel
                    {
                        Dock = DockStyle.Fill,
                        Size = new Size(ClientRectangle.Width, ClientRectangle.Height),
                        AutoScroll = true,
                        TabStop = false,
                        Name = "Panel1"
                    };
                    // Each new panel gets its own scroll handler, which pins the captions in view
                    // while scrolling.
                    panel1.Scroll += panel1_Scroll;
                    Controls.Add(panel1);

                    // The strip sizes come from the client area as in the fitted layout. Only the
                    // cell size is enlarged below.
                    Size textSize = TextRenderer.MeasureText(levelLabelList[0].Text, levelLabelList[0].Font);
                    int levelLabelLength;
                    if (ClientRectangle.Height * 5 / 100 > textSize.Height + 9)
                        levelLabelLength = ClientRectangle.Height * 5 / 100;
                    else
                        levelLabelLength = textSize.Height + 10;

                    int stimulusLabelWidh = levelLabelLength + 20;
                    if (stimulusLabelWidh < 50)
                    {
                        stimulusLabelWidh = 50;
                    }

                    int graphWidh, graphHeight;
                    CalculateGraphWidhHeight(stimulusLabelWidh, levelLabelLength, out graphWidh, out graphHeight);

                    Point p = new Point(stimulusLabelWidh, 2);

                    // For example, a fitted 200 x 100 cell becomes 300 x 150 in Small and 500 x
                    // 250 in Medium.
                    double graphWidhDouble = graphWidh;
                    double graphHeightDouble = graphHeight;

                    // Each zoom step enlarges the fitted cell size by a further 0.5. The scrolling
                    // panel added above holds the result when it outgrows the control.
                    switch (displayMode)
                    {
                        case DisplayMode.Small:
                            graphWidhDouble = graphWidhDouble * 1.5;
                            graphHeightDouble = graphHeightDouble * 1.5;
                            break;

                        case DisplayMode.SmallPlus:
                            graphWidhDouble = graphWidhDouble * 2;
                            graphHeightDouble = graphHeightDouble * 2;
                            break;

                        case DisplayMode.Medium:
                            graphWidhDouble = graphWidhDouble * 2.5;
                            graphHeightDouble = graphHeightDouble * 2.5;
                            break;

                        case DisplayMode.MediumPlus:
                            graphWidhDouble = graphWidhDouble * 3;
                            graphHeightDouble = graphHeightDouble * 3;
                            break;

                        case DisplayMode.Large:
                            graphWidhDouble = graphWidhDouble * 3.5;
                            graphHeightDouble = graphHeightDouble * 3.5;
                            break;
                    }

                    // Truncation to int can lose up to a pixel per cell, so positions advance by
                    // the truncated size and stay on a whole-pixel grid.
                    graphWidh = (int)graphWidhDouble;
                    graphHeight = (int)graphHeightDouble;

                    // Uses the zoomed height, so zooming in can switch the axes on.
                    bool showCoordinateSystem = textSize.Height * 17 < graphHeight;

                    for (int row = 0; row < graphMatrix.GetNumberOfRows(); row++)
                    {
                        for (int col = 0; col < graphMatrix.GetNumberOfColumns(); col++)
                        {
                            Chart graph = graphMatrix.GetGraphControl(row, col);
                            graph.Location = p;
                            graph.Size = new Size(graphWidh - 2, graphHeight - 2);
                            graph.ShowCoordinateSystems = showCoordinateSystem;

                            // The X position advances in both branches, so charts and labels use
                            // the same grid of slots.
                            if (drawAsGraph)
                            {
                                panel1.Controls.Add(graphMatrix.GetGraphControl(row, col));
                                graphMatrix.GetGraphControl(row, col).Refresh();
                                p.X = p.X + graphWidh;
                            }
                            else
                            {
                                ReflexLabel label = labelMatrix.GetLabelControl(row, col);
                                label.Location = p;
                                label.Size = new Size(graphWidh - 2, graphHeight - 2);
                                panel1.Controls.Add(label);
                                p.X = p.X + graphWidh;
                            }
                        }

                        p.X = stimulusLabelWidh;
                        p.Y = p.Y + graphHeight;
                    }

                    for (int i = 0; i < stimulusLabelList.Count; i++)
                    {
                        int newY = i * graphHeight;
                        int newX = 0;
                        // Button text is not changed here, so it keeps whichever format the last
                        // fitted redraw or InitStimulusLabelList gave it.
                        stimulusLabelList[i].Location = new Point(newX, newY + 2);
                        stimulusLabelList[i].Size = new Size(stimulusLabelWidh - 3, graphHeight - 3);
                        stimulusLabelList[i].TextAlign = ContentAlignment.MiddleCenter;
                        panel1.Controls.Add(stimulusLabelList[i]);
                    }

                    for (int i = 0; i < levelLabelList.Count; i++)
                    {
                        int newY = graphHeight * graphMatrix.GetNumberOfRows();
                        int newX = stimulusLabelWidh + i * graphWidh;
                        levelLabelList[i].Location = new Point(newX, newY + 2);
                        levelLabelList[i].Size = new Size(graphWidh - 3, levelLabelLength - 3);
                        levelLabelList[i].TextAlign = ContentAlignment.MiddleCenter;
                        panel1.Controls.Add(levelLabelList[i]);
                    }

                    // The corner button is placed below the stimulus buttons, using their count as
                    // the number of rows.
                    lastCornerButton.Location = new Point(0, graphHeight * stimulusLabelList.Count + 2);
                    lastCornerButton.Size = new Size(stimulusLabelWidh - 3, levelLabelLength - 3);
                    lastCornerButton.BackColor = ZALNERO.Common.UI.Colors.GreenLight;
                    lastCornerButton.TabStop = false;
                    // Whenever the corner button loses focus, the highlight returns to the
                    // selected cell.
                    lastCornerButton.LostFocus += LastCornerButtonLocationChanged;
                    lastCornerButton.Text = strDBHL;
                    lastCornerButton.FlatAppearance.BorderSize = 0;
                    lastCornerButton.FlatStyle = FlatStyle.Flat;
                    panel1.Controls.Add(lastCornerButton);
                }

                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Callers run this only for a non-empty grid, since it divides by the row and column
        /// counts. Integer division leaves any leftover pixels unused at the right and bottom.
        /// </summary>
        private void CalculateGraphWidhHeight(int stimulusLabelWidth, int levelLabelHight, out int graphWidh, out int graphHeight)
        {
            // With more rows than columns, height limits first. Each row gets (height - level
            // label) / rows, and the width is doubled from that if all columns still fit. For
            // example, height 430 minus 30 over 4 rows gives 100 high, so 200 wide when 2 columns
            // fit in the width.
            if (graphMatrix.GetNumberOfRows() > graphMatrix.GetNumberOfColumns())
            {
                int h = (ClientRectangle.Height - levelLabelHight) / graphMatrix.GetNumberOfRows();

                if (h * 2 * graphMatrix.GetNumberOfColumns() <= ClientRectangle.Width - stimulusLabelWidth)
                {
                    graphWidh = h * 2;
                    graphHeight = (ClientRectangle.Height - levelLabelHight) / graphMatrix.GetNumberOfRows();
                    return;
                }

                // When doubling the width does not fit, the width is fitted instead and the height
                // becomes half of it. For example, 3 columns in 450 - 50 pixels give 133 x 66.
                graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns();
                graphHeight = graphWidh / 2;
                return;
            }

            // Columns outnumber or equal rows here. Cells are first sized 2:1 (width:height) from
            // the available width. That is kept only if the stacked rows still fit the height;
            // otherwise width and height are fitted separately and the ratio is dropped. For
            // example, width 850 minus a 50-pixel stimulus column over 4 columns gives 200 x 100,
            // and 3 rows need 300 of the height.
            if (((ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns() / 2) * graphMatrix.GetNumberOfRows() <= ClientRectangle.Height - levelLabelHight)
            {
                graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns();
                graphHeight = graphWidh / 2;
                return;
            }
            // For example, 4 columns and 3 rows in 850 x 250 with a 25-pixel strip give 200 wide,
            // but 3 x 100 does not fit in 225, so the cells become 200 x 75.
            graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns();
            graphHeight = (ClientRectangle.Height - levelLabelHight) / graphMatrix.GetNumberOfRows();
        }

        /// <summary>
        /// Restores the selection frame after the corner button loses focus.
        /// </summary>
        private void LastCornerButtonLocationChanged(object sender, EventArgs e)
        {
            SetDefaultHighlightControl();
        }

        private void ReflexMatrixControl_Resize(object sender, EventArgs e)
        {
            // Skipped while DisposeAllElements runs, so that no layout pass sees a half-cleared
            // grid.
            if (disposingInProgress)
            {
                return;
            }

            // The layout is rebuilt, the curves are redrawn at their new sizes, and the frame is
            // repainted on the selected chart.
            DrawMatrix();

            if (graphMatrix != null)
            {
                UpdateCurves();
            }

            ChangeSelectedControl();
        }

        private void ControlMouseHover(object sender, EventArgs e)
        {
            string tag;

            // The sender type is compared with cell (0,0), so this assumes the grid has at least
            // one cell.
            if (sender.GetType() == graphMatrix.GetGraphControl(0, 0).GetType())
            {
                tag = ((Chart)sender).Tag.ToString();
            }
            else
            {
                if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                {
                    tag = ((ReflexLabel)sender).Tag.ToString();
                }
                else
                {
                    return;
                }
            }

            // A tag has the form "row,col", as written by InitGraph, InitLabel and
            // UpdateGraphRowAndColumnValue.
            int sep = tag.IndexOf(",", StringComparison.Ordinal);
            string row = tag.Substring(0, sep);
            int col = Convert.ToInt32(tag.Substring(sep + 1));
            int rowIndex = Convert.ToInt32(row);

            // The tooltip joins the column's level with the dB unit and the row's stimulus
            // caption, so it reads the caption currently shown on the button, in normal or small
            // format.
            string levelText = levelLabelList[col].Text + " " + Resources.dB + " ";
            string stimulusText = stimulusLabelList[rowIndex].Text;

            toolTip1.SetToolTip(sender as Control, levelText + stimulusText);
        }

        private void LeveltoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu entry's text is the level number itself, as written by
            // GenerateLevelContextMenu.
            int toAdd = Convert.ToInt32(((ToolStripMenuItem)sender).Text);

            // The probe tone comes from the test settings, so the new stored column is created for
            // the tone that is currently set.
            probeToneFrequency = ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(TestID)).ReflexAdvancedSettings.ProbeToneFrequency;

            levelList.Add(toAdd);
            levelList.Sort();
            InitLevelLabelList();

            // The level list is sorted, so the new column's position is its rank. If the same
            // level already exists, IndexOf returns the first occurrence.
            int index = levelList.IndexOf(toAdd);
            // All six grid structures and the stored test data must gain the column at the same
            // index. Otherwise cell (row, col) would refer to different cells in each of them.
            if (index == graphMatrix.GetNumberOfColumns())
            {
                graphMatrix.AddColumn();
                labelMatrix.AddColumn();
                ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).AddColumn(toAdd, probeToneFrequency);
                reflexMatrix.AddColumn();
                stimulusMatrix.AddColumn();
                textCurveMatrix?.AddColumn();
            }
            else
            {
                graphMatrix.InsertColumn(index);
                labelMatrix.InsertColumn(index);
                ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).InsertColumn(index, toAdd, probeToneFrequency);
                reflexMatrix.InsertColumn(index);
                stimulusMatrix.InsertColumn(index);
                textCurveMatrix?.InsertColumn(index);
            }

            // Only the new column's cells are initialised. Cells that were shifted keep their
            // curves, and their tags are renumbered just below.
            for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
            {
                // InitGraph and InitLabel also validate the new cells against their row's stimulus
                // and the new level.
                InitGraph(i, index);
                InitLabel(i, index);
            }
            // Tags are renumbered after the insert, so clicks on shifted cells map to their new
            // column.
            UpdateGraphRowAndColumnValue();
            DrawMatrix();

            // The selection moves to the new column in the same row. oldSelectedControl keeps the
            // previous chart, so its frame is erased.
            selectedControlColumnNumber = index;
            oldSelectedControl = selectedControl;
            selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
            selectedControl?.Focus();

            SetDefaultHighlightControl();

            UpdateCursor();
            UpdateCurves();
            // The test is marked as changed, and observers are told about the new settings.
            LogicManager.Instance().IsDirty = true;
            UpdateObserver();
        }

        /// <summary>
        /// Rewrites every chart and label tag as "row,col". The tags are the only way handlers find
        /// a clicked cell, so this must run after every row or column insert or delete.
        /// </summary>
        private void UpdateGraphRowAndColumnValue()
        {
            for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
            {
                for (int j = 0; j < graphMatrix.GetNumberOfColumns(); j++)
                {
                    string tag = i + "," + j;
                    graphMatrix.GetGraphControl(i, j).Tag = tag;
                    labelMatrix.GetLabelControl(i, j).Tag = tag;
                }
            }
        }

        private void ValidateCombination(int ro, int co)
        {
            // When reviewing or modifying an old test, the dimmed state is not recomputed, and
            // cells keep whatever background they already have.
            if (LogicManager.Instance().ViewState == TitanViewState.ReviewOldTestOrModifyCurrent)
            {
                return;
            }

            // Rows that have no stimulus or output entry yet, and columns that have no level entry
            // yet, are left as they are instead of being validated.
            int count = Math.Min(OutputList.Count, stimulusEnumList.Count);

            if (count <= ro || levelList.Count <= co)
            {
                return;
            }

            // The chart for a validated cell is assumed to exist; the row and column were checked
            // against the lists above.
            Chart c = graphMatrix.GetGraphControl(ro, co);

            // Stimulus combinations that are not allowed are dimmed and disabled. Other code uses
            // dimColor as the "not testable" marker when starting manual tests.
            if (!StimulusDictionary.IsValidCombination(OutputList[ro], stimulusEnumList[ro], levelList[co]))
            {
                c.Enabled = false;
                c.BackColor = dimColor;
                labelMatrix.GetLabelControl(ro, co).Enabled = false;
                return;
            }

            // A valid cell is reset to the normal background, which also removes a pass colour.
            // ClearReflexDetectedFromRow relies on this, and UpdateReflexCurves paints the pass
            // colour again for passed cells.
            c.Enabled = true;
            c.BackColor = graphColor;
            labelMatrix.GetLabelControl(ro, co).Enabled = true;
        }

        private void UpdateReflexControlTitle(Object sender)
        {
            // The title is updated only in manual mode or when reviewing an old test. Otherwise
            // the main graph title is left alone during automatic runs.
            if (manualMode || LogicManager.Instance().ViewState == TitanViewState.ReviewOldTestOrModifyCurrent)
            {
                string tag;
                if (sender.GetType() == graphMatrix.GetGraphControl(0, 0).GetType())
                {
                    tag = ((Chart)sender).Tag.ToString();
                }
                else
                {
                    if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                    {
                        tag = ((ReflexLabel)sender).Tag.ToString();
                    }
                    else
                    {
                        return;
                    }
                }

                int sep = tag.IndexOf(",", StringComparison.Ordinal);
                string row = tag.Substring(0, sep);
                int col = Convert.ToInt32(tag.Substring(sep + 1));
                int rowIndex = Convert.ToInt32(row);

                TestData td = TestDataManager.Instance().GetTestData(TestID);
                if (td == null)
                {
                    return;
                }

                if ((td.TestType == TestType.ReflexTest) || (td.TestType == TestType.ReflexTestPulsed))
                {
                    ReflexTestDataLine lastDataLine = (ReflexTestDataLine)((ReflexTestData)td).GetReflexMatrixData(earSide).GetTestData(rowIndex, col).GetLastDataLine();

                    // A cell with no data line yet does not raise the event, so the title keeps
                    // its last value.
                    if (lastDataLine != null)
                    {
                        string pressureStr = lastDataLine.Pressure.ToString(CultureInfo.InvariantCulture);
                        string newProbeToneFrequency = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(lastDataLine.ProbeToneFrequency);
                        UpdateMainGraphTitleEvent?.Invoke(pressureStr, newProbeToneFrequency);
                    }
                }
            }
        }

        private void ReflexMatrixControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The current chart is saved first, so Paint erases its frame after any key moves the
            // selection.
            oldSelectedControl = selectedControl;
            if (e.KeyCode == Keys.Apps)
            {
                // The menu key shows the main context menu at the selected cell instead of at the
                // mouse.
                ShowContextMenu(selectedControl, false);
            }
            else
            {
                if (e.KeyCode == Keys.Right)
                {
                    // Arrow navigation is blocked while a test is running, so the selection cannot
                    // leave the cell being measured.
                    if (LogicManager.Instance().IsRunnig())
                    {
                        return;
                    }

                    // Right and Down wrap to the next row or column, and past the end they wrap
                    // back to the start.
                    if (selectedControlColumnNumber + 1 < graphMatrix.GetNumberOfColumns())
                    {
                        selectedControlColumnNumber++;
                    }
                    else
                    {
                        selectedControlColumnNumber = 0;
                        if (selectedControlRowNumber + 1 < graphMatrix.GetNumberOfRows())
                        {
                            selectedControlRowNumber++;
                        }
                        else
                        {
                            selectedControlRowNumber = 0;
                        }
                    }
                    // For example, with 3 columns and 2 rows, Right from (0,2) goes to (1,0), and
                    // from (1,2) back to (0,0). The menu target follows the keyboard position.
                    currentRowIndex = selectedControlRowNumber;
                    currentColumnIndex = selectedControlColumnNumber;

                    if (graphMatrix != null)
                    {
                        selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                        ChangeSelectedControl();
                        UpdateReflexControlTitle(selectedControl);
                    }
                }
                else
                {
                    if (e.KeyCode == Keys.Left)
                    {
                        if (LogicManager.Instance().IsRunnig())
                        {
                            return;
                        }

                        if (0 <= selectedControlColumnNumber - 1)
                        {
                            selectedControlColumnNumber--;
                        }
                        else
                        {
                            // Left from column 0 moves to the last column.
                            selectedControlColumnNumber = graphMatrix.GetNumberOfColumns() - 1;
                            if (0 < selectedControlRowNumber - 1)
                            {
                                selectedControlRowNumber--;
                            }
                            else
                            {
                                selectedControlRowNumber = 0;
                            }
                        }
                        currentRowIndex = selectedControlRowNumber;
                        currentColumnIndex = selectedControlColumnNumber;

                        if (graphMatrix != null)
                        {
                            selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                            ChangeSelectedControl();
                            UpdateReflexControlTitle(selectedControl);
                        }
                    }
                    else
                    {
                        if (e.KeyCode == Keys.Up)
                        {
                            if (LogicManager.Instance().IsRunnig())
                            {
                                return;
                            }

                            // Up from row 0 goes to the last row of the previous column. For
                            // example, with 3 rows, Up from (0,2) lands on (2,1), and from (0,0)
                            // on (2,0).
                            if (0 <= selectedControlRowNumber - 1)
                            {
                                selectedControlRowNumber--;
                            }
                            else
                            {
                                selectedControlRowNumber = graphMatrix.GetNumberOfRows() - 1;
                                if (0 <= selectedControlColumnNumber - 1)
                                {
                                    selectedControlColumnNumber--;
                                }
                                else
                                {
                                    selectedControlColumnNumber = 0;
                                }
                            }
                            currentRowIndex = selectedControlRowNumber;
                            currentColumnIndex = selectedControlColumnNumber;

                            if (graphMatrix != null)
                            {
                                selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                                ChangeSelectedControl();
                                UpdateReflexControlTitle(selectedControl);
                            }
                        }
                        else
                        {
                            if (e.KeyCode == Keys.Down)
                            {
                                if (LogicManager.Instance().IsRunnig())
                                {
                                    return;
                                }

                                // Down from the last row goes to row 0 of the next column. For
                                // example, with 3 rows, Down from (2,1) lands on (0,2).
                                if (selectedControlRowNumber + 1 < graphMatrix.GetNumberOfRows())
                                {
                                    selectedControlRowNumber++;
                                }
                                else
                                {
                                    selectedControlRowNumber = 0;
                                    if (selectedControlColumnNumber + 1 < graphMatrix.GetNumberOfColumns())
                                    {
                                        selectedControlColumnNumber++;
                                    }
                                    else
                                    {
                                        selectedControlRowNumber = 0;
                                    }
                                }
                                currentRowIndex = selectedControlRowNumber;
                                currentColumnIndex = selectedControlColumnNumber;

                                if (graphMatrix != null)
                                {
                                    selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                                    ChangeSelectedControl();
                                    UpdateReflexControlTitle(selectedControl);
                                }
                            }
                            else
                            {
                                if (e.Control && e.KeyCode == Keys.Z)
                                {
                                    if (LogicManager.Instance().IsRunnig())
                                    {
                                        return;
                                    }

                                    // Ctrl+Z toggles the zoom window.
                                    if (zoomForm != null)
                                    {
                                        zoomForm.Close();
                                    }
                                    else
                                    {
                                        ShowZoomForm();
                                    }
                                }
                                else
                                {
                                    if (e.Control && e.KeyCode == Keys.R)
                                    {
                                        if (LogicManager.Instance().IsRunnig())
                                        {
                                            return;
                                        }

                                        if (selectedControl != null)
                                        {
                                            // The add-stimulus item is selected before the menu is
                                            // shown, so the keyboard starts on it.
                                            stimulusToolStripMenuItem1.Select();
                                            // Ctrl+R opens the row menu at the selected cell.
                                            deleteRowContextMenuStrip.Show(PointToScreen(new Point(selectedControl.Location.X, selectedControl.Location.Y)));
                                        }
                                    }
                                    else
                                    {
                                        if (e.Control && e.KeyCode == Keys.C)
                                        {
                                            if (LogicManager.Instance().IsRunnig())
                                            {
                                                return;
                                            }

                                            if (selectedControl != null)
                                            {
                                                if (0 <= currentColumnIndex && currentColumnIndex < levelLabelList.Count)
                                                {
                                                    // Ctrl+C selects the current column the same way a
                                                    // click on its level button would, then opens the
                                                    // column menu at the cell.
                                                    Levelbutton1_Click(levelLabelList[currentColumnIndex], null);
                                                    DeleteColumnContextMenuStrip.Show(PointToScreen(new Point(selectedControl.Location.X, selectedControl.Location.Y)));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Space starts a manual test on the selected cell only
                                            // in manual mode, only with the speaker cursor on, and
                                            // never on a dimmed cell. While a row run is active,
                                            // Space stops it instead.
                                            if (e.KeyCode == Keys.Space && selectedControl != null && selectedControl.BackColor != dimColor && manualMode)
                                            {
                                                if (isSpeakersCursor)
                                                {
                                                    if (!runManualAllRow)
                                                    {
                                                        // ReflexTestClick only starts a test when the
                                                        // speaker cursor is on, so the flag is forced on
                                                        // here and restored to the user's setting
                                                        // afterwards.
                                                        isSpeakersCursor = true;
                                                        ReflexTestClick(selectedControl);
                                                        isSpeakersCursor = originalIsSpeakersCursor;
                                                    }
                                                    else
                                                    {
                                                        manualTestColIndexWhenAllRowRunnig = -1;
                                                        runManualAllRow = false;
                                                        LogicManager.Instance().StopManualTest();
                                                        isSpeakersCursor = originalIsSpeakersCursor;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // In number view, the label must have keyboard focus, or later key presses would reach
            // a chart that is not shown.
            if (!drawAsGraph && labelMatrix != null && labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber) != null)
            {
                labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber).Focus();
            }
        }

        /// <summary>
        /// The highlight flags are cleared so that Paint draws only the single-cell frame.
        /// </summary>
        private void ChangeSelectedControl()
        {
            // Refresh repaints at once, so Paint draws the single-cell frame before this method
            // continues.
            shallHighlightRow = false;
            shallHighlightColumn = false;
            shallRemoveHighlightRow = false;
            Refresh();

            // An open zoom window follows the selection and shows the newly chosen cell.
            UpdateZoomForm();

            // In number view, focus goes to the matching label, so the next key press reaches the
            // grid's handlers.
            if (!drawAsGraph && labelMatrix != null && labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber) != null)
            {
                labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber).Focus();
            }
        }

        private void UpdateZoomForm()
        {
            if (zoomForm != null)
            {
                string title = "";
                double actualMean = 0;
                // The title and mean default to empty and 0 when no cell is selected or the cell
                // has no data yet.
                ProbeToneFrequency sendPrbToneFrqncy = ProbeToneFrequency.Hz226;
                if (selectedControl != null)
                {
                    // The cell is found by the keyboard position, not through selectedControl. The
                    // tag is then parsed to get the row and column for the captions and the data
                    // lookup.
                    Chart selectedChart = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
                    if (selectedChart == null)
                    {
                        return;
                    }

                    string tag = selectedChart.Tag.ToString();
                    int sep = tag.IndexOf(",", StringComparison.Ordinal);
                    string row = tag.Substring(0, sep);
                    int col = Convert.ToInt32(tag.Substring(sep + 1));
                    int rowIndex = Convert.ToInt32(row);

                    string levelText = levelLabelList[col].Text + " " + Resources.dB + " ";

                    string stimulusText = Resources.StringStimulusShort + ": " + stimulusLabelList[rowIndex].Text;

                    string pressureText = "";
                    string probeToneText = "";

                    TestData td = TestDataManager.Instance().GetTestData(TestID);

                    if (td != null)
                    {
                        if ((td.TestType == TestType.ReflexTest) || (td.TestType == TestType.ReflexTestPulsed))
                        {
                            // The last data line supplies the mean, probe tone and pressure shown
                            // in the zoom title.
                            ReflexTestDataLine lastDataLine = (ReflexTestDataLine)((ReflexTestData)td).GetReflexMatrixData(earSide).GetTestData(rowIndex, col).GetLastDataLine();

                            if (lastDataLine != null)
                            {
                                actualMean = lastDataLine.MeanOfArea;
                                sendPrbToneFrqncy = lastDataLine.ProbeToneFrequency;
                                pressureText = lastDataLine.Pressure.ToString(CultureInfo.InvariantCulture);
                                probeToneText = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(lastDataLine.ProbeToneFrequency);
                            }
                        }
                    }

                    string earPart;
                    if (earSide == EarSide.LeftEarSide)
                        earPart = Resources.Reflex + " " + Resources.StringLeft + " ";
                    else
                        earPart = Resources.Reflex + " " + Resources.StringRight + " ";

                    String probeTonePart = Resources.StringProbeToneFreqSmall + ": " + probeToneText + " ";

                    String pressurePart = Resources.StringPressureShort + ": " + pressureText + " " + Resources.StringDapa + " ";

                    // The title joins ear, probe tone, pressure with its unit, stimulus and level,
                    // in that order.
                    title = earPart + probeTonePart + pressurePart + stimulusText + " " + levelText;
                }

                // The zoom window copies the grid's scaling options, so it draws the same range as
                // the cell.
                zoomForm.DisplaySymmetric = this.displaySymmetric;
                zoomForm.DisplayPositive = this.displayPositive;
                zoomForm.DisplayAs_0_15 = DisplayAs015;
                zoomForm.ProbeToneFrequency = sendPrbToneFrqncy;
                zoomForm.IsPulsedReflex = IsPulsedReflexes;
                // The zoom window gets the curve objects of the selected cell, so it draws the
                // same data the cell holds.
                zoomForm.DisplayGraphData(reflexMatrix.GetCurve(selectedControlRowNumber, selectedControlColumnNumber), stimulusMatrix.GetCurve(selectedControlRowNumber, selectedControlColumnNumber), title, earSide, showMeanNumberOnGraph, actualMean);
            }
        }

        private void InitLevelLabelList()
        {
            // The old buttons are dropped and new ones are made, one per level in list order.
            // Column i's button therefore has Tag i and shows levelList[i].
            levelLabelList.Clear();
            for (int i = 0; i < levelList.Count; i++)
            {
                Button b = new Button
                {
                    FlatStyle = FlatStyle.Flat
                };
                b.FlatAppearance.BorderSize = 0;
                b.BackColor = ZALNERO.Common.UI.Colors.GreenLight;
                b.AutoSize = true;
                b.Location = new Point(0, 0);
                b.Name = "Label";
                b.Size = new Size(29, 13);
                b.Text = levelList[i].ToString();
                b.TabStop = false;
                b.Tag = i.ToString();
                b.Enter += RemoveFocus;
                // New buttons always start with their click handlers attached, whatever the manual
                // mode. ChangeControlToManualMode removes them again when it runs with false.
                b.Click += Levelbutton1_Click;
                b.MouseDown += LevelButtonClick;
                // Right-clicking a level button opens the column menu. The button's MouseDown has
                // already selected the column and filled the intensity list.
                b.ContextMenuStrip = DeleteColumnContextMenuStrip;
                levelLabelList.Add(b);
            }
        }

        private void InitStimulusLabelList()
        {
            // All three lists are rebuilt together, so index i in each one refers to row i.
            stimulusLabelList.Clear();
            stimulusLabelListSmallFormat.Clear();
            stimulusLabelListNormalFormat.Clear();
            for (int i = 0; i < stimulusEnumList.Count; i++)
            {
                Button b = new Button
                {
                    FlatStyle = FlatStyle.Flat
                };
                b.FlatAppearance.BorderSize = 0;
                // Ipsi rows keep this light blue, and contra rows are changed to light yellow
                // below.
                b.BackColor = ZALNERO.Common.UI.Colors.LightBlue;
                b.AutoSize = false;
                b.Location = new Point(0, 0);
                b.Name = "numberLabel1";
                b.Size = new Size(29, 13);
                // Rows that have no output entry get a button with no text.
                if (i < OutputList.Count)
                {
                    string smallFormatText;
                    if (OutputList[i] == Output.Ipsilateral)
                    {
                        smallFormatText = StimulusDictionary.GetStimulusText(stimulusEnumList[i]) + OutputDictionary.GetOutputTextAsSmallFormat(Output.Ipsilateral);
                        // Ipsi and contra rows differ in tooltip and background colour. A
                        // small-format string without spaces is also kept for short rows.
                        b.Text = StimulusDictionary.GetStimulusText(stimulusEnumList[i]) + " " + strIpsi;
                        stimulusLabelListNormalFormat.Add(StimulusDictionary.GetStimulusText(stimulusEnumList[i]) + " " + strIpsi);
                        stimulusLabelListSmallFormat.Add(RemoveAllEmptySpace(smallFormatText));
                        toolTip1.SetToolTip(b, b.Text);
                    }
                    else
                    {
                        smallFormatText = StimulusDictionary.GetStimulusText(stimulusEnumList[i]) + OutputDictionary.GetOutputTextAsSmallFormat(Output.Contralateral);
                        if (0 <= smallFormatText.IndexOf(' '))
                        {
                            smallFormatText.Remove(smallFormatText.IndexOf(' '));
                        }
                        b.Text = StimulusDictionary.GetStimulusText(stimulusEnumList[i]) + " " + strContra;
                        stimulusLabelListNormalFormat.Add(StimulusDictionary.GetStimulusText(stimulusEnumList[i]) + " " + strContra);
                        stimulusLabelListSmallFormat.Add(RemoveAllEmptySpace(smallFormatText));
                        b.BackColor = ZALNERO.Common.UI.Colors.LightYellow;
                        ContraToolTip.SetToolTip(b, b.Text);
                    }
                }
                // The row index is stored as text and read back by Stimulusbutton1_Click.
                b.Tag = i.ToString();
                b.TextAlign = ContentAlignment.TopRight;
                b.TabStop = false;
                b.Enter += RemoveFocus;
                b.Click += Stimulusbutton1_Click;
                b.MouseDown += StimulusButtonClick;
                // Right-clicking a stimulus button opens the row menu with add, delete and retest.
                b.ContextMenuStrip = deleteRowContextMenuStrip;
                stimulusLabelList.Add(b);
            }
        }

        /// <summary>
        /// Strips only ASCII spaces; other whitespace is kept.
        /// </summary>
        private string RemoveAllEmptySpace(string str)
        {
            StringBuilder strb = new StringBuilder();
            foreach (char c in str)
            {
                if (c != ' ')
                {
                    strb.Append(c);
                }
            }
            return strb.ToString();
        }

        /// <summary>
        /// Label buttons pass focus back to the selected cell, so arrow keys keep working on the
        /// grid.
        /// </summary>
        private void RemoveFocus(object sender, EventArgs e)
        {
            // Used as the Enter handler of every caption button, so clicking one does not leave
            // keyboard focus on it.
            selectedControl?.Focus();
        }

        private void GenerateLevelContextMenu(int colNumber)
        {
            // Builds the intensity submenu for one column from its neighbours' levels. Nothing
            // changes when the column index is outside the level list.
            List<int> list = new List<int>(5);
            if (0 <= colNumber && colNumber < levelList.Count)
            {
                int current = levelList[colNumber];
                int next;
                // The intensity menu offers levels strictly between the neighbouring columns, at
                // most 5 dB either side, within 60..120 dB. For example, levels [70, 80, 90] with
                // column 1 selected give 75..79 and 81..85. The last column [.., 90] offers up to
                // 95; a column whose neighbour is only 1 dB away offers nothing on that side.
                const int maxLevel = 120;
                if (colNumber + 1 < levelList.Count)
                {
                    next = levelList[colNumber + 1];
                }
                else
                {
                    next = current + 5;
                }

                // The upper neighbour is capped at 120 dB.
                if (next > maxLevel)
                {
                    next = maxLevel;
                }

                int prev;
                const int minLevel = 60;
                if (colNumber - 1 >= 0)
                {
                    prev = levelList[colNumber - 1];
                }
                else
                {
                    // The first column has no left neighbour, so 5 dB below it is used, but not
                    // less than 60. For example, current 70 gives prev 65, and because the gap is
                    // not more than 5, the menu offers 66 to 69.
                    prev = current - 5;
                }

                if (prev < minLevel)
                {
                    prev = minLevel;
                }

                int currentMinValue;
                // For example, with current 80: prev 70 gives 75 to 79, prev 77 gives 78 and 79,
                // and prev 79 gives nothing below.
                if (current - prev > 5)
                {
                    currentMinValue = current - 5;
                }
                else
                {
                    if (prev + 1 < current)
                    {
                        currentMinValue = prev + 1;
                    }
                    else
                    {
                        currentMinValue = current;
                    }
                }

                for (int tempLevel = currentMinValue; tempLevel < current; tempLevel++)
                {
                    list.Add(tempLevel);
                }

                int currentMaxValue;
                if (colNumber == levelList.Count - 1)
                {
                    // The last column has no right neighbour, so it may grow up to 5 dB, capped at
                    // maxLevel.
                    currentMaxValue = levelList[levelList.Count - 1] + 5;
                    if (currentMaxValue > maxLevel)
                    {
                        currentMaxValue = maxLevel;
                    }
                }
                else
                {
                    // For example, with current 80: next 90 gives 81 to 85, next 83 gives 81 and
                    // 82, and next 81 gives nothing above.
                    if (next - current > 5)
                    {
                        currentMaxValue = current + 5;
                    }
                    else
                    {
                        if (current + 1 < next)
                        {
                            currentMaxValue = next - 1;
                        }
                        else
                        {
                            currentMaxValue = current;
                        }
                    }
                }

                for (int templevel = current + 1; templevel <= currentMaxValue; templevel++)
                {
                    list.Add(templevel);
                }

                // The old entries are removed, so the submenu shows only the levels for this
                // column.
                intensitiesToolStripMenuItem1.DropDownItems.Clear();

                foreach (int i in list)
                {
                    ToolStripMenuItem t = new ToolStripMenuItem
                    {
                        Name = i.ToString(),
                        Size = new Size(120, 22),
                        Text = i.ToString()
                    };
                    // Levels above 100 dB are highlighted in the menu.
                    if (100 < i)
                    {
                        t.BackColor = highlightMenuItemColor;
                    }
                    t.Click += LeveltoolStripMenuItem_Click;
                    // Multiples of 5 are inserted at the top in bold. Because each one is inserted
                    // at index 0, they appear in descending order above the unit steps.
                    if (i % 5 == 0)
                    {
                        t.Font = new Font(t.Font.FontFamily, t.Font.Size, FontStyle.Bold);
                        intensitiesToolStripMenuItem1.DropDownItems.Insert(0, t);
                    }
                    else
                    {
                        intensitiesToolStripMenuItem1.DropDownItems.Add(t);
                    }
                }

                if (0 < intensitiesToolStripMenuItem1.DropDownItems.Count)
                {
                    // The first entry is pre-selected so the keyboard can choose a level at once.
                    intensitiesToolStripMenuItem1.Select();
                    intensitiesToolStripMenuItem1.DropDownItems[0].Select();
                }
            }
        }

        private void ReflexMatrixControl_MouseClick(object sender, MouseEventArgs e)
        {
            // A null argument means a programmatic call, which is treated like a left click.
            if (e == null)
            {
                ReflexTestClick(sender);
            }
            else
            {
                if (e.Button == MouseButtons.Right)
                {
                    ShowContextMenu(sender, true);
                }
                else
                {
                    ReflexTestClick(sender);
                }
            }
        }

        private void ReflexTestClick(object sender)
        {
            // Clicks before the grid exists are ignored.
            if (graphMatrix == null)
            {
                return;
            }

            // With the speaker cursor on in manual mode, the click starts a manual test on the
            // clicked cell. Otherwise it only updates the main graph title from that cell's data.
            if (isSpeakersCursor && manualMode)
            {
                // No test is started while an old test is being reviewed or calibration is
                // running.
                if (LogicManager.Instance().ViewState == TitanViewState.ReviewOldTestOrModifyCurrent || LogicManager.Instance().TestState == TitanTestState.CalibrationRunning)
                {
                    return;
                }

                if (LogicManager.Instance().IsManualVolumeMeasurementTestRunning())
                {
                    // A running manual volume measurement blocks the reflex test, and the user is
                    // told to stop it first.
                    ImpConstants.IMPMessageBox(this, Resources.StringStopManualTympanometry, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string tag;

                if (sender.GetType() == graphMatrix.GetGraphControl(0, 0).GetType())
                {
                    tag = ((Chart)sender).Tag.ToString();
                }
                else
                {
                    if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                    {
                        tag = ((ReflexLabel)sender).Tag.ToString();
                    }
                    else
                    {
                        return;
                    }
                }

                // The tag is split at the first comma. For example, "2,3" gives row 2 and column
                // 3.
                int sep = tag.IndexOf(",", StringComparison.Ordinal);
                string row = tag.Substring(0, sep);
                int col = Convert.ToInt32(tag.Substring(sep + 1));
                int rowIndex = Convert.ToInt32(row);

                // The cell is emptied and its axes are rebuilt for the current probe-tone setting
                // before the test is handed to the logic manager.
                ClearOneCurve(rowIndex, col);

                // The probe tone is read from the settings before the axes are rebuilt, so the
                // emptied cell is drawn on the range for the tone about to be used.
                probeToneFrequency = ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(TestID)).ReflexAdvancedSettings.ProbeToneFrequency;
                ChangeGraphDisplayMode(graphMatrix.GetGraphControl(rowIndex, col), (LineCurve)reflexMatrix.GetCurve(rowIndex, col), (LineCurve)stimulusMatrix.GetCurve(rowIndex, col));

                // The request takes the stimulus and output of the row and the level of the
                // column. The cell's row and column are sent along so the results come back to the
                // same cell.
                ManualReflexTestInfo mr = new ManualReflexTestInfo
                {
                    TaskDescriptions = "RunManual",
                    Row = rowIndex,
                    Col = col,
                    Stim = stimulusEnumList[rowIndex],
                    StartLevel = levelList[col],
                    ManualEarSide = earSide,
                    ManualOutput = OutputList[rowIndex]
                };
                StartManualTestEvent?.Invoke();
                // The pass background from an earlier run is removed, because the new result
                // decides it again.
                selectedControl.BackColor = graphColor;
                // The request goes to the logic manager last, after the cell is emptied and its
                // pass colour is removed.
                LogicManager.Instance().SetManualTestInfo(TestID, mr);
            }
            else
            {
                string tag;

                if (sender.GetType() == graphMatrix.GetGraphControl(0, 0).GetType())
                {
                    tag = ((Chart)sender).Tag.ToString();
                }
                else
                {
                    if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                    {
                        tag = ((ReflexLabel)sender).Tag.ToString();
                    }
                    else
                    {
                        return;
                    }
                }

                int sep = tag.IndexOf(",", StringComparison.Ordinal);
                string row = tag.Substring(0, sep);
                int col = Convert.ToInt32(tag.Substring(sep + 1));
                int rowIndex = Convert.ToInt32(row);

                TestData td = TestDataManager.Instance().GetTestData(TestID);

                if (td == null)
                {
                    return;
                }

                if ((td.TestType != TestType.ReflexTest) && (td.TestType != TestType.ReflexTestPulsed))
                {
                    return;
                }

                // The row and column index the stored matrix of the current ear.
                ReflexTestDataLine lastDataLine = (ReflexTestDataLine)((ReflexTestData)td).GetReflexMatrixData(earSide).GetTestData(rowIndex, col).GetLastDataLine();
                if (lastDataLine == null)
                {
                    return;
                }

                string pressureStr = lastDataLine.Pressure.ToString(CultureInfo.InvariantCulture);
                string newProbeToneFrequency = ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(lastDataLine.ProbeToneFrequency);
                UpdateMainGraphTitleEvent?.Invoke(pressureStr, newProbeToneFrequency);
            }
        }

        private void ShowContextMenu(object sender, bool useMousePosition)
        {
            if (useMousePosition)
            {
                // A mouse right-click opens the menu at the pointer. The keyboard path opens it at
                // the cell's location instead.
                contextMenuStrip1.Show(MousePosition.X, MousePosition.Y);
            }
            else
            {
                Control s = (Control)sender;
                contextMenuStrip1.Show(PointToScreen(new Point(s.Location.X, s.Location.Y)));
            }
        }

        private void ReflexMatrixControl_Click_1(object sender, EventArgs e)
        {
            string tag;

            if (sender.GetType() == graphMatrix.GetGraphControl(0, 0).GetType())
            {
                tag = ((Chart)sender).Tag.ToString();
            }
            else
            {
                if (sender.GetType() == labelMatrix.GetLabelControl(0, 0).GetType())
                {
                    tag = ((ReflexLabel)sender).Tag.ToString();
                }
                else
                {
                    return;
                }
            }

            // The tag is split at the first comma, and both parts become the keyboard position and
            // the menu target.
            int sep = tag.IndexOf(",", StringComparison.Ordinal);
            string row = tag.Substring(0, sep);
            string col = tag.Substring(sep + 1);

            selectedControlColumnNumber = Convert.ToInt32(col);
            selectedControlRowNumber = Convert.ToInt32(row);
            currentRowIndex = selectedControlRowNumber;
            currentColumnIndex = selectedControlColumnNumber;
            // Row and column highlights are removed before the selection moves, so only the
            // single-cell frame is drawn.
            RemoveAllHighlightedCells();
            oldSelectedControl = selectedControl;
            selectedControl = graphMatrix.GetGraphControl(selectedControlRowNumber, selectedControlColumnNumber);
            ChangeSelectedControl();

            if (!drawAsGraph && labelMatrix != null && labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber) != null)
            {
                labelMatrix.GetLabelControl(selectedControlRowNumber, selectedControlColumnNumber).Focus();
            }
        }

        private void ZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowZoomForm();
        }

        private void ShowZoomForm()
        {
            // Only one zoom window is created. Ear and scaling are copied, and UpdateZoomForm
            // fills in the cell's data before the window is shown.
            if (zoomForm == null)
            {
                zoomForm = new ReflexZoomForm
                {
                    TestID = TestID
                };
                zoomForm.CloseZoomFormEvent += CloseZoomFormFun;
                zoomForm.StartPosition = FormStartPosition.CenterScreen;
                zoomForm.EarSide = earSide;
                zoomForm.DisplaySymmetric = this.displaySymmetric;
                UpdateZoomForm();
                zoomForm.Show();
            }
        }

        private void removeColumnToolStripMenuItem_Click()
        {
            // The confirmation text names the column's level in dB.
            string message = string.Format(Resources.DeleteColumnQuestion, levelLabelList[currentColumnIndex].Text + Resources.dB);

            if (ImpConstants.IMPMessageBox(this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // At least one column always remains. The answer still marks the test as dirty
                // even when nothing is deleted.
                if (0 <= currentColumnIndex && currentColumnIndex < levelList.Count && 1 < graphMatrix.GetNumberOfColumns())
                {
                    // The level is removed at the column's index, and the list stays sorted
                    // because removal keeps the order of the other levels.
                    levelList.RemoveAt(currentColumnIndex);
                    levelList.Sort();
                    InitLevelLabelList();

                    // Every structure loses the column at the same index, including the stored
                    // test data, so rows and columns stay aligned everywhere.
                    graphMatrix.DeleteColumn(currentColumnIndex);

                    labelMatrix.DeleteColumn(currentColumnIndex);
                    reflexMatrix.DeleteColumn(currentColumnIndex);
                    stimulusMatrix.DeleteColumn(currentColumnIndex);
                    textCurveMatrix?.DeleteColumn(currentColumnIndex);

                    ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).DeleteColumn(currentColumnIndex);

                    UpdateGraphRowAndColumnValue();
                    DrawMatrix();

                    // The selection moves to the previous column, or stays at column 0.
                    if (0 <= currentColumnIndex - 1)
                    {
                        currentColumnIndex--;
                    }
                    else
                    {
                        currentColumnIndex = 0;
                    }

                    selectedControl = graphMatrix.GetGraphControl(currentRowIndex, currentColumnIndex);
                    ChangeSelectedControl();
                    UpdateCurves();

                    // A "SettingsChanged" request tells the logic manager that the test layout has
                    // changed.
                    ManualReflexTestInfo mr = new ManualReflexTestInfo
                    {
                        TaskDescriptions = "SettingsChanged"
                    };
                    LogicManager.Instance().SetManualTestInfo(TestID, mr);

                    UpdateObserver();
                }
                LogicManager.Instance().IsDirty = true;
            }
        }

        private void Levelbutton1_Click(object sender, EventArgs e)
        {
            // A button with empty text is ignored.
            string value = ((Button)sender).Text;
            if (value != "")
            {
                // The column is found by its level text. Unknown text falls back to column 0.
                currentColumnIndex = levelList.IndexOf(Convert.ToInt32(value));
                if (currentColumnIndex == -1)
                {
                    currentColumnIndex = 0;
                }
                HighlightColumn();
                GenerateLevelContextMenu(currentColumnIndex);
            }
        }

        private void HighlightColumn()
        {
            // The remove flag makes Paint first erase every frame with the white pen, and then
            // draw the column frames.
            shallHighlightColumn = true;
            shallHighlightRow = false;
            shallRemoveHighlightColumn = true;
            Refresh();
        }

        private void HighlightRow()
        {
            // Same as HighlightColumn, but for the menu target row.
            shallHighlightRow = true;
            shallHighlightColumn = false;
            shallRemoveHighlightRow = true;
            Refresh();
        }

        private void RemoveAllHighlightedCells()
        {
            shallHighlightRow = false;
            shallHighlightColumn = false;
            Refresh();
        }

        private void Stimulusbutton1_Click(object sender, EventArgs e)
        {
            // The button tag holds the row index as text, set in InitStimulusLabelList.
            currentRowIndex = Convert.ToInt32(((Button)sender).Tag.ToString());
            // The selected cell and its frame are not moved. Only the row that row commands act on
            // is changed.
            if (currentRowIndex == -1)
            {
                currentRowIndex = 0;
            }
            HighlightRow();
        }

        private void addIpsiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu text is mapped back to a Stimulus, and the new row is ipsilateral.
            Stimulus s = StimulusDictionary.GetStimulusEnum(((ToolStripMenuItem)sender).Text);
            AddStimulus(s, Output.Ipsilateral);
            UpdateCursor();
        }

        private void addContraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu text is mapped back to a Stimulus, and the new row is contralateral.
            Stimulus s = StimulusDictionary.GetStimulusEnum(((ToolStripMenuItem)sender).Text);
            AddStimulus(s, Output.Contralateral);
            UpdateCursor();
        }

        private void AddStimulus(Stimulus stimulus, Output output)
        {
            // The probe tone comes from the settings, so the new stored row is created for the
            // tone that is currently set.
            probeToneFrequency = ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(TestID)).ReflexAdvancedSettings.ProbeToneFrequency;

            // New stimulus rows go just below the current row. They are appended when the current
            // row is the last one.
            if (currentRowIndex + 1 == graphMatrix.GetNumberOfRows())
            {
                stimulusEnumList.Add(stimulus);
                OutputList.Add(output);
                graphMatrix.AddRow();
                labelMatrix.AddRow();
                ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).AddRow(stimulus, output, probeToneFrequency);
                reflexMatrix.AddRow();
                stimulusMatrix.AddRow();
                textCurveMatrix?.AddRow();
            }
            else
            {
                stimulusEnumList.Insert(currentRowIndex + 1, stimulus);
                OutputList.Insert(currentRowIndex + 1, output);
                graphMatrix.InsertRow(currentRowIndex + 1);
                labelMatrix.InsertRow(currentRowIndex + 1);
                ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).InsertRow(currentRowIndex + 1, stimulus, output, probeToneFrequency);
                reflexMatrix.InsertRow(currentRowIndex + 1);
                stimulusMatrix.InsertRow(currentRowIndex + 1);
                textCurveMatrix?.InsertRow(currentRowIndex + 1);
            }

            // Row captions are rebuilt, because rows below the new one have shifted.
            InitStimulusLabelList();
            for (int i = 0; i < graphMatrix.GetNumberOfColumns(); i++)
            {
                // Only the new row's cells are built; shifted rows keep their curves.
                InitGraph(currentRowIndex + 1, i);
                InitLabel(currentRowIndex + 1, i);
            }
            UpdateGraphRowAndColumnValue();
            DrawMatrix();

            oldSelectedControl = selectedControl;
            // The selection stays on the current row, which is still the same row because the new
            // one was placed below it.
            selectedControl = graphMatrix.GetGraphControl(currentRowIndex, currentColumnIndex);
            ChangeSelectedControl();
            UpdateCurves();
            // The test is marked as changed, and observers are told about the new layout.
            LogicManager.Instance().IsDirty = true;
            UpdateObserver();
        }

        private void removeSelectedRowToolStripMenuItem_Click()
        {
            // The confirmation text names the row's stimulus caption.
            string message = string.Format(Resources.DeleteRowQuestion, stimulusLabelList[currentRowIndex].Text);

            if (ImpConstants.IMPMessageBox(this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // At least one row always remains.
                if (0 <= currentRowIndex && currentRowIndex < stimulusEnumList.Count && 1 < graphMatrix.GetNumberOfRows())
                {
                    // Every structure loses the row at the same index, including the stored data
                    // and, if present, dataMatrix, so rows stay aligned everywhere.
                    stimulusEnumList.RemoveAt(currentRowIndex);
                    OutputList.RemoveAt(currentRowIndex);
                    InitStimulusLabelList();
                    graphMatrix.DeleteRow(currentRowIndex);
                    labelMatrix.DeleteRow(currentRowIndex);
                    reflexMatrix.DeleteRow(currentRowIndex);
                    stimulusMatrix.DeleteRow(currentRowIndex);
                    textCurveMatrix?.DeleteRow(currentRowIndex);
                    ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).DeleteRow(currentRowIndex);
                    dataMatrix?.DeleteRow(currentRowIndex);

                    UpdateGraphRowAndColumnValue();
                    DrawMatrix();
                    // After a delete, selection moves to the previous row, or stays at row 0.
                    if (0 <= currentRowIndex - 1)
                    {
                        currentRowIndex--;
                    }
                    else
                    {
                        currentRowIndex = 0;
                    }

                    selectedControl = graphMatrix.GetGraphControl(currentRowIndex, currentColumnIndex);
                    ChangeSelectedControl();
                    UpdateCurves();

                    ManualReflexTestInfo mr = new ManualReflexTestInfo
                    {
                        TaskDescriptions = "SettingsChanged"
                    };
                    // A "SettingsChanged" request tells the logic manager that the test layout has
                    // changed.
                    LogicManager.Instance().SetManualTestInfo(TestID, mr);
                    UpdateObserver();
                }
                LogicManager.Instance().IsDirty = true;
            }
        }

        private void UpdateObserver()
        {
            // Drawing is suppressed while observers react to the settings change, so that
            // re-entrant redraws do not run on a half-updated grid.
            allowDrawning = false;
            TestObserver.Instance.SettingsChanged(TestID, -3);
            allowDrawning = true;
        }

        private void LevelButtonClick(object sender, MouseEventArgs e)
        {
            ((Button)sender).Focus();
            Levelbutton1_Click(sender, e);
        }

        private void StimulusButtonClick(object sender, MouseEventArgs e)
        {
            ((Button)sender).Focus();
            Stimulusbutton1_Click(sender, e);
        }

        private void deleteColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The click is passed to the confirmation and delete logic for the menu target column.
            removeColumnToolStripMenuItem_Click();
        }

        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The click is passed to the confirmation and delete logic for the menu target row.
            removeSelectedRowToolStripMenuItem_Click();
        }

        private void ChangeControlToManualMode(bool value)
        {
            // A disposed control is not changed, because its menus and buttons may already be
            // released.
            if (IsDisposed)
            {
                return;
            }

            // Both caption menus are enabled only in manual mode.
            DeleteColumnContextMenuStrip.Enabled = value;
            deleteRowContextMenuStrip.Enabled = value;

            // Outside manual mode, row and column buttons stop responding and their menus are
            // disabled.
            if (!value)
            {
                foreach (Button b in levelLabelList)
                {
                    b.Click -= Levelbutton1_Click;
                    b.MouseDown -= LevelButtonClick;
                }

                foreach (Button b in stimulusLabelList)
                {
                    b.Click -= Stimulusbutton1_Click;
                    b.MouseDown -= StimulusButtonClick;
                }
            }
            else
            {
                foreach (Button b in levelLabelList)
                {
                    b.Click += Levelbutton1_Click;
                    b.MouseDown += LevelButtonClick;
                }

                foreach (Button b in stimulusLabelList)
                {
                    b.Click += Stimulusbutton1_Click;
                    b.MouseDown += StimulusButtonClick;
                }
            }
        }

        private void ReflexMatrixControl_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn before the grid exists.
            if (graphMatrix == null)
            {
                return;
            }

            // Old highlight frames are painted over with a white pen of the same width before the
            // new frames are drawn.
            if (shallRemoveHighlightColumn || shallRemoveHighlightRow)
            {
                for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
                {
                    for (int j = 0; j < graphMatrix.GetNumberOfColumns(); j++)
                    {
                        Chart c = graphMatrix.GetGraphControl(i, j);
                        if (c != null)
                        {
                            // The erase frame uses the full chart size. The orange frames below
                            // are one pixel smaller, so the white frame covers them.
                            e.Graphics.DrawRectangle(whitePen, c.Location.X, c.Location.Y, c.Size.Width, c.Size.Height);
                        }
                    }
                }
                shallRemoveHighlightColumn = false;
                shallRemoveHighlightRow = false;
            }

            if (shallHighlightRow)
            {
                // A row frame is drawn only when the menu target row lies inside the grid.
                if (0 <= currentRowIndex && currentRowIndex < graphMatrix.GetNumberOfRows())
                {
                    for (int i = 0; i < graphMatrix.GetNumberOfColumns(); i++)
                    {
                        Chart c = graphMatrix.GetGraphControl(currentRowIndex, i);
                        if (c != null)
                        {
                            e.Graphics.DrawRectangle(highlightedPen, c.Location.X, c.Location.Y,
                                c.Size.Width - 1, c.Size.Height - 1);
                        }
                    }
                }
            }

            if (shallHighlightColumn)
            {
                // A column frame is drawn only when the menu target column lies inside the grid.
                if (0 <= currentColumnIndex && currentColumnIndex < graphMatrix.GetNumberOfColumns())
                {
                    for (int i = 0; i < graphMatrix.GetNumberOfRows(); i++)
                    {
                        Chart c = graphMatrix.GetGraphControl(i, currentColumnIndex);
                        if (c != null)
                        {
                            e.Graphics.DrawRectangle(highlightedPen, c.Location.X, c.Location.Y,
                                c.Size.Width - 1, c.Size.Height - 1);
                        }
                    }
                }
            }

            // A single-cell frame is drawn only when no row or column is highlighted.
            if (!shallHighlightColumn && !shallHighlightRow)
            {
                if (oldSelectedControl != null)
                {
                    e.Graphics.DrawRectangle(whitePen, oldSelectedControl.Location.X, oldSelectedControl.Location.Y,
                        oldSelectedControl.Size.Width, oldSelectedControl.Size.Height);
                }

                if (selectedControl != null)
                {
                    e.Graphics.DrawRectangle(highlightedPen, selectedControl.Location.X, selectedControl.Location.Y, selectedControl.Size.Width - 1, selectedControl.Size.Height - 1);
                }
            }
        }

        private void panel1_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                // During a horizontal scroll, the stimulus labels are pinned to x = 0 and brought
                // to the front, so they stay visible over the cells.
                for (int i = 0; i < stimulusLabelList.Count; i++)
                {
                    if (i == 0)
                    {
                        stimulusLabelList[0].Location = new Point(0, 0);
                        stimulusLabelList[0].BringToFront();
                    }
                    else
                    {
                        stimulusLabelList[i].Location = new Point(0, stimulusLabelList[i].Location.Y);
                        stimulusLabelList[i].BringToFront();
                    }
                }
            }
            else
            {
                if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
                {
                    // During a vertical scroll, the level labels are pinned 25 pixels above the
                    // panel's visible bottom, so they stay in view.
                    int levelLabelTop = panel1.ClientRectangle.Height - 25;
                    for (int i = 0; i < levelLabelList.Count; i++)
                    {
                        if (i == 0)
                        {
                            levelLabelList[0].Location = new Point(levelLabelList[0].Location.X, levelLabelTop);
                            levelLabelList[0].BringToFront();
                        }
                        else
                        {
                            levelLabelList[i].Location = new Point(levelLabelList[i].Location.X, levelLabelTop);
                            levelLabelList[i].BringToFront();
                        }
                    }
                }
            }
        }

        private void UpdateCursor()
        {
            // A new cursor object is made from the resource handle on each call. The same cursor
            // is then set on every chart and label.
            Cursor newCursor = null;
            if (isSpeakersCursor)
            {
                // The speaker cursor marks cells where a click starts a manual test; the default
                // cursor is used otherwise.
                newCursor = new Cursor(Resources.SpeakersCursor.Handle);
            }

            // Requires the grid to exist. SetCursorToSpeakers checks this, and the add handlers
            // run only on an existing grid.
            for (int row = 0; row < graphMatrix.GetNumberOfRows(); row++)
            {
                for (int col = 0; col < graphMatrix.GetNumberOfColumns(); col++)
                {
                    if (isSpeakersCursor)
                    {
                        graphMatrix.GetGraphControl(row, col).Cursor = newCursor;
                        labelMatrix.GetLabelControl(row, col).Cursor = newCursor;
                    }
                    else
                    {
                        graphMatrix.GetGraphControl(row, col).Cursor = Cursors.Default;
                        labelMatrix.GetLabelControl(row, col).Cursor = Cursors.Default;
                    }
                }
            }
        }

        private void ChangeCurvesColor(Color cuColor)
        {
            // Only reflex curves take the ear colour. Stimulus traces keep their own colour.
            if (reflexMatrix != null)
            {
                for (int row = 0; row < reflexMatrix.GetNumberOfRows(); row++)
                {
                    for (int col = 0; col < reflexMatrix.GetNumberOfColumns(); col++)
                    {
                        reflexMatrix.GetCurve(row, col).Color = cuColor;
                    }
                }
            }
        }

        private void retestStimulusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item toggles: a second click while a row run is active cancels it.
            runManualAllRow = !runManualAllRow;
            if (runManualAllRow)
            {
                // The run starts at column 0 of the menu target row. A target row outside the grid
                // cancels the run at once.
                manualTestColIndexWhenAllRowRunnig = 0;
                if (0 <= currentRowIndex && currentRowIndex < graphMatrix.GetNumberOfRows())
                {
                    RunManualTest(currentRowIndex, manualTestColIndexWhenAllRowRunnig);
                }
                else
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                }
            }
            else
            {
                manualTestColIndexWhenAllRowRunnig = -1;
            }
        }

        /// <summary>
        /// Manual tests run only in manual mode, and only for cells inside the grid.
        /// </summary>
        private void RunManualTest(int row, int col)
        {
            if (!manualMode)
            {
                return;
            }

            if (0 <= row && row < graphMatrix.GetNumberOfRows() && 0 <= col && col < graphMatrix.GetNumberOfColumns())
            {
                // The cell being tested becomes the selected cell, so ReflexTestClick resets that
                // chart's pass colour.
                selectedControl = graphMatrix.GetGraphControl(row, col);
                // A dimmed (invalid) cell ends a row run. Selection moves to the row's first cell.
                if (selectedControl != null && selectedControl.BackColor != dimColor)
                {
                    // The old curve is cleared before the retest, so the new samples do not get
                    // appended to it.
                    ClearOneCurve(row, col);
                    // The speaker flag is forced on so that ReflexTestClick starts the test, and
                    // it is restored right after.
                    isSpeakersCursor = true;
                    ReflexTestClick(selectedControl);
                    isSpeakersCursor = originalIsSpeakersCursor;
                }
                else
                {
                    manualTestColIndexWhenAllRowRunnig = -1;
                    runManualAllRow = false;
                    // The selection moves to the row's first cell when the run stops on a dimmed
                    // cell.
                    selectedControl = graphMatrix.GetGraphControl(row, 0);
                }
            }
        }

        private void RemoveIndication_Click(object sender, EventArgs e)
        {
            // Indications cannot be changed while an old test is being reviewed or calibration is
            // running.
            if (LogicManager.Instance().ViewState == TitanViewState.ReviewOldTestOrModifyCurrent || LogicManager.Instance().TestState == TitanTestState.CalibrationRunning)
            {
                return;
            }

            if (selectedControl != null)
            {
                // The pass colour is removed from the selected cell, and the stored data for the
                // menu target cell is cleared.
                selectedControl.BackColor = graphColor;
            }
            ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).RemoveReflexDetected(earSide, currentRowIndex, currentColumnIndex);
            // Removing the indication drops the cell back to "detected" rather than clearing its
            // result.
            labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).ReflexLabalMode = ReflexLabalMode.Detected;
            labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).Refresh();
            // The logic manager is told which stimulus, output and level lost its reflex, using
            // the menu target row and column.
            DetectedReflexInfo df = new DetectedReflexInfo
            {
                EarSide = earSide,
                Output = OutputList[currentRowIndex],
                Stimulus = stimulusEnumList[currentRowIndex],
                DetectedReflexLevel = levelList[currentColumnIndex]
            };
            LogicManager.Instance().RemoveDetectedReflex(df);
        }

        private void IndicateThreshold_Click(object sender, EventArgs e)
        {
            // Thresholds cannot be set while an old test is being reviewed or calibration is
            // running.
            if (LogicManager.Instance().ViewState == TitanViewState.ReviewOldTestOrModifyCurrent || LogicManager.Instance().TestState == TitanTestState.CalibrationRunning)
            {
                return;
            }

            if (selectedControl != null)
            {
                // Only one threshold per row: every other cell in the row is reset to "detected"
                // before this cell is marked as passed.
                ClearReflexDetectedFromRow(currentRowIndex);
                selectedControl.BackColor = passColor;
                labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).ReflexLabalMode = ReflexLabalMode.Pass;
                labelMatrix.GetLabelControl(currentRowIndex, currentColumnIndex).Refresh();
                ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).ClearAllReflexDetectedFromRow(earSide, currentRowIndex);
                ((ReflexTestData)TestDataManager.Instance().GetTestData(TestID)).GetReflexMatrixData(earSide).SetReflexDetected(earSide, currentRowIndex, currentColumnIndex);
            }
        }

        private void ClearReflexDetectedFromRow(int roIndex)
        {
            // Revalidating each cell removes any pass colour from the row. Dimmed cells stay
            // dimmed, except when an old test is being reviewed.
            if (0 <= roIndex && roIndex < graphMatrix.GetNumberOfRows())
            {
                for (int col = 0; col < graphMatrix.GetNumberOfColumns(); col++)
                {
                    ValidateCombination(roIndex, col);
                    labelMatrix.GetLabelControl(roIndex, col).ReflexLabalMode = ReflexLabalMode.Detected;
                    labelMatrix.GetLabelControl(roIndex, col).Refresh();
                }
            }
        }

        private void stimulusToolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void changeViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The view choice is stored in the test settings, so it persists with the test.
            drawAsGraph = !drawAsGraph;
            ((StandardReflexSettings)LogicManager.Instance().GetTestSettings(TestID)).ReflexAdvancedSettings.DisplayAsGraph = drawAsGraph;
            DrawMatrix();
        }

        private void symmetricScalingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is taken from the menu check, and every cell is rebuilt. UpdateReflexCurves
            // then recomputes the flag per row, so negative means can still force symmetry.
            displaySymmetric = symmetricScalingToolStripMenuItem.Checked;
            UpdateReflexCurves();
            if (zoomForm != null)
            {
                // An open zoom window is updated so it uses the same scale as the grid.
                UpdateZoomForm();
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (drawAsGraph)
            {
                // Item 1 is the view toggle, and its caption names the view it switches to.
                contextMenuStrip1.Items[1].Text = strNumberView;
                // Symmetric scaling can be chosen only in graph view, because number view has no
                // axes.
                symmetricScalingToolStripMenuItem.Enabled = true;
            }
            else
            {
                contextMenuStrip1.Items[1].Text = strGraphView;
                symmetricScalingToolStripMenuItem.Enabled = false;
            }

            // Ipsi stimuli can be added only with the 226 Hz probe tone, so the menu is rebuilt or
            // emptied each time the context menu opens.
            if (probeToneFrequency != ProbeToneFrequency.Hz226)
            {
                ipsiToolStripMenuItem.DropDownItems.Clear();
                ipsiToolStripMenuItem.Enabled = false;
            }
            else
            {
                ipsiToolStripMenuItem.Enabled = true;
                ipsiToolStripMenuItem.DropDownItems.Clear();
                foreach (object s in ipsiStimulusGeneralList)
                {
                    ToolStripMenuItem t = new ToolStripMenuItem
                    {
                        Name = s.ToString(),
                        Size = new Size(120, 22),
                        Text = s.ToString()
                    };
                    t.Click += addIpsiToolStripMenuItem_Click;
                    ipsiToolStripMenuItem.DropDownItems.Add(t);
                }
            }

            // The check mark shows the current flag, which negative means may have forced on.
            symmetricScalingToolStripMenuItem.Checked = displaySymmetric;
        }

        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            if (LogicManager.Instance().ViewState == TitanViewState.ReviewOldTestOrModifyCurrent || LogicManager.Instance().TestState == TitanTestState.CalibrationRunning)
            {
                // Items 3 and 4 are enabled or disabled only when the strip holds exactly five
                // items.
                if (contextMenuStrip1.Items.Count == 5)
                {
                    contextMenuStrip1.Items[3].Enabled = false;
                    contextMenuStrip1.Items[4].Enabled = false;
                }
            }
            else
            {
                if (contextMenuStrip1.Items.Count == 5)
                {
                    contextMenuStrip1.Items[3].Enabled = true;
                    contextMenuStrip1.Items[4].Enabled = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base control is disposed first and the curve objects afterwards. Each DisposeAll
            // method checks for null itself.
            base.Dispose(disposing);

            if (disposing && textCurveMatrix != null)
            {
                DisposeAllTextCurves();
            }

            if (disposing && listOfFilledCurve != null)
            {
                DisposeAllListOfFilledCurve();
            }

            if (disposing && listOfZeroCurve != null)
            {
                DisposeAllListOfZeroCurve();
            }

            if (disposing && stimulusMatrix != null)
            {
                DisposeAllStimulusCurves();
            }

            if (disposing && reflexMatrix != null)
            {
                DisposeAllReflexCurves();
            }

            if (disposing && graphMatrix != null)
            {
                DisposeAllGraphs();
            }

            selectedControl = null;
            oldSelectedControl = null;
            // The pens are dropped here, so Paint must not run after disposal.
            whitePen = null;
            highlightedPen = null;

            // The zoom window is disposed last, after the grid whose curves it shows.
            zoomForm?.Dispose();
            zoomForm = null;
        }

        /// <summary>
        /// Builds the menus, tooltips and event wiring. The order of contextMenuStrip1's items
        /// matters: contextMenuStrip1_Opening renames Items[1], which is
        /// changeViewToolStripMenuItem here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexMatrixControl));
            contextMenuStrip1 = new ContextMenuStrip(components);
            display5ToolStripMenuItem = new ToolStripMenuItem();
            changeViewToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            RemoveIndication = new ToolStripMenuItem();
            IndicateThreshold = new ToolStripMenuItem();
            deleteRowContextMenuStrip = new ContextMenuStrip(components);
            stimulusToolStripMenuItem1 = new ToolStripMenuItem();
            ipsiToolStripMenuItem = new ToolStripMenuItem();
            contraToolStripMenuItem = new ToolStripMenuItem();
            deleteRowToolStripMenuItem = new ToolStripMenuItem();
            retestStimulusToolStripMenuItem = new ToolStripMenuItem();
            DeleteColumnContextMenuStrip = new ContextMenuStrip(components);
            intensitiesToolStripMenuItem1 = new ToolStripMenuItem();
            deleteColumnToolStripMenuItem = new ToolStripMenuItem();
            toolTip1 = new ToolTip(components);
            ContraToolTip = new ToolTip(components);
            symmetricScalingToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip1.SuspendLayout();
            deleteRowContextMenuStrip.SuspendLayout();
            DeleteColumnContextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            display5ToolStripMenuItem,
            changeViewToolStripMenuItem,
            symmetricScalingToolStripMenuItem,
            toolStripSeparator1,
            RemoveIndication,
            IndicateThreshold});
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.ShowCheckMargin = true;
            contextMenuStrip1.ShowImageMargin = false;
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            contextMenuStrip1.Opened += contextMenuStrip1_Opened;
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            // 
            // display5ToolStripMenuItem
            // 
            display5ToolStripMenuItem.Name = "display5ToolStripMenuItem";
            resources.ApplyResources(display5ToolStripMenuItem, "display5ToolStripMenuItem");
            display5ToolStripMenuItem.Click += ZoomToolStripMenuItem_Click;
            // 
            // changeViewToolStripMenuItem
            // 
            changeViewToolStripMenuItem.Name = "changeViewToolStripMenuItem";
            resources.ApplyResources(changeViewToolStripMenuItem, "changeViewToolStripMenuItem");
            changeViewToolStripMenuItem.Click += changeViewToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // RemoveIndication
            // 
            RemoveIndication.Name = "RemoveIndication";
            resources.ApplyResources(RemoveIndication, "RemoveIndication");
            RemoveIndication.Click += RemoveIndication_Click;
            // 
            // IndicateThreshold
            // 
            IndicateThreshold.Name = "IndicateThreshold";
            resources.ApplyResources(IndicateThreshold, "IndicateThreshold");
            IndicateThreshold.Click += IndicateThreshold_Click;
            // 
            // deleteRowContextMenuStrip
            // 
            deleteRowContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            stimulusToolStripMenuItem1,
            deleteRowToolStripMenuItem,
            retestStimulusToolStripMenuItem});
            deleteRowContextMenuStrip.Name = "deleteRowContextMenuStrip";
            resources.ApplyResources(deleteRowContextMenuStrip, "deleteRowContextMenuStrip");
            // 
            // stimulusToolStripMenuItem1
            // 
            stimulusToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            ipsiToolStripMenuItem,
            contraToolStripMenuItem});
            stimulusToolStripMenuItem1.Name = "stimulusToolStripMenuItem1";
            resources.ApplyResources(stimulusToolStripMenuItem1, "stimulusToolStripMenuItem1");
            stimulusToolStripMenuItem1.DropDownOpening += stimulusToolStripMenuItem1_DropDownOpening;
            // 
            // ipsiToolStripMenuItem
            // 
            ipsiToolStripMenuItem.Name = "ipsiToolStripMenuItem";
            resources.ApplyResources(ipsiToolStripMenuItem, "ipsiToolStripMenuItem");
            // 
            // contraToolStripMenuItem
            // 
            contraToolStripMenuItem.Name = "contraToolStripMenuItem";
            resources.ApplyResources(contraToolStripMenuItem, "contraToolStripMenuItem");
            // 
            // deleteRowToolStripMenuItem
            // 
            deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            resources.ApplyResources(deleteRowToolStripMenuItem, "deleteRowToolStripMenuItem");
            deleteRowToolStripMenuItem.Click += deleteRowToolStripMenuItem_Click;
            // 
            // retestStimulusToolStripMenuItem
            // 
            retestStimulusToolStripMenuItem.Name = "retestStimulusToolStripMenuItem";
            resources.ApplyResources(retestStimulusToolStripMenuItem, "retestStimulusToolStripMenuItem");
            retestStimulusToolStripMenuItem.Click += retestStimulusToolStripMenuItem_Click;
            // 
            // DeleteColumnContextMenuStrip
            // 
            DeleteColumnContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            intensitiesToolStripMenuItem1,
            deleteColumnToolStripMenuItem});
            DeleteColumnContextMenuStrip.Name = "DeleteColumnContextMenuStrip";
            resources.ApplyResources(DeleteColumnContextMenuStrip, "DeleteColumnContextMenuStrip");
            // 
            // intensitiesToolStripMenuItem1
            // 
            intensitiesToolStripMenuItem1.Name = "intensitiesToolStripMenuItem1";
            resources.ApplyResources(intensitiesToolStripMenuItem1, "intensitiesToolStripMenuItem1");
            // 
            // deleteColumnToolStripMenuItem
            // 
            deleteColumnToolStripMenuItem.Name = "deleteColumnToolStripMenuItem";
            resources.ApplyResources(deleteColumnToolStripMenuItem, "deleteColumnToolStripMenuItem");
            deleteColumnToolStripMenuItem.Click += deleteColumnToolStripMenuItem_Click;
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 2000;
            toolTip1.BackColor = SystemColors.GradientInactiveCaption;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 100;
            // 
            // ContraToolTip
            // 
            ContraToolTip.AutoPopDelay = 2000;
            ContraToolTip.BackColor = Color.Khaki;
            ContraToolTip.InitialDelay = 500;
            ContraToolTip.ReshowDelay = 100;
            // 
            // symmetricScalingToolStripMenuItem
            // 
            symmetricScalingToolStripMenuItem.Name = "symmetricScalingToolStripMenuItem";
            resources.ApplyResources(symmetricScalingToolStripMenuItem, "symmetricScalingToolStripMenuItem");
            symmetricScalingToolStripMenuItem.Click += symmetricScalingToolStripMenuItem_Click;
            // 
            // ReflexMatrixControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            Name = "ReflexMatrixControl";
            DoubleClick += ReflexMatrixControl_Click_1;
            Paint += ReflexMatrixControl_Paint;
            PreviewKeyDown += ReflexMatrixControl_PreviewKeyDown;
            MouseClick += ReflexMatrixControl_MouseClick;
            Resize += ReflexMatrixControl_Resize;
            contextMenuStrip1.ResumeLayout(false);
            deleteRowContextMenuStrip.ResumeLayout(false);
            DeleteColumnContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
