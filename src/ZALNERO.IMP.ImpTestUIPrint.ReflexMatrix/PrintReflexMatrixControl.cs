/*
 * Lays out and prints a grid of small reflex charts, one row per stimulus and one column per
 * level, with stimulus names down the left, levels along the bottom and a title on top. Set-up has
 * a fixed order: SetOutputList, then SetStimulusEnumList, which reads the output list while
 * building row labels; SetLevelList; the flags IsPulsedReflexes, DisplayPositive, DisplayAs015 and
 * ShowMeanNumberOnGraph; and then InitMatrix, which builds a chart and a label for every cell from
 * those values. UpdateReflexCurves fills the per-cell curves, axes and detected-reflex modes from
 * test data. DrawMatrix then sizes every cell and paints the grid straight onto a supplied
 * Graphics. Dispose releases the matrices.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.IMP.Exstensions;
using ImpTestUI.ReflexMatrixControl;
using ZALNERO.IMP.ImpTestUIPrint.ReflexTable;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ReflexTestData = ZALNERO.Titan.Suite.Impedance.ImpTestData.ReflexTestData;
using ReflexTestDataLine = ZALNERO.Titan.Suite.Impedance.ReflexTestDataLine;
using ImpTestDataList = ZALNERO.Titan.Suite.Impedance.ImpTestData.ListExtension;
using ImpSettingsData = ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using Label = ZALNERO.Common.UI.Label;
using TextBox = ZALNERO.Common.UI.TextBox;
using XYPoint = ZALNERO.Common.GeneralSuiteAndModuleInterface.XYPoint;
using EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide;
using System.Drawing.Text;
#endregion

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix
{
    using Properties = global::ImpCommon.Properties;

    /// <summary>
    /// Renders the grid straight onto a Graphics object. No child controls are hosted, so what the
    /// user sees comes only from DrawMatrix.
    /// </summary>
    public class PrintReflexMatrixControl : PrintReflexControl
    {
        /// <summary>
        /// Background each chart gets in InitGraph. UpdateReflexCurves replaces it with passColor
        /// on cells where a reflex was detected.
        /// </summary>
        private readonly Color graphColor = Color.White;
        /// <summary>
        /// Background for cells whose detected mode is ReflexLabalMode.Reflex. It is assigned in
        /// the constructor.
        /// </summary>
        private readonly Color passColor;
        /// <summary>
        /// Holds one chart per cell. It is null until InitMatrix runs and is set back to null by
        /// DisposeAllGUIElements. DrawMatrix and UpdateCurves return early while it is null.
        /// </summary>
        private GraphMatrix graphMatrix;
        /// <summary>
        /// Exists only if ShowMeanNumberOnGraph was true when InitMatrix ran. Later code reaches it
        /// with null checks.
        /// </summary>
        private TextCurveMatrix textCurveMatrix;
        /// <summary>
        /// Per-cell labels that DrawMatrix paints in place of the charts when DrawAsGraph is false.
        /// Their mode comes from the detected-reflex matrix.
        /// </summary>
        private LabelMatrix labelMatrix;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Read in InitGraph to choose the x-axis range (0–3000 instead of 0–1500) and the stimulus
        /// curve type. Set it before InitMatrix so the cells pick it up.
        /// </summary>
        public bool IsPulsedReflexes { get; set; }

        /// <summary>
        /// Reused on every DrawMatrix call for the bottom-left corner cell, below the stimulus
        /// column and to the left of the level labels.
        /// </summary>
        private readonly Label lastCornerLabel = new Label();
        /// <summary>
        /// One label per entry of levelList, rebuilt by SetLevelList. DrawMatrix draws them under
        /// the columns, and InitLabel copies their text into the cell labels.
        /// </summary>
        private readonly List<Label> levelLabelList = new List<Label>();
        private List<int> levelList = new List<int>();
        /// <summary>
        /// Parallel to stimulusEnumList by index: entry c gives the output of stimulus c. It must
        /// be set before SetStimulusEnumList, which reads its Count.
        /// </summary>
        private List<Output> outputList;
        /// <summary>
        /// The reflex line curve of each cell, kept so UpdateReflexCurves can reach a cell's curve
        /// by row and column.
        /// </summary>
        private CurveMatrix reflexMatrix;
        /// <summary>
        /// One label per stimulus row. DrawMatrix sets its text from one of the two format lists
        /// below, depending on cell height.
        /// </summary>
        private readonly List<Label> stimulusLabelList = new List<Label>();
        /// <summary>
        /// Full-length row texts (stimulus plus Ipsi or Contra resource text), used when cells are
        /// at least 400 px high.
        /// </summary>
        private readonly List<string> stimulusLabelListNormalFormat = new List<string>();
        /// <summary>
        /// Compact row texts built with the small-format output text, used when cells are under 400
        /// px high.
        /// </summary>
        private readonly List<string> stimulusLabelListSmallFormat = new List<string>();

        private List<Stimulus> stimulusEnumList = new List<Stimulus>();
        /// <summary>
        /// The stimulus line curve of each cell, drawn on the same axes as the reflex curve.
        /// </summary>
        private CurveMatrix stimulusMatrix;
        /// <summary>
        /// When true, DrawMatrix renders each cell's chart. When false, it paints each cell's label
        /// into a bitmap instead.
        /// </summary>
        public bool DrawAsGraph { get; set; } = true;

        /// <summary>
        /// Chooses the y-axis orientation in InitGraph and ChangeGraphDisplayMode.
        /// UpdateReflexCurves also passes it to GetMatrixDataList.
        /// </summary>
        public bool DisplayPositive { get; set; } = true;

        public PrintReflexMatrixControl()
        {
            InitializeComponent();

            // Double-buffered user painting, so all drawing goes through the control's own paint
            // code.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            passColor = Color.FromArgb(192, 235, 192);
        }

        /// <summary>
        /// Selects the narrower y range: 0.15 instead of 0.25 at 220 Hz, and 0.30 instead of 0.50
        /// for other probe tones.
        /// </summary>
        public bool DisplayAs015 { get; set; }
        /// <summary>
        /// Must already be true when InitMatrix runs, since the mean-text curves are created only
        /// then.
        /// </summary>
        public bool ShowMeanNumberOnGraph { get; set; }

        /// <summary>
        /// Negative sizes are ignored and leave the previous matrices in place. A size of zero
        /// builds empty matrices, which DrawMatrix then skips.
        /// </summary>
        public void InitMatrix(int row, int column)
        {
            if (0 <= row && 0 <= column)
            {
                // All four matrices share the same dimensions, so one row and column index
                // addresses the chart, label and curves of the same cell.
                graphMatrix = new GraphMatrix(row, column);
                labelMatrix = new LabelMatrix(row, column);
                reflexMatrix = new CurveMatrix(row, column);
                stimulusMatrix = new CurveMatrix(row, column);
                if (ShowMeanNumberOnGraph)
                {
                    textCurveMatrix = new TextCurveMatrix(row, column);
                }
                // Runs after the curve matrices exist, because InitGraph registers curves in them.
                // InitNumberLabelControl reads levelLabelList, so SetLevelList should come first.
                InitGraphControl();
                InitNumberLabelControl();
            }
        }

        /// <summary>
        /// Calls InitGraph for every cell in row-major order. It expects graphMatrix to have been
        /// created by InitMatrix.
        /// </summary>
        public void InitGraphControl()
        {
            for (var ro = 0; ro < graphMatrix.GetNumberOfRows(); ro++)
            {
                for (var co = 0; co < graphMatrix.GetNumberOfColumns(); co++)
                {
                    InitGraph(ro, co);
                }
            }
        }


        /// <summary>
        /// Loops over graphMatrix's dimensions to set up labelMatrix. This works because InitMatrix
        /// gives both matrices the same size.
        /// </summary>
        public void InitNumberLabelControl()
        {
            for (var ro = 0; ro < graphMatrix.GetNumberOfRows(); ro++)
            {
                for (var co = 0; co < graphMatrix.GetNumberOfColumns(); co++)
                {
                    InitLabel(ro, co);
                }
            }
        }

        /// <summary>
        /// Paints title, cells, grid lines and axis labels into dc inside rect, offset by location.
        /// Any of the early returns leaves dc untouched.
        /// </summary>
        public void DrawMatrix(Graphics dc, Rectangle rect, Point location)
        {
            if (IsDisposed) return;
            var locX = location.X;
            // Reserves 18 px at the top for the title, which is drawn at location.Y + 2 with a
            // height of 15.
            var locY = location.Y + 18;
            // The control takes the target rectangle's size, so the layout calculation below works
            // in print coordinates.
            Size = new Size(rect.Size.Width, rect.Height);
            Controls.Clear();
            // The title is built before the empty checks but is drawn only at the end.
            var title = GetReflexControlTitle();

            if (graphMatrix == null)
                return;

            if (graphMatrix.GetNumberOfColumns() == 0 || graphMatrix.GetNumberOfRows() == 0)
                return;

            // Measures the first level label, so at least one level must have been set through
            // SetLevelList.
            var numberLabelSize = TextRenderer.MeasureText(levelLabelList[0].Text, levelLabelList[0].Font);
            int levelLabelHight;
            // The level row is 5% of the height unless that is not larger than text height + 9.
            // Example: height 600 gives 30, which beats a 15 px text's 24. Height 300 gives 15, so
            // 15 + 10 = 25 is used.
            if (Size.Height * 5 / 100 > numberLabelSize.Height + 9)
                levelLabelHight = Size.Height * 5 / 100;
            else
                levelLabelHight = numberLabelSize.Height + 10;


            // The stimulus column is the level row height plus 20, with a floor of 50. Example: a
            // 30 px level row gives 50; a 40 px row gives 60.
            var stimulusLabelWidth = levelLabelHight + 20;

            if (stimulusLabelWidth < 50)
                stimulusLabelWidth = 50;
            
            // The last argument reserves 20 px for the title when cell sizes are computed.
            CalculateGraphWidhHeight(stimulusLabelWidth, levelLabelHight, out var graphWidh, out var graphHeight,
                20);
            // Cells under 5 px in either direction are not drawn at all, title included.
            if (graphHeight < 5 || graphWidh < 5)
                return;

            // draw all labels 
            var isBigEnouhGraph = (numberLabelSize.Height) * 10 < graphHeight;

            // Centres the grid horizontally. Example: width 800, stimulus column 50 and 3 columns
            // of 240 give (800 − 770) / 2 = 15.
            var margin = (rect.Width - (stimulusLabelWidth + graphWidh * graphMatrix.GetNumberOfColumns())) / 2;
            locX += margin;

            // The first cell starts just right of the stimulus column and 2 px below the grid top.
            // Each cell is shrunk by 2 px to leave room for the grid lines.
            var graphLocation = new Point(locX + stimulusLabelWidth, locY + 2);
            for (var ro = 0; ro < graphMatrix.GetNumberOfRows(); ro++)
            {
                for (var co = 0; co < graphMatrix.GetNumberOfColumns(); co++)
                {
                    graphMatrix.GetGraphControl(ro, co).Location = graphLocation;
                    graphMatrix.GetGraphControl(ro, co).Size = new Size(graphWidh - 2, graphHeight - 2);
                    // Axes and their labels appear only when a cell is more than ten text heights
                    // tall.
                    graphMatrix.GetGraphControl(ro, co).ShowCoordinateSystems = isBigEnouhGraph;
                    if (DrawAsGraph)
                    {
                        var graph = graphMatrix.GetGraphControl(ro, co);
                        // Refresh, then RenderForPrint draws the chart into dc at the cell's own
                        // rectangle.
                        graphMatrix.GetGraphControl(ro, co).Refresh();
                        graph.RenderForPrint(dc,
                            new Rectangle(graph.Location.X, graph.Location.Y, graph.Size.Width, graph.Size.Height));
                    }
                    else
                    {
                        // Label mode: the label is rendered to an offscreen bitmap of the cell
                        // size, and the bitmap is copied into dc at the same position.
                        var reflexLabel = labelMatrix.GetLabelControl(ro, co);
                        reflexLabel.Location = graphLocation;
                        reflexLabel.Size = new Size(graphWidh - 2, graphHeight - 2);
                        var bmp = new Bitmap(graphWidh - 2, graphHeight - 2);
                        reflexLabel.DrawToBitmap(bmp, new Rectangle(0, 0, graphWidh - 2, graphHeight - 2));
                        dc.DrawImage(bmp, new RectangleF(reflexLabel.Location.X, reflexLabel.Location.Y,
                            reflexLabel.Size.Width, reflexLabel.Size.Height));
                    }

                    // Moves one column to the right. After the row, x goes back to the first
                    // column and y moves down one row.
                    graphLocation.X = graphLocation.X + graphWidh;
                }
                // Horizontal rule at the bottom of row ro, at y = locY + graphHeight × (ro + 1),
                // spanning the stimulus column and all cells.
                dc.DrawLine(Pens.LightGray, new Point(locX, locY + graphHeight + graphHeight * ro),
                    new Point(locX + (stimulusLabelWidth + graphWidh * graphMatrix.GetNumberOfColumns()),
                    locY + graphHeight + graphHeight * ro));
                graphLocation.X = locX + stimulusLabelWidth;
                graphLocation.Y = graphLocation.Y + graphHeight;
            }


            // Vertical rule at the right edge of each column, running the full height of the grid.
            for (var co = 0; co < graphMatrix.GetNumberOfColumns(); co++)
            {
                dc.DrawLine(Pens.LightGray,
                    new Point(locX + stimulusLabelWidth + graphWidh + graphWidh * co, locY),
                    new Point(locX + stimulusLabelWidth + graphWidh + graphWidh * co,
                        locY + graphHeight * graphMatrix.GetNumberOfRows()));
            }

            // Left border, the separator after the stimulus column, and the top border.
            dc.DrawLine(Pens.LightGray, new Point(locX - 1, locY), new Point(locX - 1, locY + graphHeight * graphMatrix.GetNumberOfRows()));
            dc.DrawLine(Pens.LightGray, new Point(locX + stimulusLabelWidth, locY), new Point(locX + stimulusLabelWidth, locY + graphHeight * graphMatrix.GetNumberOfRows()));
            dc.DrawLine(Pens.LightGray, new Point(locX, locY),new Point(locX + stimulusLabelWidth + graphWidh * graphMatrix.GetNumberOfColumns(), locY));


            // Driven by the stimulus label count, not the row count. Each index must also exist in
            // the format lists, which only get entries for stimuli that have an output.
            for (var row = 0; row < stimulusLabelList.Count; row++)
            {
                var locY1 = locY + row * graphHeight;
                var locX1 = locX + 2;
                var myLable = stimulusLabelList[row];
                myLable.Location = new Point(locX1, locY1 + 2);
                myLable.Size = new Size(stimulusLabelWidth - 3, graphHeight - 3);
                // The small format is chosen for cells under 400 px high. Both branches change the
                // same label object.
                if (graphHeight < 400)
                {
                    stimulusLabelList[row].Text = stimulusLabelListSmallFormat[row].Trim();
                }
                else
                {
                    myLable.Text = stimulusLabelListNormalFormat[row].Trim();
                }
                Shapes.DrawText(dc,
                    new Rectangle(myLable.Location, myLable.Size),
                        myLable.Text, myLable.Font, myLable.TextAlign, Color.Black,
                        HotkeyPrefix.Show, true);
            }


            // Level labels are drawn centred in a strip below the last row, one under each column.
            for (var co = 0; co < levelLabelList.Count; co++)
            {
                var locY1 = locY + graphHeight * graphMatrix.GetNumberOfRows();
                var locX1 = locX + stimulusLabelWidth + co * graphWidh;
                var myLable = levelLabelList[co];
                myLable.Location = new Point(locX1, locY1 + 2);
                myLable.Size = new Size(graphWidh - 3, levelLabelHight - 3);
                myLable.TextAlign = ContentAlignment.MiddleCenter;

                Shapes.DrawText(dc,
                    new Rectangle(myLable.Location, myLable.Size),
                        myLable.Text, myLable.Font, myLable.TextAlign, Color.Black,
                        HotkeyPrefix.Show, true);
            }
            // The corner cell sits under the stimulus column, at the same height as the level
            // labels. It shows the dBHL resource text.
            lastCornerLabel.Location = new Point(locX + 3, locY + (graphHeight * stimulusLabelList.Count + 2));
            lastCornerLabel.Size = new Size(stimulusLabelWidth - 3, levelLabelHight - 3);
            lastCornerLabel.BackColor = Colors.GreenLight;
            lastCornerLabel.TabStop = false;
            lastCornerLabel.Font = Fonts.Normal;
            lastCornerLabel.Text = Properties.Resources.dBHL;
            lastCornerLabel.FlatStyle = FlatStyle.Flat;
            Shapes.DrawText(dc,
                new Rectangle(lastCornerLabel.Location, lastCornerLabel.Size),
                    lastCornerLabel.Text, lastCornerLabel.Font, lastCornerLabel.TextAlign, Color.Black,
                    HotkeyPrefix.Show, true);
            // Centres the title over the whole grid width. Both ear-side branches draw it the same
            // way.
            var titleLableSize = TextRenderer.MeasureText(title, Fonts.Header5);
            var titleMargin = (stimulusLabelWidth + graphWidh * graphMatrix.GetNumberOfColumns() - titleLableSize.Width) / 2;
            if (EarSide == EarSide.Left)
                Shapes.DrawText(dc, new Rectangle(locX + 3 + titleMargin, location.Y + 2, Size.Width, 15), title, Fonts.Header5,
                    ContentAlignment.TopLeft, Color.Black, HotkeyPrefix.Show, true);
            else
                Shapes.DrawText(dc, new Rectangle(locX + 3 + titleMargin, location.Y + 2, Size.Width, 15), title, Fonts.Header5,
                    ContentAlignment.TopLeft, Color.Black, HotkeyPrefix.Show, true);
        }

        /// <summary>
        /// Aims for cells twice as wide as they are high and fitted to the control. Callers must
        /// ensure rows and columns are both non-zero, since both are used as divisors.
        /// </summary>
        private void CalculateGraphWidhHeight(int stimulusLabelWidth, int levelLabelHight, out int graphWidh,
                                              out int graphHeight, int graphTitleHeight)
        {

            // More rows than columns: height is the limiting dimension. Example: height 640, level
            // row 30 and title 20 over 6 rows give 98, so cells are 196 × 98 if 3 × 196 fits in
            // client width minus the stimulus column.
            if (graphMatrix.GetNumberOfRows() > graphMatrix.GetNumberOfColumns())
            {
                var graphHeightTemp = (Size.Height - levelLabelHight - graphTitleHeight) / graphMatrix.GetNumberOfRows();
                if (graphHeightTemp * 2 * graphMatrix.GetNumberOfColumns() <= ClientRectangle.Width - stimulusLabelWidth)
                {
                    graphWidh = graphHeightTemp * 2;
                    graphHeight = (Size.Height - graphTitleHeight - levelLabelHight) / graphMatrix.GetNumberOfRows();

                    return;
                }
                // The 2:1 cells do not fit the width, so the width is split evenly and the height
                // is set to half of it.
                graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns();
                graphHeight = graphWidh / 2;
            }
            else
            {
                // Otherwise width is the limit. Example: client width 800, stimulus column 50 and
                // 5 columns give 150; half is 75, and 3 rows × 75 = 225 must fit in height minus
                // the level row.
                if ((ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns() / 2 * graphMatrix.GetNumberOfRows() <= Size.Height - levelLabelHight)
                {
                    graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns();
                    graphHeight = graphWidh / 2;
                    return;
                }
                // Neither fit holds, so width and height are each split independently and the 2:1
                // ratio is given up.
                graphWidh = (ClientRectangle.Width - stimulusLabelWidth) / graphMatrix.GetNumberOfColumns();
                graphHeight = (Size.Height - levelLabelHight - graphTitleHeight) / graphMatrix.GetNumberOfRows();
            }
        }

        /// <summary>
        /// Rebuilds one label per level, with the integer formatted by ToString and the column
        /// index as the tag.
        /// </summary>
        private void InitLevelLabelList()
        {
            levelLabelList.Clear();
            for (var c = 0; c < levelList.Count; c++)
            {
                Label label = new Label
                {
                    AutoSize = true,
                    Location = new Point(0, 0),
                    Name = "Label",
                    Size = new Size(29, 13),
                    Text = levelList[c].ToString(),
                    TabStop = false,
                    Tag = c.ToString(),
                };
                levelLabelList.Add(label);
            }
        }

        /// <summary>
        /// Keeps a reference to the caller's list. InitLevelLabelList then replaces all level
        /// labels.
        /// </summary>
        public void SetLevelList(List<int> list)
        {
            levelList = list;
            InitLevelLabelList();
        }

        public void SetOutputList(List<Output> list)
        {
            outputList = list;
        }

        /// <summary>
        /// Keeps a reference to the caller's list and rebuilds the row labels. outputList must
        /// already be set, or reading its Count fails.
        /// </summary>
        public void SetStimulusEnumList(List<Stimulus> list)
        {
            stimulusEnumList = list;
            InitStimulusLabelList();
        }

        /// <summary>
        /// Builds one label per stimulus and, for stimuli that have an output, one normal and one
        /// small row text each.
        /// </summary>
        private void InitStimulusLabelList()
        {
            stimulusLabelList.Clear();
            stimulusLabelListSmallFormat.Clear();
            stimulusLabelListNormalFormat.Clear();
            for (var c = 0; c < stimulusEnumList.Count; c++)
            {
                Label label = new Label
                {
                    AutoSize = false,
                    Location = new Point(0, 0),
                    Name = "numberLabel1",
                    Size = new Size(29, 13)
                };
                // A stimulus with no matching output still gets a label, but no text and no
                // format-list entries. The format lists can therefore be shorter than
                // stimulusLabelList.
                if (c < outputList.Count)
                {
                    string myText;
                    // Ipsi output: the small text is a space, the stimulus text, a space and the
                    // small Ipsi text. The normal text uses the Ipsi resource instead.
                    if (outputList[c] == Output.Ipsi)
                    {
                        myText = myText = " " + ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                                           + " " + ImpSettingsData.OutputDictionary.GetOutputTextAsSmallFormat(Output.Ipsi);
                        label.Text =  ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                                           + " " + Properties.Resources.Ipsi;
                        stimulusLabelListNormalFormat.Add(ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                                           + " " + Properties.Resources.Ipsi);
                        stimulusLabelListSmallFormat.Add(myText);
                    }
                    else if (stimulusEnumList[c] == Stimulus.ContraSwitched)
                    {
                        // ContraSwitched removes every space from the stimulus text, including the
                        // leading one, before the small Contra text is added. For example "X Y"
                        // becomes "XY" followed by a space and the suffix.
                        myText = RemoveAllEmptySpace(" " + ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c]))
                            + " " + ImpSettingsData.OutputDictionary.GetOutputTextAsSmallFormat(Output.Contra);
                        label.Text = ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                           + " " + Properties.Resources.Contra;
                        stimulusLabelListNormalFormat.Add(ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                                           + " " + Properties.Resources.Contra);
                        stimulusLabelListSmallFormat.Add(myText);
                    }
                    else
                    {
                        // Any other case, whatever its output value, is labelled as Contra.
                        myText = " " + ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c]) 
                            + " " + ImpSettingsData.OutputDictionary.GetOutputTextAsSmallFormat(Output.Contra);
                        label.Text = ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                           + " " + Properties.Resources.Contra;
                        stimulusLabelListNormalFormat.Add(ImpSettingsData.StimulusDictionary.GetStimulusText(stimulusEnumList[c])
                                           + " " + Properties.Resources.Contra);
                        stimulusLabelListSmallFormat.Add(myText);
                    }

                }
                // The row index is stored as the tag.
                label.Tag = c.ToString();
                label.TextAlign = ContentAlignment.TopLeft;
                label.TabStop = false;
                stimulusLabelList.Add(label);
            }
        }

        /// <summary>
        /// remove all empty space in eg: s d lk k er
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string RemoveAllEmptySpace(string str)
        {
            // Only U+0020 space characters are dropped. Tabs and other whitespace pass through,
            // and an empty input gives an empty string.
            var sb = new StringBuilder();
             
            foreach (var c in str)
            {
                if (c != ' ')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sets up one cell's chart. Its reflex curve has its own coordinate system, and the
        /// mean-text, stimulus and border curves share that system's axes. The curves are also
        /// registered in the curve matrices by cell.
        /// </summary>
        private void InitGraph(int ro, int co)
        {
            var graph = graphMatrix.GetGraphControl(ro, co);
            graph.BorderStyle = BorderStyle.None;
            graph.AutoSize = false;
            graph.BackColor = graphColor;
            // Placeholder position and size. DrawMatrix replaces both before rendering.
            graph.Location = new Point(3, 0);
            graph.Name = "";
            graph.Size = new Size(35, 13);
            graph.TabIndex = 0;
            // The tag records the cell as "row,column".
            var tagName = ro.ToString() + "," + co.ToString();
            graph.Tag = tagName;
            graph.Margin = new Padding(0);
            graph.AutoScaleMode = AutoScaleMode.None;

            //------------ Reflex curve -------------
            var reflexCurve = graph.NewCurve<LineCurve>();
            reflexCurve.SetCurveType(ReflexCurveType.Reflex);
            graph.AddCurve(reflexCurve);
            // Each curve gets a fresh coordinate system. The later curves then take over this
            // one's X and Y axes, so changing them rescales every curve in the cell.
            reflexCurve.CoordinateSystem = graph.NewCoordinateSystem();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.Min = 0;
            // The x-axis range in milliseconds, as AddReflexLabels shows by dividing by 1000.
            reflexCurve.CoordinateSystem.XAxis.Max = IsPulsedReflexes ? 3000 : 1500;
            // Must follow the Max assignment, since the label positions are derived from Max.
            AddReflexLabels(reflexCurve);

            // Starting y range and labels. ChangeGraphDisplayMode replaces them when a cell's test
            // data has a last data line.
            if (!DisplayPositive)
            {
                if (DisplayAs015)
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "-0.15");
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "-0.25");
                }
                // The negative view keeps a small margin of 0.05 above zero.
                reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
            }
            else
            {
                // Positive view: the x axis floats at −0.05, the bottom of the y range, so it runs
                // along the chart's lower edge.
                reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = -0.05;
                reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                if (DisplayAs015)
                {
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.15, "0.15");
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.25, "0.25");
                }
            }
            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Auto;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            // Blue for the left ear and red for any other side, which matches UpdateReflexCurves.
            reflexCurve.Color = EarSide == EarSide.Left ? Color.Blue : Color.Red;
            reflexMatrix.AddCurve(reflexCurve, ro, co);

            // An empty point list, so the curve has data before UpdateReflexCurves supplies real
            // points.
            var pointList = new List<XYPoint>();
            reflexCurve.DataList = pointList;

            if (ShowMeanNumberOnGraph && textCurveMatrix != null)
            {
                var meanCurve = graph.NewCurve<TextCurve>();
                // A single placeholder text entry. UpdateReflexCurves overwrites index 0 with the
                // formatted mean.
                meanCurve.TextLabels.Add(" ");
                meanCurve.Font = Fonts.Normal;
                meanCurve.CoordinateSystem = graph.NewCoordinateSystem();
                meanCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
                meanCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
                if (DisplayPositive)
                {
                    // The text sits at x = 1150, just inside the top edge. Example: with max 0.25
                    // it sits at y = 0.18; with max 0.15, at y = 0.11.
                    meanCurve.DataList.Add(DisplayAs015 ? new XYPoint(1150, reflexCurve.CoordinateSystem.YAxis.Max - 0.04) : new XYPoint(1150, reflexCurve.CoordinateSystem.YAxis.Max - 0.07));
                }
                else
                {
                    // In the negative view it sits just inside the bottom edge. Example: min −0.25
                    // gives −0.18.
                    meanCurve.DataList.Add(DisplayAs015 ? new XYPoint(1150, reflexCurve.CoordinateSystem.YAxis.Min + 0.04) : new XYPoint(1150, reflexCurve.CoordinateSystem.YAxis.Min + 0.07));
                }

               
                meanCurve.TextBoxStyle = TextBoxStyle.None;
                textCurveMatrix.AddCurve(meanCurve, ro, co);
                graph.AddCurve(meanCurve);
            }

            //------------ Stimulus curve -------------
            var stimulusCurve = graph.NewCurve<LineCurve>();
            // The stimulus curve draws on the reflex curve's axes, so both share one scale.
            stimulusCurve.CoordinateSystem = graph.NewCoordinateSystem();
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            // The curve type follows IsPulsedReflexes, as in ChangeGraphDisplayMode.
            stimulusCurve.SetCurveType(IsPulsedReflexes ? ReflexCurveType.StimulusPulsed : ReflexCurveType.StimulusTone);
            stimulusMatrix.AddCurve(stimulusCurve, ro, co);
            graph.AddCurve(stimulusCurve);

            //------------ Border -------------
            var borderCurve = graph.NewCurve<LineCurve>();
            // The border curve is a flat line at y = 0 from x = 0 to the x-axis max, drawn on the
            // shared axes.
            borderCurve.CoordinateSystem = graph.NewCoordinateSystem();
            borderCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            borderCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            borderCurve.SetCurveType(ReflexCurveType.None);
            graph.AddCurve(borderCurve);

            var myPoints = new List<XYPoint> {
                new XYPoint(0, 0),
                new XYPoint(borderCurve.CoordinateSystem.XAxis.Max, 0) };

            borderCurve.DataList = myPoints;

            // Axes start hidden. DrawMatrix turns them on for cells that are large enough.
            graph.ShowCoordinateSystems = false;
            graph.TitleText = "";
            graph.TabIndex = ro * co + co;
        }

        /// <summary>
        /// Sets up a cell's label for label mode. Its text is the level of its column, or is left
        /// unchanged if no level label exists at that column index.
        /// </summary>
        private void InitLabel(int ro, int co)
        {
            var rowLabel = labelMatrix.GetLabelControl(ro, co);
            rowLabel.AutoSize = false;
            rowLabel.Location = new Point(42, 95);
            rowLabel.Name = "rowLabel";
            rowLabel.Size = new Size(34, 13);
            var mytagName = ro.ToString() + "," + co.ToString();
            rowLabel.Tag = mytagName;
            rowLabel.TabIndex = ro * co + co;
            rowLabel.TabStop = true;
            if (0 <= co && co < levelLabelList.Count)
            {
                rowLabel.Text = levelLabelList[co].Text;
            }
            rowLabel.TextAlign = ContentAlignment.MiddleCenter;
            rowLabel.Enabled = true;
            rowLabel.Visible = true;
            rowLabel.BackColor = Color.White;
            rowLabel.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Copies one ear's matrix data into the cells: curve points, axis set-up per probe tone,
        /// mean text, detected mode and pass background. A size mismatch returns at once and leaves
        /// the rest unchanged.
        /// </summary>
        public void UpdateReflexCurves(ReflexTestData testData)
        {
            var color = EarSide == EarSide.Left ? Color.Blue : Color.Red;
            var reflexData = testData;
            // DisplayPositive is passed through here, matching the axis orientation chosen in
            // ChangeGraphDisplayMode.
            var myReflexMatrix = reflexData.GetReflexMatrixData(EarSide).GetMatrixDataList(EarSide, DisplayPositive);
            SetPressureLevel(reflexData);

            var myStimulusMatrix = reflexData.GetReflexMatrixData(EarSide).GetMatrixStimulusDataList(EarSide);
            var myReflexDetectedMatrix = reflexData.GetReflexMatrixData(EarSide).GetReflexDetectedMatrix(EarSide);
            if (myReflexMatrix != null && reflexMatrix != null)
            {
                // Both row and column counts must match the matrix built by InitMatrix. Otherwise
                // nothing, not even the label modes further down, is updated.
                if (myReflexMatrix.Count != reflexMatrix.GetNumberOfRows())
                    return;
                if (myReflexMatrix[0].Count != reflexMatrix.GetNumberOfColumns())
                    return;
                for (var ro = 0; ro < myReflexMatrix.Count; ro++)
                {
                    for (var co = 0; co < myReflexMatrix[0].Count; co++)
                    {
                        // The cell's most recent data line is the source of its probe tone and its
                        // mean value.
                        var lastReflexTestDataLine 
                            = (ReflexTestDataLine)reflexData
                                                  .GetReflexMatrixData(EarSide)
                                                  .GetTestData(ro, co)
                                                  .GetLastDataLine();
                        if (lastReflexTestDataLine != null)
                        {
                            // Overwritten for every cell that has a line, so after the loop it
                            // holds the last such cell's value. Each cell's axes are rebuilt using
                            // the value just set.
                            ProbeToneFrequency = lastReflexTestDataLine.ProbeToneFrequency;
                            ChangeGraphDisplayMode(graphMatrix.GetGraphControl(ro, co),
                                (LineCurve)reflexMatrix.GetCurve(ro, co), (LineCurve)stimulusMatrix.GetCurve(ro, co));
                             
                        }
                        // Colour and points are replaced even when the cell has no last data line.
                        // In that case its axes keep their earlier set-up.
                        reflexMatrix.GetCurve(ro, co).Color = color;
                        reflexMatrix.GetCurve(ro, co).DataList = myReflexMatrix[ro][co].PointList;

                        if (myStimulusMatrix != null 
                         && stimulusMatrix.GetCurve(ro,co) != null)
                        {
                            // Stimulus points are converted to the chart's point type before being
                            // attached.
                            stimulusMatrix.GetCurve(ro, co).DataList = ImpTestDataList.Convert(myStimulusMatrix[ro][co].PointList);
                        }

                        if (ShowMeanNumberOnGraph)
                        {
                            var meanCurve = textCurveMatrix?.GetCurve(ro, co);
                            // A mean of −1 or NaN counts as no value, and the text keeps its
                            // previous content.
                            if (meanCurve != null && lastReflexTestDataLine != null && lastReflexTestDataLine.MeanOfArea != -1 &&
                                !double.IsNaN(lastReflexTestDataLine.MeanOfArea))
                            {
                                // Two decimals in the thread's current culture. Example: 0.123
                                // becomes "0.12", or "0,12" where comma is the decimal separator.
                                var meanText = string.Format(Thread.CurrentThread.CurrentCulture, "{0:0.00}", lastReflexTestDataLine.MeanOfArea);
                                if (0 < meanCurve.TextLabels.Count)
                                {
                                    meanCurve.TextLabels[0] = meanText;
                                }
                            }
                        }
                    }
                }
            }

            // Detected modes go both to the labels, for label mode, and to the chart backgrounds.
            if (myReflexDetectedMatrix != null && labelMatrix != null)
            {
                if (myReflexDetectedMatrix.Count != labelMatrix.GetNumberOfRows())
                    return;
                if (myReflexDetectedMatrix[0].Count != labelMatrix.GetNumberOfColumns())
                    return;
                for (var ro = 0; ro < myReflexDetectedMatrix.Count; ro++)
                {
                    for (var co = 0; co < myReflexDetectedMatrix[0].Count; co++)
                    {
                        if (labelMatrix.GetLabelControl(ro, co) != null)
                        {
                            labelMatrix.GetLabelControl(ro, co).ReflexLabalMode = myReflexDetectedMatrix[ro][co];
                            labelMatrix.GetLabelControl(ro, co).Refresh();
                        }
                        // Only Reflex cells switch to passColor. Other cells keep whatever
                        // background they had.
                        if (myReflexDetectedMatrix[ro][co] == ReflexLabalMode.Reflex && graphMatrix.GetGraphControl(ro, co) != null)
                        {
                            graphMatrix.GetGraphControl(ro, co).BackColor = passColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ear text first, then probe tone and pressure. When neither ear is set, controls under
        /// 150 px wide get the short select-ear text.
        /// </summary>
        protected override string GetReflexControlTitle()
        {
            string str;
            if (EarSide == EarSide.Left)
            {
                str = Properties.Resources.Reflex + " " + Properties.Resources.StringLeft;
            }
            else if (EarSide == EarSide.Right)
            {
                str = Properties.Resources.Reflex + " " + Properties.Resources.StringRight;
            }
            else if (Size.Width < 150)
            {
                str = Properties.Resources.Reflex + " " + Properties.Resources.SelectEarSideSmall;
            }
            else
            {
                str = Properties.Resources.Reflex + " " + Properties.Resources.SelectEar;
            }
           
            // Appends the probe tone frequency in Hz and the pressure in daPa, each with its
            // resource label.
            str = str + "  " + Properties.Resources.StringProbeToneFreqSmall  + ":" + GetFreqProbeToneFrequency() +
                  " " + Properties.Resources.StringHz + " " + Properties.Resources.StringPressure +
                  ":" + GetPressureLevel() + " " + Properties.Resources.StringDapa;
            return str;
        }

        /// <summary>
        /// Does nothing if the chart or reflex curve is null. It clears labels and grid lines on
        /// both axes before rebuilding, so repeated updates do not stack labels.
        /// </summary>
        private void ChangeGraphDisplayMode(Chart c, LineCurve reflexCurve, LineCurve stimulusCurve)
        {
            if ((c == null) || (reflexCurve == null))
                return;

            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
            reflexCurve.CoordinateSystem.XAxis.ClearGridLines();

            ChangeGraphDisplayMode(reflexCurve);

            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Auto;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            reflexCurve.Color = EarSide == EarSide.Left ? Color.Blue : Color.Red;

            // The stimulus curve is re-pointed at the reflex axes and its type is set again from
            // IsPulsedReflexes.
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            stimulusCurve.SetCurveType(IsPulsedReflexes ? ReflexCurveType.StimulusPulsed : ReflexCurveType.StimulusTone);
        }

         
        /// <summary>
        /// Chooses y range, labels and unit from DisplayPositive, DisplayAs015 and
        /// ProbeToneFrequency. 220 Hz uses the ml unit and other tones use mmho, with ranges 0.15
        /// or 0.25 versus 0.30 or 0.50.
        /// </summary>
        private void ChangeGraphDisplayMode(LineCurve reflexCurve)
        {
            // Negative view: values go downward but labels show magnitudes. For example, position
            // −0.10 is labelled "0.10" and +0.05 is labelled "−0.05".
            if (!DisplayPositive)
            {
                if (DisplayAs015)
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz220)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                        reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.3;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                        reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.3, "0.30");
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                    }
                }
                else
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz220)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                        reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.20, "0.20");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.5;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                        reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = 0.05;
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.1, "0.10");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.2, "0.20");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.3, "0.30");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.4, "0.40");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.5, "0.50");
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                    }
                }
                // Repeats the 0.05 maximum that every branch above already set.
                reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
            }
            else
            {
                // Positive view: the x axis floats at −0.05, and each branch below starts its
                // range there too.
                reflexCurve.CoordinateSystem.XAxis.FloatingAxisLocation = -0.05;
                reflexCurve.CoordinateSystem.YAxis.Min = -0.05;

                if (DisplayAs015)
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz220)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                        // At 220 Hz the positive view uses AddLabels(4) or AddLabels(6) instead of
                        // custom labels. The other probe tones get fixed labels every 0.1.
                        reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.30;
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                    }
                }
                else
                {
                    if (ProbeToneFrequency == ProbeToneFrequency.Hz220)
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                        reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1);
                    }
                    else
                    {
                        reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                        reflexCurve.CoordinateSystem.YAxis.Max = 0.50;
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "-0.05");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0.00");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.1, "0.10");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "0.20");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.3, "0.30");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "0.40");
                        reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "0.50");
                        reflexCurve.CoordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1);
                    }
                }
            }

            // The x-axis unit is the short seconds resource with factor 0.001, matching the /1000
            // used in AddReflexLabels.
            reflexCurve.CoordinateSystem.XAxis.SetUnits(Properties.Resources.StringSecondShort, 0.001);
            reflexCurve.CoordinateSystem.XAxis.LabelFormat = "0.0";
            // The x labels are added again because they were cleared at the start of the caller.
            AddReflexLabels(reflexCurve);
        }
        /// <summary>
        /// Asks every cell's chart to update its UI. It does nothing before InitMatrix.
        /// </summary>
        public void UpdateCurves()
        {
            if (graphMatrix == null)
                return;
            for (var ro = 0; ro < graphMatrix.GetNumberOfRows(); ro++)
            {
                for (var co = 0; co < graphMatrix.GetNumberOfColumns(); co++)
                {
                    graphMatrix.GetGraphControl(ro, co).UpdateUi();
                }
            }
        }

        /// <summary>
        /// Releases labels, then text, reflex and stimulus curve references, and disposes the
        /// charts last. Each field is nulled, so a second call does nothing.
        /// </summary>
        private void DisposeAllGUIElements()
        {
            if (labelMatrix != null)
            {
                labelMatrix.Clear();
                labelMatrix = null;
            }
            if (textCurveMatrix != null)
            {
                textCurveMatrix.DeleteAllCurveRef();
                textCurveMatrix = null;
            }
            if (reflexMatrix != null)
            {
                reflexMatrix.DeleteAllCurveRef();
                reflexMatrix = null;
            }

            if (stimulusMatrix != null)
            {
                stimulusMatrix.DeleteAllCurveRef();
                stimulusMatrix = null;
            }
            if (graphMatrix != null)
            {
                graphMatrix.DisposeAllMatrixGraphs();
                graphMatrix.Clear();
                graphMatrix = null;
            }
        }

        /// <summary>
        /// Add reflex Label 
        /// </summary>
        private void AddReflexLabels(LineCurve curve)
        {
            // Labels the start, middle and end of the x axis in seconds with invariant formatting.
            // Example: max 1500 gives "0.0", "0.75" at 750 and "1.5" at 1500; max 3000 gives "1.5"
            // and "3".
            curve.CoordinateSystem.XAxis.AddCustomLabel(0, "0.0");
            var myLabel1 = (curve.CoordinateSystem.XAxis.Max / 2000.0).ToString(CultureInfo.InvariantCulture);
            var myLabel2 = (curve.CoordinateSystem.XAxis.Max /1000.0).ToString(CultureInfo.InvariantCulture);
            curve.CoordinateSystem.XAxis.AddCustomLabel(curve.CoordinateSystem.XAxis.Max / 2, myLabel1);
            curve.CoordinateSystem.XAxis.AddCustomLabel(curve.CoordinateSystem.XAxis.Max, myLabel2);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose. The GUI matrices are
            // released in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            DisposeAllGUIElements();
            base.Dispose(disposing);

        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintReflexMatrixControl));
            SuspendLayout();
            // 
            // PrintReflexMatrixControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Name = "PrintReflexMatrixControl";
            ResumeLayout(false);
        }
        #endregion

    }
}
