/*
 * Shows one green line curve in a chart nested inside two panels. The constructor sets up the
 * curve and its axes once. SetNewEEGVal replaces every point and redraws. The resize handler
 * refits the inner panel and the chart.
 */
using ZALNERO.Common;
using ZALNERO.Common.IaGraph;
using ZALNERO.Common.UI;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System.Drawing;

namespace ZALNERO.ABRIS.TestUI
{
    public partial class SimpleGraph : System.Windows.Forms.UserControl
    {
        private LineCurve eegCurve;

        public SimpleGraph()
        {
            InitializeComponent();

            // The curve gets its own coordinate system, with X from 0 to 100 to match the samples
            // plotted by SetNewEEGVal and Y from -50 to 50.
            eegCurve = chart1.NewCurve<LineCurve>();
            eegCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            eegCurve.CoordinateSystem.XAxis.AxisPlacement = Placement.High;
            eegCurve.CoordinateSystem.XAxis.Min = 0;
            eegCurve.CoordinateSystem.XAxis.Max = 100;
            eegCurve.CoordinateSystem.YAxis.Min = -50;
            eegCurve.CoordinateSystem.YAxis.Max = 50;
            eegCurve.Color = System.Drawing.Color.Green;

            eegCurve.CoordinateSystem.XAxis.SetUnits("", 0);
            eegCurve.CoordinateSystem.YAxis.SetUnits("", 0);
            chart1.AddCurve(eegCurve);
        }

        public Color GraphColor
        {
            get { return this.eegCurve.Color; }
            set { this.eegCurve.Color = value; }
        }

        public void SetNewEEGVal(double[] raw)
        {
            this.eegCurve.DataList.Clear();

            // Exactly the first 100 entries are plotted, with x set to the index. raw needs at
            // least 100 elements or indexing throws, and any further entries are ignored.
            for (int i=0; i < 100; i++)
            {
                this.eegCurve.DataList.Add(new XYPoint(i, raw[i]));
            }

            chart1.UpdateUi();
        }

        private void SimpleGraph_Resize(object sender, System.EventArgs e)
        {
            panel2.Location = new System.Drawing.Point(5, 5);
            panel2.Size = new System.Drawing.Size(panel1.Width-10, panel1.Height-10);

            
            // The chart is made 1.5 times as wide as panel2 and shifted 32 pixels left, so panel2
            // clips part of it. At 619x307, panel2 becomes 609x297 and the chart 913x297.
            int h = panel2.Height;
            int w = (int)(1.5 * panel2.Width);

            chart1.Size = new System.Drawing.Size(w, h);
            chart1.Location = new System.Drawing.Point(-32, 0);
            
        }
    }
}
