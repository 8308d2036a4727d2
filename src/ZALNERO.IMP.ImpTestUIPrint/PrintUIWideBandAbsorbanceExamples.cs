/*
 * Lays out seven example absorbance charts, one per WBAExampleCondition, as a single print element
 * on a page. The graphs are built and filled with reference data when the element is constructed;
 * the session constructor then reads the selected right-ear wideband tympanometry result to decide
 * whether the charts are printed at all. ResizeElements picks whichever of five grid shapes gives
 * the largest chart and places the graphs on every resize. At print time the element takes the
 * page rectangle's size, which lays the graphs out again, then draws the header text and asks each
 * graph to draw itself at its offset inside that rectangle.
 */
namespace ZALNERO.IMP.ImpTestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.IO;
    using SELDAVEX.Common.DatabaseInterface;
    using ZALNERO.Common.GeneralSuiteAndModuleInterface;
    using ZALNERO.Common.PrintWizard;
    using ZALNERO.Common.UI;
    using ZALNERO.Common.XmlTools;
    using ZALNERO.Titan.Suite.Impedance;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ZALNERO.Titan.Suite.Impedance.WBT;
    using ImpCommon;
    using ImpCommon.Properties;

    public partial class PrintUIWideBandAbsorbanceExamples : PrintElementBase, IPrintable
    {
        /// <summary>
        /// These names identify the PageElementType entries built in the constructor; the PrintType
        /// setter matches on them, so the constructor and the setter must use the same values.
        /// </summary>
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "WBA examples";
        private const string rotateText = "Rotate";
        /// <summary>
        /// Starts true and is changed only by PopulateSessions. When false, Print draws the header
        /// and skips all seven graphs.
        /// </summary>
        bool showExamples = true;

        /// <summary>
        /// The seven graphs are created in InitializeCharts and are never null after construction.
        /// ResizeElements and Print use them directly.
        /// </summary>
        private PrintUIWideBandExampleGraph graph1;
        private PrintUIWideBandExampleGraph graph2;
        private PrintUIWideBandExampleGraph graph3;
        private PrintUIWideBandExampleGraph graph4;
        private PrintUIWideBandExampleGraph graph5;
        private PrintUIWideBandExampleGraph graph6;
        private PrintUIWideBandExampleGraph graph7;

        public PrintUIWideBandAbsorbanceExamples()
        {
            // GetPrintTypes[0] is the "default" entry, so the element starts in the plain type,
            // which the PrintType setter ignores.
            this.PrintName = printElementName;
            this.PrintDisplayName = ImpCommon.Properties.Resources.WbaExamples;
            this.SetPrintTypes = new PageElementTypeCollection(new PageElementType[]
            {
                new PageElementType(defaultType, ImpCommon.Properties.Resources.StringTymp, true),
                new PageElementType(border, ImpCommon.Properties.Resources.ToggleBorder, false),
                new PageElementType(rotateText, ImpCommon.Properties.Resources.Rotate, false)
            });
            base.PrintType = this.GetPrintTypes[0];
            Dock = DockStyle.Fill;
            BackColor = Color.Transparent;
            // InitializeComponent has not run yet at this point, so labelTestName is still null
            // during the layout pass that InitializeCharts triggers. That is why ResizeElements
            // checks it.
            this.InitializeCharts();
        }

        /// <summary>
        /// Chaining to this() builds the graphs first. Sessions are read next, and only then is the
        /// header label created. The final ResizeElements call is the first layout that can reserve
        /// room for the label.
        /// </summary>
        public PrintUIWideBandAbsorbanceExamples(IEnumerable<ISession> sessions) : this()
        {
            this.PopulateSessions(sessions);
            InitializeComponent();
            this.Resize += new EventHandler(this.ResizeElements);
            this.ResizeElements(null, null);
        }

        /// <summary>
        /// Each graph takes its curve points and colour from the shared WBAExampleDataHolder
        /// instance for its own condition. The order of Controls.Add only sets z-order; the
        /// on-screen position comes from ResizeElements.
        /// </summary>
        private void InitializeCharts()
        {
            this.graph1 = new PrintUIWideBandExampleGraph();
            this.graph1.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.MiddleEarEffusion);
            this.graph1.Condition = WBAExampleCondition.MiddleEarEffusion;
            this.graph1.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.MiddleEarEffusion);

            this.graph2 = new PrintUIWideBandExampleGraph();
            this.graph2.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.NegativePressure);
            this.graph2.Condition = WBAExampleCondition.NegativePressure;
            this.graph2.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.NegativePressure);

            this.graph3 = new PrintUIWideBandExampleGraph();
            this.graph3.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.Otosclerosis);
            this.graph3.Condition = WBAExampleCondition.Otosclerosis;
            this.graph3.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.Otosclerosis);

            this.graph4 = new PrintUIWideBandExampleGraph();
            this.graph4.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.Perforation);
            this.graph4.Condition = WBAExampleCondition.Perforation;
            this.graph4.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.Perforation);

            this.graph5 = new PrintUIWideBandExampleGraph();
            this.graph5.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.OssicularDiscontinuity);
            this.graph5.Condition = WBAExampleCondition.OssicularDiscontinuity;
            this.graph5.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.OssicularDiscontinuity);

            this.graph6 = new PrintUIWideBandExampleGraph();
            this.graph6.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.LooseFit);
            this.graph6.Condition = WBAExampleCondition.LooseFit;
            this.graph6.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.LooseFit);

            this.graph7 = new PrintUIWideBandExampleGraph();
            this.graph7.Data = WBAExampleDataHolder.Instance().GetExampleData(WBAExampleCondition.Blocked);
            this.graph7.Condition = WBAExampleCondition.Blocked;
            this.graph7.Color = WBAExampleDataHolder.Instance().ExampleColor(WBAExampleCondition.Blocked);

            this.Controls.Add(this.graph1);
            this.Controls.Add(this.graph2);
            this.Controls.Add(this.graph3);
            this.Controls.Add(this.graph4);
            this.Controls.Add(this.graph5);
            this.Controls.Add(this.graph6);
            this.Controls.Add(this.graph7);
            this.ResizeElements(null, null);
        }

        /// <summary>
        /// Only sessions whose ModuleId matches the WBT module id are inspected. Within them, only
        /// tests whose XML contains a WideBandTympanometry settings node are used. Every such test
        /// overwrites showExamples, so the last matching test decides whether the examples print.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            foreach (ISession session in Isessions)
            {
                if (session.ModuleId == ModuleIdExtensions.ToGuid(ModuleId.WBT))
                {
                    XmlDocument testDoc = new XmlDocument();
                    foreach (ITest test in session.Tests)
                    {
                        MemoryStream readMyData = new MemoryStream(test.Data);
                        // One XmlDocument is reused for all tests. Load replaces its previous
                        // contents, so dataElement always refers to the current test's XML.
                        testDoc.Load(readMyData);
                        XmlElement dataElement = testDoc.DocumentElement;

                        if (XmlHelper.SelectSingleNode(dataElement, "Settings/TypeSettings/WideBandTympanometry") != null)
                        {
                            WideBandTympanometryTestData widebandtympTestData = new WideBandTympanometryTestData();
                            widebandtympTestData.LoadFromXML(dataElement);

                            // ElementSettings.Index is used as a 1-based position into the
                            // right-ear data lines. For example, Index 2 with three lines passes
                            // the count check and reads element [1]. If there are fewer lines than
                            // the index, showExamples keeps its previous value.
                            int i = ElementSettings.Index;

                            if ((widebandtympTestData.GetWideBandTestDataLine(EarSide.Right).Count) >= i)
                            {
                                WideBandTympTestDataMatrix dataMatrix = widebandtympTestData.GetWideBandTestDataLine(EarSide.Right)[i - 1];
                                showExamples = dataMatrix.HasWBALicense;
                            }
                        }
                    }
                }
            }
        }

        private void Populate(XmlElement dataElement)
        {
            if (dataElement != null)
            {
                WideBandAbsorbanceTestData wbaTestData = new WideBandAbsorbanceTestData();
                wbaTestData.LoadFromXML(dataElement);
            }
        }

        /// <summary>
        /// This runs on every resize and whenever the graphs are created. Everything below the
        /// header is treated as the usable height.
        /// </summary>
        private void ResizeElements(object sender, EventArgs e)
        {
            SuspendLayout();
            int height = Height;
            int labelTestTop = 0;

            if (this.labelTestName != null)
            {
                this.labelTestName.Text = Resources.ExampleDrafts;
                // The label is centred horizontally and kept at least 1 px from the left edge. Its
                // height plus the 3 px top margin becomes labelTestTop, the vertical offset added
                // to every graph position.
                this.labelTestName.Location = new Point(Math.Max((Width - this.labelTestName.Width) / 2, 1), 3);
                labelTestTop = this.labelTestName.Height + 3;
                height = Height - labelTestTop;
            }

            // The five candidates are the chart heights for 7x1, 4x2, 3x3, 2x4 and 1x7 grids. Each
            // is the smaller of the row height and (column width / 1.34 - 28); w = 1.34 * (s + 28)
            // in each branch inverts that formula. For example, with Width 700, height 200 and no
            // label: s1 = 46.6, s2 = min(100, 102.6) = 100, s3 = 66, s4 = 50, s5 = 28. The 4x2
            // grid wins with s = 100 and w = 171.
            double s1 = Math.Min(height, (Width / 7 / 1.34) - 28);
            double s2 = Math.Min(height / 2, (Width / 4 / 1.34) - 28);
            double s3 = Math.Min(height / 3, (Width / 3 / 1.34) - 28);
            double s4 = Math.Min(height / 4, (Width / 2 / 1.34) - 28);
            double s5 = Math.Min(height / 7, Width / 1.34 - 28);

            int s;
            int w;

            // The largest candidate is chosen. On a tie, the earlier test wins, which favours the
            // grid with fewer rows.
            if (s1 >= s2 && s1 >= s3 && s1 >= s4 && s1 >= s5)
            {
                s = (int)s1;
                w = (int)(1.34 * (s + 28));
                // In every branch the first column starts half of one column's spare width in from
                // the left, and graphs follow at spacing w. Rows are stacked s apart below a top
                // margin of half the spare row height, measured against the full Height.
                this.graph1.Location = new Point((Width / 7 - w) / 2, (Height - s) / 2 + labelTestTop);
                this.graph2.Location = new Point((Width / 7 - w) / 2 + w, (Height - s) / 2 + labelTestTop);
                this.graph3.Location = new Point((Width / 7 - w) / 2 + (2 * w), (Height - s) / 2 + labelTestTop);
                this.graph4.Location = new Point((Width / 7 - w) / 2 + (3 * w), (Height - s) / 2 + labelTestTop);
                this.graph5.Location = new Point((Width / 7 - w) / 2 + (4 * w), (Height - s) / 2 + labelTestTop);
                this.graph6.Location = new Point((Width / 7 - w) / 2 + (5 * w), (Height - s) / 2 + labelTestTop);
                this.graph7.Location = new Point((Width / 7 - w) / 2 + (6 * w), (Height - s) / 2 + labelTestTop);
            }
            else if (s2 >= s3 && s2 >= s4 && s2 >= s5)
            {
                s = (int)s2;
                w = (int)(1.34 * (s + 28));
                this.graph1.Location = new Point((Width / 4 - w) / 2, (Height / 2 - s) / 2 + labelTestTop);
                this.graph2.Location = new Point((Width / 4 - w) / 2 + w, (Height / 2 - s) / 2 + labelTestTop);
                this.graph3.Location = new Point((Width / 4 - w) / 2 + (2 * w), (Height / 2 - s) / 2 + labelTestTop);
                this.graph4.Location = new Point((Width / 4 - w) / 2 + (3 * w), (Height / 2 - s) / 2 + labelTestTop);
                // The second row holds three graphs and is shifted right by half a cell so it sits
                // centred under the four above.
                this.graph5.Location = new Point((Width / 4 - w) / 2 + (w) / 2, (Height / 2 - s) / 2 + s + labelTestTop);
                this.graph6.Location = new Point((int)((Width / 4 - w) / 2 + 1.5 * w), (Height / 2 - s) / 2 + s + labelTestTop);
                this.graph7.Location = new Point((int)((Width / 4 - w) / 2 + 2.5 * w), (Height / 2 - s) / 2 + s + labelTestTop);
            }
            else if (s3 >= s4 && s3 >= s5)
            {
                s = (int)s3;
                w = (int)(1.34 * (s + 28));
                this.graph1.Location = new Point((Width / 3 - w) / 2, (Height / 3 - s) / 2 + labelTestTop);
                this.graph2.Location = new Point((Width / 3 - w) / 2 + w, (Height / 3 - s) / 2 + labelTestTop);
                this.graph3.Location = new Point((Width / 3 - w) / 2 + (2 * w), (Height / 3 - s) / 2 + labelTestTop);
                // Rows two and three hold two graphs each, shifted by half a cell to sit centred
                // under the three-graph top row.
                this.graph4.Location = new Point((Width / 3 - w) / 2 + (w) / 2, (Height / 3 - s) / 2 + s + labelTestTop);
                this.graph5.Location = new Point((int)((Width / 3 - w) / 2 + 1.5 * w), (Height / 3 - s) / 2 + s + labelTestTop);
                this.graph6.Location = new Point((Width / 3 - w) / 2 + (w) / 2, (Height / 3 - s) / 2 + 2 * s + labelTestTop);
                this.graph7.Location = new Point((int)((Width / 3 - w) / 2 + 1.5 * w), (Height / 3 - s) / 2 + 2 * s + labelTestTop);
            }
            else if (s4 >= s5)
            {
                s = (int)s4;
                w = (int)(1.34 * (s + 28));
                this.graph1.Location = new Point((Width / 2 - w) / 2, (Height / 4 - s) / 2 + labelTestTop);
                this.graph2.Location = new Point((Width / 2 - w) / 2 + w, (Height / 4 - s) / 2 + labelTestTop);
                this.graph3.Location = new Point((Width / 2 - w) / 2, (Height / 4 - s) / 2 + s + labelTestTop);
                this.graph4.Location = new Point((Width / 2 - w) / 2 + w, (Height / 4 - s) / 2 + s + labelTestTop);
                this.graph5.Location = new Point((Width / 2 - w) / 2, (Height / 4 - s) / 2 + 2 * s + labelTestTop);
                this.graph6.Location = new Point((Width / 2 - w) / 2 + w, (Height / 4 - s) / 2 + 2 * s + labelTestTop);
                // The seventh graph goes alone in a fourth row, shifted half a cell so it lies
                // between the two columns.
                this.graph7.Location = new Point((Width / 2 - w) / 2 + (w) / 2, (Height / 4 - s) / 2 + 3 * s + labelTestTop);
            }
            else
            {
                s = (int)s5;
                w = (int)(1.34 * (s + 28));
                this.graph1.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + labelTestTop);
                this.graph2.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + s + labelTestTop);
                this.graph3.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + 2 * s + labelTestTop);
                this.graph4.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + 3 * s + labelTestTop);
                this.graph5.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + 4 * s + labelTestTop);
                this.graph6.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + 5 * s + labelTestTop);
                this.graph7.Location = new Point((Width - w) / 2, (Height / 7 - s) / 2 + 6 * s + labelTestTop);
            }

            // Sizes are applied after all positions. Each graph's own resize handler then derives
            // its chart height from w.
            this.graph1.Size = new Size(w, s);
            this.graph2.Size = new Size(w, s);
            this.graph3.Size = new Size(w, s);
            this.graph4.Size = new Size(w, s);
            this.graph5.Size = new Size(w, s);
            this.graph6.Size = new Size(w, s);
            this.graph7.Size = new Size(w, s);

            ResumeLayout();
        }

        /// <summary>
        /// Setting Size to the target rectangle raises Resize when the size changes, so the graphs
        /// are laid out again for the page before anything is drawn.
        /// </summary>
        private void Print(Graphics content, Rectangle rect)
        {
            this.Size = new Size(rect.Width, rect.Height);

            if (this.graph1 == null)
            {
                // The graphs are rebuilt only if they are missing. The normal constructors always
                // create them.
                this.InitializeCharts();
            }

            // Draw the header strings
            if (labelTestName != null)
            {
                Point labelLocation = labelTestName.Location;
                // The label's location is relative to this control, so it is shifted by the
                // rectangle's origin to land in page coordinates.
                labelLocation.Offset(rect.Location);

                labelTestName.ForeColor = Color.Black;
                Shapes.DrawText(content, new Rectangle(labelLocation, labelTestName.Size), labelTestName.Text, labelTestName.Font, labelTestName.TextAlign, labelTestName.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
            }

            // Without the licence flag found in PopulateSessions, only the header is printed.
            if (!showExamples)
            {
                return;
            }

            // Any exception from a graph is swallowed. A failure in one graph skips all the graphs
            // after it, but the header has already been drawn.
            try
            {
                // print each of the examples 
                this.graph1.Print(content, rect);
                this.graph2.Print(content, rect);
                this.graph3.Print(content, rect);
                this.graph4.Print(content, rect);
                this.graph5.Print(content, rect);
                this.graph6.Print(content, rect);
                this.graph7.Print(content, rect);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The setter treats the chosen type as a command and does not store it, so the getter
        /// keeps returning base.PrintType. Border flips the border flag on each selection. Rotate
        /// steps through 0, 90, 180 and 270 and wraps back to 0. Any other name, including
        /// "default", changes nothing. Both commands call SetData after changing the settings.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case PrintUIWideBandAbsorbanceExamples.border:
                            this.ElementSettings.Border = !this.ElementSettings.Border;
                            this.SetData();
                            break;

                        case rotateText:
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

        #region PrintElementBase

        /// <summary>
        /// Design mode is reduced to a flag. The printed output is the same in both modes.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, PrintMode printMode)
        {
            this.Print(content, controlRef, printMode == PrintMode.Design);
        }

        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Drawing touches the control and its child controls, so a call from another thread is
            // re-dispatched through Invoke onto the control's thread with the same arguments.
            if (this.InvokeRequired)
            {
                this.Invoke(new PrintElementBase.PrintDelegate(Print), new object[] { content, controlRef, designMode });
            }
            else
            {
                content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                content.SmoothingMode = SmoothingMode.AntiAlias;

                Rectangle printBounds = Rectangle.Truncate(controlRef.PrintBounds);
                // Shapes.Rotate receives printBounds by ref and may replace it. Everything drawn
                // afterwards, including the border, uses the rotated bounds.
                Shapes.Rotate(content, ref printBounds, this.ElementSettings.Rotation);

                if (designMode)
                {
                    this.Print(content, printBounds);
                }
                else
                {
                    this.Print(content, printBounds);
                }

                // The border is drawn last, so it appears above the charts and the header.
                if (this.ElementSettings.Border)
                {
                    PrintElementBase.DrawBorder(content, printBounds);
                }
            }
        }

        #endregion PrintElementBase

        /// <summary>
        /// Designer-wired resize handler. It runs the same layout as the handler that the session
        /// constructor adds.
        /// </summary>
        private void PrintUIWideBandAbsorbanceExamples_Resize(object sender, EventArgs e)
        {
            ResizeElements(sender, e);
        }
    }
}
