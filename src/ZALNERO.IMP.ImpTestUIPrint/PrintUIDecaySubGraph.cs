/*
 * Renders one reflex decay recording as a line chart stacked above a strip of result labels. The
 * constructor fixes both axes from the test duration and the display options. It plots the data
 * line in the ear's colour and fills the labels with the level, pressure, stimulus and decay
 * values. Resizing gives the chart the height left over after the labels. Draw renders the chart
 * and labels onto a print graphics context at this control's position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.IMP.ImpTestUIPrint {
    /// <summary>
    /// A printable control holding one decay chart and its labels; PrintUIDecay stacks several of
    /// these vertically.
    /// </summary>
    public class PrintUIDecaySubGraph : UserControl
    {
        #region private attributes

        private Chart chart;
        private PrintUIDecaySubGraphLabels labels;
        private IContainer components;

        #endregion

        #region public constructors

        /// <summary>
        /// The test duration sets the time axis in seconds. displayAsPositive chooses between an
        /// upward y-axis running from -0.05 to the top value and an inverted one. displayAs0_15
        /// makes the top value 0.15 instead of 0.25.
        /// </summary>
        public PrintUIDecaySubGraph(ReflexDecayTestDataLine testDataLine, int testDuration, bool displayAsPositive, bool displayAs0_15)      
        {
            this.InitializeComponent();
            // chart
            this.chart = new Chart();
            this.chart.Dock = DockStyle.Top;
            this.chart.BackColor = Color.Transparent;
            this.chart.ShowCoordinateSystems = true;
            this.chart.TabIndex = 0;
            // titel
            if (testDataLine.earSide == EarSide.Right)
            {
                // The title includes the right-ear text only for EarSide.Right; every other ear
                // side gets the left-ear text.
                this.chart.TitleText = ImpCommon.Properties.Resources.StringDecay + " " +
                                       ImpCommon.Properties.Resources.StringRight;
            }
            else
            {
                this.chart.TitleText = ImpCommon.Properties.Resources.StringDecay + " " +
                                       ImpCommon.Properties.Resources.StringLeft;
            }
            // coordinate system
            CoordinateSystem cs = this.chart.NewCoordinateSystem();

            // x-axis
            Axis axis = cs.XAxis;
            axis.Min = 0;
            axis.SetUnits(ImpCommon.Properties.Resources.StringSecondShort, 1);
            axis.Logarithmic = false;
            axis.LabelFormat = "0";
            axis.OrderIndex = -1;
            axis.AxisPlacement = ZALNERO.Common.IaGraph.Placement.Start;
            if (displayAsPositive)
            {
                // In each branch the time axis sits at the same y value as the y-axis Min set
                // below: -0.05 for the upward layout, and 0.15 or 0.25 for the inverted one.
                axis.FloatingAxisLocation = -0.05;
            }
            else
            {
                axis.FloatingAxisLocation = displayAs0_15 ? 0.15 : 0.25;
            }
            // The axis extends 2 seconds past the test duration. For example, a 30-second test
            // runs from 0 to 32.
            axis.Max = testDuration + 2;
            // Only durations of 10, 15, 20, 25 and 30 get x labels and grid lines; any other
            // duration leaves the axis without them.
            switch (testDuration)
            {
                case 10:
                    axis.AddLabels(0, testDuration, 5);
                    axis.SetAutoGrid(2, testDuration, 5, LineStyle.Auto);
                    break;
                case 15:
                case 30:
                    axis.AddLabels(0, testDuration, 3);
                    axis.SetAutoGrid(5, testDuration, 5, LineStyle.Auto);
                    break;
                case 20:
                case 25:
                    axis.AddLabels(0, testDuration, 5);
                    axis.SetAutoGrid(5, testDuration, 5, LineStyle.Auto);
                    break;
            }
            
            // y-axis
            Axis axisY = cs.YAxis;
            double max = 0.25;
            if (displayAs0_15)
            {
                max = 0.15;
            }
            if (displayAsPositive)
            {
                axisY.Min = -0.05;
                axisY.Max = max;
            }
            else
            {
                // Setting Min above Max makes the y-axis run in reverse for the inverted display.
                axisY.Min = max;
                axisY.Max = -0.05;
            }
            axisY.Logarithmic = false;
            axisY.LabelFormat = "0.0";
            axisY.SetUnits(ImpCommon.Properties.Resources.StringMl, 1);
            axisY.AxisPlacement = ZALNERO.Common.IaGraph.Placement.Start;
            axisY.FloatingAxisLocation = 0;
            // Labels run from 0 up to 0.05 below the top value, and the grid count is the top
            // value divided by 0.05. That gives 5 gridlines for 0.25 and 3 for 0.15.
            axisY.AddLabels(0, max - 0.05, 1);
            axisY.SetAutoGrid(0.05, max, (int)Math.Round(max / 0.05), LineStyle.Auto);
            // A one-element array holds a single zero, so one extra gridline is drawn at y = 0.
            double[] d = new double[1];
            axisY.AddGridLines(LineStyle.Gridline, d);
            // curve
            LineCurve curve = this.chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = cs;
            List<XYPoint> dataList = new List<XYPoint>();
            foreach (XYPoint xyp in testDataLine.ResultData.DataList)
            {
                XYPoint pnt = xyp;
                // X values are divided by 1000 to fit the time axis, whose units are seconds.
                pnt.X = xyp.X / 1000;
                dataList.Add(pnt);
            }
            curve.DataList = dataList;
            // Right-ear curves are red; all others are blue.
            if (testDataLine.earSide == EarSide.Right)
            {
                curve.Color = Color.Red;
            }
            else
            {
                curve.Color = Color.Blue;
            }
            this.chart.AddCurve(curve);
            this.Controls.Add(this.chart);

            // labels
            this.labels = new PrintUIDecaySubGraphLabels();
            this.labels.LevelValue = testDataLine.Level.ToString();
            this.labels.LevelUnit = ImpCommon.Properties.Resources.dBHL;
            this.labels.PressureValue = testDataLine.TestPressure.ToString();
            this.labels.PressureUnit = ImpCommon.Properties.Resources.StringDapa;
            this.labels.StimulusValue = StimulusDictionary.GetStimulusText(testDataLine.Stimulus);
            this.labels.StimulusUnit = OutputDictionary.GetOutputText(testDataLine.Output);
            // Decay values of 32700 or more leave the label blank instead of printing the number.
            if (testDataLine.DecayValue < 32700)
            {
                this.labels.DecayValue = testDataLine.DecayValue.ToString();
            }
            else
            {
                this.labels.DecayValue = "";
            }
            this.labels.DecayUnit = ImpCommon.Properties.Resources.stringPercent;
            this.labels.Dock = DockStyle.Bottom;
            this.Controls.Add(this.labels);

            // Sizes the chart once for the initial layout, then hooks the same handler so that
            // later resizes, such as from PrintUIDecay.ResizeGraph, repeat it.
            this.ResizeGraph(null, null);
            this.ResumeLayout(false);
            this.Resize += new EventHandler(ResizeGraph);
        }

        public void Draw(Graphics content, Rectangle rect)
        {
            // The control's location within its parent is added to the print rectangle's origin,
            // placing each stacked subgraph at its own offset on the page.
            Point subGraphPosition = this.Location;
            subGraphPosition.Offset(rect.Location);
            Rectangle subGraphRectangle = new Rectangle(subGraphPosition, this.chart.Size);
            this.chart.RenderForPrint(content, subGraphRectangle);

            // The labels get the same origin but the full print rectangle's size, not the chart's
            // size.
            Rectangle labelRectangle = new Rectangle(subGraphPosition, rect.Size);
            this.labels.DrawLabels(content, labelRectangle);
        }
        #endregion

        private void ResizeGraph(object sender, EventArgs e)
        {
            // The chart is only shrunk when there is room left above the labels; otherwise it
            // keeps its previous height.
            if (this.Height > this.labels.Height)
            {
                this.chart.Height = this.Height - this.labels.Height ;
            }
            this.chart.UpdateUi();
        }

        private void DisposeAllGUIElements()
        {
            if (this.chart != null)
            {
                this.chart.Dispose();
                this.chart = null;
            } 
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose; the chart is disposed
        /// on both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            DisposeAllGUIElements();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
