/*
 * Builds a printable reflex latency chart for one test data line. The constructor creates a Chart
 * with one coordinate system and one curve, takes the title and curve colour from the ear side,
 * then docks a labels control underneath and fills it from the same data line. ResizeGraph gives
 * the chart whatever height is left above the labels, and it runs once during construction and
 * again on every Resize. Draw renders the chart and then the labels into a Graphics at an offset,
 * using the control's current layout. Dispose releases both child controls.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using System.Drawing;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	/// <summary>
	/// Printable reflex latency graph for one ear with its labels.
	/// </summary>
	public class PrintUILatencySubGraph : UserControl
	{
		/// <summary>
		/// Created in code rather than in InitializeComponent; ResizeGraph, Draw and disposal all
		/// read it.
		/// </summary>
		private Chart chart;
        private PrintUILatencySubGraphLabels labels;

		System.ComponentModel.IContainer components;

		public PrintUILatencySubGraph(ReflexLatencyTestDataLine testDataLine, bool displayAsPositive, bool displayAs0_15)
		{
            InitializeComponent();

            chart = new Chart();
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.BackColor = System.Drawing.Color.Transparent;
            this.chart.ShowCoordinateSystems = true;
            this.chart.TabIndex = 0;
            if (testDataLine.earSide == EarSide.Right)
            {
                this.chart.TitleText = ImpCommon.Properties.Resources.StringLatency + " " + ImpCommon.Properties.Resources.StringRight;
            }
            else
            {
                this.chart.TitleText = ImpCommon.Properties.Resources.StringLatency + " " + ImpCommon.Properties.Resources.StringLeft;
            }

            CoordinateSystem CoordSys = chart.NewCoordinateSystem();

            Axis XAxis = CoordSys.XAxis;
            XAxis.Min = 0;
            XAxis.SetUnits(ImpCommon.Properties.Resources.StringMS, 1.0);
            XAxis.Logarithmic = false;
            XAxis.LabelFormat = "0";
            XAxis.OrderIndex = -1;
            XAxis.AxisPlacement = Placement.Cross;
            // The X axis crosses the Y axis at the Y axis Min in both cases: -0.05 when values
            // rise upward, and max_value (0.15 or 0.25) when the Y axis is inverted below.
            if (displayAsPositive)
                XAxis.FloatingAxisLocation = -0.05;
            else
                XAxis.FloatingAxisLocation = displayAs0_15 ? 0.15 : 0.25;
            XAxis.Max = 300;
            XAxis.AddLabels(0, 300, 3);
            XAxis.SetAutoGrid(50, 300, 5);

            Axis YAxis = CoordSys.YAxis;
            double max_value = 0.25;
            if (displayAs0_15)
                max_value = 0.15;
            // When not displayed as positive, Min and Max are swapped, so max_value becomes the
            // axis Min and the Y axis runs from max_value to -0.05.
            if (displayAsPositive)
            {
                YAxis.Min = -0.05;
                YAxis.Max = max_value;
            }
            else
            {
                YAxis.Min = max_value;
                YAxis.Max = -0.05;
            }
            YAxis.Logarithmic = false;
            YAxis.LabelFormat = "0.0";
            YAxis.SetUnits(ImpCommon.Properties.Resources.StringMl, 1.0);
            YAxis.AxisPlacement = Placement.Cross;
            // Labels stop one 0.05 step short of max_value, so they run from 0 to 0.2 on the 0.25
            // scale and from 0 to 0.1 on the 0.15 scale.
            YAxis.AddLabels(0, max_value - 0.05, 1);
            // The count is the number of 0.05 steps up to max_value. 0.25/0.05 gives 5. 0.15/0.05
            // comes out as 2.9999999999999996 in double arithmetic, and Math.Round turns it into 3
            // where a plain cast would give 2.
            YAxis.SetAutoGrid(0.05, max_value, (int)Math.Round(max_value / 0.05));
            YAxis.FloatingAxisLocation = 0.0;
            YAxis.AddGridLines(LineStyle.Grey | LineStyle.Dotted, new double[] { 0 });

            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = CoordSys;
            curve.DataList = testDataLine.ResultData.DataList;

            if (testDataLine.earSide == EarSide.Right)
            {
                curve.Color = System.Drawing.Color.Red;
            }
            else
            {
                curve.Color = System.Drawing.Color.Blue;
            }
            chart.AddCurve(curve);

            Controls.Add(chart);

            this.labels = new PrintUILatencySubGraphLabels();
            // Each labels setter rewrites its caption immediately. The labels control's own width
            // picks short or long captions, so the text is rebuilt when that control resizes.
            this.labels.LevelValue = testDataLine.Level.ToString();
            this.labels.LevelUnit = ImpCommon.Properties.Resources.dBHL;
            this.labels.PressureValue = testDataLine.TestPressure.ToString();
            this.labels.PressureUnit = ImpCommon.Properties.Resources.StringDapa;
            this.labels.StimulusValue = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.StimulusDictionary.GetStimulusText(testDataLine.Stimulus);
            this.labels.StimulusUnit = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.OutputDictionary.GetOutputText(testDataLine.Output);
            this.labels.DecayValue = testDataLine.LatencyValue.ToString();
            this.labels.DecayUnit = ImpCommon.Properties.Resources.StringMS;

            labels.Dock = DockStyle.Bottom;
            this.Controls.Add(labels);
            // Called by hand once the labels exist, because it reads labels.Height; the event is
            // hooked only afterwards, so later resizes repeat the same fit.
            this.ResizeGraph(null, null);
            ResumeLayout(false);
            Resize += new EventHandler(this.ResizeGraph);
		}

        /// <summary>
        /// The chart is drawn at this control's Location shifted by rect.Location, at the chart's
        /// current size. The labels get the same origin with rect's full size, and DrawLabels adds
        /// the labels control's own Location, which reaches its bottom-docked position.
        /// </summary>
        public void Draw(Graphics content, Rectangle rect)
        {
            Point chartLocations = Location;
            chartLocations.Offset(rect.Location);
            Rectangle chartRect = new Rectangle(chartLocations, chart.Size);
            chart.RenderForPrint(content, chartRect);

            Rectangle labelRect = new Rectangle(chartLocations, rect.Size);
            labels.DrawLabels(content, labelRect);
        }
        	
        private void ResizeGraph(object sender, EventArgs e)
		{
            // If this control is no taller than the labels, the chart keeps its previous height
            // instead of receiving zero or a negative value.
            if (this.Height > labels.Height)
            {
                this.chart.Height = (this.Height - labels.Height);
            }

            chart.UpdateUi();
		}

        /// <summary>
        /// Both fields are set to null after disposal, so a second call skips them.
        /// </summary>
        private void DisposeAllGUIElements()
        {
            if (labels != null)
            {
                labels.Dispose();
                labels = null;
            }

            if (chart != null)
            {
                chart.Dispose();
                chart = null;
            }
        }

        #region IDisposable implementation

		/// <summary>
		/// Disposes the control and its children.
		/// </summary>
		/// <param name="disposing">True if unmanaged references should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

            // Runs outside the disposing check, so the chart and labels are disposed for either
            // value of disposing, before the base class.
            DisposeAllGUIElements();

            base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUILatencySubGraph));
			this.SuspendLayout();
			// 
			// PrintUILatencySubGraph
			// 
            resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PrintUILatencySubGraph";
			this.ResumeLayout(false);

		}
		#endregion
    }
}
