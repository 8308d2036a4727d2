/*
 * Draws a print element showing three tympanometry curves for one ear from ETF test data, with a
 * strip below that shows each curve's peak pressure. The session constructor parses each test's
 * XML and keeps the tests that carry Etf1 settings in a list. It then builds a chart whose curves
 * come from the 1-based index and ear side in ElementSettings. At print time the chart is rebuilt
 * if the ear side, the index or the zoom choice differs from what it was built with. The chart is
 * then rendered, and the labels control draws its texts and sample lines directly onto the page
 * graphics. ResizeGraph scales the volume axis from the control's size and the chosen zoom factor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using System.Xml;

using ZALNERO.Common.UI;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    #region Class PrintUIETFNonPerforated
    /// <summary>
    /// Print element hosting a chart and a labels control; ElementSettings supplies ear side,
    /// 1-based test index, zoom factor, rotation and border flag.
    /// </summary>
    public class PrintUIETFNonPerforated : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Internal names of the page element types; the PrintType setter switches on these, so
        /// each must match the name registered in the constructor.
        /// </summary>
        private const string printElementName = "ETFNonPerforated";
        private const string defaultType = "default";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        private const string border = "Border";
        private const string rotateText = "Rotate";
        private const string setZoomFactor = "SetZoomFactor";

        private Chart chart;
        private CoordinateSystem coordinateSystem;
        private Curve tympCurve1;
        private Curve tympCurve2;
        private Curve tympCurve3;
        private Curve normativeBox;
        private PrintUIETFNonPerforatedLabels labels;
        /// <summary>
        /// Filled once by PopulateSessions in session and test order; InitializeChart reads it with
        /// the 1-based ElementSettings.Index.
        /// </summary>
        private List<ETF1TestData> testDataList;
        private ETF1TestData testData;

        /// <summary>
        /// Ear side and index the chart was last built with; Print compares them with the current
        /// settings to decide whether to rebuild.
        /// </summary>
        private EarSide chartEarSide;
        private int chartTestDataIndex;
        /// <summary>
        /// Set when a zoom factor is chosen, because zoom is not part of the snapshot above;
        /// cleared by InitializeChart.
        /// </summary>
        private bool settingsHasChanged;
        /// <summary>
        /// Largest Y value among the curves built since the last InitializeChart; the Auto zoom
        /// case compares the axis height against it.
        /// </summary>
        private double maxYvalue;
        /// <summary>
        /// ZoomFactor of the first curve's data line, or 1 when no test is selected; used only by
        /// the Screen zoom case.
        /// </summary>
        private double screenZoomFactor;


        /// <summary>
        ///  Constructor for the print ui class for the ETF non-perforated print element
        /// </summary>
        public PrintUIETFNonPerforated()
        {
            PrintName = printElementName;
            PrintDisplayName = ImpCommon.Properties.Resources.ETFNonPerforated;
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] { 
                new PageElementType(defaultType, ImpCommon.Properties.Resources.Reflex, true),
                new PageElementType(selectEarSide, ImpCommon.Properties.Resources.SelectEarSide, false),
                new PageElementType(selectIndex, ImpCommon.Properties.Resources.SelectIndex, false),
                new PageElementType(border, ImpCommon.Properties.Resources.ToggleBorder, false),
                new PageElementType(rotateText, ImpCommon.Properties.Resources.Rotate, false),
                new PageElementType(setZoomFactor, ImpCommon.Properties.Resources.SetZoomFactor, false)});
            // Assigned to base.PrintType so the hiding setter below, which opens dialogs, is not
            // run.
            base.PrintType = GetPrintTypes[0];
            testDataList = new List<ETF1TestData>();
        }

        /// <summary>
        ///  Constructor for the print ui class for the ETF non-perforated print element
        /// </summary>
        public PrintUIETFNonPerforated(IEnumerable<ISession> sessions)
            : this()
        {
            // Sessions must be parsed before InitializeComponent because InitializeChart reads
            // testDataList; the Resize handler is attached last since ResizeGraph needs chart and
            // coordinateSystem.
            PopulateSessions(sessions);
            InitializeComponent();
            Resize += new EventHandler(ResizeGraph);
        }


        /// <summary>
        /// Chart is docked to the top and the labels to the bottom; ResizeGraph later leaves 40 px
        /// of height below the chart for the labels.
        /// </summary>
        private void InitializeComponent()
        {
            chart = new Chart();
            chart.Dock = DockStyle.Top;
            Controls.Add(chart);

            labels = new PrintUIETFNonPerforatedLabels();
            labels.Dock = DockStyle.Bottom;
            Controls.Add(labels);

            InitializeChart();

            ResumeLayout(false);
        }


        /// <summary>
        /// Initialize the chart control, axis and curves.
        /// </summary>
        private void InitializeChart()
        {
            // Reset so the Auto zoom only considers the curves created in this rebuild.
            maxYvalue = 0;
            settingsHasChanged = false;
            SuspendLayout();

            // Removes the previous curves; fresh curves and a fresh coordinate system are created
            // on every rebuild.
            chart.ClearAll();
            chartEarSide = ElementSettings.EarSide;
            chartTestDataIndex = ElementSettings.Index;
            tympCurve1 = chart.NewCurve<LineCurve>();
            tympCurve2 = chart.NewCurve<LineCurve>();
            tympCurve3 = chart.NewCurve<LineCurve>();
            normativeBox = chart.NewCurve<LineCurve>();
            coordinateSystem = chart.NewCoordinateSystem();
            tympCurve1.CoordinateSystem = coordinateSystem;
            tympCurve2.CoordinateSystem = coordinateSystem;
            tympCurve3.CoordinateSystem = coordinateSystem;
            normativeBox.CoordinateSystem = coordinateSystem;


            chart.BackColor = Color.Transparent;
            chart.Location = new Point(0, 0);
            chart.Name = "Tymp Chart";
            chart.ShowCoordinateSystems = true;
            chart.TabIndex = 0;
            chart.Dock = DockStyle.Top;
            chart.CurvesInFront = true;
            chart.TitleText = "Chart title";
            chart.TitleTextColor = Color.Black;

            //Pressure axis
            Axis PressureAxis = coordinateSystem.XAxis;
            // Pressure axis spans -600 to 450 daPa, with custom labels at -600, -300 and 300.
            PressureAxis.Min = -600;
            PressureAxis.Max = 450;
            PressureAxis.SetUnits("daPa", 1.0); //deca pascal
            PressureAxis.Logarithmic = false;
            PressureAxis.LabelFormat = "0";
            PressureAxis.AddCustomLabel(-600, "-600");
            PressureAxis.AddCustomLabel(-300, "-300");
            PressureAxis.AddCustomLabel(300, "300");
            PressureAxis.SetAutoGrid(-600, 300, 3, LineStyle.Coarse);
            PressureAxis.OrderIndex = -1;
            PressureAxis.AxisPlacement = Placement.Folded; 
            PressureAxis.FloatingAxisLocation = 0;


            //Volume axis
            Axis VolumeAxis = coordinateSystem.YAxis;
            // The volume axis range is not set here; ResizeGraph sets its Min and Max.
            VolumeAxis.TextPlacement = Placement.Unset;
            VolumeAxis.TextPlacementSide = Placement.Unset;
            VolumeAxis.LabelFormat = "0";
            VolumeAxis.AxisPlacement = Placement.Folded;
            VolumeAxis.FloatingAxisLocation = 0;
            VolumeAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1.0);


            //make sure that we have a test data set and use only if we got one and otherwise use other parameters
            TympanometryTestDataLine tympTestDataLineTes1;
            TympanometryTestDataLine tympTestDataLineTes2;
            TympanometryTestDataLine tympTestDataLineTes3;
            ETF1Settings testDataSettings;

            // Index is 1-based, so 0 or anything past the list count means no test is selected:
            // placeholder lines carrying only the ear side are used, the normative box is hidden
            // and zoom is 1. With three tests, index 4 takes this branch.
            if (chartTestDataIndex < 1 || chartTestDataIndex > testDataList.Count)
            {
                tympTestDataLineTes1 = new TympanometryTestDataLine();
                tympTestDataLineTes1.earSide = ElementSettings.EarSide;
                tympTestDataLineTes2 = new TympanometryTestDataLine();
                tympTestDataLineTes2.earSide = ElementSettings.EarSide;
                tympTestDataLineTes3 = new TympanometryTestDataLine();
                tympTestDataLineTes3.earSide = ElementSettings.EarSide;
                testDataSettings = new ETF1Settings();
                testDataSettings.NormativeBoxVisable = false;
                screenZoomFactor = 1;
            }
            else
            {
                // Index 2 selects testDataList[1].
                testData = testDataList[chartTestDataIndex - 1];

                if (ElementSettings.EarSide == EarSide.Right)
                {
                    tympTestDataLineTes1 = testData.RightTympTestDataLineList[0];
                    tympTestDataLineTes2 = testData.RightTympTestDataLineList[1];
                    tympTestDataLineTes3 = testData.RightTympTestDataLineList[2];
                }
                else
                {
                    tympTestDataLineTes1 = testData.LeftTympTestDataLineList[0];
                    tympTestDataLineTes2 = testData.LeftTympTestDataLineList[1];
                    tympTestDataLineTes3 = testData.LeftTympTestDataLineList[2];
                }

                testDataSettings = (ETF1Settings)testData.GetTestSettings();
                // Only the first line's zoom factor is taken, even though three lines are drawn.
                screenZoomFactor = tympTestDataLineTes1.ZoomFactor;
            }


            // In the placeholder branch this ear side equals ElementSettings.EarSide, so the title
            // always names the selected ear.
            if (tympTestDataLineTes1.earSide == EarSide.Right)
            {
                chart.TitleText = ImpCommon.Properties.Resources.ETFNonPerforated + " " + ImpCommon.Properties.Resources.StringRight;
            }
            else
            {
                chart.TitleText = ImpCommon.Properties.Resources.ETFNonPerforated + " " + ImpCommon.Properties.Resources.StringLeft;
            }


            // the tymp   
           chart.AddCurve(100, CreateCurveY(tympTestDataLineTes1, LineStyle.Solid));   
           // CreateCurveY raises maxYvalue as each curve is built, so all three must be added
           // before ResizeGraph runs below.
           chart.AddCurve(101, CreateCurveY(tympTestDataLineTes2, LineStyle.Dash));   
           chart.AddCurve(102, CreateCurveY(tympTestDataLineTes3, LineStyle.Coarse));
           // NaN peak pressure shows as "-"; invariant culture keeps '.' as the decimal separator.
           // The label setters rebuild the label text immediately.
           labels.Curve1Value = Double.IsNaN(tympTestDataLineTes1.PeakPressure) ? "-" : tympTestDataLineTes1.PeakPressure.ToString(CultureInfo.InvariantCulture);
           labels.Curve2Value = Double.IsNaN(tympTestDataLineTes2.PeakPressure) ? "-" : tympTestDataLineTes2.PeakPressure.ToString(CultureInfo.InvariantCulture);
           labels.Curve3Value = Double.IsNaN(tympTestDataLineTes3.PeakPressure) ? "-" : tympTestDataLineTes3.PeakPressure.ToString(CultureInfo.InvariantCulture);

           // Closed rectangle of five points, the first repeated to close it, with both volume
           // edges shifted by the first line's ear channel volume. For example, min 0.2, max 1.0
           // and a channel volume of 0.8 give a box from 1.0 to 1.8 ml.
           if (testDataSettings.NormativeBoxVisable)
           {
               normativeBox.DataList.Clear();
               normativeBox.DataList.Add(new XYPoint(testDataSettings.NormativeBoxMinPRessure, testDataSettings.NormativeBoxMaxVolume + tympTestDataLineTes1.EarChannelVolume));
               normativeBox.DataList.Add(new XYPoint(testDataSettings.NormativeBoxMaxPressure, testDataSettings.NormativeBoxMaxVolume + tympTestDataLineTes1.EarChannelVolume));
               normativeBox.DataList.Add(new XYPoint(testDataSettings.NormativeBoxMaxPressure, testDataSettings.NormativeBoxMinVolume + tympTestDataLineTes1.EarChannelVolume));
               normativeBox.DataList.Add(new XYPoint(testDataSettings.NormativeBoxMinPRessure, testDataSettings.NormativeBoxMinVolume + tympTestDataLineTes1.EarChannelVolume));
               normativeBox.DataList.Add(new XYPoint(testDataSettings.NormativeBoxMinPRessure, testDataSettings.NormativeBoxMaxVolume + tympTestDataLineTes1.EarChannelVolume));
               chart.AddCurve(50, normativeBox);
            }

            // Runs after the curves exist so the Auto zoom sees the final maxYvalue.
            ResizeGraph(null, null);

            ResumeLayout(false);

        }


        /// <summary>
        /// A null sequence leaves the list empty. Only sessions whose ModuleId equals the
        /// SatTonePureToneTest guid are read, and a test is kept only if its XML has a
        /// Settings/TypeSettings/Etf1 node.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    if (session.ModuleId == ModuleId.SatTonePureToneTest.ToGuid())
                    {
                        XmlDocument xDoc = new XmlDocument();
                        // With no resolver, external references such as DTDs are not fetched while
                        // loading.
                        xDoc.XmlResolver = null;

                        foreach (ITest test in session.Tests)
                        {

                            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(test.Data);
                            // Load replaces the document's previous contents, so one XmlDocument
                            // is reused for every test.
                            xDoc.Load(memoryStream);

                            XmlElement root = xDoc.DocumentElement;
                            if (XmlHelper.SelectSingleNode(root, "Settings/TypeSettings/Etf1") != null)
                            {
                                Populate(root);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populate the lists with information found in the xml data element.
        /// </summary>
        /// <param name="dataElement">The element to search for test settings and test data.</param>
        private void Populate(XmlElement dataElement)
        {
            // Each call appends, so ElementSettings.Index n refers to the nth matching test across
            // all sessions.
            if (dataElement != null)
            {
                ETF1TestData testData = new ETF1TestData();
                testData.LoadFromXML(dataElement);
                this.testDataList.Add(testData);
            }
        }

        /// <summary>
        /// Resize the graph.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arguments</param>
        private void ResizeGraph(object sender, EventArgs e)
        {
            // The chart takes the control's size minus 40 px of height, leaving room for the
            // labels docked below.
            Size size = this.Size;
            size.Height -= 40;
            chart.Size = size;

            int chartWidth = this.Width;
            int chartHeight = this.Height - 35;   // Height of the chart
            double maxY;

            switch (ElementSettings.ZoomFactor)
            {
                case ZoomFactor.Undefined:
                case ZoomFactor.None:
                    // Base axis height from the control's aspect. For width 730 and height 435,
                    // chartHeight is 400, giving 370 / (700 * 0.2857142857142857) = 370 / 200 =
                    // 1.85 ml.
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857);
                    break;
                case ZoomFactor.Auto:
                    // With a base of 1.85: a peak of 0.8 is below 0.925, so the axis becomes
                    // 0.925. A peak of 2.5 is above 1.85 but not above 3.7, so it becomes 3.7. A
                    // peak above 3.7 gives 7.4.
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857);
                    // Scale and factor to match desired zoom factors.
                    if (maxYvalue < 0.5 * maxY)
                        maxY *= 0.5;
                    else if (maxYvalue > 2 * maxY)
                        maxY *= 4;
                    else if (maxYvalue > maxY)
                        maxY *= 2;
                    break;
                case ZoomFactor.Screen:
                    // Uses the zoom factor stored with the first data line, set in
                    // InitializeChart.
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857) * screenZoomFactor;
                    break;
                case ZoomFactor.Fixed0_5:
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857) * 0.5;
                    break;
                case ZoomFactor.Fixed2:
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857) * 2;
                    break;
                case ZoomFactor.Fixed4:
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857) * 4;
                    break;
                default:
                    maxY = (chartHeight - 30) / ((chartWidth - 30) * 0.2857142857142857);
                    break;
            }

            // Caps the axis at 20 whatever the size or zoom.
            if (maxY > 20)
                maxY = 20;


            // Leaves 15 % below zero, e.g. a maxY of 1.85 gives a minY of -0.2775.
            double minY = -maxY * 0.15;
            // Truncated toward zero, so 1.85 becomes 1 and any maxY below 1 becomes 0; this value
            // is passed as both the upper bound and the third argument for labels and grid.
            int pos_range = (int)maxY;
            Axis vaxis = coordinateSystem.YAxis;
            vaxis.Max = maxY;
            vaxis.Min = minY;
            //grid and labels
            vaxis.ClearLabels();
            vaxis.AddLabels(0, pos_range, pos_range);
            vaxis.SetAutoGrid(0, pos_range, pos_range, LineStyle.Solid);
        }

        /// <summary>
        /// Create a line curve in the chart for the tymp curve.
        /// </summary>
        /// <param name="testDataLine">The tymp data.</param>
        /// <param name="lineStyle">The line style.</param>
        /// <returns>The line curve.</returns>
        private LineCurve CreateCurveY(TympanometryTestDataLine testDataLine, LineStyle lineStyle)
        {
            // Builds the curve point by point from the line's ResultData and colours it by
            // ElementSettings.EarSide (red right, blue left), matching the pens in DrawLabels.
            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.LineStyle = lineStyle;
            
            List<XYPoint> points = new List<XYPoint>();
            ResultData data = testDataLine.ResultData;
            for (int i=0; i<data.DataList.Count; i++)
            {
                points.Add(new XYPoint(data.GetX(i), data.GetY(i)));
                // Tracks the highest volume across every curve built since InitializeChart reset
                // the field.
                maxYvalue = Math.Max(maxYvalue, data.GetY(i));
            }
            curve.DataList = points;
            curve.CoordinateSystem = this.coordinateSystem;

            if (ElementSettings.EarSide == EarSide.Right)
                curve.Color = Color.Red;
            else
                curve.Color = Color.Blue;

            return curve;
        }


        /// <summary>
        /// Method for Printing the chart on screen and to prit.
        /// </summary>
        /// <param name="content">The graphic context</param>
        /// <param name="rect">The size in wich to draw</param>
        private void Print(Graphics content, Rectangle rect)
        {
            //Sätt storleken på printpanelen
            this.Size = new Size(rect.Width, rect.Height);


            //panelens storlek.
            Rectangle pRect = new Rectangle(rect.Location, this.chart.Size);


            // Setting Size above raises Resize when the size changes, so ResizeGraph has already
            // resized the chart. The chart is rebuilt here only if ear side or index moved away
            // from the snapshot, or a zoom factor was chosen.
            if (chartEarSide != ElementSettings.EarSide || ElementSettings.Index != chartTestDataIndex || settingsHasChanged)
            {
                InitializeChart();
            }

            // The chart is drawn at the rectangle's origin with its own size, while the labels get
            // the full rectangle and offset themselves by their docked position.
            chart.RenderForPrint(content, pRect);
            labels.DrawLabels(content, rect, chartEarSide);
        }

        /// <summary>
        /// Design-mode printing draws the same output as normal printing.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Print(content, rect);
        }

        #region IPrintable Members

        /// <summary>
        /// The setter performs the action of the chosen menu entry and never stores the value, so
        /// the getter keeps returning the default type. A null value is ignored.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                switch (value.Name)
                {
                    case defaultType:
                        break;

                    case selectEarSide:
                        // No flag is needed for ear side or index changes: Print notices them by
                        // comparing against the snapshot fields.
                        DisplayEarSideSelector(false);
                        break;

                    case selectIndex:
                        DisplayIndexSelector();
                        break;

                    case setZoomFactor:
                        DisplaySetZoomFactor();
                        settingsHasChanged = true;
                        break;

                    case border:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;

                    case rotateText:
                        // Rotation steps 0, 90, 180, 270; 270 + 90 reaches 360 and wraps to 0.
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                        {
                            ElementSettings.Rotation = 0;
                        }
                        SetData();
                        break;
                }
            }
        }

        public void Print(System.Drawing.Graphics content, IControl controlRef, PrintMode printMode)
        {
            // Maps the print mode to the boolean overload, with Design as the only mode that
            // counts as design mode.
            Print(content, controlRef, printMode == PrintMode.Design);
        }

        public void Print(System.Drawing.Graphics content, IControl controlRef, bool designMode)
        {
            // When called off the control's thread, reruns this same overload on it with the same
            // arguments and returns.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new Object[] { content, controlRef, designMode });
                return;
            }
            
            // Antialisering 
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;            
            content.SmoothingMode = SmoothingMode.AntiAlias;


            // Bounds are truncated to whole pixels; Rotate takes the rectangle by ref so it can
            // adjust it, and the adjusted rectangle is used for drawing and for the border.
            Rectangle pRect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref pRect, ElementSettings.Rotation);
            if (designMode)
            {
                PrintForDesignMode(content, pRect);
            }
            else
            {
                Print(content, pRect);
            }
            // The border is drawn after the content, so it lies on top.
            if (ElementSettings.Border)
            {
                DrawBorder(content, pRect);
            }
        }
        #endregion

        #region IDisposable-rutiner.
        /// <summary>
        /// The field is set to null after disposing, so a second Dispose call skips the chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (chart != null)
            {
                chart.Dispose();
                chart = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
    #endregion

    #region Class PrintUIETFNonPerforatedLabels
    /// <summary>
    /// Label control showing the peak pressure of each curve
    /// </summary>
    public class PrintUIETFNonPerforatedLabels : UserControl
    {
        /// <summary>
        /// The setter picks the short wording below 300 px. resizeFields uses its own 400 px
        /// threshold and rewrites all three texts whenever it runs, including at the start of
        /// DrawLabels, so printed text follows that threshold.
        /// </summary>
        public string Curve1Value
        {
            get { return curve1Value; }
            set 
            {
                curve1Value = value;
                if (Width < 300)
                {
                    curve1Label.Text = ImpCommon.Properties.Resources.StringPressureShort + " 1: " + Curve1Value + " " + ImpCommon.Properties.Resources.StringDapa;
                }
                else
                {
                    curve1Label.Text = ImpCommon.Properties.Resources.StringPressure + " 1: " + Curve1Value + " " + ImpCommon.Properties.Resources.StringDapa;
                }
            }
        }

        public string Curve2Value
        {
            get { return curve2Value; }
            set
            {
                curve2Value = value;
                if (Width < 300)
                {
                    curve2Label.Text = ImpCommon.Properties.Resources.StringPressureShort + " 2: " + Curve2Value + " " + ImpCommon.Properties.Resources.StringDapa;
                }
                else
                {
                    curve2Label.Text = ImpCommon.Properties.Resources.StringPressure + " 2: " + Curve2Value + " " + ImpCommon.Properties.Resources.StringDapa;
                }
            }
        }

        public string Curve3Value
        {
            get { return curve3Value; }
            set 
            { 
                curve3Value = value;
                if (Width < 300)
                {
                    curve3Label.Text = ImpCommon.Properties.Resources.StringPressureShort + " 3: " + Curve3Value + " " + ImpCommon.Properties.Resources.StringDapa;
                }
                else
                {
                    curve3Label.Text = ImpCommon.Properties.Resources.StringPressure + " 3: " + Curve3Value + " " + ImpCommon.Properties.Resources.StringDapa;
                }
            }
        }

        /// <summary>
        /// Null until first set, so early texts show nothing between the prefix and the unit.
        /// </summary>
        private string curve1Value;
        private string curve2Value;
        private string curve3Value;

        private System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Label curve1Label;
        private ZALNERO.Common.UI.Label curve2Label;
        private ZALNERO.Common.UI.Label curve3Label;

        /// <summary>
        /// resizeFields runs once here to lay out the labels before any resize happens. Transparent
        /// replaces the LightCoral set in InitializeComponent because it is assigned afterwards.
        /// </summary>
        public PrintUIETFNonPerforatedLabels()
        {
            InitializeComponent();
            BackColor = Color.Transparent;
            resizeFields(null, null);
            this.Resize += new EventHandler(resizeFields);
        }

        /// <summary>
        /// Lays the labels out again for the current width, then draws each label's text and a 1 px
        /// sample line in the ear colour 10 px below it. Label at (50,5), control at (0,360) and
        /// bounds at (100,200) map to (150,565) on the page.
        /// </summary>
        public void DrawLabels(Graphics content, Rectangle bounds, EarSide earSide)
        {
            resizeFields(null, null);
            Pen pen;
            if (earSide == EarSide.Right)
                pen = new Pen(Color.Red, 1.0f);
            else
                pen = new Pen(Color.Blue, 1.0f);

            int i = 0;
            // Controls are enumerated in the order they were added: curve3Label, curve2Label,
            // curve1Label. So curve 3 gets the dotted 1-on/4-off pattern, curve 2 the 4/4 dashes
            // and curve 1 a solid line.
            foreach (ZALNERO.Common.UI.Label label in Controls)
            {
                switch (i)
                {
                    case 0:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new Single[] { 1.0F, 4.0F };
                        break;
                    case 1:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new Single[] { 4.0F, 4.0F };
                        break;
                    case 2:
                        pen.DashStyle = DashStyle.Solid;
                        break;
                }
                Point labelPos = label.Location;
                labelPos.Offset(Location);
                labelPos.Offset(bounds.Location);
                Shapes.DrawText(content, new Rectangle(labelPos, label.Size), label.Text, label.Font, label.TextAlign, label.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
                // The line runs from 10 px inside the label's left edge to 10 px inside its right
                // edge.
                content.DrawLine(pen, labelPos.X + 10, labelPos.Y + label.Height + 10, labelPos.X + label.Width - 10, labelPos.Y + label.Height + 10);
                i++;
            }
        }


        /// <summary>
        /// Below 400 px it uses the short wording and 10 px gaps, otherwise the long wording and 30
        /// px gaps, then centres the row horizontally. Width 500, labels 100 px wide and spacing 30
        /// give a total of 360, so the labels start at 70, 200 and 330. Only X changes; Y comes
        /// from resources.
        /// </summary>
        private void resizeFields(object sender, EventArgs e)
        {
            int spacing = 0;
            if (Width < 400)
            {
                curve1Label.Text = ImpCommon.Properties.Resources.StringPressureShort + " 1: " + Curve1Value + " " + ImpCommon.Properties.Resources.StringDapa;
                curve2Label.Text = ImpCommon.Properties.Resources.StringPressureShort + " 2: " + Curve2Value + " " + ImpCommon.Properties.Resources.StringDapa;
                curve3Label.Text = ImpCommon.Properties.Resources.StringPressureShort + " 3: " + Curve3Value + " " + ImpCommon.Properties.Resources.StringDapa;
                spacing = 10;
            }
            else
            {
                curve1Label.Text = ImpCommon.Properties.Resources.StringPressure + " 1: " + Curve1Value + " " + ImpCommon.Properties.Resources.StringDapa;
                curve2Label.Text = ImpCommon.Properties.Resources.StringPressure + " 2: " + Curve2Value + " " + ImpCommon.Properties.Resources.StringDapa;
                curve3Label.Text = ImpCommon.Properties.Resources.StringPressure + " 3: " + Curve3Value + " " + ImpCommon.Properties.Resources.StringDapa;
                spacing = 30;
            }

            int padding = curve1Label.Width + curve2Label.Width + curve3Label.Width + 2 * spacing;
            int left1 = (Width - padding) / 2;
            int left2 = left1 + curve1Label.Width + spacing;
            int left3 = left2 + curve2Label.Width + spacing;


            Point point = curve1Label.Location;
            point.X = left1;
            curve1Label.Location = point;

            point = curve2Label.Location;
            point.X = left2;
            curve2Label.Location = point;

            point = curve3Label.Location;
            point.X = left3;
            curve3Label.Location = point;
        }


        #region IDisposable-rtiner.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Label sizes and positions come from the resource file. The labels are added in reverse
        /// order, which DrawLabels relies on when it assigns dash styles by position.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIETFNonPerforatedLabels));
            curve1Label = new ZALNERO.Common.UI.Label();
            curve2Label = new ZALNERO.Common.UI.Label();
            curve3Label = new ZALNERO.Common.UI.Label();
            SuspendLayout();

            resources.ApplyResources(curve1Label, "curve1Label");
            curve1Label.BorderColor = Color.FromArgb(60, 0, 0, 0);
            curve1Label.BorderWidth = 1f;
            curve1Label.ForeColor = Color.Black;
            curve1Label.Name = "curve1Label";
            curve1Label.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
            curve1Label.RequiredIndicatorAlign = ContentAlignment.TopRight;
            curve1Label.SubIndicatorItem01 = true;
            curve1Label.SubText = "";
            curve1Label.SubTextColor = Color.DarkGray;

            resources.ApplyResources(curve2Label, "curve2Label");
            curve2Label.BorderColor = Color.FromArgb(60, 0, 0, 0);
            curve2Label.BorderWidth = 1f;
            curve2Label.ForeColor = Color.Black;
            curve2Label.Name = "curve2Label";
            curve2Label.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
            curve2Label.RequiredIndicatorAlign = ContentAlignment.TopRight;
            curve2Label.SubIndicatorItem01 = true;
            curve2Label.SubText = "";
            curve2Label.SubTextColor = Color.DarkGray;

            resources.ApplyResources(curve3Label, "curve3Label");
            curve3Label.BorderColor = Color.FromArgb(60, 0, 0, 0);
            curve3Label.BorderWidth = 1f;
            curve3Label.ForeColor = Color.Black;
            curve3Label.Name = "curve3Label";
            curve3Label.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Flat;
            curve3Label.RequiredIndicatorAlign = ContentAlignment.TopRight;
            curve3Label.SubIndicatorItem01 = true;
            curve3Label.SubText = "";
            curve3Label.SubTextColor = Color.DarkGray;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightCoral;
            Controls.Add(curve3Label);
            Controls.Add(curve2Label);
            Controls.Add(curve1Label);
            Name = "PrintUIETFNonPerforatedLabels";
            ResumeLayout(false);
            PerformLayout();
        }
    }
    #endregion

}
