/*
 * Shows one example wideband absorbance curve in a small chart, with a condition name and a
 * clickable "More info" label underneath. The Condition and Data setters fill in the name texts
 * and the curve points, and InitGraph builds the chart once in the constructor. On every resize,
 * the chart is laid out at a 1.34 width-to-height ratio, the name label is fitted, and
 * UpdateGraphText rebuilds axis labels for one of three height tiers. A click on the chart raises
 * ShowWbaExampleData and toggles isSelected. ShowSelectedData then uses isClicked to tell this
 * control's own click apart from a selection made elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ImpCommon;
using ImpCommon.Properties;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpTestUI
{
    public partial class WideBandAbsorbanceExampleControl : UserControl
    {
        WBAExampleCondition condition = WBAExampleCondition.Effusion;
        Color color = Color.Black;
        Chart chart;
        LineCurve absorbanceCurve;
        FilledCurve curveShading;
        /// <summary>
        /// Own copy of the floored points, handed to ShowWbaExampleData on each chart click.
        /// </summary>
        readonly List<XYPoint> dataList = new List<XYPoint>();
        string longText = "";
        string shortText = "";
        /// <summary>
        /// Toggled by every chart click that has a subscriber, and cleared by ShowSelectedData when
        /// another control is chosen.
        /// </summary>
        bool isSelected;
        /// <summary>
        /// Set by a chart click and consumed by the next ShowSelectedData(true) call.
        /// </summary>
        bool isClicked;
        /// <summary>
        /// Height used by UpdateGraphText to detect a tier change; after the first call it holds
        /// the chart height from the previous call.
        /// </summary>
        int previouslyHeight;

        public event ShowWbaExampleDataDelegate ShowWbaExampleData;

        public WideBandAbsorbanceExampleControl()
        {
            InitializeComponent();

            DoubleBuffered = true;

            /* Apply custom colours for this control */
            labelPathologyName.ForeColor = Color.Black;
            labelMoreInfo.ForeColor = Color.Blue;
            labelMoreInfo.Text = Resources.stringMoreInfo;

            // InitGraph must run before UpdateGraphText, which reads chart and absorbanceCurve.
            InitGraph();
            previouslyHeight = this.Height;
            UpdateGraphText();
            UpdateResources();
        }

        private void UpdateResources()
        {
            labelMoreInfo.Text = Resources.stringMoreInfo;
        }

        /// <summary>
        /// Write-only, and needs absorbanceCurve, so it works only after the constructor; the same
        /// colour is also sent with ShowWbaExampleData.
        /// </summary>
        public Color Color
        {
            set
            {
                this.color = value;
                this.absorbanceCurve.Color = this.color;
            }
        }

        /// <summary>
        /// Stores both name variants, because Resize may swap the label to the short one when the
        /// long one does not fit.
        /// </summary>
        public WBAExampleCondition Condition
        {
            set
            {
                condition = value;
                longText = WBAExampleDataHolder.Instance().ExampleName(condition);
                shortText = WBAExampleDataHolder.Instance().ExampleNameShort(condition);
                labelPathologyName.Text = longText;
            }
        }

        /// <summary>
        /// Replaces, not appends: both lists are cleared first. A null list throws when the foreach
        /// enumerates it.
        /// </summary>
        public List<XYPoint> Data
        {
            set
            {
                this.absorbanceCurve.DataList.Clear();
                dataList.Clear();
                foreach (XYPoint c in value)
                {
                    // Y is floored at 0.01, so for example -0.2 or 0 becomes 0.01 while 0.5 stays
                    // 0.5; both copies get the same floored value.
                    dataList.Add(new XYPoint(c.X, Math.Max(c.Y, 0.01)));
                    this.absorbanceCurve.DataList.Add(new XYPoint(c.X, Math.Max(c.Y, 0.01)));
                }
            }
        }

        /// <summary>
        /// X runs logarithmically from 226 to 8000 and is labelled in kHz (500 shows as ".5"); Y
        /// runs 0 to 1 and is labelled as a percentage. These starting labels are replaced once
        /// UpdateGraphText decides to rebuild.
        /// </summary>
        void InitGraph()
        {
            chart = new Chart()
            {
                Dock = DockStyle.None,
                TitleText = string.Empty
            };

            // Absorbance curve
            absorbanceCurve = chart.NewCurve<LineCurve>();
            absorbanceCurve.Color = color;
            absorbanceCurve.LineWidth = 3f;
            absorbanceCurve.CoordinateSystem = chart.NewCoordinateSystem();
            absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
            absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
            absorbanceCurve.CoordinateSystem.YAxis.ClearGridLines();
            absorbanceCurve.CoordinateSystem.XAxis.ClearGridLines();
            absorbanceCurve.CoordinateSystem.YAxis.Min = 0;
            absorbanceCurve.CoordinateSystem.YAxis.Max = 1;
            absorbanceCurve.CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.Left;
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
            absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1, "100%");
            absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(4, LineStyle.Solid, 1);
            absorbanceCurve.CoordinateSystem.XAxis.Min = 226;
            absorbanceCurve.CoordinateSystem.XAxis.Max = 8000;
            absorbanceCurve.CoordinateSystem.XAxis.Logarithmic = true;
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
            absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
            absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Solid, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });
            absorbanceCurve.CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.Left;

            //Curve area shading
            curveShading = chart.NewCurve<FilledCurve>();
            // Shares the curve's coordinate system, so the shading follows the same axis ranges.
            curveShading.CoordinateSystem = absorbanceCurve.CoordinateSystem;
            // DataList spans the bottom edge (Y min) and DataList2 the top edge (Y max) over the
            // full X range, so the filled band covers the whole plot area.
            curveShading.DataList.Add(new XYPoint(curveShading.CoordinateSystem.XAxis.Min, curveShading.CoordinateSystem.YAxis.Min));
            curveShading.DataList.Add(new XYPoint(curveShading.CoordinateSystem.XAxis.Max, curveShading.CoordinateSystem.YAxis.Min));
            curveShading.DataList2.Add(new XYPoint(curveShading.CoordinateSystem.XAxis.Min, curveShading.CoordinateSystem.YAxis.Max));
            curveShading.DataList2.Add(new XYPoint(curveShading.CoordinateSystem.XAxis.Max, curveShading.CoordinateSystem.YAxis.Max));
            curveShading.Color = Color.FromArgb(30, Color.Black);
            curveShading.Color2 = Color.Transparent;

            // ClearAll drops anything the chart held, so only these two curves are registered,
            // each with its own Z value.
            chart.ClearAll();
            chart.AddCurve(-3, absorbanceCurve);        // Z=-3
            chart.AddCurve(-10, curveShading);          // Z=-10
            Controls.Add(chart);

            // Event handling for mouse single click
            chart.MouseClick += new MouseEventHandler(chart_MouseClick);
        }

        /// <summary>
        /// Does nothing without subscribers, so isClicked and isSelected stay unchanged. The event
        /// fires before isSelected flips, so a ShowSelectedData call made from inside the handler
        /// still sees the old value.
        /// </summary>
        private void chart_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.ShowWbaExampleData != null)
            {
                isClicked = true;
                if (isSelected)
                {
                    // Second click: sends None so the receiver can clear the shown example.
                    this.ShowWbaExampleData(WBAExampleCondition.None, dataList, color);
                    isSelected = false;
                }
                else
                {
                    this.ShowWbaExampleData(condition, dataList, color);
                    isSelected = true;
                }
            }
        }

        /// <summary>
        /// Reserves a 40-pixel strip at the bottom for the two labels and gives the chart the rest
        /// at a 1.34 ratio, then redraws the axis text for the new chart height.
        /// </summary>
        private void WideBandAbsorbanceExampleControl_Resize(object sender, EventArgs e)
        {
            int w = this.Width;
            int h = this.Height;
            int labelHeight = 40;

            // Tiny sizes would give zero or negative chart sizes. chart is also null while
            // InitializeComponent runs, before InitGraph has created it.
            if (w < 8 || h < 8 || chart == null)
                return;

            // Height-bound case, for example w=300, h=200: the chart is 214x160 at
            // x=(300-214)/2=43. Otherwise the chart is width-bound.
            if ((h - labelHeight) * 1.34 < w)
            {
                chart.Height = h - labelHeight;
                chart.Width = (int)((h - labelHeight) * 1.34);
                chart.Location = new Point((w - chart.Width) / 2, 4);
            }
            else
            {
                // Width-bound case, for example w=150, h=200: the chart is 142 wide and
                // (int)(142/1.34)=105 high, with a 4-pixel margin.
                chart.Width = w - 8;
                chart.Height = (int)((w - 8) / 1.34);
                chart.Location = new Point(4, 4);
            }

            // Update label text first
            labelPathologyName.Text = longText;

            // If the wanted label does not fit use the shorter label instead
            int labelWidth = labelPathologyName.Width;
            // The label width is read after its text is set. For example, w=120 with a 130-pixel
            // label gives (120-130)/2=-5, so the short text is tried.
            int labelStartX = (w - labelWidth) / 2;

            if (labelStartX < 1)
            {
                labelPathologyName.Text = shortText;
                labelWidth = labelPathologyName.Width;
                labelStartX = (w - labelWidth) / 2;
                
                // If even the short text is too wide, it is pinned at x=1 instead of being centred
                // off the left edge.
                if (labelStartX < 1)
                    labelPathologyName.Location = new Point(1, h - 33);
                else
                    labelPathologyName.Location = new Point(labelStartX, h - 33);
            }
            else
            {
                labelPathologyName.Location = new Point(labelStartX, h - 33);
            }

            // Center the "More info" label
            int labelMoreInfoWidth = labelMoreInfo.Width;
            // The name sits 33 pixels above the bottom and "More info" 17 pixels above it, both
            // inside the reserved strip.
            labelMoreInfo.Location = new Point((w - labelMoreInfoWidth) / 2, h - 17);

            // Runs after the chart is resized, because the tier choice reads chart.Height.
            UpdateGraphText();
        }

        private void labelMoreInfo_Click(object sender, EventArgs e)
        {
            // Builds a path to a per-condition PDF under a fixed folder in the 32-bit Program
            // Files directory.
            String filename = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\Evrovex\\Titan Suite\\Documents\\WBT examples\\";

            switch (condition)
            {
                case WBAExampleCondition.Effusion:
                    filename += "WBA Example - ME Effusion.pdf";
                    break;
                case WBAExampleCondition.NegativePressure:
                    filename += "WBA Example - Negative Pressure.pdf";
                    break;
                case WBAExampleCondition.OssicularDiscontinuity:
                    filename += "WBA Example - Ossicular Discontinuity.pdf";
                    break;
                case WBAExampleCondition.Perforation:
                    filename += "WBA Example - Perforation.pdf";
                    break;
                case WBAExampleCondition.OtosclerosisFixatioMidChain:
                    filename += "WBA Example - Otosclerosis.pdf";
                    break;
                case WBAExampleCondition.LooseFit:
                    filename += "WBA Example - Loose Fit.pdf";
                    break;
                case WBAExampleCondition.Blocked:
                    filename += "WBA Example - Blocked.pdf";
                    break;
                // Any other condition, None included, falls back to SuiteDataPath, or an empty
                // string when that is null. File.Exists returns false for a folder or an empty
                // string, so this leads to the "File does not exist" message.
                default:
                    filename = ImpDefaultValues.SuiteDataPath ?? "";
                    break;
            }

            if (File.Exists(filename))
            {
                try
                {
                    // Any exception from Process.Start is shown in a message box instead of being
                    // thrown from the click handler.
                    Process.Start(filename);
                }
                catch (Exception ex)
                {
                    ZALNERO.Common.UI.MessageBox.Show(ex.Message, "Resources.TitleToDialog");
                }
            }
            else
                ZALNERO.Common.UI.MessageBox.Show("File does not exist", "Resources.TitleToDialog");
        }

        /// <summary>
        /// Rebuilds labels only when needed. A product of two offsets that is zero or less means
        /// the old and new heights lie on opposite sides of 200 (or 100), or one sits exactly on
        /// it. For example, 190 to 210 gives 10*-10=-100 and triggers a rebuild. 300 to 302 crosses
        /// nothing and moves only 2 pixels, so it is skipped, while 300 to 306 moves more than 4
        /// pixels and triggers a rebuild.
        /// </summary>
        void UpdateGraphText()
        {
            int thresholdTop = 200;
            bool transitionChange = ((chart.Height - thresholdTop) * (previouslyHeight - thresholdTop) <= 0      // The height is above/below the threshold
                || Math.Abs(chart.Height - previouslyHeight) > 4)                                                   // The height has increased more than a few pixels
                || ((chart.Height - thresholdTop/2) * (previouslyHeight - thresholdTop/2) <= 0)                    // The height is above/below the threshold
                || Math.Abs(chart.Height - previouslyHeight) > 4;                                                   // The height has increased more than a few pixels

            // Stored even when nothing is rebuilt, so each call compares against the previous
            // call's height.
            previouslyHeight = chart.Height;
            if (transitionChange)
            {
                // Everything is cleared first, so labels and gridlines from an earlier tier never
                // pile up.
                absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
                absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
                absorbanceCurve.CoordinateSystem.YAxis.ClearGridLines();
                absorbanceCurve.CoordinateSystem.XAxis.ClearGridLines();

                // Over 200 pixels: unit texts, Y labels every 20%, and an X label at every octave
                // from .25 to 8 kHz.
                if (chart.Height > thresholdTop)
                {
                    chart.ShowCoordinateSystems = true;
                    absorbanceCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringAbsorbance, 1);
                    absorbanceCurve.CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.Left;
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.2, "20%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.4, "40%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.6, "60%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.8, "80%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1, "100%");
                    absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(10, LineStyle.Solid, 1);
                    absorbanceCurve.CoordinateSystem.XAxis.SetUnits("kHz", 1);
                    absorbanceCurve.CoordinateSystem.XAxis.Logarithmic = true;
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(250, ".25");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(1000, "1");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                    absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Solid, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });
                    absorbanceCurve.CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.Left;
                }
                else if (chart.Height > (thresholdTop/2))
                {
                    chart.ShowCoordinateSystems = true;
                    absorbanceCurve.CoordinateSystem.YAxis.SetUnits("", 1);
                    absorbanceCurve.CoordinateSystem.XAxis.SetUnits("", 1);
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0, "0%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
                    absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1, "100%");
                    absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(4, LineStyle.Solid, 1);
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                    absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                    absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Solid, new double[] { 1, 500, 2000, 8000});
                }
                else
                {
                    // 100 pixels or less: the coordinate systems are hidden and only gridlines
                    // remain.
                    chart.ShowCoordinateSystems = false;
                    chart.ShowGridLines = true;
                    absorbanceCurve.CoordinateSystem.YAxis.SetUnits("", 1);
                    absorbanceCurve.CoordinateSystem.XAxis.SetUnits("", 1);
                    absorbanceCurve.CoordinateSystem.YAxis.AddGridLines(LineStyle.Solid, new double[] { 1, 0.015, 0.25, 0.5, 0.75, 1 });
                    absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Solid, new double[] { 1, 226, 500, 2000, 7700 });
                }

                chart.Margin = new Padding(0);
                // Forces a repaint so the new labels appear without waiting for another change.
                chart.InvalidateAll();
            }
        }

        /// <summary>
        /// Clicks outside the chart are ignored here; chart clicks are handled by chart_MouseClick.
        /// </summary>
        private void WideBandAbsorbanceExampleControl_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Three outcomes. A selection caused by this control's click consumes isClicked and
        /// toggles the colour. A notice that arrives when no click is pending resets the control. A
        /// deselect while a click is pending changes nothing and leaves isClicked set.
        /// </summary>
        public void ShowSelectedData(bool selected)
        {
            // Note: If selected==true then this control was just selected
            //       If isClicked==true then this control got a mouse click

            if (selected && isClicked)
            {
                // This control was just selected (through a mouse click)
                isClicked = false;
                // isSelected still holds its value from before the click here when this is called
                // from inside ShowWbaExampleData, so true means the click was a deselect.
                if (isSelected)
                {
                    BackColor = Color.Transparent;              // Make unselected
                    isSelected = false;
                }
                else
                {
                    BackColor = Color.Orange;                   // Make selected
                }
            }
            else if (!isClicked)
            {
                BackColor = Color.Transparent;                  // Reset
                isSelected = false;
            }
        }

        /// <summary>
        /// Acts only when not selected, so it never toggles off. It goes through chart_MouseClick
        /// with null arguments, which that method does not read, and has no effect without
        /// subscribers.
        /// </summary>
        public void Select()
        {
            if (!isSelected)
                this.chart_MouseClick(null, null);
        }
    }
}
