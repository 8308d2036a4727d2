/*
 * Lays out and prints up to three tympanometry graphs side by side for one page element, each with
 * its own curves, value labels and title, using wideband test data read from stored session XML.
 * The constructor parses the matching tests into testDataList. InitializeChart then builds or
 * clears the charts, fills every curve through GetDataList and GetAbsDataList, applies any
 * Ménière's peak entries and finishes with ResizeElements, which also runs on every Resize. The
 * current test, matrix and settings are reached through the WbTestData, WbtSettings and TestData
 * getters, which refresh them through ReadDataAndSettings when ElementSettings.Index or EarSide
 * changes. UpdateSettings turns the chosen views into per-graph frequency, compensation, zoom and
 * age fields that the data, axis and label code read, and printing sizes the control to the page
 * rectangle before each chart and label is rendered into the page graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;
using ZALNERO.IMP.ImpTestUIPrint.Data;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ImpCommon;
using Properties = ImpCommon.Properties;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public class PrintUIWideBandTympTripleTymp : PrintElementBase, IPrintable
    {
        /// <summary>
        /// These names identify the menu entries built in PrintTypes. The PrintType setter matches
        /// an entry's Name against them to choose an action, and DefaultType has no case there, so
        /// picking the default entry does nothing beyond storing it in the base.
        /// </summary>
        private const string border = "Border";
        new private const string DefaultType = "default";
        private const string PrintElementName = "Tymp";
        private const string RotateText = "Rotate";
        private const string SelectEarSide = "SelectEarSide";
        private const string SelectIndex = "SelectIndex";
        private const string SelectGraphs = "SelectGraphs";
        private const string SetZoomfactor = "SetZoomFactor";

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Graph 1 fields: label1 holds the title drawn at the top of the whole element, chart
        /// hosts the curves, tympLabels the value box under the graph and peakPoints1 the two
        /// Ménière's peak markers. Graphs 2 and 3 repeat this set with the suffixes 2 and 3.
        /// </summary>
        private ZALNERO.Common.UI.Label label1;
        private Chart chart;
        /// <summary>
        /// The admittance magnitude (Y), its real part (G), its imaginary part (B) and the phase
        /// share one coordinate system per chart, so they are drawn on the same axes.
        /// ResizeElements decides which of them are added to the chart.
        /// </summary>
        private LineCurve yCurve;
        private LineCurve gCurve;
        private LineCurve bCurve;
        private LineCurve phCurve;
        /// <summary>
        /// Absorbance curve, shown instead of the Y, G, B and phase curves when the graph's
        /// frequency is one of the wideband absorbance modes.
        /// </summary>
        private LineCurve absCurve;
        /// <summary>
        /// Dotted five-point rectangle built by GetDataList with curve name "n". It is added to the
        /// chart only while showNormativeFrame is true.
        /// </summary>
        private LineCurve normativeFrame;
        /// <summary>
        /// Filled band whose DataList is the lower edge and DataList2 the upper edge, both copied
        /// from the age-specific norm lists. It is shown only on absorbance graphs and only when
        /// showWbTympNorm is set.
        /// </summary>
        private FilledCurve wbTympNormCurve;
        /// <summary>
        /// Set by GetShowNormativeFrame, which gives true only for 226 Hz and 1000 Hz graphs whose
        /// box settings are marked visible.
        /// </summary>
        private bool showNormativeFrame;
        private PrintUIWBTympLabels tympLabels;
        private PointsCurve peakPoints1;

        private ZALNERO.Common.UI.Label label2;
        /// <summary>
        /// Graph 2 chart and curves, filled and laid out the same way as graph 1 and drawn in the
        /// second slot.
        /// </summary>
        private Chart chart2;
        private LineCurve absCurve2;
        private LineCurve yCurve2;
        private LineCurve gCurve2;
        private LineCurve bCurve2;
        private LineCurve phCurve2;
        private LineCurve normativeFrame2;
        private FilledCurve wbTympNormCurve2;
        private bool showNormativeFrame2;
        private PrintUIWBTympLabels tympLabels2;
        private PointsCurve peakPoints2;

        /// <summary>
        /// label3 is never drawn for a graph. GetWbaTympName uses it to measure title text against
        /// the chart width.
        /// </summary>
        private ZALNERO.Common.UI.Label label3;
        private Chart chart3;
        private LineCurve yCurve3;
        private LineCurve gCurve3;
        private LineCurve bCurve3;
        private LineCurve phCurve3;
        private LineCurve absCurve3;
        private LineCurve normativeFrame3;
        private FilledCurve wbTympNormCurve3;
        private bool showNormativeFrame3;
        private PrintUIWBTympLabels tympLabels3;
        private PointsCurve peakPoints3;

        /// <summary>
        /// The test chosen by the element's index. It is refreshed only through
        /// ReadDataAndSettings, so code reads it through the TestData getter.
        /// </summary>
        private WideBandTympanometryTestData testData;
        /// <summary>
        /// Every wideband test parsed from the sessions, in load order. The element's 1-based Index
        /// selects from it, so Index 1 is element 0.
        /// </summary>
        private readonly List<WideBandTympanometryTestData> testDataList;
        /// <summary>
        /// Settings of the selected test, or of the same index on the other ear when the chosen ear
        /// has no data. The field stays null when neither ear yields a test.
        /// </summary>
        private WideBandTympanometrySettings wbtSettings;
        /// <summary>
        /// First data matrix of the selected test for the chosen ear. It is null when the ear has
        /// no data at the index, and the drawing code then shows empty graphs.
        /// </summary>
        private WideBandTympTestDataMatrix wbTestData;

        /// <summary>
        /// Per-graph view settings: frequency, which curves to show, compensation and zoom.
        /// UpdateSettings replaces them on each call, and the Ménière's branches of InitializeChart
        /// take them from the test line before forcing the peak's curve visible.
        /// </summary>
        private ZALNERO.Titan.Suite.Impedance.WBT.WideBandTympViewSettings tymp1View = new WideBandTympViewSettings();
        private ZALNERO.Titan.Suite.Impedance.WBT.WideBandTympViewSettings tymp2View = new WideBandTympViewSettings();
        private ZALNERO.Titan.Suite.Impedance.WBT.WideBandTympViewSettings tymp3View = new WideBandTympViewSettings();

        /// <summary>
        /// Set when the graph selector or zoom dialog is used from the PrintType menu. A
        /// design-mode print then rebuilds the chart and clears the flag.
        /// </summary>
        private bool showenGraphsChanged;
        /// <summary>
        /// Count of visible graphs. ResizeElements divides the element width by it, so each graph
        /// gets an equal share.
        /// </summary>
        private int numberOfGraphs;

        /// <summary>
        /// Ear of the data currently loaded. It stays UNDEFINED until ReadDataAndSettings copies
        /// ElementSettings.EarSide, and the page print draws nothing while it is UNDEFINED.
        /// </summary>
        private EarSide chartEarSide = EarSide.UNDEFINED;

        /// <summary>
        /// 1-based index of the loaded test. Starting at -1 makes the first ReadDataAndSettings
        /// call refresh, unless ElementSettings.Index is itself -1.
        /// </summary>
        private int chartTestDataIndex = -1;
        /// <summary>
        /// Age category of the loaded test line. It chooses between the child and adult absorbance
        /// lists, norm bands, titles and label values.
        /// </summary>
        private AgeCategory currentAge = AgeCategory.CHILD_YOUNG;
        /// <summary>
        /// Which graphs are shown. InitializeChart copies these from the settings when settings
        /// exist. ResizeElements uses them for the slot count and positions, and printing uses them
        /// to skip graphs 2 and 3.
        /// </summary>
        private bool showTymp1 = true;
        private bool showTymp2 = true;
        private bool showTymp3 = true;

        /// <summary>
        /// Copied from the settings in UpdateSettings. It adds the filled norm band to absorbance
        /// graphs.
        /// </summary>
        private bool showWbTympNorm;
        /// <summary>
        /// Frequency mode of each graph. UpdateSettings overwrites these defaults from the views
        /// and falls back to 226 Hz when a mode is not allowed without the wideband licence.
        /// </summary>
        private WBTSingleTympFrequency tymp1Freq;
        private WBTSingleTympFrequency tymp2Freq = WBTSingleTympFrequency.tymp1000;
        private WBTSingleTympFrequency tymp3Freq = WBTSingleTympFrequency.tympWBAadult375_2000;
        /// <summary>
        /// When true, GetDataList subtracts the ear-volume term from the Y points of that graph
        /// instead of shifting the normative box. A Ménière's entry turns it off when G, B or phase
        /// is shown.
        /// </summary>
        private bool showCompensated1 = false;
        private bool showCompensated2 = false;
        private bool showCompensated3 = false;
        /// <summary>
        /// Per-graph zoom from the views. ResizeElements copies each one into screenZoomFactor
        /// before calling SetYAxis for that graph.
        /// </summary>
        private double zoomFactor1 = 1.0;
        private double zoomFactor2 = 1.0;
        private double zoomFactor3 = 1.0;
        /// <summary>
        /// Zoom that SetYAxis reads in ZoomFactor.Screen mode. It holds whichever graph's zoom was
        /// copied in last.
        /// </summary>
        private double screenZoomFactor = 1.0;
        /// <summary>
        /// Running maximum of Y values seen by GetDataList. The automatic zoom in SetYAxis is
        /// derived from it.
        /// </summary>
        private double maxYvalue = 5.0;

        /// <summary>
        /// Create a dummy instance with page element type information.
        /// </summary>
        public PrintUIWideBandTympTripleTymp()
        {
            // The print name is the fixed element name, and the display name is the localized
            // text.
            this.PrintName = PrintElementName;
            this.PrintDisplayName = Properties.Resources.WbtTymp;
            // Until test data is known the menu offers every entry, including the graph selector.
            // UpdateSettings rebuilds it with the real licence state.
            PrintTypes(true);
            // The base property is set directly, so the overriding setter below, which opens
            // dialogs for some entries, is not triggered. Entry 0 is the default type, the first
            // entry PrintTypes adds.
            base.PrintType = GetPrintTypes[0];
            this.Dock = DockStyle.Fill;
            this.BackColor = Color.Transparent;

            // The list is created here so the session constructor, which chains to this one, can
            // add parsed tests to it.
            this.testDataList = new List<WideBandTympanometryTestData>();
        }

        /// <summary>
        /// Builds the element's menu in a fixed order: default, ear side, index, graph selector
        /// (only with the licence), zoom, border and rotate. That makes seven entries with the
        /// licence and six without.
        /// </summary>
        private void PrintTypes(bool hasWBALicense)
        {
            List<PageElementType> printTypes = new List<PageElementType>
                                       {
                                           new PageElementType(DefaultType, Properties.Resources.StringTymp, true),
                                           new PageElementType(SelectEarSide, Properties.Resources.SelectEarSide, false),
                                           new PageElementType(SelectIndex, Properties.Resources.SelectIndex, false),
                                       };

            // The graph selector entry is offered only with the wideband licence. UpdateSettings
            // rebuilds this list once test data is known.
            if (hasWBALicense)
            {
                printTypes.Add(new PageElementType(SelectGraphs, Properties.Resources.SelectGraphs, false));
            }

            printTypes.Add(new PageElementType(SetZoomfactor, Properties.Resources.SetZoomFactor, false));
            printTypes.Add(new PageElementType(border, Properties.Resources.ToggleBorder, false));
            printTypes.Add(new PageElementType(RotateText, Properties.Resources.Rotate, false));

            // The whole collection is replaced on each call, so repeated calls from UpdateSettings
            // do not pile up entries.
            SetPrintTypes = new PageElementTypeCollection(printTypes.ToArray());
        }

        /// <summary>
        /// Create the print element with the session context.
        /// </summary>
        /// <param name="sessions"></param>
        public PrintUIWideBandTympTripleTymp(IEnumerable<ISession> sessions) : this()
        {
            // Sessions are loaded before the designer creates the labels that layout and printing
            // depend on.
            PopulateSessions(sessions);
            // The designer code creates label1, label2 and label3. It must run before
            // InitializeChart, which sets label1.Text.
            InitializeComponent();
            // The handler is attached before InitializeChart creates the curves. ResizeElements
            // returns early while yCurve is still null, so resizes during setup do no layout.
            this.Resize += new EventHandler(ResizeElements);

            // The value labels must exist before InitializeChart, because InitializeChart writes
            // Ménière's or empty values into them.
            InitTympLabels();

            // Initialize chart object
            InitializeChart();
        }

        private void InitTympLabels()
        {
            // The labels are created here but not added to Controls. ResizeElements adds each one
            // back only when its graph shows immittance.
            tympLabels = new PrintUIWBTympLabels();
            tympLabels2 = new PrintUIWBTympLabels();
            tympLabels3 = new PrintUIWBTympLabels();

            // All three value labels share one height, and chart heights are reduced by it.
            tympLabels.Height = 55;
            tympLabels2.Height = 55;
            tympLabels3.Height = 55;
        }

        /// <summary>
        /// Only the four single-tone frequencies map to a number. Every other mode gives 0, which
        /// callers treat as "no fixed tone".
        /// </summary>
        private int WBTSingleTympFrequencyToInt(WBTSingleTympFrequency enumF)
        {
            switch (enumF)
            {
                case WBTSingleTympFrequency.tymp226:
                    return 226;
                case WBTSingleTympFrequency.tymp678:
                    return 678;
                case WBTSingleTympFrequency.tymp800:
                    return 800;
                case WBTSingleTympFrequency.tymp1000:
                    return 1000;
                case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                    return 0;
                default:
                    return 0;
            }
        }

        #region Initialize

        /// <summary>
        /// Builds or clears the three charts, reloads settings, fills every curve from the current
        /// matrix and then lays everything out. The Ménière's branches require WbTestData.EarSide
        /// to be RIGHT or LEFT. With any other ear, or with no Ménière's entries, the plain branch
        /// runs, which also handles a null matrix by leaving the curves empty.
        /// </summary>
        private void InitializeChart()
        {
            // The three charts are created together on first use and reused afterwards. Every
            // later call only clears them.
            if (chart == null)
            {
                // All three charts are created together, so a null chart means none of them exist
                // yet.
                chart = new Chart();

                chart2 = new Chart();

                chart3 = new Chart();
            }

            // Only chart membership is cleared here. The curve objects stay in their fields and
            // are filled again below.
            chart.ClearAll();

            chart2.ClearAll();

            chart3.ClearAll();

            // numberOfGraphs is a placeholder here until ResizeElements counts the visible graphs.
            numberOfGraphs = 1;

            // With no settings the show flags keep their previous values, which are all true in a
            // new instance.
            if (WbtSettings != null)
            {
                showTymp1 = WbtSettings.ShowFirstTymp1;

                showTymp2 = WbtSettings.ShowSecondTymp1;

                showTymp3 = WbtSettings.ShowThirdTymp1;
            }

            // UpdateSettings must run before the data lists are built, because GetDataList and
            // GetAbsDataList read the per-graph frequencies, compensation flags and age that it
            // sets.
            UpdateSettings();

            // create curves
            if (absCurve == null)
            {
                absCurve = chart.NewCurve<LineCurve>();
                yCurve = chart.NewCurve<LineCurve>();
                gCurve = chart.NewCurve<LineCurve>();
                bCurve = chart.NewCurve<LineCurve>();
                phCurve = chart.NewCurve<LineCurve>();
                wbTympNormCurve = chart.NewCurve<FilledCurve>();
                // An alpha of 60 out of 255 makes the gray band translucent, so curves drawn under
                // it stay visible.
                wbTympNormCurve.Color = Color.FromArgb(60, Color.Gray);
                wbTympNormCurve.Color2 = Color.FromArgb(60, Color.Gray);
                normativeFrame = chart.NewCurve<LineCurve>();
                normativeFrame.LineStyle = LineStyle.Dot;

                // Colour marks the ear for all curves of a chart, so G, B and phase are told apart
                // from Y, which keeps the default solid line, by their line styles.
                gCurve.LineStyle = LineStyle.Dot;
                bCurve.LineStyle = LineStyle.DashDotDot;
                phCurve.LineStyle = LineStyle.DashDot;

                absCurve2 = chart2.NewCurve<LineCurve>();
                yCurve2 = chart2.NewCurve<LineCurve>();
                gCurve2 = chart2.NewCurve<LineCurve>();
                bCurve2 = chart2.NewCurve<LineCurve>();
                phCurve2 = chart2.NewCurve<LineCurve>();
                wbTympNormCurve2 = chart.NewCurve<FilledCurve>();
                wbTympNormCurve2.Color = Color.FromArgb(60, Color.Gray);
                wbTympNormCurve2.Color2 = Color.FromArgb(60, Color.Gray);
                normativeFrame2 = chart.NewCurve<LineCurve>();
                normativeFrame2.LineStyle = LineStyle.Dot;
                gCurve2.LineStyle = LineStyle.Dot;
                bCurve2.LineStyle = LineStyle.DashDotDot;
                phCurve2.LineStyle = LineStyle.DashDot;

                absCurve3 = chart3.NewCurve<LineCurve>();
                yCurve3 = chart3.NewCurve<LineCurve>();
                gCurve3 = chart3.NewCurve<LineCurve>();
                bCurve3 = chart3.NewCurve<LineCurve>();
                phCurve3 = chart3.NewCurve<LineCurve>();
                wbTympNormCurve3 = chart.NewCurve<FilledCurve>();
                wbTympNormCurve3.Color = Color.FromArgb(60, Color.Gray);
                wbTympNormCurve3.Color2 = Color.FromArgb(60, Color.Gray);
                normativeFrame3 = chart.NewCurve<LineCurve>();
                normativeFrame3.LineStyle = LineStyle.Dot;
                gCurve3.LineStyle = LineStyle.Dot;
                bCurve3.LineStyle = LineStyle.DashDotDot;
                phCurve3.LineStyle = LineStyle.DashDot;


                CoordinateSystem cs1 = chart.NewCoordinateSystem();
                // At this point the width is usually that of a single graph out of three.
                // ResizeElements sets the x axis again with the real per-graph width.
                SetCoordinateSystem(cs1, this.Width / 3);
                // Every curve of graph 1 shares cs1, so Y, G, B, phase, absorbance and the
                // normative shapes use one pair of axes.
                absCurve.CoordinateSystem = cs1;
                yCurve.CoordinateSystem = cs1;
                gCurve.CoordinateSystem = cs1;
                bCurve.CoordinateSystem = cs1;
                phCurve.CoordinateSystem = cs1;
                wbTympNormCurve.CoordinateSystem = cs1;
                normativeFrame.CoordinateSystem = cs1;

                // cs2 and cs3 get no x-axis setup here. ResizeElements calls SetCoordinateSystem
                // for all three graphs before anything is drawn.
                CoordinateSystem cs2 = chart2.NewCoordinateSystem();
                absCurve2.CoordinateSystem = cs2;
                yCurve2.CoordinateSystem = cs2;
                gCurve2.CoordinateSystem = cs2;
                bCurve2.CoordinateSystem = cs2;
                phCurve2.CoordinateSystem = cs2;
                wbTympNormCurve2.CoordinateSystem = cs2;
                normativeFrame2.CoordinateSystem = cs2;

                CoordinateSystem cs3 = chart3.NewCoordinateSystem();
                absCurve3.CoordinateSystem = cs3;
                yCurve3.CoordinateSystem = cs3;
                gCurve3.CoordinateSystem = cs3;
                bCurve3.CoordinateSystem = cs3;
                phCurve3.CoordinateSystem = cs3;
                wbTympNormCurve3.CoordinateSystem = cs3;
                normativeFrame3.CoordinateSystem = cs3;

                peakPoints1 = chart.NewCurve<PointsCurve>();
                peakPoints2 = chart.NewCurve<PointsCurve>();
                peakPoints3 = chart.NewCurve<PointsCurve>();

                // define peakpoints for menieres
                peakPoints1.LineVisible = false;
                peakPoints2.LineVisible = false;
                peakPoints3.LineVisible = false;

                peakPoints1.Color = peakPoints2.Color = peakPoints3.Color = Color.Black;

                peakPoints1.PointSize = peakPoints2.PointSize = peakPoints3.PointSize = 5;

                peakPoints1.PointType = peakPoints2.PointType = peakPoints3.PointType = PointType.Circle;

                peakPoints1.CoordinateSystem = cs1;
                peakPoints2.CoordinateSystem = cs2;
                peakPoints3.CoordinateSystem = cs3;
            }
            else
            {
                // The filled norm band and the peak markers are appended to with Add, so their
                // lists must be emptied here or a rebuild would add a second copy of every point.
                // The other curves get fresh lists by assignment below.
                absCurve.DataList.Clear();
                yCurve.DataList.Clear();
                gCurve.DataList.Clear();
                bCurve.DataList.Clear();
                phCurve.DataList.Clear();
                wbTympNormCurve.DataList.Clear();
                wbTympNormCurve.DataList2.Clear();
                normativeFrame.DataList.Clear();

                absCurve2.DataList.Clear();
                yCurve2.DataList.Clear();
                gCurve2.DataList.Clear();
                bCurve2.DataList.Clear();
                phCurve2.DataList.Clear();
                wbTympNormCurve2.DataList.Clear();
                wbTympNormCurve2.DataList2.Clear();

                absCurve3.DataList.Clear();
                yCurve3.DataList.Clear();
                gCurve3.DataList.Clear();
                bCurve3.DataList.Clear();
                phCurve3.DataList.Clear();
                wbTympNormCurve3.DataList.Clear();
                wbTympNormCurve3.DataList2.Clear();
                normativeFrame3.DataList.Clear();

                peakPoints1.DataList.Clear();
                peakPoints2.DataList.Clear();
                peakPoints3.DataList.Clear();
            }

            // MENIERES
            if (WbTestData != null && WbTestData.MenieresDatalist.Count != 0 && WbTestData.EarSide == EarSide.RIGHT)
            {
                // Each call builds a new list from the same absorbance data, so the three graphs
                // never share one list object.
                absCurve.DataList = GetAbsDataList();
                absCurve2.DataList = GetAbsDataList();
                absCurve3.DataList = GetAbsDataList();
                // The matrix's SelectedFrequency is passed as the probe frequency. GetDataList
                // uses it for the reflectance mode and as the default ear-volume shift, and the
                // fixed tones replace it with their own frequency.
                yCurve.DataList = GetDataList("y", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                gCurve.DataList = GetDataList("g", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                bCurve.DataList = GetDataList("b", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                phCurve.DataList = GetDataList("p", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                normativeFrame.DataList = GetDataList("n", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                // The frame is drawn only when this is true, even though GetDataList always
                // returns the rectangle points.
                showNormativeFrame = GetShowNormativeFrame(tymp1Freq);

                // The normative band is filled only when the high list exists. The low list is
                // then read without a null check. It gives the lower edge and the high list the
                // upper edge of the filled area.
                if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                {
                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve.DataList.Add(p);
                    }

                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve.DataList2.Add(p);
                    }
                }

                yCurve2.DataList = GetDataList("y", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                gCurve2.DataList = GetDataList("g", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                bCurve2.DataList = GetDataList("b", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                phCurve2.DataList = GetDataList("p", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                normativeFrame2.DataList = GetDataList("n", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                showNormativeFrame2 = GetShowNormativeFrame(tymp2Freq);

                if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                {
                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve2.DataList.Add(p);
                    }

                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve2.DataList2.Add(p);
                    }
                }

                yCurve3.DataList = GetDataList("y", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                gCurve3.DataList = GetDataList("g", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                bCurve3.DataList = GetDataList("b", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                phCurve3.DataList = GetDataList("p", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                normativeFrame3.DataList = GetDataList("n", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                showNormativeFrame3 = GetShowNormativeFrame(tymp3Freq);

                if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                {
                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve3.DataList.Add(p);
                    }

                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve3.DataList2.Add(p);
                    }
                }

                // The view settings are taken from the TestData line at the same 1-based index.
                // That line must have at least chartTestDataIndex entries, or the indexer throws.
                tymp1View = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].ViewSettings1;
                tymp2View = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].ViewSettings2;
                tymp3View = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].ViewSettings3;

                // Every entry is applied in list order. A second entry for the same graph adds two
                // more markers and overwrites the label values, so the label shows the last
                // matching entry.
                foreach (MenieresData md in WbTestData.MenieresDatalist)
                {
                    // Entries for graph 1 are applied without checking their ear side. Graphs 2
                    // and 3 also require the entry's ear to match the shown ear.
                    if (md.Index == 1)
                    {
                        // A fixed tone that differs from the peak's frequency ends the whole
                        // method here. Label text, curve colours and the closing ResizeElements
                        // call are then skipped for this pass. A frequency that maps to 0 accepts
                        // any peak.
                        if (WBTSingleTympFrequencyToInt(tymp1Freq) != 0 && WBTSingleTympFrequencyToInt(tymp1Freq) != md.Frequency)
                        {
                            return;
                        }

                        // The curve the peak was measured on is forced visible so the peak markers
                        // have a curve to sit on.
                        if (md.Origin == TympCurveType.Y)
                        {
                            tymp1View.ShowY = true;
                        }

                        if (md.Origin == TympCurveType.G)
                        {
                            tymp1View.ShowG = true;
                        }

                        if (md.Origin == TympCurveType.B)
                        {
                            tymp1View.ShowB = true;
                        }

                        if (md.Origin == TympCurveType.P)
                        {
                            tymp1View.ShowP = true;
                        }

                        // Showing G, B or phase turns compensation off for this graph. Peak label
                        // values are then reduced by the ear-volume term so they match the
                        // uncompensated curves.
                        if (tymp1View.ShowB || tymp1View.ShowG || tymp1View.ShowP)
                        {
                            showCompensated1 = false;
                        }

                        double deltaY;
                        if (!showCompensated1)
                        {
                            // This is the same ear-volume term GetDataList uses. For example, 1000
                            // Hz and EarVolume 0.678 give 3.0, which is subtracted from both peak
                            // Y values shown in the label.
                            deltaY = (md.Frequency / 226.0) * WbTestData.EarVolume;
                        }
                        else
                        {
                            deltaY = 0;
                        }

                        // The two peak points are plotted as stored, while the label receives the
                        // volume-adjusted values.
                        peakPoints1.DataList.Add(new XYPoint(md.Point1.X, md.Point1.Y));
                        peakPoints1.DataList.Add(new XYPoint(md.Point2.X, md.Point2.Y));
                        // Peak markers are added to the chart as soon as they are known.
                        // ResizeElements clears the chart and adds them again while the list has
                        // points.
                        chart.AddCurve(104.0, peakPoints1);

                        // The Ménière's view is set before ResizeElements runs, because
                        // SetTympLabels checks this view and then leaves the peak values in place.
                        tympLabels.TympLabelView = EnumTympLabelView.Menieres;
                        tympLabels.SetMenieresValues(md.Point1.X, md.Point1.Y - deltaY, md.Point2.X, md.Point2.Y - deltaY);
                    }

                    if (md.Index == 2 && md.EarSide == chartEarSide)
                    {
                        // For example, with tymp2Freq set to 1000 Hz, an entry measured at 800 Hz
                        // ends the whole method. A wideband mode maps to 0, so graph 2 then
                        // accepts a peak at any frequency.
                        if (WBTSingleTympFrequencyToInt(tymp2Freq) != 0 && WBTSingleTympFrequencyToInt(tymp2Freq) != md.Frequency)
                        {
                            return;
                        }

                        if (md.Origin == TympCurveType.Y)
                        {
                            tymp2View.ShowY = true;
                        }

                        if (md.Origin == TympCurveType.G)
                        {
                            tymp2View.ShowG = true;
                        }

                        if (md.Origin == TympCurveType.B)
                        {
                            tymp2View.ShowB = true;
                        }

                        if (md.Origin == TympCurveType.P)
                        {
                            tymp2View.ShowP = true;
                        }

                        if (tymp2View.ShowB || tymp2View.ShowG || tymp2View.ShowP)
                        {
                            showCompensated2 = false;
                        }

                        double deltaY;
                        if (!showCompensated2)
                        {
                            deltaY = (md.Frequency / 226.0) * WbTestData.EarVolume;
                        }
                        else
                        {
                            deltaY = 0;
                        }

                        peakPoints2.DataList.Add(new XYPoint(md.Point1.X, md.Point1.Y));
                        peakPoints2.DataList.Add(new XYPoint(md.Point2.X, md.Point2.Y));
                        chart2.AddCurve(105.0, peakPoints2);

                        tympLabels2.TympLabelView = EnumTympLabelView.Menieres;
                        tympLabels2.SetMenieresValues(md.Point1.X, md.Point1.Y - deltaY, md.Point2.X, md.Point2.Y - deltaY);
                    }

                    if (md.Index == 3 && md.EarSide == chartEarSide)
                    {
                        if (WBTSingleTympFrequencyToInt(tymp3Freq) != 0 && WBTSingleTympFrequencyToInt(tymp3Freq) != md.Frequency)
                        {
                            return;
                        }

                        if (md.Origin == TympCurveType.Y)
                        {
                            tymp3View.ShowY = true;
                        }

                        // Here B is checked before G, unlike graphs 1 and 2. Each test sets a
                        // different flag, so the order has no effect.
                        if (md.Origin == TympCurveType.B)
                        {
                            tymp3View.ShowB = true;
                        }

                        if (md.Origin == TympCurveType.G)
                        {
                            tymp3View.ShowG = true;
                        }

                        if (md.Origin == TympCurveType.P)
                        {
                            tymp3View.ShowP = true;
                        }

                        if (tymp3View.ShowB || tymp3View.ShowG || tymp3View.ShowP)
                        {
                            showCompensated3 = false;
                        }

                        double deltaY;
                        if (!showCompensated3)
                        {
                            deltaY = (md.Frequency / 226.0) * WbTestData.EarVolume;
                        }
                        else
                        {
                            deltaY = 0;
                        }

                        peakPoints3.DataList.Add(new XYPoint(md.Point1.X, md.Point1.Y));
                        peakPoints3.DataList.Add(new XYPoint(md.Point2.X, md.Point2.Y));
                        chart3.AddCurve(106.0, peakPoints3);

                        tympLabels3.TympLabelView = EnumTympLabelView.Menieres;
                        tympLabels3.SetMenieresValues(md.Point1.X, md.Point1.Y - deltaY, md.Point2.X, md.Point2.Y - deltaY);
                    }
                }
            }
            else if (WbTestData != null && WbTestData.MenieresDatalist.Count != 0 && WbTestData.EarSide == EarSide.LEFT)
            {
                absCurve.DataList = GetAbsDataList();
                absCurve2.DataList = GetAbsDataList();
                absCurve3.DataList = GetAbsDataList();
                yCurve.DataList = GetDataList("y", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                gCurve.DataList = GetDataList("g", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                bCurve.DataList = GetDataList("b", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                phCurve.DataList = GetDataList("p", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                normativeFrame.DataList = GetDataList("n", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                showNormativeFrame = GetShowNormativeFrame(tymp1Freq);

                if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                {
                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve.DataList.Add(p);
                    }

                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve.DataList2.Add(p);
                    }
                }

                yCurve2.DataList = GetDataList("y", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                gCurve2.DataList = GetDataList("g", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                bCurve2.DataList = GetDataList("b", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                phCurve2.DataList = GetDataList("p", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                normativeFrame2.DataList = GetDataList("n", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                showNormativeFrame2 = GetShowNormativeFrame(tymp2Freq);

                if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                {
                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve2.DataList.Add(p);
                    }

                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve2.DataList2.Add(p);
                    }
                }

                yCurve3.DataList = GetDataList("y", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                gCurve3.DataList = GetDataList("g", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                bCurve3.DataList = GetDataList("b", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                phCurve3.DataList = GetDataList("p", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                normativeFrame3.DataList = GetDataList("n", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                showNormativeFrame3 = GetShowNormativeFrame(tymp3Freq);

                if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                {
                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve3.DataList.Add(p);
                    }

                    foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                    {
                        wbTympNormCurve3.DataList2.Add(p);
                    }
                }

                // As in the right-ear branch, chartTestDataIndex must be at least 1 and within the
                // test line for these reads.
                tymp1View = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].ViewSettings1;
                tymp2View = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].ViewSettings2;
                tymp3View = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].ViewSettings3;
                foreach (MenieresData md in WbTestData.MenieresDatalist)
                {
                    if (md.Index == 1)
                    {
                        if (WBTSingleTympFrequencyToInt(tymp1Freq) != 0 && WBTSingleTympFrequencyToInt(tymp1Freq) != md.Frequency)
                        {
                            return;
                        }

                        if (md.Origin == TympCurveType.Y)
                        {
                            tymp1View.ShowY = true;
                        }

                        if (md.Origin == TympCurveType.G)
                        {
                            tymp1View.ShowG = true;
                        }

                        if (md.Origin == TympCurveType.B)
                        {
                            tymp1View.ShowB = true;
                        }

                        if (md.Origin == TympCurveType.P)
                        {
                            tymp1View.ShowP = true;
                        }

                        if (tymp1View.ShowB || tymp1View.ShowG || tymp1View.ShowP)
                        {
                            showCompensated1 = false;
                        }

                        double deltaY;
                        if (!showCompensated1)
                        {
                            deltaY = (md.Frequency / 226.0) * WbTestData.EarVolume;
                        }
                        else
                        {
                            deltaY = 0;
                        }

                        peakPoints1.DataList.Add(new XYPoint(md.Point1.X, md.Point1.Y));
                        peakPoints1.DataList.Add(new XYPoint(md.Point2.X, md.Point2.Y));
                        chart.AddCurve(104.0, peakPoints1);

                        tympLabels.TympLabelView = EnumTympLabelView.Menieres;
                        tympLabels.SetMenieresValues(md.Point1.X, md.Point1.Y - deltaY, md.Point2.X, md.Point2.Y - deltaY);
                    }

                    if (md.Index == 2 && md.EarSide == chartEarSide)
                    {
                        if (WBTSingleTympFrequencyToInt(tymp2Freq) != 0 && WBTSingleTympFrequencyToInt(tymp2Freq) != md.Frequency)
                        {
                            return;
                        }

                        if (md.Origin == TympCurveType.Y)
                        {
                            tymp2View.ShowY = true;
                        }

                        if (md.Origin == TympCurveType.G)
                        {
                            tymp2View.ShowG = true;
                        }

                        if (md.Origin == TympCurveType.B)
                        {
                            tymp2View.ShowB = true;
                        }

                        if (md.Origin == TympCurveType.P)
                        {
                            tymp2View.ShowP = true;
                        }

                        if (tymp2View.ShowB || tymp2View.ShowG || tymp2View.ShowP)
                        {
                            showCompensated2 = false;
                        }

                        double deltaY;
                        if (!showCompensated2)
                        {
                            deltaY = (md.Frequency / 226.0) * WbTestData.EarVolume;
                        }
                        else
                        {
                            deltaY = 0;
                        }

                        peakPoints2.DataList.Add(new XYPoint(md.Point1.X, md.Point1.Y));
                        peakPoints2.DataList.Add(new XYPoint(md.Point2.X, md.Point2.Y));
                        chart2.AddCurve(105.0, peakPoints2);

                        tympLabels2.TympLabelView = EnumTympLabelView.Menieres;
                        tympLabels2.SetMenieresValues(md.Point1.X, md.Point1.Y - deltaY, md.Point2.X, md.Point2.Y - deltaY);
                    }

                    if (md.Index == 3 && md.EarSide == chartEarSide)
                    {
                        if (WBTSingleTympFrequencyToInt(tymp3Freq) != 0 && WBTSingleTympFrequencyToInt(tymp3Freq) != md.Frequency)
                        {
                            return;
                        }

                        if (md.Origin == TympCurveType.Y)
                        {
                            tymp3View.ShowY = true;
                        }

                        if (md.Origin == TympCurveType.B)
                        {
                            tymp3View.ShowB = true;
                        }

                        if (md.Origin == TympCurveType.G)
                        {
                            tymp3View.ShowG = true;
                        }

                        if (md.Origin == TympCurveType.P)
                        {
                            tymp3View.ShowP = true;
                        }

                        if (tymp3View.ShowB || tymp3View.ShowG || tymp3View.ShowP)
                        {
                            showCompensated3 = false;
                        }

                        double deltaY;
                        if (!showCompensated3)
                        {
                            deltaY = (md.Frequency / 226.0) * WbTestData.EarVolume;
                        }
                        else
                        {
                            deltaY = 0;
                        }

                        peakPoints3.DataList.Add(new XYPoint(md.Point1.X, md.Point1.Y));
                        peakPoints3.DataList.Add(new XYPoint(md.Point2.X, md.Point2.Y));
                        chart3.AddCurve(106.0, peakPoints3);

                        tympLabels3.TympLabelView = EnumTympLabelView.Menieres;
                        tympLabels3.SetMenieresValues(md.Point1.X, md.Point1.Y - deltaY, md.Point2.X, md.Point2.Y - deltaY);
                    }
                }
            }

            // NO MENIERES
            else
            {
                if (WbTestData != null)
                {
                    // A SelectedFrequency of 0 is replaced by the tone of the graph's view and
                    // written back into the matrix, so later reads see the filled value. A
                    // frequency that maps to 0 leaves it unchanged.
                    if (WbTestData.ViewSettings1.SelectedFrequency == 0)
                    {
                        WbTestData.ViewSettings1.SelectedFrequency = WBTSingleTympFrequencyToInt(tymp1Freq);
                    }

                    if (WbTestData.ViewSettings2.SelectedFrequency == 0)
                    {
                        WbTestData.ViewSettings2.SelectedFrequency = WBTSingleTympFrequencyToInt(tymp2Freq);
                    }

                    if (WbTestData.ViewSettings3.SelectedFrequency == 0)
                    {
                        WbTestData.ViewSettings3.SelectedFrequency = WBTSingleTympFrequencyToInt(tymp3Freq);
                    }

                    // Without Ménière's data, the curves are built the same way as above, using
                    // the SelectedFrequency values just filled in.
                    absCurve.DataList = GetAbsDataList();
                    absCurve2.DataList = GetAbsDataList();
                    absCurve3.DataList = GetAbsDataList();
                    yCurve.DataList = GetDataList("y", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                    gCurve.DataList = GetDataList("g", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                    bCurve.DataList = GetDataList("b", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                    phCurve.DataList = GetDataList("p", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                    normativeFrame.DataList = GetDataList("n", tymp1Freq, 1, WbTestData.ViewSettings1.SelectedFrequency);
                    showNormativeFrame = GetShowNormativeFrame(tymp1Freq);

                    if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                    {
                        foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                        {
                            wbTympNormCurve.DataList.Add(p);
                        }

                        foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                        {
                            wbTympNormCurve.DataList2.Add(p);
                        }
                    }

                    yCurve2.DataList = GetDataList("y", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                    gCurve2.DataList = GetDataList("g", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                    bCurve2.DataList = GetDataList("b", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                    phCurve2.DataList = GetDataList("p", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                    normativeFrame2.DataList = GetDataList("n", tymp2Freq, 2, WbTestData.ViewSettings2.SelectedFrequency);
                    showNormativeFrame2 = GetShowNormativeFrame(tymp2Freq);

                    if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                    {
                        foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                        {
                            wbTympNormCurve2.DataList.Add(p);
                        }

                        foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                        {
                            wbTympNormCurve2.DataList2.Add(p);
                        }
                    }
                    yCurve3.DataList = GetDataList("y", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                    gCurve3.DataList = GetDataList("g", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                    bCurve3.DataList = GetDataList("b", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                    phCurve3.DataList = GetDataList("p", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                    normativeFrame3.DataList = GetDataList("n", tymp3Freq, 3, WbTestData.ViewSettings3.SelectedFrequency);
                    showNormativeFrame3 = GetShowNormativeFrame(tymp3Freq);

                    if (WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000) != null)
                    {
                        foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataLowList(currentAge, WBANormDataRange.TYMP800_2000))
                        {
                            wbTympNormCurve3.DataList.Add(p);
                        }

                        foreach (XYPoint p in WBTympNormDataHolder.Instance().GetNormDataHighList(currentAge, WBANormDataRange.TYMP800_2000))
                        {
                            wbTympNormCurve3.DataList2.Add(p);
                        }
                    }

                    // Here the views come from the matrix itself rather than from the test line at
                    // the index, which the Ménière's branches use.
                    tymp1View = WbTestData.ViewSettings1;
                    tymp2View = WbTestData.ViewSettings2;
                    tymp3View = WbTestData.ViewSettings3;
                }

                // Without Ménière's data the labels are reset to NaN here. SetTympLabels fills
                // them later during ResizeElements.
                tympLabels.TympLabelView = EnumTympLabelView.Normal;
                tympLabels.SetTympValues(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, false, Gradient.Undefined, double.NaN);
                tympLabels2.TympLabelView = EnumTympLabelView.Normal;
                tympLabels2.SetTympValues(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, false, Gradient.Undefined, double.NaN);
                tympLabels3.TympLabelView = EnumTympLabelView.Normal;
                tympLabels3.SetTympValues(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, false, Gradient.Undefined, double.NaN);
            }

            // Curve colour follows the element's ear setting, red for right and blue for left, not
            // the ear of the loaded matrix.
            if (ElementSettings.EarSide == EarSide.RIGHT)
            {
                // label1 is the single page title above all three graphs. It names the wideband
                // test and the element's ear.
                label1.Text = Properties.Resources.WbtTymp + " " + Properties.Resources.StringRight;
                absCurve.Color = Color.Red;
                yCurve.Color = Color.Red;
                gCurve.Color = Color.Red;
                bCurve.Color = Color.Red;
                phCurve.Color = Color.Red;
                absCurve2.Color = Color.Red;
                yCurve2.Color = Color.Red;
                gCurve2.Color = Color.Red;
                bCurve2.Color = Color.Red;
                phCurve2.Color = Color.Red;
                absCurve3.Color = Color.Red;
                yCurve3.Color = Color.Red;
                gCurve3.Color = Color.Red;
                bCurve3.Color = Color.Red;
                phCurve3.Color = Color.Red;
            }
            else
            {
                // Any ear other than right, including UNDEFINED, gets the left-ear title and blue
                // curves.
                label1.Text = Properties.Resources.WbtTymp + " " + Properties.Resources.StringLeft;
                absCurve.Color = Color.Blue;
                yCurve.Color = Color.Blue;
                gCurve.Color = Color.Blue;
                bCurve.Color = Color.Blue;
                phCurve.Color = Color.Blue;
                absCurve2.Color = Color.Blue;
                yCurve2.Color = Color.Blue;
                gCurve2.Color = Color.Blue;
                bCurve2.Color = Color.Blue;
                phCurve2.Color = Color.Blue;
                absCurve3.Color = Color.Blue;
                yCurve3.Color = Color.Blue;
                gCurve3.Color = Color.Blue;
                bCurve3.Color = Color.Blue;
                phCurve3.Color = Color.Blue;
            }

            // Layout, axes, chart membership and titles are all rebuilt from the freshly loaded
            // curve data.
            ResizeElements(null, null);
        }

        /// <summary>
        /// Sets the unit text, range, labels and grid of one graph's y axis from its frequency mode
        /// and the element's zoom mode. The width chooses the absorbance unit text, and the height
        /// chooses the label step.
        /// </summary>
        private void SetYAxis(CoordinateSystem coord, WBTSingleTympFrequency freq, int width, int height)
        {
            // Until the coordinate system has been laid out once, its rectangle top is 0 and the
            // axis is not set. The next resize, after the first render, sets it.
            if (coord.LastCoordRect.Y == 0)
            {
                return;
            }

            // Layout is suspended only after the early return above, so every path that suspends
            // also reaches ResumeLayout at the end.
            this.SuspendLayout();

            string units;
            // Graph width in pixels above which absorbance uses the short unit text.
            const int shortenTitleWidth = 100;

            // Y axis
            switch (freq)
            {
                case WBTSingleTympFrequency.tymp226:
                case WBTSingleTympFrequency.tymp678:
                case WBTSingleTympFrequency.tymp800:
                case WBTSingleTympFrequency.tymp1000:
                case WBTSingleTympFrequency.ResonanceFrequency:
                    // The unit follows the terminology setting: ml in SPL terms, mmho otherwise. A
                    // null WbtSettings compares unequal to SPL and so yields mmho.
                    units = WbtSettings?.TympViewTerm == TympViewTerm.SPL
                        ? Properties.Resources.StringMl
                        : Properties.Resources.StringMmho;
                    break;
                case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                case WBTSingleTympFrequency.tympWBAadult375_2000:
                case WBTSingleTympFrequency.tympWBAchild800_2000:
                    // The wideband admittance modes always use mmho, whatever the terminology
                    // setting.
                    units = Properties.Resources.StringMmho;
                    break;
                case WBTSingleTympFrequency.WBAabsorbance:
                    // Absorbance takes the short unit text when the graph is wider than 100 pixels
                    // and the long text otherwise.
                    units = width > shortenTitleWidth ? Properties.Resources.StringAbsorbanceShort
                        : Properties.Resources.StringAbsorbance;
                    break;
                default:
                    units = WbtSettings?.TympViewTerm == TympViewTerm.SPL
                        ? Properties.Resources.StringMl
                        : Properties.Resources.StringMmho;
                    break;
            }

            // Absorbance is a fraction, so its axis tops out at 1, labelled 100%.
            const double maxValAbs = 1d;
            double maxVal = 1;

            // Absorbance graphs always use a fixed 0 to 1 scale shown as percent and ignore the
            // zoom setting. All other graphs scale by the zoom.
            switch (freq)
            {
                case WBTSingleTympFrequency.WBAabsorbance:
                case WBTSingleTympFrequency.tympWBAadult375_2000:
                case WBTSingleTympFrequency.tympWBAchild800_2000:
                    // ACOUSTIC REFLECTANCE WBA ABSORBANCE etc
                    coord.YAxis.Max = maxValAbs;

                    coord.YAxis.SetAutoGrid(0, maxValAbs, 5, LineStyle.Solid);

                    coord.YAxis.AddCustomLabel(0, "0%");
                    coord.YAxis.AddCustomLabel(0.2, "20%");
                    coord.YAxis.AddCustomLabel(0.4, "40%");
                    coord.YAxis.AddCustomLabel(0.6, "60%");
                    coord.YAxis.AddCustomLabel(0.8, "80%");
                    coord.YAxis.AddCustomLabel(1, "100%");
                    break;
                default:
                    // ACOUSTIC IMMITTANCE
                    chart.Size = new Size(width, height);
                    double zoomF = 1;

                    // The zoom mode comes from the element settings and applies to every
                    // immittance graph. Only Screen mode uses the graph's own zoom.
                    switch (ElementSettings.ZoomFactor)
                    {
                        case ZoomFactor.Auto:
                            zoomF = 1.5;

                            // Auto zoom doubles from 1.5 until six times the factor exceeds the
                            // largest Y seen. maxYvalue 5 gives 1.5, so the axis goes to 9.
                            // maxYvalue 20 steps 9 and 18 and stops at 36. The loop ends at 192,
                            // giving 1152, which the cap below reduces to 1024.
                            for (; zoomF < 128; zoomF *= 2)
                            {
                                if (maxYvalue < (zoomF * 6))
                                {
                                    break;
                                }
                            }

                            break;
                        case ZoomFactor.Screen:
                            // Screen mode uses the per-graph zoom. For example, a zoomFactor2 of 2
                            // gives graph 2 an axis up to 12.
                            zoomF = screenZoomFactor;
                            break;
                        case ZoomFactor.Fixed0_1:
                            zoomF = 0.1;
                            break;
                        case ZoomFactor.Fixed0_2:
                            zoomF = 0.2;
                            break;
                        case ZoomFactor.Fixed0_3:
                            zoomF = 0.3;
                            break;
                        case ZoomFactor.Fixed0_4:
                            zoomF = 0.4;
                            break;
                        case ZoomFactor.Fixed0_5:
                            zoomF = 0.5;
                            break;
                        case ZoomFactor.Fixed2:
                            zoomF = 2;
                            break;
                        case ZoomFactor.Fixed4:
                            zoomF = 4;
                            break;
                        // Undefined, None and any other value keep a zoom of 1, so the axis runs
                        // to 6.
                        case ZoomFactor.Undefined:
                            break;
                        case ZoomFactor.None:
                            break;
                        default:
                            break;
                    }

                    // Each zoom unit is six axis units. Fixed0_5 gives 3, Fixed2 gives 12, and
                    // Screen uses the per-graph zoom placed in screenZoomFactor just before this
                    // call.
                    maxVal = zoomF * 6;

                    int mod = 1;

                    const int fillFactor = 50;
                    // This sets the label and grid step by doubling from 1.5 while a step stays
                    // below one per 50 pixels of height and not above the axis maximum. For a
                    // height of 400, height / 50 is 8, giving steps 1, 3 and 6, so the step is 6.
                    // The division is integer, so a height under 50 keeps the step at 1.
                    for (double b = 1.5; b < height / fillFactor && b <= maxVal; b *= 2)
                    {
                        // The cast truncates, so the steps tried are 1, 3, 6, 12 and so on, from b
                        // values of 1.5, 3, 6 and 12.
                        mod = (int)b;
                    }

                    if (maxVal > 1024)
                    {
                        maxVal = 1024;
                    }

                    // Fixed0_1 gives 0.6, which truncates to 0 for the integer label and grid
                    // calls. In that case the maximum becomes 0.1.
                    if ((int)maxVal == 0)
                    {
                        maxVal = 0.1;
                    }

                    coord.YAxis.Max = maxVal;
                    // The small negative minimum, one tenth of the maximum, leaves room under the
                    // zero line so a flat curve is not drawn on the border.
                    coord.YAxis.Min = -maxVal / 10.0;
                    coord.YAxis.ClearLabels();
                    coord.YAxis.ClearGridLines();
                    // The label and grid calls take integer bounds. Fixed0_2 gives a maximum of
                    // 1.2, which is passed here as 1 while the axis itself still runs to 1.2.
                    coord.YAxis.AddLabels(0, (int)maxVal, mod);
                    coord.YAxis.SetAutoGrid(0, (int)maxVal, mod, LineStyle.Solid);
                    break;
            }

            // finish Y-axis
            coord.YAxis.SetUnits(units);
            coord.YAxis.UnitTextPosition = UnitTextPlacement.ImmediatelyBelowAxis;
            coord.YAxis.AxisPlacement = Placement.MinimumBorder;
            coord.YAxis.TextPlacement = Placement.Outside;
            coord.YAxis.TextPlacementSide = Placement.MinimumBorder;

            this.ResumeLayout();
        }

        /// <summary>
        /// Sets one graph's x axis for pressure: the range, the labels, whose number depends on the
        /// graph width, and the grid. ResizeElements calls it for each graph with the per-graph
        /// width, so narrow layouts lose the middle label and the unit.
        /// </summary>
        private void SetCoordinateSystem(CoordinateSystem coord, int graphWidth)
        {
            // x-axis
            const int timpAxisWidth = 174;

            Axis xAxis = coord.XAxis;
            // The axis runs from -600 to 450, while labels and grid lines stop at 300.
            xAxis.Min = -600;
            xAxis.Max = 450;
            xAxis.Logarithmic = false;
            xAxis.LabelFormat = "0";
            xAxis.ClearLabels();
            // Below 174 pixels per graph the -300 label and the daPa unit are left out so the axis
            // text does not overlap. The grid still runs from -600 to 300 in three steps.
            if (graphWidth < timpAxisWidth)
            {
                xAxis.AddCustomLabel(-600, "-600");
                xAxis.AddCustomLabel(300, "300");
                xAxis.SetUnits("");
            }
            else
            {
                xAxis.AddCustomLabel(-600, "-600");
                xAxis.AddCustomLabel(-300, "-300");
                xAxis.AddCustomLabel(300, "300");
                xAxis.SetUnits(Properties.Resources.StringDapa);
            }

            xAxis.ClearGridLines();
            // The grid is rebuilt from scratch each call, after the old lines are cleared, so
            // repeated resizes do not stack grid lines.
            xAxis.SetAutoGrid(-600, 300, 3, LineStyle.Solid);
            xAxis.OrderIndex = -1;
            xAxis.AxisPlacement = Placement.MinimumBorder;
            xAxis.FloatingAxisLocation = 0;
            xAxis.UnitTextPosition = UnitTextPlacement.ImmediatelyBelowAxis;
            xAxis.AxisPlacement = Placement.MinimumBorder;
        }

        /// <summary>
        /// Pairs each absorbance value with the pressure at the same index, so Pressures must have
        /// at least as many entries as the chosen list. The age comes from currentAge set in
        /// UpdateSettings, while GetDataList's absorbance case reads the matrix's own AgeCategory.
        /// </summary>
        private IList<XYPoint> GetAbsDataList()
        {
            List<XYPoint> list = new List<XYPoint>();

            List<double> absList226To2K;

            // Children use the 795 Hz to 2 kHz absorbance band. The list is paired point by point
            // with Pressures.
            if (currentAge == AgeCategory.CHILD_YOUNG || currentAge == AgeCategory.CHILD || currentAge == AgeCategory.CHILD_OLD)
            {
                absList226To2K = WbTestData.Absorbance795To2K;
            }
            else
            {
                absList226To2K = WbTestData.Absorbance226To2K;
            }

            // A null matrix would throw here. InitializeChart calls this only after checking that
            // WbTestData is not null.
            for (int i = 0; i < absList226To2K.Count; i++)
            {
                list.Add(new XYPoint(WbTestData.Pressures[i], absList226To2K[i]));
            }

            return list;
        }

        /// <summary>
        /// Only 226 Hz and 1000 Hz have normative box settings. Those two cases dereference
        /// WbtSettings, so it must be non-null for them.
        /// </summary>
        private bool GetShowNormativeFrame(WBTSingleTympFrequency tympFreq)
        {
            switch (tympFreq)
            {
                case WBTSingleTympFrequency.tymp226:
                    return WbtSettings.NormativeBoxSettings226Hz.NormativeBoxVisable;
                case WBTSingleTympFrequency.tymp1000:
                    return WbtSettings.NormativeBoxSettings1000Hz.NormativeBoxVisable;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the points of one curve of one graph from the current matrix. The curve name
        /// chooses Y ("y" or "c"), phase ("p"), G ("g"), B ("b") or the frame ("n"), in any letter
        /// case. The frequency mode chooses the source lists and box bounds, and curveNumber
        /// chooses the graph's compensation flag. Each call returns a new list and also raises
        /// maxYvalue.
        /// </summary>
        private IList<XYPoint> GetDataList(string curveName, WBTSingleTympFrequency tympFreq, int curveNumber, int freq = 0)
        {
            List<XYPoint> dataList = new List<XYPoint>();

            List<double> cmplList;
            List<double> phsList;

            double minPressure = 0;
            double maxPressure = 0;
            double maxVolume = 0;
            double minVolume = 0;
            // The box bounds stay 0 except for 226 Hz and 1000 Hz, which read them from the
            // settings. That makes the frame a single point for other modes.
            switch (tympFreq)
            {
                case WBTSingleTympFrequency.tymp226:
                    cmplList = WbTestData.Compliance226Hz;
                    phsList = WbTestData.Phase226Hz;
                    maxPressure = WbtSettings.NormativeBoxSettings226Hz.NormativeBoxMaxPressure;
                    minPressure = WbtSettings.NormativeBoxSettings226Hz.NormativeBoxMinPRessure;
                    maxVolume = WbtSettings.NormativeBoxSettings226Hz.NormativeBoxMaxVolume;
                    minVolume = WbtSettings.NormativeBoxSettings226Hz.NormativeBoxMinVolume;

                    break;
                case WBTSingleTympFrequency.tymp678:
                    cmplList = WbTestData.Compliance678Hz;
                    phsList = WbTestData.Phase678Hz;
                    break;
                case WBTSingleTympFrequency.tymp800:
                    cmplList = WbTestData.Compliance800Hz;
                    phsList = WbTestData.Phase800Hz;
                    break;
                case WBTSingleTympFrequency.tymp1000:
                    cmplList = WbTestData.Compliance1000Hz;
                    phsList = WbTestData.Phase1000Hz;
                    maxPressure = WbtSettings.NormativeBoxSettings1000Hz.NormativeBoxMaxPressure;
                    minPressure = WbtSettings.NormativeBoxSettings1000Hz.NormativeBoxMinPRessure;
                    maxVolume = WbtSettings.NormativeBoxSettings1000Hz.NormativeBoxMaxVolume;
                    minVolume = WbtSettings.NormativeBoxSettings1000Hz.NormativeBoxMinVolume;
                    break;
                case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                    // In reflectance mode the magnitude and phase lists are computed for the
                    // caller's frequency rather than read from the matrix.
                    ReflectanceTools.CalculateAdmittance(WbTestData.ReflectanceData, WbTestData.ZcCalData, freq, out cmplList, out phsList);
                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    // Without a valid ear volume, resonance-frequency data is not plotted and an
                    // empty list is returned. For "n" this also means no frame is drawn.
                    if (!WbTestData.IsValidVolume)
                    {
                        return dataList;
                    }
                    cmplList = WbTestData.ComplianceResonanceFrequency;
                    phsList = WbTestData.PhaseResonanceFrequency;
                    break;
                case WBTSingleTympFrequency.WBAabsorbance:
                    // Children use the 795 Hz to 2 kHz absorbance band and everyone else the 226
                    // Hz to 2 kHz band. The same list is passed as phase only to keep the loop
                    // uniform; for absorbance only the "y" curve uses it.
                    if (WbTestData.AgeCategory == AgeCategory.CHILD || WbTestData.AgeCategory == AgeCategory.CHILD_OLD || WbTestData.AgeCategory == AgeCategory.CHILD_YOUNG)
                    {
                        cmplList = WbTestData.Absorbance795To2K;
                        phsList = WbTestData.Absorbance795To2K;
                    }
                    else
                    {
                        cmplList = WbTestData.Absorbance226To2K;
                        phsList = WbTestData.Absorbance226To2K;
                    }

                    break;
                case WBTSingleTympFrequency.tympWBAchild800_2000:
                    cmplList = WbTestData.Absorbance795To2K;
                    phsList = WbTestData.Absorbance795To2K;
                    break;
                case WBTSingleTympFrequency.tympWBAadult375_2000:
                    cmplList = WbTestData.Absorbance795To2K;
                    phsList = WbTestData.Absorbance795To2K;
                    break;
                // Any mode not listed falls back to the 226 Hz magnitude and phase.
                default:
                    cmplList = WbTestData.Compliance226Hz;
                    phsList = WbTestData.Phase226Hz;
                    break;
            }

            double shiftX = 0;
            // This vertical offset moves the normative box up by the ear-canal contribution scaled
            // to the probe frequency. For example, 678 Hz with EarVolume 0.9 gives 678 / 226 * 0.9
            // = 2.7. The switch below replaces the caller's freq with the fixed tone frequency
            // where one exists.
            double shiftY = (freq / 226.0) * WbTestData.EarVolume;
            switch (tympFreq)
            {
                case WBTSingleTympFrequency.tymp226:
                    shiftY = 226 / 226.0 * WbTestData.EarVolume;
                    break;
                case WBTSingleTympFrequency.tymp678:
                    shiftY = 678 / 226.0 * WbTestData.EarVolume;
                    break;
                case WBTSingleTympFrequency.tymp800:
                    shiftY = 800 / 226.0 * WbTestData.EarVolume;
                    break;
                case WBTSingleTympFrequency.tymp1000:
                    shiftY = 1000 / 226.0 * WbTestData.EarVolume;
                    break;
                case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                    shiftY = freq / 226.0 * WbTestData.EarVolume;
                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    shiftY = (double)WbTestData.ResonanceFrequency / 226.0 * WbTestData.EarVolume;
                    break;
                default:
                    break;
            }

            // curveNumber chooses whose compensation flag applies. Any value other than 1 or 2
            // uses graph 3's flag.
            bool showComp;
            if (curveNumber == 1)
            {
                showComp = showCompensated1;
            }
            else if (curveNumber == 2)
            {
                showComp = showCompensated2;
            }
            else
            {
                showComp = showCompensated3;
            }

            // In compensated view the same ear-volume term is subtracted from each admittance
            // value instead, and the normative box is not shifted. At 1000 Hz with EarVolume 1.13
            // each Y point drops by about 1000 / 226 * 1.13 = 5.0.
            if (showComp)
            {
                shiftX = freq / 226.0 * WbTestData.EarVolume;
                shiftY = 0;
                switch (tympFreq)
                {
                    case WBTSingleTympFrequency.tymp226:
                        shiftX = 226 / 226.0 * WbTestData.EarVolume;
                        break;
                    case WBTSingleTympFrequency.tymp678:
                        shiftX = 678 / 226.0 * WbTestData.EarVolume;
                        break;
                    case WBTSingleTympFrequency.tymp800:
                        shiftX = 800 / 226.0 * WbTestData.EarVolume;
                        break;
                    case WBTSingleTympFrequency.tymp1000:
                        shiftX = 1000 / 226.0 * WbTestData.EarVolume;
                        break;
                    case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                        shiftX = freq / 226.0 * WbTestData.EarVolume;
                        break;
                    case WBTSingleTympFrequency.ResonanceFrequency:
                        shiftX = (double)WbTestData.ResonanceFrequency / 226.0 * WbTestData.EarVolume;
                        break;
                    default:
                        break;
                }
            }

            // Absorbance curves are ratios between 0 and 1, so no volume compensation is applied
            // to them. A NaN shift, for example from a NaN ResonanceFrequency, is also treated as
            // zero so that it cannot turn every point into NaN.
            if (tympFreq == WBTSingleTympFrequency.tympWBAchild800_2000 || tympFreq == WBTSingleTympFrequency.tympWBAadult375_2000 || tympFreq == WBTSingleTympFrequency.WBAabsorbance || double.IsNaN(shiftX))
            {
                shiftX = 0;
            }

            // The loop runs over the magnitude list. The phase list and Pressures are indexed in
            // step with it, so both need at least as many entries.
            for (int i = 0; i < cmplList.Count; i++)
            {
                // Conductance and susceptance are the real and imaginary parts of the admittance
                // vector. For example, magnitude 1 with phase pi/3 gives G = 0.5 and B = 0.866.
                // The phase is passed to Math.Cos and Math.Sin, so it must be in radians.
                double realPart = cmplList[i] * Math.Cos(phsList[i]);
                double imgPart = cmplList[i] * Math.Sin(phsList[i]);

                if (curveName.ToLower() == "c" || curveName.ToLower() == "y")
                {
                    // Pressures is indexed in step with the compliance list, so it must hold at
                    // least cmplList.Count entries.
                    dataList.Add(new XYPoint(WbTestData.Pressures[i], cmplList[i] - shiftX));
                }
                else if (curveName.ToLower() == "p")
                {
                    // Phase is plotted as stored, with no volume shift.
                    dataList.Add(new XYPoint(WbTestData.Pressures[i], phsList[i]));
                }
                else if (curveName.ToLower() == "g")
                {
                    // G and B are computed from the unshifted magnitude, so compensation affects
                    // only the Y curve and the frame.
                    dataList.Add(new XYPoint(WbTestData.Pressures[i], realPart));
                }
                else if (curveName.ToLower() == "b")
                {
                    dataList.Add(new XYPoint(WbTestData.Pressures[i], imgPart));
                }

                // maxYvalue only ever grows within an instance: it starts at 5 and is raised here
                // for every curve and point computed, including G, B, P and "n" calls. The auto
                // zoom in SetYAxis is sized from this running maximum.
                maxYvalue = Math.Max(maxYvalue, cmplList[i] - shiftX);
            }

            // The "n" curve is a closed rectangle of five points, with the last equal to the first
            // so the dotted frame is drawn shut. Its corners come from the normative box settings,
            // which are read only for 226 Hz and 1000 Hz. For other frequencies the box collapses
            // to a point at (0, shiftY).
            if (curveName.ToLower() == "n")
            {
                // For example, a box from -100 to 50 in pressure and from 0.3 to 1.7 in volume,
                // with shiftY 1.0, gives the corners (-100, 1.3), (50, 1.3), (50, 2.7), (-100,
                // 2.7) and back to (-100, 1.3).
                dataList.Add(new XYPoint(minPressure, minVolume + shiftY));
                dataList.Add(new XYPoint(maxPressure, minVolume + shiftY));
                dataList.Add(new XYPoint(maxPressure, maxVolume + shiftY));
                dataList.Add(new XYPoint(minPressure, maxVolume + shiftY));
                dataList.Add(new XYPoint(minPressure, minVolume + shiftY));
            }

            // An "n" call matches none of the per-point branches, so its list holds only the five
            // frame points.
            return dataList;
        }

        #region Load data from database

        /// <summary>
        /// Parses every test of every wideband session into testDataList, in session and test
        /// order. A null sequence leaves the list empty, which ReadDataAndSettings then treats as
        /// having no data.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> sessions)
        {
            if (sessions == null)
            {
                return;
            }

            // Sessions from other modules are skipped by comparing the module id.
            foreach (ISession session in sessions.Where(x => x.ModuleId == ModuleId.WideBandTympanometry.ToGuid()))
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external entities or DTDs while
                // loading stored test data.
                doc.XmlResolver = null;

                foreach (ITest test in session.Tests)
                {
                    // Each test's stored bytes are read as one XML document. Loading replaces the
                    // previous content of the shared XmlDocument.
                    MemoryStream stream = new MemoryStream(test.Data);
                    // Malformed data makes Load throw. Nothing here catches it, so the exception
                    // leaves the constructor.
                    doc.Load(stream);
                    XmlElement elem = doc.DocumentElement;

                    // Only tests whose XML holds wideband tympanometry settings are loaded. Other
                    // tests in the session are ignored.
                    if (XmlHelper.SelectSingleNode(elem, "Settings/TypeSettings/WideBandTympanometry") != null)
                    {
                        Populate(elem);
                    }
                }
            }
        }

        /// <summary>
        /// Each accepted element becomes one test appended to testDataList. Its position there is
        /// what the element's 1-based Index selects.
        /// </summary>
        private void Populate(XmlElement dataElement)
        {
            if (dataElement != null)
            {
                WideBandTympanometryTestData testData = new WideBandTympanometryTestData();
                testData.LoadFromXML(dataElement);

                this.testDataList.Add(testData);
            }
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Reading this property can reload the test, settings and matrix first, so the getter has
        /// side effects when the element's index or ear has changed.
        /// </summary>
        private WideBandTympTestDataMatrix WbTestData
        {
            get
            {
                ReadDataAndSettings();
                return wbTestData;
            }
        }

        private WideBandTympanometrySettings WbtSettings
        {
            get
            {
                ReadDataAndSettings();
                return wbtSettings;
            }
        }

        private WideBandTympanometryTestData TestData
        {
            get
            {
                ReadDataAndSettings();
                return testData;
            }
        }

        /// <summary>
        /// Returns the view for graph 1, 2 or 3 of the current matrix, or of the same index on the
        /// other ear when the current ear has no matrix. With no matrix on either ear, it returns a
        /// new default view. Any index outside 1 to 3 gives null.
        /// </summary>
        private WideBandTympViewSettings GetViewSettings(int index)
        {
            WideBandTympTestDataMatrix tymp = WbTestData;

            if (tymp == null)
            {
                // Without data for the chosen ear, the views come from the same index on the other
                // ear so that titles and frequencies can still be set.
                List<WideBandTympTestDataMatrix> dataList = GetDataList(OtherEar(chartEarSide));
                tymp = chartTestDataIndex > 0 && chartTestDataIndex - 1 < dataList.Count ? dataList[chartTestDataIndex - 1] : null;
            }

            if (tymp == null)
            {
                return new WideBandTympViewSettings();
            }

            // The matrix's own view object is returned, not a new instance, so callers that change
            // flags on it change what the matrix holds.
            if (index == 1)
            {
                return tymp.ViewSettings1;
            }

            if (index == 2)
            {
                return tymp.ViewSettings2;
            }

            if (index == 3)
            {
                return tymp.ViewSettings3;
            }

            return null;
        }

        /// <summary>
        /// This refreshes the cached test, matrix and settings only when the element's Index or
        /// EarSide has changed since the last read. Every WbTestData, WbtSettings and TestData
        /// getter calls it, so a change in ElementSettings takes effect on the next property
        /// access.
        /// </summary>
        private void ReadDataAndSettings()
        {
            // Returning early on an unchanged index and ear keeps the getters cheap. The price is
            // that changes to testDataList after the first read go unseen until the index or ear
            // changes.
            if (chartTestDataIndex == ElementSettings.Index && chartEarSide == ElementSettings.EarSide)
            {
                return;
            }

            // The new index and ear are stored first, so the next call with the same element
            // settings returns at once.
            chartTestDataIndex = ElementSettings.Index;
            chartEarSide = ElementSettings.EarSide;

            // The index and ear are stored before this check. With no loaded tests the fields keep
            // their previous values, and later calls also return at once.
            if (testDataList.Count == 0)
            {
                return;
            }

            // Matrices for the chosen ear, one per test that has data for it.
            List<WideBandTympTestDataMatrix> dataList = GetDataList(chartEarSide);

            // An Index of 0, a negative Index or one past the number of matrices gives null for
            // both. For example, Index 2 with two tests holding data for this ear picks
            // testDataList[1] and dataList[1].
            testData = chartTestDataIndex > 0 && chartTestDataIndex - 1 < dataList.Count ? testDataList[chartTestDataIndex - 1] : null;
            wbTestData = chartTestDataIndex > 0 && chartTestDataIndex - 1 < dataList.Count ? dataList[chartTestDataIndex - 1] : null;

            // Settings come from the selected test and are cast to the wideband settings type.
            if (testData != null)
            {
                wbtSettings =
                    (WideBandTympanometrySettings)
                        testData.GetTestSettings();
            }
            else
            {
                // wbTestData stays null in this branch, so the graphs show no data for this ear.
                // Settings and views still come from the other ear's test at the same index.
                dataList = GetDataList(OtherEar(chartEarSide));

                testData = chartTestDataIndex > 0 && chartTestDataIndex - 1 < dataList.Count ? testDataList[chartTestDataIndex - 1] : null;

                wbtSettings = (WideBandTympanometrySettings)testData?.GetTestSettings();
            }
        }

        /// <summary>
        /// Only the first matrix of each test's line for the side is used. Tests without data for
        /// that side are skipped, so positions in the result need not line up with positions in
        /// testDataList.
        /// </summary>
        private List<WideBandTympTestDataMatrix> GetDataList(EarSide side)
        {
            List<WideBandTympTestDataMatrix> dataList = new List<WideBandTympTestDataMatrix>();

            foreach (WideBandTympanometryTestData data in testDataList)
            {
                // A null or empty line for this side adds nothing.
                List<WideBandTympTestDataMatrix> testDataList = data.GetWideBandTestDataLine(side);

                if (testDataList != null && testDataList.Count != 0)
                {
                    dataList.Add(testDataList[0]);
                }
            }

            return dataList;
        }

        /// <summary>
        /// UNDEFINED, or any side other than left or right, maps to itself.
        /// </summary>
        private EarSide OtherEar(EarSide side)
        {
            if (side == EarSide.RIGHT)
            {
                return EarSide.LEFT;
            }

            return side == EarSide.LEFT ? EarSide.RIGHT : side;
        }

        /// <summary>
        /// Settings are reread on every resize, so the chosen frequencies, compensation and zoom
        /// follow the current ear and index.
        /// </summary>
        private void UpdateSettings()
        {
            // Views are fetched again on every call, so any change in ear or index since the last
            // call is picked up here.
            tymp1View = GetViewSettings(1);
            tymp2View = GetViewSettings(2);
            tymp3View = GetViewSettings(3);

            // Only the first view is checked. GetViewSettings returns null only for an index other
            // than 1 to 3, so the three views are null or non-null together.
            if (tymp1View == null)
            {
                return;
            }

            // Frequencies are copied from the views before the licence check, which may replace
            // them with 226 Hz.
            tymp1Freq = tymp1View.Frequency;
            tymp2Freq = tymp2View.Frequency;
            tymp3Freq = tymp3View.Frequency;

            // Set printtype collection
            if (WbTestData != null)
            {
                // The menu is rebuilt from the matrix's licence flag, which adds or drops the
                // graph selector entry.
                PrintTypes(WbTestData.HasWBALicense);

                // Without the wideband licence, any frequency not allowed unlicensed falls back to
                // 226 Hz.
                if (!WbTestData.HasWBALicense && !enumHelper.ValidWithNoWBALicense(tymp1Freq))
                {
                    tymp1Freq = WBTSingleTympFrequency.tymp226;
                }

                if (!WbTestData.HasWBALicense && !enumHelper.ValidWithNoWBALicense(tymp2Freq))
                {
                    tymp2Freq = WBTSingleTympFrequency.tymp226;
                }

                if (!WbTestData.HasWBALicense && !enumHelper.ValidWithNoWBALicense(tymp3Freq))
                {
                    tymp3Freq = WBTSingleTympFrequency.tymp226;
                }

                // Read only when a matrix exists. Otherwise the previous value is kept.
                showWbTympNorm = WbtSettings.ShowNormativeWBTympArea;
            }

            // Print element settings tell what to show in the graph so they should override settings
            if (WbTestData != null && WbTestData.HasWBALicense)
            {
                tymp1View.ShowY = tymp2View.ShowY = tymp3View.ShowY = ElementSettings.ShowY;
                tymp1View.ShowB = tymp2View.ShowB = tymp3View.ShowB = ElementSettings.ShowB;
                tymp1View.ShowG = tymp2View.ShowG = tymp3View.ShowG = ElementSettings.ShowG;
                // With the licence, phase curves are hidden in every graph whatever the element
                // settings say.
                tymp1View.ShowP = tymp2View.ShowP = tymp3View.ShowP = false;
            }

            // Compensation is reloaded from the views each time. The Ménière's branches of
            // InitializeChart can set it false after this runs, before the data lists are built.
            showCompensated1 = tymp1View.ShowCompensated;
            showCompensated2 = tymp2View.ShowCompensated;
            showCompensated3 = tymp3View.ShowCompensated;

            // Zoom is copied per graph, for ResizeElements to pass through screenZoomFactor.
            zoomFactor1 = tymp1View.ZoomFactor;
            zoomFactor2 = tymp2View.ZoomFactor;
            zoomFactor3 = tymp3View.ZoomFactor;

            // The age category is updated only when the test line reaches the current index.
            // Otherwise the previous age is kept, and it starts as CHILD_YOUNG.
            if (TestData != null && TestData.GetWideBandTestDataLine(chartEarSide).Count >= chartTestDataIndex)
            {
                currentAge = TestData.GetWideBandTestDataLine(chartEarSide)[chartTestDataIndex - 1].AgeCategory;
            }
        }

        /// <summary>
        /// Lays out the title, the graphs and the value labels for the current size and rebuilds
        /// each chart's curve membership, axes, labels and title. It runs on every Resize and at
        /// the end of InitializeChart, and it rereads settings first, so frequencies and visibility
        /// follow the current ear and index.
        /// </summary>
        private void ResizeElements(object sender, EventArgs e)
        {
            UpdateSettings();

            this.SuspendLayout();

            // Charts are added to Controls only once, according to the visibility at the first
            // resize. Later changes to showTymp flags do not add or remove them.
            if (!Controls.Contains(chart))
            {
                // Visible charts are added in graph order, so the first resize decides which
                // charts are children of this control.
                if (showTymp1)
                {
                    Controls.Add(chart);
                }

                if (showTymp2)
                {
                    Controls.Add(chart2);
                }

                if (showTymp3)
                {
                    Controls.Add(chart3);
                }
            }

            // The control's full size is the starting point. The width is split below, and the
            // height is reduced for the title and the value labels.
            int chartWidth = Width;
            int chartHeight = Height;

            // A panel narrower than the title label is not laid out, which leaves the previous
            // layout in place.
            if (chartWidth < label1.Size.Width)
            {
                return;
            }

            // The count is rebuilt from the show flags on every resize.
            numberOfGraphs = 0;
            if (showTymp1)
            {
                numberOfGraphs++;
            }

            if (showTymp2)
            {
                numberOfGraphs++;
            }

            if (showTymp3)
            {
                numberOfGraphs++;
            }

            // The title is centred over the whole element, 4 pixels from the top. For example, a
            // width of 600 and a title 200 wide place it at x 200.
            label1.Location = new Point((chartWidth - label1.Width) / 2, 4);

            // The width is shared equally among the visible graphs, so at least one must be shown.
            chartWidth = chartWidth / numberOfGraphs;

            // A resize before InitializeChart has created the curves stops here, once the title
            // has been placed.
            if (yCurve == null)
            {
                return;
            }

            // All three x axes get the per-graph width, hidden graphs included, so they are ready
            // if shown later.
            SetCoordinateSystem(yCurve.CoordinateSystem, chartWidth);

            SetCoordinateSystem(yCurve2.CoordinateSystem, chartWidth);

            SetCoordinateSystem(yCurve3.CoordinateSystem, chartWidth);

            // SetYAxis reads the zoom from screenZoomFactor, so it is set to each graph's own zoom
            // just before its call.
            screenZoomFactor = zoomFactor1;
            // The height passed is the control height less 30, for example 370 for a height of
            // 400, which sets the y label step in SetYAxis.
            SetYAxis(yCurve.CoordinateSystem, tymp1Freq, chartWidth, chartHeight - 30);

            screenZoomFactor = zoomFactor2;
            SetYAxis(yCurve2.CoordinateSystem, tymp2Freq, chartWidth, chartHeight - 30);

            screenZoomFactor = zoomFactor3;
            SetYAxis(yCurve3.CoordinateSystem, tymp3Freq, chartWidth, chartHeight - 30);

            // Label values are written before the labels are sized, placed and added back below.
            SetupTympLabels();

            const int labelXoffset = 3;
            // Each label is 6 pixels narrower than its graph but never under 30. For example, a
            // graph width of 200 gives 194.
            int labelWidth = Math.Max(chartWidth - 2 * labelXoffset, 30);

            tympLabels.Width = labelWidth;
            tympLabels2.Width = labelWidth;
            tympLabels3.Width = labelWidth;

            const int labelTopOffset = 2;
            // This is the y position of the value labels: the bottom of the element less the label
            // height and 2 pixels. A height of 400 places them at 343.
            int labelHeight = Height - tympLabels.Height - labelTopOffset;

            if (showTymp1)
            {
                // Charts start 27 pixels down, below the title.
                chart.Location = new Point(0, 27);
                // The labels are nudged 2 pixels left of the graph edge, since the offset of 3
                // minus 5 gives -2.
                tympLabels.Location = new Point(labelXoffset - 5, labelHeight);
            }

            if (showTymp2)
            {
                // Graph 2 always takes the second slot, which starts one graph width from the
                // left.
                chart2.Location = new Point(chartWidth, 27);
                tympLabels2.Location = new Point(chartWidth + labelXoffset - 5, labelHeight);
            }

            // With two graphs and the third visible, the third takes the second slot. Otherwise it
            // goes in the third slot.
            if (showTymp3 && numberOfGraphs == 2)
            {
                chart3.Location = new Point(chartWidth, 27);
                tympLabels3.Location = new Point(chartWidth + labelXoffset - 5, labelHeight);
            }
            else if (showTymp3 && numberOfGraphs == 3)
            {
                chart3.Location = new Point(chartWidth * 2, 27);
                tympLabels3.Location = new Point(chartWidth * 2 + labelXoffset - 5, labelHeight);
            }

            // The value labels are removed and added again below only for immittance graphs.
            // Absorbance graphs then have no label control, even though space for the labels is
            // still reserved in the height.
            if (Controls.Contains(tympLabels))
            {
                Controls.Remove(tympLabels);
            }

            if (Controls.Contains(tympLabels2))
            {
                Controls.Remove(tympLabels2);
            }

            if (Controls.Contains(tympLabels3))
            {
                Controls.Remove(tympLabels3);
            }

            // First chart
            chart.ClearAll();

            // Absorbance modes show only the absorbance curve and, if enabled, the norm band. The
            // value label is not added back for them.
            if (tymp1Freq == WBTSingleTympFrequency.tympWBAadult375_2000 || tymp1Freq == WBTSingleTympFrequency.tympWBAchild800_2000 || tymp1Freq == WBTSingleTympFrequency.WBAabsorbance)
            {
                chart.AddCurve(absCurve);

                // The chart height leaves room for the title and the 55-pixel value label. For
                // example, a height of 400 gives 400 - 25 - 55 - 6 = 314.
                chart.Size = new Size(chartWidth, chartHeight - 25 - tympLabels.Height - 6);

                if (showWbTympNorm)
                {
                    chart.AddCurve(-50.0, wbTympNormCurve);
                }
            }
            else
            {
                // Which immittance curves appear follows the view flags, which UpdateSettings and
                // the Ménière's handling may have set.
                WideBandTympViewSettings vs = tymp1View;

                if (vs != null)
                {
                    // IMMITTANCE CALCULATED FROM ACOUSTIC ADMITTANCE
                    if (vs.ShowY)
                    {
                        chart.AddCurve(100.0, yCurve);
                    }

                    if (vs.ShowG)
                    {
                        chart.AddCurve(101.0, gCurve);
                    }

                    if (vs.ShowB)
                    {
                        chart.AddCurve(102.0, bCurve);
                    }

                    if (vs.ShowP)
                    {
                        chart.AddCurve(103.0, phCurve);
                    }

                    // Peak markers are added again after ClearAll, because the AddCurve calls in
                    // InitializeChart are discarded by the clear above.
                    if (peakPoints1.DataList.Any())
                    {
                        chart.AddCurve(104.0, peakPoints1);
                    }
                }
                else
                {
                    // Without a view, only the Y curve is shown.
                    chart.AddCurve(100.0, yCurve);
                }

                if (showNormativeFrame)
                {
                    chart.AddCurve(104.0, normativeFrame);
                }

                // The value label is added back only for immittance graphs, after being removed
                // above.
                Controls.Add(tympLabels);

                chart.Size = new Size(chartWidth, chartHeight - 25 - tympLabels.Height - 6);
            }

            // Second chart
            chart2.ClearAll();

            // Graph 2 follows the same choice between absorbance and immittance as graph 1, using
            // its own frequency and view.
            if (tymp2Freq == WBTSingleTympFrequency.tympWBAadult375_2000 || tymp2Freq == WBTSingleTympFrequency.tympWBAchild800_2000 || tymp2Freq == WBTSingleTympFrequency.WBAabsorbance)
            {
                chart2.AddCurve(absCurve2);
                chart2.Size = new Size(chartWidth, chartHeight - 25 - tympLabels2.Height - 6);

                if (showWbTympNorm)
                {
                    chart2.AddCurve(-22.0, wbTympNormCurve2);
                }
            }
            else
            {
                WideBandTympViewSettings vs = tymp2View;

                if (vs != null)
                {
                    // IMMITTANCE CALCULATED FROM ACOUSTIC ADMITTANCE
                    if (vs.ShowY)
                    {
                        chart2.AddCurve(100.0, yCurve2);
                    }

                    if (vs.ShowG)
                    {
                        chart2.AddCurve(101.0, gCurve2);
                    }

                    if (vs.ShowB)
                    {
                        chart2.AddCurve(102.0, bCurve2);
                    }

                    if (vs.ShowP)
                    {
                        chart2.AddCurve(103.0, phCurve2);
                    }

                    if (peakPoints2.DataList.Any())
                    {
                        chart2.AddCurve(106.0, peakPoints2);
                    }
                }
                else
                {
                    chart2.AddCurve(100.0, yCurve2);
                }

                if (showNormativeFrame2)
                {
                    chart2.AddCurve(105.0, normativeFrame2);
                }

                Controls.Add(tympLabels2);
                chart2.Size = new Size(chartWidth, chartHeight - 25 - tympLabels2.Height - 6);
            }

            // Third chart
            chart3.ClearAll();

            // Graph 3 follows the same choice, using its own frequency and view.
            if (tymp3Freq == WBTSingleTympFrequency.tympWBAadult375_2000 || tymp3Freq == WBTSingleTympFrequency.tympWBAchild800_2000 || tymp3Freq == WBTSingleTympFrequency.WBAabsorbance)
            {
                chart3.AddCurve(absCurve3);

                chart3.Size = new Size(chartWidth, chartHeight - 25 - tympLabels3.Height - 6);
                if (showWbTympNorm)
                {
                    chart3.AddCurve(-50.0, wbTympNormCurve3);
                }
            }
            else
            {
                WideBandTympViewSettings vs = tymp3View;
                if (vs != null)
                {
                    // IMMITTANCE CALCULATED FROM ACOUSTIC ADMITTANCE
                    if (vs.ShowY)
                    {
                        chart3.AddCurve(100.0, yCurve3);
                    }

                    if (vs.ShowG)
                    {
                        chart3.AddCurve(101.0, gCurve3);
                    }

                    if (vs.ShowB)
                    {
                        chart3.AddCurve(102.0, bCurve3);
                    }

                    if (vs.ShowP)
                    {
                        chart3.AddCurve(103.0, phCurve3);
                    }

                    if (peakPoints3.DataList.Any())
                    {
                        chart3.AddCurve(107.0, peakPoints3);
                    }
                }
                else
                {
                    chart3.AddCurve(100.0, yCurve3);
                }

                if (showNormativeFrame3)
                {
                    chart3.AddCurve(104.0, normativeFrame3);
                }

                Controls.Add(tympLabels3);

                // All three value labels are 55 tall and Height equals chartHeight, so this gives
                // the same height as graphs 1 and 2.
                int yChartOffset = Height - 25 - tympLabels.Height - 6;

                chart3.Size = new Size(chartWidth, yChartOffset);
            }

            if (GetViewSettings(1) != null)
            {
                // Views are read again here so titles use the stored SelectedFrequency of the
                // loaded matrix.
                chart.TitleText = GetChartName(tymp1Freq, 1, GetViewSettings(1).SelectedFrequency);

                chart2.TitleText = GetChartName(tymp2Freq, 2, GetViewSettings(2).SelectedFrequency);

                chart3.TitleText = GetChartName(tymp3Freq, 3, GetViewSettings(3).SelectedFrequency);
            }

            // Make sure chart titles are normal
            chart.TitleTextFont = new Font(chart.TitleTextFont.FontFamily, 10, FontStyle.Regular);
            // Graphs 2 and 3 take their font family from the first chart, so all three titles use
            // the same family at 10 points, regular.
            chart2.TitleTextFont = new Font(chart.TitleTextFont.FontFamily, 10, FontStyle.Regular);
            chart3.TitleTextFont = new Font(chart.TitleTextFont.FontFamily, 10, FontStyle.Regular);

            this.ResumeLayout();
        }

        #endregion

        #region Print

        /// <summary>
        /// The design-mode flag is true only for PrintMode.Design. Every other mode prints the page
        /// version.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, PrintMode printMode)
        {
            Print(content, controlRef, printMode == PrintMode.Design ? true : false);
        }

        /// <summary>
        /// Draws the element into the given graphics at the control's print bounds, using the
        /// design or the page path, and then draws the border if it is enabled.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Printing may be called from another thread, and the charts are Windows Forms
            // controls, so the call is marshalled to the UI thread.
            if (this.InvokeRequired)
            {
                // The call is repeated on the UI thread through Invoke, which waits for it to
                // finish, so this thread returns only after drawing is done.
                this.Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            // Text and shapes are drawn antialiased for the printed output.
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // Print bounds are truncated to whole pixels. A left edge of 10.7 becomes 10.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

            // The rectangle is rotated before drawing, so the charts, labels and border all use
            // the rotated frame.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            if (designMode)
            {
                PrintForDesignMode(content, rect);
            }
            else
            {
                Print(content, rect);
            }

            // The border is drawn last, on top of the graphs, in the same rotated rectangle.
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        private void Print(Graphics content, Rectangle rect)
        {
            // Nothing is printed until a test has been read for some ear.
            if (chartEarSide == EarSide.UNDEFINED)
            {
                return;
            }

            // Setting Size raises Resize, which runs ResizeElements and lays the graphs out for
            // the printed rectangle.
            this.Size = new Size(rect.Width, rect.Height);
            // label1's location is relative to the control, so it is offset by the page
            // rectangle's position to give its place on the page.
            Point loc = label1.Location;
            loc.Offset(rect.Location);

            label1.ForeColor = Color.Black;

            // Outside design mode the chart is rebuilt whenever the ear changed or an Index other
            // than 0 is set, so a printed page reflects the current data.
            if (chartEarSide != ElementSettings.EarSide || ElementSettings.Index != 0)
            {
                InitializeChart();
            }

            Shapes.DrawText(content, new Rectangle(loc, label1.Size), label1.Text,
                label1.Font, label1.TextAlign, label1.ForeColor, HotkeyPrefix.Show, true);

            Rectangle cRect = new Rectangle(chart.Location.X + rect.X, chart.Location.Y + rect.Y, chart.Size.Width,
                chart.Size.Height);

            // Each chart's location inside the control is moved by the page rectangle's position,
            // and the chart is rendered at its current size.
            chart.RenderForPrint(content, cRect);
            // Labels draw themselves using the whole element rectangle and their own location
            // within it.
            tympLabels.DrawLabels(content, rect);

            // Graphs 2 and 3 are printed only when shown.
            if (showTymp2)
            {
                Rectangle cRect2 = new Rectangle(chart2.Location.X + rect.X, chart2.Location.Y + rect.Y, chart2.Size.Width,
                    chart2.Size.Height);

                chart2.RenderForPrint(content, cRect2);
                tympLabels2.DrawLabels(content, rect);
            }

            if (showTymp3)
            {
                Rectangle cRect3 = new Rectangle(chart3.Location.X + rect.X, chart3.Location.Y + rect.Y, chart3.Size.Width,
                    chart3.Size.Height);

                chart3.RenderForPrint(content, cRect3);
                tympLabels3.DrawLabels(content, rect);
            }
        }

        /// <summary>
        /// Prints the element in design mode. Unlike the page print it does not wait for an ear to
        /// be loaded, and it rebuilds only when something that affects the picture has changed.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            // In design mode the chart is rebuilt only when the ear, the index or the graph
            // selection has changed, to keep redraws while editing cheap.
            bool updatePic = chartEarSide != ElementSettings.EarSide || ElementSettings.Index != chartTestDataIndex ||
                             showenGraphsChanged;
            // Setting Size may raise Resize and relay the graphs before any rebuild.
            this.Size = new Size(rect.Width, rect.Height);

            if (updatePic)
            {
                InitializeChart();
                // The flag is cleared only after the rebuild, so one dialog change triggers
                // exactly one rebuild.
                showenGraphsChanged = false;
            }

            Point loc = label1.Location;
            loc.Offset(rect.Location);

            label1.ForeColor = Color.Black;

            Shapes.DrawText(content, new Rectangle(loc, label1.Size), label1.Text,
                label1.Font, label1.TextAlign, label1.ForeColor, HotkeyPrefix.Show, true);

            // In design mode the first value label is drawn before the chart is rendered, and the
            // labels of graphs 2 and 3 after their charts.
            tympLabels.DrawLabels(content, rect);

            Rectangle cRect = new Rectangle(chart.Location.X + rect.X, chart.Location.Y + rect.Y, chart.Size.Width,
                chart.Size.Height);

            chart.RenderForPrint(content, cRect);

            if (showTymp2)
            {
                Rectangle cRect2 = new Rectangle(chart2.Location.X + rect.X, chart2.Location.Y + rect.Y, chart2.Size.Width,
                    chart2.Size.Height);

                chart2.RenderForPrint(content, cRect2);
                tympLabels2.DrawLabels(content, rect);
            }

            if (showTymp3)
            {
                Rectangle cRect3 = new Rectangle(chart3.Location.X + rect.X, chart3.Location.Y + rect.Y, chart3.Size.Width,
                    chart3.Size.Height);

                chart3.RenderForPrint(content, cRect3);
                tympLabels3.DrawLabels(content, rect);
            }
        }

        /// <summary>
        /// Gets or sets the print type.
        /// </summary>
        /// <value>The print type.</value>
        public override PageElementType PrintType
        {
            get => base.PrintType;
            set
            {
                // A null type is ignored and nothing is stored.
                if (value == null)
                {
                    return;
                }

                // The entry's name chooses the action. Entries without a case, such as the default
                // type, do nothing here and are not passed to the base setter.
                switch (value.Name)
                {
                    case SelectEarSide:
                        DisplayEarSideSelector(false);
                        break;

                    case SelectIndex:
                        DisplayIndexSelector();
                        break;

                    case SelectGraphs:
                        // A new selector dialog is created each time the entry is picked.
                        UI.YBGGraphSelector ybgSelector = new UI.YBGGraphSelector();
                        // The dialog starts from the element settings, and those values are copied
                        // into all three views at once.
                        ybgSelector.ShowY = tymp1View.ShowY = tymp2View.ShowY = tymp3View.ShowY = ElementSettings.ShowY;
                        ybgSelector.ShowB = tymp1View.ShowB = tymp2View.ShowB = tymp3View.ShowB = ElementSettings.ShowB;
                        ybgSelector.ShowG = tymp1View.ShowG = tymp2View.ShowG = tymp3View.ShowG = ElementSettings.ShowG;

                        if (ybgSelector.ShowDialog(this) == DialogResult.OK)
                        {
                            ElementSettings.ShowY = tymp1View.ShowY = tymp2View.ShowY = tymp3View.ShowY = ybgSelector.ShowY;
                            ElementSettings.ShowB = tymp1View.ShowB = tymp2View.ShowB = tymp3View.ShowB = ybgSelector.ShowB;
                            ElementSettings.ShowG = tymp1View.ShowG = tymp2View.ShowG = tymp3View.ShowG = ybgSelector.ShowG;
                            SetData();

                            showenGraphsChanged = true;
                        }
                        break;

                    case SetZoomfactor:
                        DisplaySetZoomFactor();
                        // The flag is set whether or not the dialog changed anything, so the next
                        // design-mode print rebuilds the chart.
                        showenGraphsChanged = true;
                        break;

                    case border:
                        // Toggles the border that Print draws around the element.
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();

                        break;
                    case RotateText:
                        ElementSettings.Rotation += 90;

                        // Rotation steps through 0, 90, 180 and 270 and then wraps to 0.
                        if (ElementSettings.Rotation >= 360)
                        {
                            ElementSettings.Rotation = 0;
                        }

                        SetData();

                        break;
                }
            }
        }

        /// <summary>
        /// Builds the title of one graph from its frequency mode, graph number and stored
        /// frequency, and adds the Ménière's origin for that graph when there is one. It returns
        /// the full title when it fits the first chart's width and the shorter form otherwise.
        /// </summary>
        private string GetChartName(WBTSingleTympFrequency freq, int controlNumber, int? frequency = 0)
        {
            string idYellow = "";
            string idBlue = "";
            string idGreen = "";

            // The Ménière's origin (Y, G, B or P) of each graph is added to its title. Only the
            // first three entries of the list are inspected.
            if (WbTestData?.MenieresDatalist != null)
            {
                // The loop body runs once for each entry whose Index matches the graph. Each pass
                // reads the first three entries by position, so each graph's origin text comes
                // from the last of those three entries that names it.
                foreach (MenieresData md in WbTestData?.MenieresDatalist)
                {
                    if (controlNumber == md.Index)
                    {
                        // The origin is the enum's name, so an entry for graph 2 measured on B
                        // adds "B" to graph 2's title.
                        if (WbTestData.MenieresDatalist.Count >= 1)
                        {
                            if (WbTestData?.MenieresDatalist?[0]?.Index == 1)
                            {
                                idYellow = WbTestData?.MenieresDatalist?[0]?.Origin.ToString();
                            }

                            if (WbTestData?.MenieresDatalist?[0]?.Index == 2)
                            {
                                idBlue = WbTestData?.MenieresDatalist?[0]?.Origin.ToString();
                            }

                            if (WbTestData?.MenieresDatalist?[0]?.Index == 3)
                            {
                                idGreen = WbTestData?.MenieresDatalist?[0]?.Origin.ToString();
                            }
                        }

                        if (WbTestData.MenieresDatalist.Count >= 2)
                        {
                            if (WbTestData?.MenieresDatalist?[1]?.Index == 1)
                            {
                                idYellow = WbTestData?.MenieresDatalist?[1]?.Origin.ToString();
                            }

                            if (WbTestData?.MenieresDatalist?[1]?.Index == 2)
                            {
                                idBlue = WbTestData?.MenieresDatalist?[1]?.Origin.ToString();
                            }

                            if (WbTestData?.MenieresDatalist?[1]?.Index == 3)
                            {
                                idGreen = WbTestData?.MenieresDatalist?[1]?.Origin.ToString();
                            }
                        }

                        if (WbTestData.MenieresDatalist.Count >= 3)
                        {
                            if (WbTestData?.MenieresDatalist?[2]?.Index == 1)
                            {
                                idYellow = WbTestData?.MenieresDatalist?[2]?.Origin.ToString();
                            }

                            if (WbTestData?.MenieresDatalist?[2]?.Index == 2)
                            {
                                idBlue = WbTestData?.MenieresDatalist?[2]?.Origin.ToString();
                            }

                            if (WbTestData?.MenieresDatalist?[2]?.Index == 3)
                            {
                                idGreen = WbTestData?.MenieresDatalist?[2]?.Origin.ToString();
                            }
                        }
                    }
                }
            }

            // Both names stay null if no case below assigns them.
            string chartName = null;
            string shortChartName = null;

            switch (freq)
            {
                case WBTSingleTympFrequency.tymp226:

                    switch (controlNumber)
                    {
                        case 1:
                            // frequency is the view's stored SelectedFrequency. For example, graph
                            // 1 at 226 Hz with a Y entry gives the test name, "226", the Hz text,
                            // "Y" and the curve text, joined by spaces.
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;

                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 2:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;

                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 3:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;

                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                    }

                    break;
                case WBTSingleTympFrequency.tymp678:
                    switch (controlNumber)
                    {
                        case 1:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 2:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 3:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                    }

                    break;

                case WBTSingleTympFrequency.tymp800:
                    switch (controlNumber)
                    {
                        case 1:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 2:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 3:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                    }

                    break;

                case WBTSingleTympFrequency.tymp1000:
                    switch (controlNumber)
                    {
                        case 1:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 2:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 3:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                    }

                    break;

                case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                    switch (controlNumber)
                    {
                        case 1:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 2:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                        case 3:
                            chartName = Properties.Resources.StringTymp + " " + frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            shortChartName = frequency + " " + Properties.Resources.StringHz + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                            break;
                    }

                    break;
                case WBTSingleTympFrequency.WBAabsorbance:
                    // All three wideband absorbance modes share one title, chosen by age and width
                    // in GetWbaTympName.
                    chartName = GetWbaTympName();
                    shortChartName = GetWbaTympName();
                    break;
                case WBTSingleTympFrequency.tympWBAadult375_2000:
                    chartName = GetWbaTympName();
                    shortChartName = GetWbaTympName();
                    break;
                case WBTSingleTympFrequency.tympWBAchild800_2000:
                    chartName = GetWbaTympName();
                    shortChartName = GetWbaTympName();
                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    if (controlNumber == 1 && WbTestData != null && !double.IsNaN(WbTestData.ResonanceFrequency))
                    {
                        // The resonance frequency is truncated for the title, so 1234.7 is shown
                        // as 1234. A NaN frequency leaves the title unset.
                        chartName = string.Format(Properties.Resources.stringResonanceFrequencyShort, (int)WbTestData.ResonanceFrequency) + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                        shortChartName = string.Format(Properties.Resources.stringResonanceFrequencyShort, (int)WbTestData.ResonanceFrequency) + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                    }

                    if (controlNumber == 2 && WbTestData != null && !double.IsNaN(WbTestData.ResonanceFrequency))
                    {
                        chartName = string.Format(Properties.Resources.stringResonanceFrequencyShort, (int)WbTestData.ResonanceFrequency) + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                        shortChartName = string.Format(Properties.Resources.stringResonanceFrequencyShort, (int)WbTestData.ResonanceFrequency) + " " + idBlue + " " + Properties.Resources.String_tympSelectionCurve;
                    }

                    if (controlNumber == 3 && WbTestData != null && !double.IsNaN(WbTestData.ResonanceFrequency))
                    {
                        chartName = string.Format(Properties.Resources.stringResonanceFrequencyShort, (int)WbTestData.ResonanceFrequency) + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                        shortChartName = string.Format(Properties.Resources.stringResonanceFrequencyShort, (int)WbTestData.ResonanceFrequency) + " " + idGreen + " " + Properties.Resources.String_tympSelectionCurve;
                    }

                    break;
                default:
                    // Any other mode is titled as 226 Hz with graph 1's origin text, whatever the
                    // graph number.
                    chartName = Properties.Resources.StringTymp + " 226 " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                    shortChartName = " 226 " + Properties.Resources.StringHz + " " + idYellow + " " + Properties.Resources.String_tympSelectionCurve;
                    break;
            }

            // The full title is used when it fits the chart width, otherwise the version without
            // the leading test name. Width is measured against the first chart for all three.
            if (chart.Width >= MeasureText(chartName))
            {
                return chartName;
            }

            return shortChartName;
        }

        /// <summary>
        /// Measures text width in pixels using a 10-point font, the same size ResizeElements gives
        /// the chart titles.
        /// </summary>
        private int MeasureText(string s)
        {
            Font f = new Font("Microsoft Sans Serif", 10);
            Size itemTextSize = TextRenderer.MeasureText(s, f);

            return itemTextSize.Width;
        }

        #region WBA tymp strings

        /// <summary>
        /// Three title lengths are tried in turn: the wide range, the short and the shortest. The
        /// first that fits the chart width minus 33 pixels is used. label3 serves only to measure
        /// text width.
        /// </summary>
        private string GetWbaTympName()
        {
            string wideRangeName;
            string shortName;
            string shortestName;

            // Children of every age category get the 800 Hz to 2 kHz names, and everyone else gets
            // the 375 Hz to 2 kHz names.
            if (currentAge == AgeCategory.CHILD_YOUNG || currentAge == AgeCategory.CHILD || currentAge == AgeCategory.CHILD_OLD)
            {
                wideRangeName = Properties.Resources.WBTympChild800_2000;
                shortName = Properties.Resources.WBTympChildShort;
                shortestName = Properties.Resources.WBTympShortest;
            }
            else
            {
                wideRangeName = Properties.Resources.WBTympAdult375_2000;
                shortName = Properties.Resources.WBTympAdultShort;
                shortestName = Properties.Resources.WBTympShortest;
            }

            label3.Text = wideRangeName;

            // The title must fit 33 pixels inside the chart. A chart 200 wide allows 167 pixels of
            // text.
            const int labelMargin = 33;

            string result;

            // Only the first chart's width is checked, and that result is used for every graph
            // titled through this method.
            if (label3.Width <= chart.Width - labelMargin)
            {
                result = wideRangeName;
            }
            else
            {
                label3.Text = shortName;
                result = label3.Width <= chart.Width - labelMargin ? shortName : shortestName;
            }

            return result;
        }

        #endregion

        private void SetupTympLabels()
        {
            // Without a matrix the labels keep what InitializeChart set: empty values or Ménière's
            // peaks.
            if (WbTestData != null)
            {
                SetTympLabels(1, tymp1Freq, WbTestData.ViewSettings1.SelectedFrequency);
                SetTympLabels(2, tymp2Freq, WbTestData.ViewSettings2.SelectedFrequency);
                SetTympLabels(3, tymp3Freq, WbTestData.ViewSettings3.SelectedFrequency);
            }
        }

        /// <summary>
        /// Fills one value label with the stored results for the graph's frequency mode.
        /// Reflectance mode recomputes them, and an unknown mode or a matrix for the other ear
        /// gives empty values. Labels in the Ménière's view keep their peak values and only get the
        /// terminology.
        /// </summary>
        private void SetTympLabels(int labelNumber, WBTSingleTympFrequency tympFreq, int freq = 0)
        {
            double volume;
            double secValue;
            double maxValue;
            double peakVolume;
            double peakPressure;
            Gradient gradient;
            double ratioGradient;

            // The volume-valid flag is passed through to the label.
            bool validVolume = WbTestData.IsValidVolume;

            // Each case copies the same seven results from a different stored result set, so only
            // the chosen set's values reach the label.
            switch (tympFreq)
            {
                case WBTSingleTympFrequency.tymp226:
                    volume = WbTestData.WbtValues226Hz.Volume;
                    secValue = WbTestData.WbtValues226Hz.TympPeakPressure;
                    maxValue = WbTestData.WbtValues226Hz.Compliance;
                    peakVolume = WbTestData.WbtValues226Hz.VolumeGradient;
                    peakPressure = WbTestData.WbtValues226Hz.PressureGradient;
                    gradient = WbTestData.WbtValues226Hz.Gradient;
                    ratioGradient = WbTestData.WbtValues226Hz.RatioGradient;
                    break;
                case WBTSingleTympFrequency.tymp678:
                    volume = WbTestData.WbtValues678Hz.Volume;
                    secValue = WbTestData.WbtValues678Hz.TympPeakPressure;
                    maxValue = WbTestData.WbtValues678Hz.Compliance;
                    peakVolume = WbTestData.WbtValues678Hz.VolumeGradient;
                    peakPressure = WbTestData.WbtValues678Hz.PressureGradient;
                    gradient = WbTestData.WbtValues678Hz.Gradient;
                    ratioGradient = WbTestData.WbtValues678Hz.RatioGradient;
                    break;
                case WBTSingleTympFrequency.tymp800:
                    volume = WbTestData.WbtValues800Hz.Volume;
                    secValue = WbTestData.WbtValues800Hz.TympPeakPressure;
                    maxValue = WbTestData.WbtValues800Hz.Compliance;
                    peakVolume = WbTestData.WbtValues800Hz.VolumeGradient;
                    peakPressure = WbTestData.WbtValues800Hz.PressureGradient;
                    gradient = WbTestData.WbtValues800Hz.Gradient;
                    ratioGradient = WbTestData.WbtValues800Hz.RatioGradient;
                    break;
                case WBTSingleTympFrequency.tymp1000:
                    volume = WbTestData.WbtValues1000Hz.Volume;
                    secValue = WbTestData.WbtValues1000Hz.TympPeakPressure;
                    maxValue = WbTestData.WbtValues1000Hz.Compliance;
                    peakVolume = WbTestData.WbtValues1000Hz.VolumeGradient;
                    peakPressure = WbTestData.WbtValues1000Hz.PressureGradient;
                    gradient = WbTestData.WbtValues1000Hz.Gradient;
                    ratioGradient = WbTestData.WbtValues1000Hz.RatioGradient;
                    break;
                case WBTSingleTympFrequency.tympWBAadult375_2000:
                    volume = WbTestData.WbtValuesAdult.Volume;
                    secValue = WbTestData.WbtValuesAdult.TympPeakPressure;
                    maxValue = WbTestData.WbtValuesAdult.Compliance;
                    peakVolume = WbTestData.WbtValuesAdult.VolumeGradient;
                    peakPressure = WbTestData.WbtValuesAdult.PressureGradient;
                    gradient = WbTestData.WbtValuesAdult.Gradient;
                    ratioGradient = WbTestData.WbtValuesAdult.RatioGradient;
                    break;
                case WBTSingleTympFrequency.tympWBAchild800_2000:
                    volume = WbTestData.WbtValuesChild.Volume;
                    secValue = WbTestData.WbtValuesChild.TympPeakPressure;
                    maxValue = WbTestData.WbtValuesChild.Compliance;
                    peakVolume = WbTestData.WbtValuesChild.VolumeGradient;
                    peakPressure = WbTestData.WbtValuesChild.PressureGradient;
                    gradient = WbTestData.WbtValuesChild.Gradient;
                    ratioGradient = WbTestData.WbtValuesChild.RatioGradient;
                    break;
                case WBTSingleTympFrequency.WBAabsorbance:
                    if (currentAge == AgeCategory.CHILD || currentAge == AgeCategory.CHILD_OLD || currentAge == AgeCategory.CHILD_YOUNG)
                    {
                        volume = WbTestData.WbtValuesChild.Volume;
                        secValue = WbTestData.WbtValuesChild.TympPeakPressure;
                        maxValue = WbTestData.WbtValuesChild.Compliance;
                        peakVolume = WbTestData.WbtValuesChild.VolumeGradient;
                        peakPressure = WbTestData.WbtValuesChild.PressureGradient;
                        gradient = WbTestData.WbtValuesChild.Gradient;
                        ratioGradient = WbTestData.WbtValuesChild.RatioGradient;
                    }
                    else
                    {
                        volume = WbTestData.WbtValuesAdult.Volume;
                        secValue = WbTestData.WbtValuesAdult.TympPeakPressure;
                        maxValue = WbTestData.WbtValuesAdult.Compliance;
                        peakVolume = WbTestData.WbtValuesAdult.VolumeGradient;
                        peakPressure = WbTestData.WbtValuesAdult.PressureGradient;
                        gradient = WbTestData.WbtValuesAdult.Gradient;
                        ratioGradient = WbTestData.WbtValuesAdult.RatioGradient;
                    }

                    break;
                case WBTSingleTympFrequency.tymp226To2k_REFLEC:
                    // Reflectance values are not stored, so they are recomputed for the selected
                    // frequency. The gradient is taken from the 226 Hz results.
                    ReflectanceTools.CalculateAdmittance(WbTestData.ReflectanceData, WbTestData.ZcCalData, freq, out List<double> cmp, out List<double> phs);

                    WideBandTympTestResult wbResult = ReflectanceTools.CalculateWbtValues(cmp, WbTestData.Pressures, WbTestData.WbtValues226Hz.Volume, WbTestData.IsValidVolume);

                    volume = wbResult.Volume;
                    secValue = wbResult.TympPeakPressure;
                    maxValue = wbResult.Compliance;
                    peakVolume = wbResult.VolumeGradient;
                    peakPressure = wbResult.PressureGradient;
                    gradient = WbTestData.WbtValues226Hz.Gradient;
                    ratioGradient = wbResult.RatioGradient;

                    break;
                case WBTSingleTympFrequency.ResonanceFrequency:
                    volume = WbTestData.WbtValuesResonanceFrequency.Volume;
                    secValue = WbTestData.WbtValuesResonanceFrequency.TympPeakPressure;
                    maxValue = WbTestData.WbtValuesResonanceFrequency.Compliance;
                    peakVolume = WbTestData.WbtValuesResonanceFrequency.VolumeGradient;
                    peakPressure = WbTestData.WbtValuesResonanceFrequency.PressureGradient;
                    gradient = WbTestData.WbtValuesResonanceFrequency.Gradient;
                    ratioGradient = WbTestData.WbtValuesResonanceFrequency.RatioGradient;
                    break;
                default:
                    volume = double.NaN;
                    secValue = double.NaN;
                    maxValue = double.NaN;
                    peakVolume = double.NaN;
                    peakPressure = double.NaN;
                    gradient = Gradient.Undefined;
                    ratioGradient = double.NaN;
                    break;
            }

            // Values for a matrix whose ear differs from the element's ear are blanked, so no
            // values are printed for the wrong ear.
            if (WbTestData.EarSide != ElementSettings.EarSide)
            {
                volume = double.NaN;
                secValue = double.NaN;
                maxValue = double.NaN;
                peakVolume = double.NaN;
                peakPressure = double.NaN;
                gradient = Gradient.Undefined;
                ratioGradient = double.NaN;
            }

            // Any number other than 2 or 3 fills the first label.
            var label = tympLabels;

            if (labelNumber == 2)
            {
                label = tympLabels2;
            }

            if (labelNumber == 3)
            {
                label = tympLabels3;
            }

            // Terminology is set even for a label in the Ménière's view.
            label.SetTympTerminoligy(WbtSettings.TympViewTerm);

            // Labels already switched to the Ménière's view keep their peak values and are not
            // overwritten with tympanogram values.
            if (label.TympLabelView != EnumTympLabelView.Menieres)
            {
                if (tympFreq == WBTSingleTympFrequency.tympWBAadult375_2000 || tympFreq == WBTSingleTympFrequency.tympWBAchild800_2000 || tympFreq == WBTSingleTympFrequency.WBAabsorbance)
                {
                    label.TympLabelView = EnumTympLabelView.Reduced;
                }
                else
                {
                    label.TympLabelView = EnumTympLabelView.Normal;
                }

                label.SetTympValues(volume, secValue, maxValue, peakPressure, peakVolume, validVolume, gradient, ratioGradient);
                // Compliance is shown in ml only for 226 Hz in SPL terminology.
                label.ComplianceInMl = tympFreq == WBTSingleTympFrequency.tymp226 && WbtSettings.TympViewTerm == TympViewTerm.SPL;
            }
        }

        #endregion

        #region Designer support stuff

        /// <summary>
        /// Releases the component container, then lets the base dispose the controls, then disposes
        /// the charts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            // The charts are disposed here because they are not always in Controls, and only
            // charts added to Controls are disposed by the base class.
            if (chart != null)
            {
                chart.Dispose();
                // Each chart field is set to null after disposal, so a second Dispose call skips
                // it.
                chart = null;
            }

            if (chart2 != null)
            {
                chart2.Dispose();
                chart2 = null;
            }

            if (chart3 != null)
            {
                chart3.Dispose();
                chart3 = null;
            }
        }

        /// <summary>
        /// Creates the three labels, applies their resource-based properties and adds them to
        /// Controls. The charts and value labels are added later by ResizeElements.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.IMP.ImpTestUIPrint.PrintUIWideBandTympTripleTymp));
            this.label1 = new ZALNERO.Common.UI.Label();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // PrintUIWideBandTympTripleTymp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "PrintUIWideBandTympTripleTymp";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
