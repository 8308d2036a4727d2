/*
 * Two print-wizard elements for reflex test results: PrintUILatency draws latency sub-graphs, and
 * PrintUIReflex draws a reflex matrix or table. Both read the tests of sessions whose ModuleId is
 * the reflex module's, parse each test's XML bytes into a ReflexTestData, and pick one test by a
 * 1-based ElementSettings.Index together with ElementSettings.EarSide. A PrintMode overload of
 * Print maps to a design flag. Print marshals onto the control's thread when needed, turns on
 * anti-aliasing, truncates and rotates the bounds, draws, and adds a border if the setting asks
 * for one. Each PrintType setter never stores the value it gets; instead, each menu entry runs an
 * action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using ZALNERO.Common.UI;
using ZALNERO.IMP.ImpTestUIPrint.UI;
using ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix;
using ZALNERO.IMP.ImpTestUIPrint.ReflexTable;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ImpCommon.Properties;
using Ia.GraphLibrary;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using SELDAVEX.Common.DatabaseInterface;
using System.IO;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Shows one stacked sub-graph per row of the selected test's matrix data, or two empty
    /// placeholders when no valid test is selected.
    /// </summary>
    public class PrintUILatency : PrintElementBase, ZALNERO.Common.PrintWizard.IPrintable
    {
        #region Fields
        /// <summary>
        /// These strings name the page element types, and the PrintType setter switches on the same
        /// strings, so a name has to match in both places.
        /// </summary>
        private const string defaultType = "default";
        private const string printElementName = "Latency";
        private const string border = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";

        /// <summary>
        /// Filled by PopulateSessions in session and test order; ElementSettings.Index counts into
        /// this list from 1.
        /// </summary>
        private List<ReflexTestData> testDataList;
        /// <summary>
        /// Set only when the index is in range, to testDataList[Index - 1].
        /// </summary>
        private ReflexTestData testData;
        private List<PrintUILatencySubGraph> subGraphList;

        /// <summary>
        /// The ear side and index used by the last InitializeComponent call; Print compares them
        /// with ElementSettings to decide whether to rebuild the sub-graphs.
        /// </summary>
        private EarSide earSide;
        private int chartTestDataIndex;
        #endregion

        #region Constructors and SubClasses
        /// <summary>
        /// The first page element type, the default one, is the only one built with true; the
        /// others are actions chosen from the menu.
        /// </summary>
        public PrintUILatency()
        {
            PrintName = printElementName;
            PrintDisplayName = Resources.StringLatency;

            SetPrintTypes =
                new ZALNERO.Common.PrintWizard.PageElementTypeCollection(new ZALNERO.Common.PrintWizard.PageElementType[]{
					new ZALNERO.Common.PrintWizard.PageElementType(defaultType,Resources.Reflex,true),
					new ZALNERO.Common.PrintWizard.PageElementType(selectEarSide,Resources.SelectEarSide,false),
					new ZALNERO.Common.PrintWizard.PageElementType(selectIndex,Resources.SelectIndex,false),
					new ZALNERO.Common.PrintWizard.PageElementType(border,Resources.ToggleBorder,false),
					new ZALNERO.Common.PrintWizard.PageElementType(rotateText,Resources.Rotate,false)
				});
            // Assigning through base bypasses this class's PrintType setter, so no action runs
            // while the element is being built.
            base.PrintType = GetPrintTypes[0];

            // Both lists are created here, and the sessions constructor, which chains to this one,
            // depends on them existing.
            subGraphList = new List<PrintUILatencySubGraph>();

            testDataList = new List<ReflexTestData>();


        }

        /// <summary>
        /// Sessions are loaded before InitializeComponent runs, because it checks the index against
        /// testDataList.Count.
        /// </summary>
        public PrintUILatency(IEnumerable<ISession> sessions)
            : this()
        {

            PopulateSessions(sessions);
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds subGraphList from the current settings. If the index is outside 1..Count (for
        /// example 0, or any index while the list is empty), it adds two placeholders: an
        /// ipsilateral line, and a contralateral line on Output_1, both with DisplayPositive true
        /// and 0-15 false. Otherwise it takes testDataList[Index - 1], for example Index 2 gives
        /// entry 1. It then adds one sub-graph per matrix row, using the last data line of column
        /// 0. A row without a line gets a new line tagged with the cached ear side. The method ends
        /// by laying the sub-graphs out.
        /// </summary>
        private void InitializeComponent()
        {
            subGraphList.Clear();

            earSide = ElementSettings.EarSide;
            chartTestDataIndex = ElementSettings.Index;

            if (chartTestDataIndex < 1 || chartTestDataIndex > testDataList.Count)
            {
                ReflexLatencyTestDataLine ipsilateralLine = new ReflexLatencyTestDataLine();
                ipsilateralLine.earSide = EarSide.Ipsilateral;
                PrintUILatencySubGraph latencySubGraph = new PrintUILatencySubGraph(ipsilateralLine, true, false);
                subGraphList.Add(latencySubGraph);

                ReflexLatencyTestDataLine contralateralLine = new ReflexLatencyTestDataLine();
                contralateralLine.earSide = EarSide.Contralateral_1;
                contralateralLine.Output = Output.Output_1;
                latencySubGraph = new PrintUILatencySubGraph(contralateralLine, true, false);
                subGraphList.Add(latencySubGraph);
            }
            else
            {
                testData = testDataList[chartTestDataIndex - 1];
                ReflexMatrixData reflexMatrixData = testData.GetReflexMatrixData(ElementSettings.EarSide);
                List<List<XYPointList>> graphDataList = reflexMatrixData != null ? reflexMatrixData.GetMatrixDataList(ElementSettings.EarSide, true) : null;
                ReflexLatencySettings testSettings = reflexMatrixData != null ? (ReflexLatencySettings)reflexMatrixData.GetTestSettings() : null;
                if (graphDataList != null && testSettings != null)
                {
                    for (int i = 0; i < graphDataList.Count; i++)
                    {
                        ReflexLatencyTestDataLine testDataLine = (ReflexLatencyTestDataLine)reflexMatrixData.GetTestData(i, 0).GetLastDataLine();
                        if (testDataLine == null)
                        {
                            testDataLine = new ReflexLatencyTestDataLine();
                            testDataLine.earSide = earSide;
                        }
                        else if (testDataLine.ResultData != null && testDataLine.ResultData.DataList.Count == 0)
                        {
                            testDataLine.earSide = ElementSettings.EarSide;
                        }
                        PrintUILatencySubGraph latencySubGraph = new PrintUILatencySubGraph(testDataLine, testSettings.DisplayPositive, testSettings.DisplayAs_0_15);
                        subGraphList.Add(latencySubGraph);
                    }
                }
            }

            ResizeGraph();
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Gets or sets the type of the print.
        /// </summary>
        /// <value>The type of the print.</value>
        public new ZALNERO.Common.PrintWizard.PageElementType PrintType
        {
            // Returns the stored base value; the setter below never changes it.
            get { return base.PrintType; }
            set
            {
                // A null value does nothing.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case defaultType:
                            break;
                        case selectEarSide:
                            DisplayEarSideSelector(false);
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case border:
                            // Flips the border flag and then calls SetData.
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Rotation steps through 0, 90, 180 and 270; for example 270 + 90 =
                            // 360, which wraps back to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Prints the specified content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="controlRef">The control ref.</param>
        /// <param name="printMode">The print mode.</param>
        public void Print(Graphics content, ZALNERO.Common.PrintWizard.IControl controlRef, ZALNERO.Common.PrintWizard.PrintMode printMode)
        {
            // Only ModeDesign counts as design mode; every other mode prints the data.
            Print(content, controlRef, printMode == ZALNERO.Common.PrintWizard.PrintMode.ModeDesign);
        }

        public void Print(Graphics content, ZALNERO.Common.PrintWizard.IControl controlRef, bool designMode)
        {
            // When called off the control's thread, the same three arguments are passed back
            // through Invoke to this overload, and the drawing happens only in the else branch.
            if (this.InvokeRequired)
                this.Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
            else
            {
                // Enable Shapes Anti-aliasing                
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;

                // Truncate drops the fractional parts of the RectangleF bounds.
                Rectangle imageBounds = Rectangle.Truncate(controlRef.PrintBounds);
                // The bounds are passed by ref, so the drawing and the border below both use the
                // rectangle as Rotate leaves it.
                Shapes.Rotate(content, ref imageBounds, ElementSettings.Rotation);

                if (designMode)
                    PrintForDesignMode(content, imageBounds);
                else
                    Print(content, imageBounds);

                // The border is drawn last, on top of the content.
                if (ElementSettings.Border)
                    DrawBorder(content, imageBounds);
            }
        }

        #endregion

        #region Private methods

        private void ResizeGraph()
        {
            Size subGraphSize = this.Size;
            // Each sub-graph gets the full width and an equal share of the height, stacked from
            // the top. Example: a height of 300 with 2 sub-graphs gives 150 each, at tops 0 and
            // 150. An empty list leaves nothing to size.
            if (subGraphList.Count == 0)
                return;
            // Integer division leaves any remainder unused; for example, a height of 301 with 2
            // sub-graphs gives 150 each and a spare pixel at the bottom.
            subGraphSize.Height = this.Height / subGraphList.Count;

            int counter = 0;
            foreach (PrintUILatencySubGraph latencySubGraph in subGraphList)
            {
                latencySubGraph.Size = subGraphSize;
                latencySubGraph.Top = subGraphSize.Height * counter;
                counter++;
            }
        }

        /// <summary>
        /// Settings changed since the last build, for example through the selector dialogs, take
        /// effect here at print time.
        /// </summary>
        private void Print(Graphics content, Rectangle rect)
        {
            if (earSide != ElementSettings.EarSide || this.chartTestDataIndex != ElementSettings.Index)
                InitializeComponent();

            // Sub-graphs are resized only when the print rectangle's size differs from the current
            // size.
            if (rect.Size != this.Size)
            {
                this.Size = rect.Size;
                ResizeGraph();
            }

            PrintUILatencySubGraph subGraph;

            foreach (PrintUILatencySubGraph graph in subGraphList)
            {
                subGraph = graph;
                // Every sub-graph receives the same full rectangle, along with the Size and Top
                // that ResizeGraph gave it.
                subGraph.Draw(content, rect);
            }
        }

        /// <summary>
        /// Unlike PrintUIReflex, design mode here draws the real graphs.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Print(content, rect);
        }

        /// <summary>
        /// Appends to testDataList without clearing it. A null sequence leaves the list as it is.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    if (session.ModuleId == ModuleId.ReflexModule.ToGuid())
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        foreach (ITest test in session.Tests)
                        {
                            // One XmlDocument is reused; each Load replaces its content with the
                            // current test's bytes.
                            MemoryStream stream = new MemoryStream(test.Data);
                            xmlDoc.Load(stream);
                            XmlElement xmlElement = xmlDoc.DocumentElement;
                            // Keeps a test only if its TypeSettings node has a child named after
                            // TestType.ReflexLatency.
                            if (XmlHelper.SelectSingleNode(xmlElement, "Data/RecordedData/Settings/TypeSettings/" + TestType.ReflexLatency.ToString()) != null)
                            {
                                Populate(xmlElement, TestType.ReflexLatency);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null element adds nothing. Otherwise the new entry goes at the end, and that position
        /// is what ElementSettings.Index refers to.
        /// </summary>
        private void Populate(XmlElement dataElement, TestType type)
        {
            if (dataElement != null)
            {
                ReflexTestData reflexTestData = new ReflexTestData(type);
                reflexTestData.LoadFromXML(dataElement);
                testDataList.Add(reflexTestData);
            }
        }

        /// <summary>
        /// Runs whatever the disposing flag is: each sub-graph is disposed, its slot is set to
        /// null, and the list is emptied before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            for (int i = 0; i < subGraphList.Count; i++)
            {
                subGraphList[i].Dispose();
                subGraphList[i] = null;


            }
            subGraphList.Clear();
            base.Dispose(disposing);
        }
        #endregion

    }


    /// <summary>
    /// Shows the selected reflex test either as a matrix of graphs or as a table, depending on
    /// ElementSettings.ReflexPrintType.
    /// </summary>
    public class PrintUIReflex : PrintElementBase, ZALNERO.Common.PrintWizard.IPrintable
    {
        #region Fields
        /// <summary>
        /// Same action names as the latency element, plus SelectPrintType, which switches between
        /// matrix and table.
        /// </summary>
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "Reflex";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        private const string selectPrintType = "SelectPrintType";

        private List<ReflexTestData> testDataList;

        /// <summary>
        /// Both controls stay null until InitReflexPrintControl builds one for a valid index, and
        /// Print draws nothing for a null control.
        /// </summary>
        private PrintReflexMatrixControl printMatrixControl;
        private PrintReflexTableControl printTableControl;
        #endregion

        #region Constructors and SubClasses
        public PrintUIReflex()
        {
            PrintName = printElementName;
            PrintDisplayName = Resources.Reflex;

            SetPrintTypes =
                new ZALNERO.Common.PrintWizard.PageElementTypeCollection(new ZALNERO.Common.PrintWizard.PageElementType[]{
					new ZALNERO.Common.PrintWizard.PageElementType(defaultType,Resources.Reflex,true),
					new ZALNERO.Common.PrintWizard.PageElementType(selectEarSide,Resources.SelectEarSide,false),
					new ZALNERO.Common.PrintWizard.PageElementType(selectIndex,Resources.SelectIndex,false),
					new ZALNERO.Common.PrintWizard.PageElementType(selectPrintType,Resources.SelectType,false),
					new ZALNERO.Common.PrintWizard.PageElementType(border,Resources.ToggleBorder,false),
					new ZALNERO.Common.PrintWizard.PageElementType(rotateText,Resources.Rotate,false)
				});
            base.PrintType = GetPrintTypes[0];

            // New elements start in matrix view.
            ElementSettings.ReflexPrintType = ReflexPrintType.Matrix;

            testDataList = new List<ReflexTestData>();
        }

        public PrintUIReflex(IEnumerable<ISession> sessions)
            : this()
        {
            // The list is created again here, so the sessions are loaded into an empty list.
            testDataList = new List<ReflexTestData>();
            // InitDefualtPrintControl has an empty body, so no print control exists yet; controls
            // are built when PrintSettings is assigned.
            InitializeComponent();
            PopulateSessions(sessions);
        }

        private void PrintUIReflex_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Values of ReflexPrintType other than Matrix and Table build no control.
        /// </summary>
        private void InitReflexPrintControl()
        {
            switch (ElementSettings.ReflexPrintType)
            {
                case ReflexPrintType.Matrix:
                    InitPrintMatrixControl();
                    break;
                case ReflexPrintType.Table:
                    InitPrintTableControl();
                    break;
            }
        }

        private void InitPrintMatrixControl()
        {
            // Builds nothing unless Index lies in 1..Count; an empty list fails this check.
            if (testDataList.Count == 0 || ElementSettings.Index < 1 || ElementSettings.Index > testDataList.Count) return;

            // The control is added to Controls and set to fill before any data is checked.
            printMatrixControl = new PrintReflexMatrixControl();
            this.Controls.Add(printMatrixControl);
            printMatrixControl.Dock = DockStyle.Fill;

            // Index counts from 1, so Index 1 reads entry 0.
            ReflexMatrixData reflexMatrixData = testDataList[ElementSettings.Index - 1].GetReflexMatrixData(ElementSettings.EarSide);
            if (reflexMatrixData != null)
            {
                // An empty level or output list stops here, before InitMatrix runs.
                if (reflexMatrixData.GetColumnsLevelList().Count == 0) return;
                if (reflexMatrixData.GetRowsOutputList().Count == 0) return;
                if (reflexMatrixData.GetTestSettings() != null)
                {
                    // The settings are cast to StandardReflexSettings, and the advanced settings
                    // provide the display flags.
                    StandardReflexSettings reflexTestSettings = (StandardReflexSettings)reflexMatrixData.GetTestSettings();

                    printMatrixControl.DrawAsGraph = true;
                    printMatrixControl.DisplayPositive = reflexTestSettings.ReflexAdvancedSettings.DisplayPositive;
                    printMatrixControl.DisplayAs015 = reflexTestSettings.ReflexAdvancedSettings.DisplayAs_0_15;
                    printMatrixControl.ShowMeanNumberOnGraph = reflexTestSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                    // Pulsed mode is true only for the pulsed stimulus type.
                    printMatrixControl.IsPulsedReflexes = (reflexTestSettings.ReflexAdvancedSettings.ReflexStimulusType == ReflexStimulusType.pulsed);
                }

                // Called before the two HasDifferences flags are copied on the next lines.
                reflexMatrixData.CheckForDifferencesprobeToneFrequencyOrPressureLevel();
                printMatrixControl.HasDifferencesPressureLevel = reflexMatrixData.HasDifferencesPressureLevel;
                printMatrixControl.HasDifferencesprobeToneFrequency = reflexMatrixData.HasDifferencesprobeToneFrequency;

                printMatrixControl.EarSide = ElementSettings.EarSide;

                // The level, output and stimulus lists are set before InitMatrix sizes the matrix
                // from the row and column counts.
                printMatrixControl.SetLevelList(reflexMatrixData.GetColumnsLevelList());
                printMatrixControl.SetOutputList(reflexMatrixData.GetRowsOutputList());
                printMatrixControl.SetStimulusEnumList(reflexMatrixData.GetRowsStimulusList());
                printMatrixControl.InitMatrix(reflexMatrixData.GetNumberOfRows(), reflexMatrixData.GetNumberOfColumns());


                // Curves are loaded from the whole selected test, then refreshed.
                printMatrixControl.UpdateReflexCurves(testDataList[ElementSettings.Index - 1]);
                printMatrixControl.UpdateCurves();
            }




        }

        private void InitPrintTableControl()
        {




            // The same range check as the matrix path; no table control is created for an invalid
            // index.
            if (testDataList.Count == 0 || ElementSettings.Index < 1 || ElementSettings.Index > testDataList.Count) return;

            printTableControl = new PrintReflexTableControl();
            printTableControl.Dock = DockStyle.Fill;


            if (!testDataList.Any()) return;

            if (!testDataList.Any()) return;

            // Uses the selected ear side of the Index-1 entry.
            ReflexMatrixData reflexMatrixData = testDataList[ElementSettings.Index - 1].GetReflexMatrixData(ElementSettings.EarSide);
            if (reflexMatrixData != null)
            {
                // An empty level or output list ends the method before the control is added to
                // Controls.
                if (reflexMatrixData.GetColumnsLevelList().Count == 0) return;
                if (reflexMatrixData.GetRowsOutputList().Count == 0) return;
                reflexMatrixData.CheckForDifferencesprobeToneFrequencyOrPressureLevel();
                printTableControl.HasDifferencesPressureLevel = reflexMatrixData.HasDifferencesPressureLevel;
                printTableControl.HasDifferencesprobeToneFrequency = reflexMatrixData.HasDifferencesprobeToneFrequency;

            }
            // Reached both after the flags are copied and when the ear side has no matrix data.
            this.Controls.Add(printTableControl);
        }

        private void InitializeComponent()
        {
            InitDefualtPrintControl();
        }

        #endregion


        #region Overriden methods

        /// <summary>
        /// Setting this stores the string in the base class, calls GetData, and then builds the
        /// print control from ElementSettings, in that order.
        /// </summary>
        public new string PrintSettings
        {
            get { return base.PrintSettings; }
            set
            {
                base.PrintSettings = value;
                GetData();
                InitReflexPrintControl();
            }
        }

        /// <summary>
        /// Gets or sets the type of the print.
        /// </summary>
        /// <value>The type of the print.</value>
        public new ZALNERO.Common.PrintWizard.PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case defaultType:
                            break;
                        case selectEarSide:
                            // Passes true only when the table view is active; the latency element
                            // always passes false.
                            DisplayEarSideSelector(ElementSettings.ReflexPrintType == ReflexPrintType.Table);
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case selectPrintType:
                            // Calls the dialog defined in this class, which hides the base method.
                            DisplayPrintTypeSelector();
                            break;
                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Prints the specified content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="controlRef">The control ref.</param>
        /// <param name="printMode">The print mode.</param>
        public void Print(Graphics content, ZALNERO.Common.PrintWizard.IControl controlRef, ZALNERO.Common.PrintWizard.PrintMode printMode)
        {
            // Only ModeDesign is treated as design mode.
            Print(content, controlRef, printMode == ZALNERO.Common.PrintWizard.PrintMode.ModeDesign);
        }

        public void Print(Graphics content, ZALNERO.Common.PrintWizard.IControl controlRef, bool designMode)
        {
            // Re-enters this overload on the control's thread when needed.
            if (this.InvokeRequired)
                this.Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
            else
            {
                // Enable Shapes Anti-aliasing                
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;

                Rectangle imageBounds = Rectangle.Truncate(controlRef.PrintBounds);
                // Drawing and the border both use the bounds as left by the rotation.
                Shapes.Rotate(content, ref imageBounds, ElementSettings.Rotation);

                if (designMode)
                    PrintForDesignMode(content, imageBounds);
                else
                    Print(content, imageBounds);

                if (ElementSettings.Border)
                    DrawBorder(content, imageBounds);
            }
        }

        /// <summary>
        /// The selected test's data is loaded again on every print, not only when the control is
        /// built.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            switch (ElementSettings.ReflexPrintType)
            {
                case ReflexPrintType.Matrix:
                    // Nothing is drawn for an out-of-range index or a matrix control that was
                    // never built.
                    if (ElementSettings.Index < 1 || ElementSettings.Index > testDataList.Count || printMatrixControl == null) return;
                    // The element and the matrix control take the print rectangle's size, and the
                    // element moves to the rectangle's corner before drawing.
                    this.Size = new Size(rect.Width, rect.Height);
                    Rectangle displayRect = new Rectangle(rect.Location, this.Size);
                    Point pos = rect.Location;
                    this.Location = pos;
                    printMatrixControl.Size = new Size(rect.Width, rect.Height);
                    printMatrixControl.UpdateReflexCurves(testDataList[ElementSettings.Index - 1]);
                    printMatrixControl.UpdateCurves();
                    printMatrixControl.DrawMatrix(content, rect, pos);
                    break;
                case ReflexPrintType.Table:
                    // The same range check as the matrix case, written in positive form; the ear
                    // side and table data are set before sizing and drawing.
                    if (ElementSettings.Index > 0 && ElementSettings.Index <= testDataList.Count && printTableControl != null)
                    {
                        this.Size = new Size(rect.Width, rect.Height);

                        Point pos1 = rect.Location;
                        this.Location = pos1;
                        printTableControl.EarSide = ElementSettings.EarSide;
                        printTableControl.SetTableData(testDataList[ElementSettings.Index - 1]);
                        printTableControl.Size = new Size(rect.Width, rect.Height);
                        printTableControl.DrawTable(content, pos1);
                    }
                    break;
            }
        }

        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            // Design mode draws only the centered Reflex caption, with no test data.
            Shapes.DrawText(content, rect, Resources.Reflex, Fonts.Normal, HorizontalAlignment.Center, Color.Black, HotkeyPrefix.None);
        }

        private void InitDefualtPrintControl()
        {



        }

        /// <summary>
        /// Each matching session clears the list first, so with two reflex sessions only the tests
        /// of the later one remain.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    if (session.ModuleId == ModuleId.ReflexModule.ToGuid())
                    {
                        testDataList.Clear();
                        XmlDocument xmlDoc = new XmlDocument();
                        foreach (ITest test in session.Tests)
                        {
                            MemoryStream stream = new MemoryStream(test.Data);
                            xmlDoc.Load(stream);
                            XmlElement xmlElement = xmlDoc.DocumentElement;
                            // The wildcard matches the first child element of TypeSettings,
                            // whatever its name.
                            if (XmlHelper.SelectSingleNode(xmlElement, "Data/RecordedData/Settings/TypeSettings/" + "*") != null)
                            {
                                // The element's name is parsed as a TestType; Enum.Parse throws
                                // ArgumentException if the name is not a member.
                                TestType type = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(xmlElement, "Data/RecordedData/Settings/TypeSettings/" + "*").Name);


                                // Only ReflexIpsi and ReflexContrary tests are kept.
                                if (type == TestType.ReflexIpsi|| type == TestType.ReflexContrary)
                                {
                                    {
                                        Populate(xmlElement, type);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null element adds nothing; each new entry is appended, so its position is what Index
        /// refers to.
        /// </summary>
        private void Populate(XmlElement dataElement, TestType type)
        {
            if (dataElement != null)
            {
                ReflexTestData reflexTestData = new ReflexTestData(type);
                reflexTestData.LoadFromXML(dataElement);
                testDataList.Add(reflexTestData);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The matrix control is disposed and cleared only if one was built.
            if (printMatrixControl != null)
            {
                printMatrixControl.Dispose();
                printMatrixControl = null;
            }
            base.Dispose(disposing);
        }

        protected new void DisplayPrintTypeSelector()
        {
            // The dialog opens with the current print type already selected.
            ReflexPrintTypeSelector reflexPrintTypeSelector = new ReflexPrintTypeSelector
            {
                ReflexPrintType = ElementSettings.ReflexPrintType
            };
            // Only OK stores the choice and calls SetData; cancelling leaves the setting
            // unchanged.
            if (reflexPrintTypeSelector.ShowDialog(this) == DialogResult.OK)
            {
                ElementSettings.ReflexPrintType = reflexPrintTypeSelector.ReflexPrintType;
                SetData();
            }
        }
        #endregion
    }
}
