/*
 * Lays out four bordered captions under a latency graph: level and stimulus in a left column,
 * pressure and latency in a right column, with the two columns centred across the control's width.
 * Each public setter stores its value and rebuilds one caption at once. resizeFields rebuilds all
 * four captions and repositions them on every resize. Below 200 pixels of width short resource
 * captions are used, otherwise long ones. DrawLabels paints the child labels' text into a Graphics
 * for printing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZALNERO.Common.UI;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Labels showing level, pressure, stimulus and latency below a latency graph.
    /// </summary>
    public class PrintUILatencySubGraphLabels : UserControl
    {
        System.ComponentModel.IContainer components;
        private ZALNERO.Common.UI.Label levelLabel;
        private ZALNERO.Common.UI.Label pressureLabel;
        private ZALNERO.Common.UI.Label decayLabel;
        private ZALNERO.Common.UI.Label stimulusLable;

        /// <summary>
        /// Raw values and units are stored here so resizeFields can rebuild every caption in short
        /// or long form; they stay null until set, and a null string concatenates as empty text.
        /// </summary>
        private string levelValue;
        private string levelUnit;
        private string pressureValue;
        private string pressureUnit;
        private string stimulusValue;
        private string stimulusUnit;
        private string decayValue;
        private string decayUnit;
        private const string Space = " ";
        private const string ColonSpace = ": ";

        public PrintUILatencySubGraphLabels()
        {
            InitializeComponent();

            // Set after InitializeComponent, so it overrides the LightCoral background that the
            // designer code assigns.
            this.BackColor = Color.Transparent;

            // Runs while every value and unit is still null, so each caption shows only its
            // prefix, the colon and two spaces until the setters fill it in.
            this.resizeFields(null, null);

            Resize += new EventHandler(this.resizeFields);
        }

        /// <summary>
        /// Every child control is cast to ZALNERO.Common.UI.Label, so adding any other control type
        /// makes this loop throw InvalidCastException.
        /// </summary>
        public void DrawLabels(Graphics content, Rectangle bounds)
        {
            // Each label's point is made absolute by adding its own Location, this control's
            // Location within its parent, and the bounds origin; bounds.Size is not used.
            foreach (ZALNERO.Common.UI.Label control in Controls)
            {
                Point point = control.Location;
                point.Offset(this.Location);
                point.Offset(bounds.Location);
                ZALNERO.Common.UI.Shapes.DrawText(content, new Rectangle(point, control.Size), control.Text, control.Font, control.TextAlign, control.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
            }
        }

        /// <summary>
        /// Sender and event arguments are ignored, which lets the constructor call it with nulls.
        /// </summary>
        private void resizeFields(object sender, EventArgs e)
        {
            // 200 pixels is the switch between short and long captions. Every setter repeats this
            // same test, so a change to the threshold or to a caption must be made in both places.
            if (this.Width < 200)
            {
                levelLabel.Text = ImpCommon.Properties.Resources.StringLeftShort + ColonSpace + levelValue + Space + levelUnit;
                pressureLabel.Text = ImpCommon.Properties.Resources.StringPressureShort + ColonSpace + this.PressureValue + Space + this.PressureUnit;
                stimulusLable.Text = ImpCommon.Properties.Resources.StringStimulusShort + ColonSpace + this.stimulusValue + Space + this.StimulusUnit;
                decayLabel.Text = ImpCommon.Properties.Resources.LatencyValueTestShort + ColonSpace + this.decayValue + Space + this.DecayUnit;
            }
            else
            {
                levelLabel.Text = ImpCommon.Properties.Resources.LevelText + ColonSpace + levelValue + Space + levelUnit;
                pressureLabel.Text = ImpCommon.Properties.Resources.StringPressure + ColonSpace + this.PressureValue + Space + this.PressureUnit;
                stimulusLable.Text = ImpCommon.Properties.Resources.StringStimulus + ColonSpace + this.stimulusValue + Space + this.StimulusUnit;
                decayLabel.Text = ImpCommon.Properties.Resources.LatencyValueText + ColonSpace + this.decayValue + Space + this.DecayUnit;
            }

            // Worked example: level 120 and stimulus 150 wide give a first column of 190, which
            // includes a 40-pixel gap. With pressure 100 and decay 110 the total is 300. In a
            // 500-wide control avail_x is (500-300)/2 = 100, so the left column starts at 100 and
            // the right at 290.
            int firstColumn_width = Math.Max(levelLabel.Width, stimulusLable.Width) + 40;
            int totalLabelsWidth = firstColumn_width + Math.Max(pressureLabel.Width, decayLabel.Width);
            // When the labels are wider than the control, avail_x is negative and the left column
            // starts to the left of the control's edge.
            int avail_x = (this.Width - (totalLabelsWidth)) / 2;
            int secondColumn_width = avail_x + firstColumn_width;

            // Only X changes; each label keeps the Y position that the designer resources gave it.
            Point labelLocation = levelLabel.Location;
            labelLocation.X = avail_x;
            levelLabel.Location = labelLocation;

            labelLocation = stimulusLable.Location;
            labelLocation.X = avail_x;
            stimulusLable.Location = labelLocation;

            labelLocation = pressureLabel.Location;
            labelLocation.X = secondColumn_width;
            pressureLabel.Location = labelLocation;

            labelLocation = decayLabel.Location;
            labelLocation.X = secondColumn_width;
            decayLabel.Location = labelLocation;
        }

        public string LevelValue
        {
            // The getters are private: values can be written from outside but only read inside
            // this class.
            private get
            {
                return levelValue;
            }
            set
            {
                // Rebuilds only the level caption, using the current unit. If the value is set
                // before the unit, the caption shows no unit until LevelUnit is set.
                levelValue = value;
                if (this.Width < 200)
                {
                    levelLabel.Text = ImpCommon.Properties.Resources.StringLeftShort + ColonSpace + levelValue + Space + LevelUnit;
                }
                else
                {
                    levelLabel.Text = ImpCommon.Properties.Resources.LevelText + ColonSpace + LevelValue + Space + LevelUnit;
                }
            }
        }

        public string LevelUnit
        {
            private get
            {
                return levelUnit;
            }
            set
            {
                // Rebuilds with the stored value, so setting value and unit in either order ends
                // with the same caption.
                levelUnit = value;
                if (this.Width < 200)
                {
                    levelLabel.Text = ImpCommon.Properties.Resources.StringLeftShort + ColonSpace + LevelValue + Space + LevelUnit;
                }
                else
                {
                    levelLabel.Text = ImpCommon.Properties.Resources.LevelText + ColonSpace + LevelValue + Space + LevelUnit;
                }
            }
        }

        public string PressureValue
        {
            private get
            {
                return pressureValue;
            }
            set
            {
                // The exact string 32700 is stored and shown as a dash; any other text, including
                // a null, is kept as it is.
                if (value == "32700")
                {
                    value = "-";
                }
                pressureValue = value;
                if (this.Width < 200)
                {
                    pressureLabel.Text = ImpCommon.Properties.Resources.StringPressureShort + ColonSpace + this.PressureValue + Space + this.PressureUnit;
                }
                else
                {
                    pressureLabel.Text = ImpCommon.Properties.Resources.StringPressure + ColonSpace + PressureValue + Space + PressureUnit;
                }
            }
        }

        public string PressureUnit
        {
            private get
            {
                return pressureUnit;
            }
            set
            {
                // Same rebuild as PressureValue, so the caption always pairs the stored value with
                // the newest unit.
                pressureUnit = value;
                if (this.Width < 200)
                {
                    pressureLabel.Text = ImpCommon.Properties.Resources.StringPressureShort + ColonSpace + this.PressureValue + Space + this.PressureUnit;
                }
                else
                {
                    pressureLabel.Text = ImpCommon.Properties.Resources.StringPressure + ColonSpace + PressureValue + Space + PressureUnit;
                }
            }
        }

        public string StimulusValue
        {
            private get
            {
                return stimulusValue;
            }
            set
            {
                // The same 32700-to-dash replacement as for pressure is applied before the value
                // is stored.
                if (value == "32700")
                {
                    value = "-";
                }
                stimulusValue = value;
                if (this.Width < 200)
                {
                    stimulusLable.Text = ImpCommon.Properties.Resources.StringStimulusShort + ColonSpace + this.StimulusValue + Space + this.StimulusUnit;
                }
                else
                {
                    stimulusLable.Text = ImpCommon.Properties.Resources.StringStimulus + ColonSpace + StimulusValue + Space + StimulusUnit;
                }
            }
        }

        public string StimulusUnit
        {
            private get
            {
                return stimulusUnit;
            }
            set
            {
                // Rebuilds the stimulus caption with the stored value, whichever of value or unit
                // was set last.
                stimulusUnit = value;
                if (this.Width < 200)
                {
                    stimulusLable.Text = ImpCommon.Properties.Resources.StringStimulusShort + ColonSpace + this.StimulusValue + Space + this.StimulusUnit;
                }
                else
                {
                    stimulusLable.Text = ImpCommon.Properties.Resources.StringStimulus + ColonSpace + StimulusValue + Space + StimulusUnit;
                }
            }
        }

        public string DecayValue
        {
            private get
            {
                return decayValue;
            }
            set
            {
                // Besides 32700, the exact text NaN is also replaced by a dash.
                if (value == "32700" || value == "NaN")
                {
                    value = "-";
                }
                decayValue = value;
                if (this.Width < 200)
                {
                    decayLabel.Text = ImpCommon.Properties.Resources.LatencyValueTestShort + ColonSpace + this.DecayValue + Space + this.DecayUnit;
                }
                else
                {
                    decayLabel.Text = ImpCommon.Properties.Resources.LatencyValueText + ColonSpace + DecayValue + Space + DecayUnit;
                }
            }
        }

        public string DecayUnit
        {
            private get
            {
                return decayUnit;
            }
            set
            {
                // Uses the latency captions, as DecayValue does, so both setters produce the same
                // text for the same width.
                decayUnit = value;
                if (this.Width < 200)
                {
                    decayLabel.Text = ImpCommon.Properties.Resources.LatencyValueTestShort + ColonSpace + this.DecayValue + Space + this.DecayUnit;
                }
                else
                {
                    decayLabel.Text = ImpCommon.Properties.Resources.LatencyValueText + ColonSpace + DecayValue + Space + DecayUnit;
                }
            }
        }

        #region IDisposable implementation

        /// <summary>
        /// Disposes the control and its children.
        /// </summary>
        /// <param name="disposing">True if unmanaged references should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The four labels sit in Controls, and the base Control disposal also disposes child
            // controls, so they are released here.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUILatencySubGraphLabels));
            this.levelLabel = new ZALNERO.Common.UI.Label();
            this.pressureLabel = new ZALNERO.Common.UI.Label();
            this.decayLabel = new ZALNERO.Common.UI.Label();
            this.stimulusLable = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.levelLabel.BorderWidth = 1F;
            this.levelLabel.ForeColor = System.Drawing.Color.Black;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Bordered;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.levelLabel.SubIndicatorItem01 = true;
            this.levelLabel.SubText = "";
            this.levelLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pressureLabel
            // 
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.pressureLabel.BorderWidth = 1F;
            this.pressureLabel.ForeColor = System.Drawing.Color.Black;
            this.pressureLabel.Name = "pressureLabel";
            this.pressureLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Bordered;
            this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.pressureLabel.SubIndicatorItem01 = true;
            this.pressureLabel.SubText = "";
            this.pressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // decayLabel
            // 
            resources.ApplyResources(this.decayLabel, "decayLabel");
            this.decayLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.decayLabel.BorderWidth = 1F;
            this.decayLabel.ForeColor = System.Drawing.Color.Black;
            this.decayLabel.Name = "decayLabel";
            this.decayLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Bordered;
            this.decayLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.decayLabel.SubIndicatorItem01 = true;
            this.decayLabel.SubText = "";
            this.decayLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stimulusLable
            // 
            resources.ApplyResources(this.stimulusLable, "stimulusLable");
            this.stimulusLable.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stimulusLable.BorderWidth = 1F;
            this.stimulusLable.ForeColor = System.Drawing.Color.Black;
            this.stimulusLable.Name = "stimulusLable";
            this.stimulusLable.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Bordered;
            this.stimulusLable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stimulusLable.SubIndicatorItem01 = true;
            this.stimulusLable.SubText = "";
            this.stimulusLable.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // PrintUILatencySubGraphLabels
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCoral;
            this.Controls.Add(this.stimulusLable);
            this.Controls.Add(this.decayLabel);
            this.Controls.Add(this.pressureLabel);
            this.Controls.Add(this.levelLabel);
            this.Name = "PrintUILatencySubGraphLabels";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
