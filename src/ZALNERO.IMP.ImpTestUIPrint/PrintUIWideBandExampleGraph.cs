/*
 * A user control holding one chart of a single absorbance curve, with a caption label naming the
 * example condition. The chart's y-axis runs from 0 to 1 and is labelled in percent. Its
 * logarithmic x-axis runs from 226 to 8000, with labels at 500, 2000 and 8000 shown in thousands.
 * The owning element sets Data, Condition and Color, then sizes and positions the control. Print
 * draws the chart and caption at the control's location offset by the page rectangle.
 */
namespace ZALNERO.IMP.ImpTestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using ZALNERO.Common.GeneralSuiteAndModuleInterface;
    using ZALNERO.Common.IaGraph;
    using ZALNERO.Common.UI;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ImpCommon.Properties;

    public partial class PrintUIWideBandExampleGraph : UserControl
    {
        private ZALNERO.Common.IaGraph.Chart chart;
        private LineCurve absorbanceCurve;
        private FilledCurve curveShading;
        /// <summary>
        /// The default colour is black. Setting Color updates both this field and the curve.
        /// </summary>
        private Color color = Color.Black;
        private WBAExampleCondition condition;

        /// <summary>
        /// InitializeComponent creates the label and wires Resize before InitGraph creates the
        /// chart, so the resize handler can run while the chart is still null.
        /// </summary>
        public PrintUIWideBandExampleGraph()
        {
            InitializeComponent();
            this.InitGraph();
        }

        /// <summary>
        /// The y-axis range is fixed at 0 to 1 and the x-axis range at 226 to 8000, independent of
        /// the data. Curve points outside those ranges are not rescaled.
        /// </summary>
        private void InitGraph()
        {
            this.chart = new Chart();
            this.chart.Dock = DockStyle.None;
            this.chart.TitleText = string.Empty;

            this.absorbanceCurve = this.chart.NewCurve<LineCurve>();
            this.absorbanceCurve.Color = this.color;
            this.absorbanceCurve.LineWidth = 3;
            this.absorbanceCurve.CoordinateSystem = this.chart.NewCoordinateSystem();
            this.absorbanceCurve.CoordinateSystem.YAxis.ClearLabels();
            this.absorbanceCurve.CoordinateSystem.XAxis.ClearLabels();
            this.absorbanceCurve.CoordinateSystem.YAxis.ClearGridLines();
            this.absorbanceCurve.CoordinateSystem.XAxis.ClearGridLines();
            this.absorbanceCurve.CoordinateSystem.YAxis.Min = 0.0;
            this.absorbanceCurve.CoordinateSystem.YAxis.Max = 1.0;
            this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.0, "0%");
            this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(0.5, "50%");
            this.absorbanceCurve.CoordinateSystem.YAxis.AddCustomLabel(1.0, "100%");
            this.absorbanceCurve.CoordinateSystem.YAxis.SetAutoGrid(4, LineStyle.Solid, 1);
            this.absorbanceCurve.CoordinateSystem.XAxis.Min = 226;
            this.absorbanceCurve.CoordinateSystem.XAxis.Max = 8000;
            this.absorbanceCurve.CoordinateSystem.XAxis.Logarithmic = true;
            this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(500, ".5");
            this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
            this.absorbanceCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
            this.absorbanceCurve.CoordinateSystem.XAxis.AddGridLines(LineStyle.Solid, new double[] { 1, 250, 500, 1000, 2000, 4000, 8000 });

            this.curveShading = this.chart.NewCurve<FilledCurve>();
            this.curveShading.CoordinateSystem = this.absorbanceCurve.CoordinateSystem;
            this.curveShading.DataList.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Min, this.curveShading.CoordinateSystem.YAxis.Min));
            this.curveShading.DataList.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Max, this.curveShading.CoordinateSystem.YAxis.Min));
            this.curveShading.DataList2.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Min, this.curveShading.CoordinateSystem.YAxis.Max));
            this.curveShading.DataList2.Add(new XYPoint(this.curveShading.CoordinateSystem.XAxis.Max, this.curveShading.CoordinateSystem.YAxis.Max));

            this.curveShading.Color = System.Drawing.Color.FromArgb(30, System.Drawing.Color.Black);
            this.curveShading.Color2 = Color.Transparent;

            this.chart.ClearAll();
            this.chart.AddCurve(this.absorbanceCurve);
            this.Controls.Add(this.chart);
        }

        /// <summary>
        /// The setter replaces any earlier points. Y values below 0.01 are raised to 0.01, so -0.2
        /// becomes 0.01 and 0.5 stays 0.5.
        /// </summary>
        public List<XYPoint> Data
        {
            set
            {
                this.absorbanceCurve.DataList.Clear();
                foreach (XYPoint pt in value)
                {
                    this.absorbanceCurve.DataList.Add(new XYPoint(pt.X, Math.Max(pt.Y, 0.01)));
                }
            }
        }

        #region GUI interaction

        private void PrintUIWideBandExampleGraph_Resize(object sender, EventArgs e)
        {
            // This guards the resize events raised while InitializeComponent applies resources,
            // which happen before InitGraph has created the chart.
            if (this.chart == null || this.labelCondition == null)
            {
                return;
            }

            // Sizes below 8 px in either dimension leave the previous layout in place.
            if (this.Width < 8 || this.Height < 8)
            {
                return;
            }

            this.chart.Width = this.Width;
            // This is the inverse of the parent's w = 1.34 * (s + 28), so the chart height comes
            // back close to the parent's s. For example, Width 171 gives 171 / 1.34 - 28 = 99.6,
            // truncated to 99.
            this.chart.Height = (int)(this.Width / 1.34 - 28);
            this.chart.Location = new Point(0, 0);

            // updated position of condition label
            int labelWidth = this.labelCondition.Width;
            // The caption is centred horizontally with its top 17 px above the control's bottom
            // edge.
            this.labelCondition.Location = new Point((this.Width - labelWidth) / 2, this.Height - 17);
        }

        #endregion

        public WBAExampleCondition Condition
        {
            get
            {
                return this.condition;
            }

            // Each listed condition maps to a localised resource string. Any other value leaves
            // the caption empty.
            set
            {
                this.condition = value;
                // update the name of this picture
                string str = "";
                switch (this.condition)
                {
                    case WBAExampleCondition.MiddleEarEffusion:
                        str = Resources.stringMEEffusion;
                        break;
                    case WBAExampleCondition.NegativePressure:
                        str = Resources.stringNegativePressure;
                        break;
                    case WBAExampleCondition.OssicularDiscontinuity:
                        str = Resources.stringOssicularDiscontinuity;
                        break;
                    case WBAExampleCondition.Perforation:
                        str = Resources.stringPerforation;
                        break;
                    case WBAExampleCondition.Otosclerosis:
                        str = Resources.stringOtosclerosis;
                        break;
                    case WBAExampleCondition.LooseFit:
                        str = Resources.stringLooseFit;
                        break;
                    case WBAExampleCondition.Blocked:
                        str = Resources.stringBlocked;
                        break;
                }

                this.labelCondition.Text = str;
            }
        }

        public Color Color
        {
            set
            {
                this.color = value;
                this.absorbanceCurve.Color = this.color;
            }
        }

        /// <summary>
        /// rect is the parent's print rectangle and this.Location is the control's offset inside
        /// the parent. Adding both to the chart's own location gives the chart's position on the
        /// page.
        /// </summary>
        public void Print(System.Drawing.Graphics content, Rectangle rect)
        {
            // The chart object often throws an err of some kind
            try
            {
               Rectangle printArea = new Rectangle(
                    this.chart.Location.X + rect.X + this.Location.X,
                    this.chart.Location.Y + rect.Y + this.Location.Y,
                    this.chart.Size.Width,
                    this.chart.Size.Height);
                // Rendering errors are swallowed so that the caption below is still printed.
                this.chart.RenderForPrint(content, printArea);
            }
            catch
            {
            }

            // Draw the header strings
            Point labelLocation = labelCondition.Location;
            labelLocation.Offset(rect.Location);
            labelLocation.Offset(this.Location);

            // The caption is forced to black before drawing, whatever colour it had on screen.
            labelCondition.ForeColor = Color.Black;
            Shapes.DrawText(content, new Rectangle(labelLocation, labelCondition.Size), labelCondition.Text, labelCondition.Font, labelCondition.TextAlign, labelCondition.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
        }
    }
}
