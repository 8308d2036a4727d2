/*
 * Builds a printable reflex decay chart from the impedance sessions passed to it and draws it onto
 * a print or design-mode graphics context. The constructor with sessions parses each reflex decay
 * test into testDataList, then InitializeComponent builds one PrintUIDecaySubGraph per stimulus
 * level for the test and ear chosen in ElementSettings, stacking them vertically. If the chosen
 * index is out of range it builds two placeholder subgraphs instead. When printing, the bounds are
 * rotated and the subgraphs are rebuilt if the ear side or index changed since the last build.
 * After that each subgraph draws itself, and an optional border is drawn last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// A user interface for printing a Reflex decay test
    /// </summary>
    public class PrintUIDecay : PrintElementBase, IPrintable, IDisposable
    {
        #region DefaultElementProperties

        // elements for the popup
        private const string defaultType = "default";

        private const string printElementName = "Decay";

        /// <summary>
        /// Names of the popup entries; the PrintType setter matches on these to decide which action
        /// to run.
        /// </summary>
        private const string border = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";

        #endregion

        #region private attributes

        /// <summary>
        /// Reflex decay tests in the order PopulateSessions found them: sessions first, then tests
        /// within each session. ElementSettings.Index selects from this list as a 1-based position.
        /// </summary>
        private List<ReflexTestData> testDataList;
        private ReflexTestData testData;

        private List<PrintUIDecaySubGraph> subGraphList;

        /// <summary>
        /// The ear side and index the current subgraphs were built from; private Print compares
        /// them with ElementSettings to detect a changed selection.
        /// </summary>
        private EarSide earSide;
        private int chartTestDataIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for PrintUIDecay
        /// </summary>
        public PrintUIDecay()
            : base()
        {
            // set the properties of the print element
            PrintName = printElementName;
            // Registers the popup entries; only the default entry is created with true, the others
            // with false.
            PrintDisplayName = ImpCommon.Properties.Resources.StringDecay;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(
                    PrintUIDecay.defaultType,
                    ImpCommon.Properties.Resources.Reflex,
                    true),
                new PageElementType(
                    PrintUIDecay.selectEarSide,
                    ImpCommon.Properties.Resources.SelectEarSide,
                    false),
                new PageElementType(
                    PrintUIDecay.selectIndex,
                    ImpCommon.Properties.Resources.SelectIndex,
                    false),
                new PageElementType(
                    PrintUIDecay.border,
                    ImpCommon.Properties.Resources.ToggleBorder,
                    false),
                new PageElementType(
                    PrintUIDecay.rotateText,
                    ImpCommon.Properties.Resources.Rotate,
                    false)
                );
            // default to displaying the first PrintType
            base.PrintType = this.GetPrintTypes[0];

            // Both lists are created here so that PopulateSessions and InitializeComponent can
            // rely on them being non-null.
            subGraphList = new List<PrintUIDecaySubGraph>();
            testDataList = new List<ReflexTestData>();
        }

        public PrintUIDecay(IEnumerable<ISession> sessions)
            : this()
        {
            // Sessions must be loaded before InitializeComponent, because it checks the index
            // against testDataList.Count.
            this.PopulateSessions(sessions);

            this.InitializeComponent();
        }

        #endregion Constructors

        /// <summary>
        /// Rebuilds every subgraph from the current ElementSettings. For example, with 3 loaded
        /// tests and Index 2 it uses testDataList[1] and adds one subgraph per row of the ear's
        /// matrix data. Index 0 or 4 instead adds a placeholder with duration 10 and a tone
        /// placeholder with duration 30.
        /// </summary>
        private void InitializeComponent()
        {
            subGraphList.Clear();
            earSide = this.ElementSettings.EarSide;
            chartTestDataIndex = ElementSettings.Index;

            if (ElementSettings.Index < 1 || ElementSettings.Index > testDataList.Count)
            {
                // create dummies (test not available)
                ReflexDecayTestDataLine groundLine = new ReflexDecayTestDataLine();
                groundLine.earSide = ElementSettings.EarSide;
                PrintUIDecaySubGraph subGraph = new PrintUIDecaySubGraph(groundLine, 10, true, false);
                subGraphList.Add(subGraph);

                ReflexDecayTestDataLine toneLine = new ReflexDecayTestDataLine();
                toneLine.earSide = ElementSettings.EarSide;
                toneLine.Output = Output.Tone;
                subGraph = new PrintUIDecaySubGraph(toneLine, 30, true, false);
                subGraphList.Add(subGraph);
            }
            else
            {
                testData = testDataList[chartTestDataIndex - 1];
                var matrixData = testData.GetReflexMatrixData(ElementSettings.EarSide);
                List<List<XYPointList>> matrixDataList = matrixData.GetMatrixDataList(ElementSettings.EarSide, true);
                var matrixSettings = (ReflexDecaySettings) matrixData.GetTestSettings();
                if (matrixDataList != null)
                {
                    for (int level = 0; level < matrixDataList.Count; level++)
                    {
                        ReflexDecayTestDataLine decayLine = (ReflexDecayTestDataLine)matrixData.GetTestData(level, 0).GetLastDataLine();
                        if (decayLine == null)
                        {
                            decayLine = new ReflexDecayTestDataLine();
                            decayLine.earSide = ElementSettings.EarSide;
                        }
                        else if (decayLine.ResultData != null && decayLine.ResultData.DataList.Count == 0)
                        {
                            decayLine.earSide = ElementSettings.EarSide;
                        }

                        var settings = (ReflexDecaySettings)testData.ReflexMatrixDataRight.GetTestSettings();
                        PrintUIDecaySubGraph subGraph = new PrintUIDecaySubGraph(
                            decayLine, settings.TestDuration, matrixSettings.DisplayPositive, matrixSettings.DisplayAs_0_15);
                        subGraphList.Add(subGraph);
                    }
                }
            }

            ResizeGraph();
            this.Invalidate(true);
        }

        //
        // elements for the popup page
        // propertyies
        //
        public new PageElementType PrintType
        {
            get { return base.PrintType; }

            set
            {
                // Each selection acts as a command rather than being stored. Border and Rotate
                // change ElementSettings and call SetData; the selector entries open dialogs.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case (PrintUIDecay.defaultType):
                            break;
                        case (PrintUIDecay.selectEarSide):
                            this.DisplayEarSideSelector(false);
                            break;
                        case (PrintUIDecay.selectIndex):
                            this.DisplayIndexSelector();
                            break;
                        case (PrintUIDecay.border):
                            this.ElementSettings.Border = !this.ElementSettings.Border;
                            this.SetData();
                            break;
                        case (PrintUIDecay.rotateText):
                            // Rotation steps through 0, 90, 180 and 270 degrees; adding 90 to 270
                            // gives 360, which wraps back to 0.
                            this.ElementSettings.Rotation += 90;
                            if (this.ElementSettings.Rotation >= 360)
                            {
                                this.ElementSettings.Rotation = 0;
                            }
                            this.SetData();
                            break;
                    }
                }
            }
        }

        #region Public methods

        /// <summary>
        /// Public method for printing, forwards the call to the design mode overload
        /// </summary>
        /// <param name="content">The graphics object</param>
        /// <param name="controlRef">Printing control</param>
		public void Print(Graphics content, IControl controlRef, PrintMode printMode)
        {
            // Only PrintMode.Design selects the design-mode path; every other mode prints
            // normally.
            this.Print(content, controlRef, (printMode == PrintMode.Design));
        }

        /// <summary>
        /// Prints the element, either in design mode or normally.
        /// </summary>
        /// <param name="content">Drawing context</param>
        /// <param name="controlRef">Controlling instance</param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Child controls belong to the UI thread, so a call from another thread is re-sent
            // through Invoke with the same arguments and returns without drawing a second time.
            if (InvokeRequired)
            {
                this.Invoke(new PrintDelegate(Print), content, controlRef, designMode);
                return;
            }
            
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle printingBounds = Rectangle.Truncate(controlRef.PrintBounds);
            // The rectangle is passed by ref, so the bounds used by the drawing and border calls
            // below are the ones Shapes.Rotate leaves after rotating the context.
            ZALNERO.Common.UI.Shapes.Rotate(content, ref printingBounds, ElementSettings.Rotation);

            if (designMode)
            {
                PrintForDesignMode(content, printingBounds);
            }
            else
            {
                Print(content, printingBounds);
            }

            // The border is drawn after the content so that it stays on top of the chart.
            if (ElementSettings.Border)
            {
                DrawBorder(content, printingBounds);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Splits the control's height evenly between the subgraphs and stacks them from the top.
        /// Each subgraph keeps the full width. For example, a height of 301 with 3 subgraphs gives
        /// each 100 pixels at tops 0, 100 and 200, and the leftover pixel stays empty. Math.Max
        /// prevents division by zero when the list is empty.
        /// </summary>
        private void ResizeGraph()
        {
            Size subGraphSize = this.Size;
            subGraphSize.Height = this.Height / Math.Max(1, this.subGraphList.Count);

            int index = 0;
            foreach (PrintUIDecaySubGraph graph in this.subGraphList)
            {
                graph.Size = subGraphSize;
                graph.Top = subGraphSize.Height * index;
                ++index;
            }
        }

        /// <summary>
        /// Draws the complete chart
        /// </summary>
        /// <param name="content">Graphics container</param>
        /// <param name="rect">Rectangle object </param>
        private void Print(Graphics content, Rectangle rect)
        {
            // A changed ear side or index from the popup selectors takes effect here, at the next
            // print, by rebuilding the subgraphs.
            if (earSide != ElementSettings.EarSide || ElementSettings.Index != chartTestDataIndex)
            {
                InitializeComponent();
            }

            // resize the chart, if the rendering pane has been enlarged
            if (rect.Size != this.Size)
            {
                this.Size = rect.Size;
                this.ResizeGraph();
            }

            foreach (PrintUIDecaySubGraph graph in this.subGraphList)
            {
                // The full rectangle is passed so each subgraph can add its own offset within this
                // control to the rectangle's position.
                graph.Draw(content, rect);
            }

            return;
        }

        /// <summary>
        /// Prints the element for display in design mode.
        /// </summary>
        /// <param name="content">Graphics Context</param>
        /// <param name="rect">Drawing rectangle</param>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Print(content, rect);
        }

        #endregion

        /// <summary>
        /// Keeps only sessions whose ModuleId equals the impedance module GUID. Within those, it
        /// keeps only tests whose XML has a ReflexDecay type-settings node. A null sessions
        /// argument leaves testDataList empty.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                foreach (ISession session in Isessions)
                {
                    // Use only impedance sessions
                    if (session.ModuleId == ModuleId.Impedance.ToGuid())
                    {
                        // One XmlDocument is reused for all tests in a session; each Load replaces
                        // the previous test's content.
                        XmlDocument xmlRet = new XmlDocument();
                        foreach (ITest test in session.Tests)
                        {
                            MemoryStream memStream = new MemoryStream(test.Data);
                            xmlRet.Load(memStream);
                            XmlElement elementData = xmlRet.DocumentElement;

                            // Select test types
                            if (XmlHelper.SelectSingleNode(elementData, "Data/RecordedData/Settings/TypeSettings/ReflexDecay") != null)
                                this.Populate(elementData, TestType.ReflexDecay);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null element adds nothing, so the positions in testDataList stay aligned with the
        /// tests that actually loaded.
        /// </summary>
        private void Populate(XmlElement dataElement, TestType type)
        {
            if (dataElement != null)
            {
                ReflexTestData testData = new ReflexTestData(type);
                testData.LoadFromXML(dataElement);
                this.testDataList.Add(testData);
            }
        }

        private void DisposeAllGUIElements()
        {
            // Each subgraph is disposed and its slot nulled before the list is cleared.
            for (int i=0; i<subGraphList.Count; ++i)
            {
                subGraphList[i].Dispose();
                subGraphList[i] = null;
            }
            subGraphList.Clear();
        }
    }
}
