/*
 * Shows a reflex latency graph with level, pressure, stimulus and latency values in two layouts:
 * full caption rows under the graph, and a compact legend table. Callers push values through the
 * setters, which write both label sets, and forward curves, ear selection and display options to
 * the graph. The latency, level and pressure setters re-post themselves to the UI thread when
 * called from another thread. ResizeControl measures the display area with GetControlSize and
 * shows either the full rows, the legend, or the graph alone with a title built from the legend
 * values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using System.Globalization;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ImpTestUI
{
    public partial class LatencyTemplateControl : UserControl
    {
        /// <summary>
        /// Only minLarge and minSmall are compared against DisplayRectangle in GetControlSize.
        /// </summary>
        Size minLarge;
        Size minMedium; 
        Size minSmall;
        /// <summary>
        /// Appended right after the stimulus value in the graph title; it stays null until
        /// SetStimulusSmallFormat is called, and a null string appends nothing.
        /// </summary>
        private string OutputSmallFormat;
        /// <summary>
        /// When true and the control is Small, the latency and level setters put the composed title
        /// on the graph; otherwise they clear it.
        /// </summary>
        private bool showTitle;
        public bool ShowTitle { get => showTitle; set => showTitle = value; }
        /// <summary>
        /// Only stores the flag; the graph's own IsDecay is set to false in the constructor and is
        /// not changed here.
        /// </summary>
        public bool IsDecay { get => isDecay; 
            set
            {
                isDecay = value;
            }
        
        }

        bool isDecay = true;

        /// <summary>
        /// Lets the string setters re-post themselves to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void UpdateEditBox(string text);
        public LatencyTemplateControl()
        {
            // Double buffering and user painting reduce flicker, and transparent back color
            // support is needed because the designer sets BackColor to Transparent.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            if (GRG != null)
                GRG.Dispose();

            // The graph is created before InitializeComponent but added afterwards, because
            // tableLayoutPanel1 only exists once InitializeComponent has run.
            GRG = new GeneralReflexGraph();
            GRG.Dock = DockStyle.Fill;
            GRG.IsDecay = false;


            InitializeComponent();

            tableLayoutPanel1.Controls.Add(GRG, 0, 0);
            // Columns 0 to 3 hold the caption and value labels, so a span of 4 gives the graph the
            // full width of row 0.
            tableLayoutPanel1.SetColumnSpan(GRG, 4);


            // Example: a 200 by 500 area is Small because its width is under 210; 300 by 500 is
            // Large; 300 by 300 is Medium.
            minLarge.Width = 280;
            minLarge.Height = 400;
            
            minMedium.Width = 210; 
            minMedium.Height = 240;
            
            minSmall.Width = 210; 
            minSmall.Height = 240;
            
            // The starting 155 by 125 size is below the small thresholds, so the control starts in
            // Small mode.
            this.Size = new Size(155, 125);

            UpdateResources();
        }

        private void UpdateResources()
        {
            // The full captions go in the rows under the graph; the short ones go in the legend
            // table.
            leveText.Text = ImpCommon.Properties.Resources.StringDecayControlLevel;
            PressureText.Text = ImpCommon.Properties.Resources.stringPressuredaPa;
            stimulusText.Text = ImpCommon.Properties.Resources.StringStimulus;
            LatencyValueText.Text = ImpCommon.Properties.Resources.StringLatencyControlValue;


            labelLevelTextt2.Text = ImpCommon.Properties.Resources.StringDecayControlLevelShort;
            labelPressureLeft2.Text = ImpCommon.Properties.Resources.StringPressureShort;
            stimulusTextShort.Text = ImpCommon.Properties.Resources.StringStimulusShort;
            LatencyValueTextLShort.Text = ImpCommon.Properties.Resources.LatencyValueTestShort;



        }

        /// <summary>
        /// This method does not marshal, unlike the latency setter, so it must be called on the UI
        /// thread.
        /// </summary>
        public void SetStimulusText(string text)
        {
            stimulusText.Text = ImpCommon.Properties.Resources.StringStimulus + " " + text;

            StimulusLabelText2.Text = text;
        }

        public void SetStimulusSmallFormat(string text)
        {
            OutputSmallFormat  = text;
        }

        


        public void SetStimulusValue(string text)
        {
            stimulusLabel.Text = text;

            StimulusLabelValue2.Text= text;
        }

        public void SetLatencyValue(string text)
        {
            if (this.InvokeRequired)
            {
                UpdateEditBox d = new UpdateEditBox(SetLatencyValue);
                // BeginInvoke returns at once; the labels and graph change later, when the UI
                // thread runs the posted call.
                this.BeginInvoke(d, new object[] { text });
            }
            else
            {
                // An empty string clears both value labels and leaves the graph line as it is.
                if (text == "")
                {
                    LatencyValueLabel.Text = "";
                    LatencyLabelValue2.Text = "";
                }
                else
                {
                    // "32700" and "NaN" count as no value: no line is drawn and the labels are
                    // cleared. Any other text is parsed with '.' as the decimal separator, and
                    // non-numeric text throws FormatException.
                    if ((text != "32700") && (text != "NaN"))
                    {
                        double lat = System.Convert.ToDouble(text, CultureInfo.InvariantCulture);
                        GRG.ShowLine(lat);
                    }

                    if ((text == "32700") || (text == "NaN"))
                    {
                        LatencyValueLabel.Text = "";
                        LatencyLabelValue2.Text = "";
                    }
                    else
                    {
                        string lengthString;
                        // Display text is cut to six characters, so "12.34567" shows as "12.345";
                        // the graph still gets the full value.
                        if (6 < text.Length)
                            lengthString = text.Substring(0, 6);
                        else
                            lengthString = text;

                        LatencyValueLabel.Text = lengthString;

                        LatencyLabelValue2.Text = lengthString;
                    }
                }

                // Runs after the labels change, so the title includes the new value.
                if ((GetControlSize() == TitanControlSize.Small) && this.showTitle)
                {
                    GRG.SetGraphTitle(GetGraphTitle());
                }
                else
                    GRG.SetGraphTitle("");
                
            }
        }


        public void SetLevelValue(string text)
        {
            if (this.InvokeRequired)
            {
                UpdateEditBox d = new UpdateEditBox(SetLevelValue);
                this.BeginInvoke(d, new object[] { text });
            }
            else
            {
                levelLabel.Text = text;
                LevelLabelValue2.Text = text;

                if ((GetControlSize() == TitanControlSize.Small) && this.showTitle)
                {
                    GRG.SetGraphTitle(GetGraphTitle());
                }
                else
                    GRG.SetGraphTitle("");

                
            }
        }


        public void SetPressureValue(string text)
        {
            if (this.InvokeRequired)
            {
                UpdateEditBox d = new UpdateEditBox(SetPressureValue);
                this.BeginInvoke(d, new object[] { text });
            }
            else
            {
                PressureLabel.Text = text;
                PressureLabelValue2.Text = text;
            }
        }

        /// <summary>
        /// Recolors the value labels and passes the side on to the graph.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            ChangeLabelsColor(side);
            GRG.OnChangeSelectedEar(side);
        }

        private void ChangeLabelsColor(EarSide side)
        {
            Color backColor = Color.Blue;

            // Left turns the value labels red and every other side blue; caption labels keep their
            // color.
            if (side == EarSide.Left)
                backColor = Color.Red;
            else
                backColor = Color.Blue;


            PressureLabel.ForeColor = backColor;
            levelLabel.ForeColor = backColor;
            LatencyValueLabel.ForeColor = backColor;
            stimulusLabel.ForeColor = backColor;

            StimulusLabelValue2.ForeColor = backColor;
            PressureLabelValue2.ForeColor = backColor;
            LevelLabelValue2.ForeColor = backColor;
            LatencyLabelValue2.ForeColor = backColor;
        }


        public void InitGraphToolTip()
        {
            // Takes the title as it is now; later value changes do not update the tooltip.
            GRG.GraphToolTip = GetGraphTitle();
        }

        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
           
            GRG.SendMessageToLatencyControls(rtdi);
        }

        public void UpdateCurves(
                List<XYPoint> newReflexCurve,
                List<XYPoint> newRStimulusCurve,
                EarSide side)
        {
            // Clears the graph first so the curves from the previous test are removed before the
            // new ones are drawn.
            Clear();
            GRG.UpdateCurves(newReflexCurve, newRStimulusCurve, side);
        }

        public void Clear()
        {
            GRG.Clear();
        }

        

        public void SetDisplayPositive(bool value) 
        {
            GRG.DisplayPositive = value; ;
        }

        public void SetDisplayAs_0_15(bool value) 
        {
            GRG.DisplayAs_0_15 = value;
            // Rebuilds the graph so the new range setting takes effect.
            GRG.InitGraph();
        }

        public void UpdateUi()
        {
            GRG.UpdateUi();
        }

        public void ResizeControl()
        {
            // Layout is suspended so the row height changes below are applied as one layout pass.
            this.SuspendLayout();

            switch (GetControlSize())
            {
                case TitanControlSize.Large:

                    // Row 0 holds the graph, rows 1 and 2 the caption rows, and row 3 the legend
                    // table.
                    tableLayoutPanel1.RowStyles[1].Height = 28;////Level
                    tableLayoutPanel1.RowStyles[2].Height = 28;////Stimulus
                    tableLayoutPanel1.RowStyles[3].Height = 0;////Hide legend
                    GRG.ShowLabels(true);

                    tableLayoutPanel3.Visible = false;


                    GRG.SetGraphTitle(" ");

                    break;


                case TitanControlSize.Medium:

                    tableLayoutPanel1.RowStyles[1].Height = 0;
                    tableLayoutPanel1.RowStyles[2].Height = 0;
                    tableLayoutPanel1.RowStyles[3].Height = 25;// Show legend
                    GRG.ShowLabels(true);

                    tableLayoutPanel3.Visible = true;
                    GRG.SetGraphTitle(" ");

                    break;



                case TitanControlSize.Small:

                    tableLayoutPanel1.RowStyles[1].Height = 0;
                    tableLayoutPanel1.RowStyles[2].Height = 0;
                    tableLayoutPanel1.RowStyles[3].Height = 0;

                    tableLayoutPanel3.Visible = false;

                    // Graph labels are hidden when the area is shorter than 150 pixels, leaving
                    // room for the plot.
                    if (this.DisplayRectangle.Size.Height < 150)
                        GRG.ShowLabels(false);
                    else
                        GRG.ShowLabels(true);


                    // Small mode sets the title even when showTitle is false; the next latency or
                    // level update clears it again.
                    GRG.SetGraphTitle(GetGraphTitle());

                    break;
            }

            //Area visiblilty changed, therefore we will present a different area. must update graph fix size
            UpdateUi();


            this.ResumeLayout(false);
        }

        private delegate string GetGraphTitleDelegate();
        public string GetGraphTitle()
        {
            // Called from another thread, this posts the call, drops its result and returns an
            // empty string.
            if (this.InvokeRequired)
            {
                GetGraphTitleDelegate d = new GetGraphTitleDelegate(GetGraphTitle);
                this.BeginInvoke(d);
            }
            else
            {
                // Example: stimulus "1000", small format "Hz", level "90", pressure "-20" and
                // latency "12.3" give "1000Hz 90" + dB + " -20" + daPa + " 12.3" + ms, with the
                // units taken from resources.
                System.Text.StringBuilder title = new System.Text.StringBuilder();
                title.Append(StimulusLabelValue2.Text);
                title.Append(OutputSmallFormat);
                title.Append(" ");
                title.Append(LevelLabelValue2.Text);
                title.Append(ImpCommon.Properties.Resources.dB);
                title.Append(" ");
                title.Append(PressureLabelValue2.Text);
                title.Append(ImpCommon.Properties.Resources.StringDapa);
                title.Append(" ");
                title.Append(LatencyLabelValue2.Text);
                title.Append(ImpCommon.Properties.Resources.StringMS);

                return title.ToString();
            }

            return "";
        }


        public TitanControlSize GetControlSize()
        {
            var size = this.DisplayRectangle.Size;

             // Small is checked first, so one dimension below its threshold decides the result;
             // Large needs both dimensions strictly above theirs.
             if ((size.Height < minSmall.Height) || (size.Width < minSmall.Width))
                 return TitanControlSize.Small;
             if ((size.Height > minLarge.Height) && (size.Width > minLarge.Width))
                 return TitanControlSize.Large;

             return TitanControlSize.Medium;
        }

        public void InvalidateAll()
        {
            GRG.InvalidateAll();
        }

        private void LatencyValueLabel_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);

            // The field is set to null after disposal, so any method that forwards to the graph
            // afterwards throws NullReferenceException.
            if (disposing && GRG != null)
            {
                GRG.Dispose();
                GRG = null;
            }
        }
    }
}
