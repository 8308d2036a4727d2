/*
 * Shows four value lines (level, pressure, stimulus, decay) as two centered columns and can paint
 * the same texts onto a Graphics for printing. Each value and unit is kept in a string field. Each
 * public setter rebuilds only its own label's text, choosing short or full resource captions by
 * whether Width is under 200. resizeFields rebuilds all four texts and recomputes the column
 * positions; it runs once in the constructor and then on every Resize. DrawLabels reads each
 * label's current text, position, size and font, so it prints whatever the setters and the last
 * layout left behind.
 */
using System;
using System.Drawing;
using ImpCommon.Properties;
using ZALNERO.Common.UI;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public partial class PrintUIDecaySubGraphLabels : UserControl
    {
        /// <summary>
        /// Every value and unit starts empty, so until a setter runs a label reads as its caption,
        /// ": " and a lone trailing space.
        /// </summary>
        private string levelValue = "";
        private string levelUnit = "";

        private string pressureValue = "";
        private string pressureUnit = "";

        private string stimulusValue = "";
        private string stimulusUnit = "";

        private string decayValue = "";
        private string decayUnit = "";

        // Convenience strings
        private const string Space = " ";
        /// <summary>
        /// Each text is built as caption + ": " + value + " " + unit, so an empty unit leaves a
        /// trailing space.
        /// </summary>
        private const string Colonspace = ": ";

        // -------------
        public PrintUIDecaySubGraphLabels()
        {
            // The labels exist only after InitializeComponent, so it must run first. resizeFields
            // is then called directly, since the handler ignores its arguments, so texts and
            // columns are set before any Resize event fires.
            InitializeComponent();

            BackColor = Color.Transparent;          
            
            // Initial values
            resizeFields(null, null);

            // Attach to resize event and update label locations correspondingly
            Resize += resizeFields;

            UpdateResources();
        }

        // -------------
        void UpdateResources()
        {
        }

        // -------------
        public void DrawLabels(Graphics content, Rectangle bounds)
        {
            // Draw labels (translate location of Graphics to get it at right position so we can keep relative location of labels)
            foreach (ZALNERO.Common.UI.Label label in Controls)
            {
                // A label's position is relative to this control; adding this control's Location
                // and then bounds.Location gives page coordinates. Example: a label at (10, 5) in
                // a control at (100, 200), drawn with bounds at (30, 40), lands at (140, 245).
                // Every child is cast to ZALNERO.Common.UI.Label, so adding a control of another
                // type would make this loop throw.
                Point p = label.Location;
                p.Offset(Location);                 // We are a subgraph so offset to same location
                p.Offset(bounds.Location);          // The graph (us) is offsetted relative to page so do same for labels

                Shapes.DrawText(content, new Rectangle(p, label.Size), label.Text, label.Font, label.TextAlign, label.ForeColor, System.Drawing.Text.HotkeyPrefix.Show, true);
            }
        }

        // -------------
        private void resizeFields(object sender, EventArgs e)
        {
            // Update text for labels according to how wide we got
            if (Width < 200)
            {
                // Below 200 pixels of width the short captions are used. The pressure line reads
                // through the PressureValue and PressureUnit properties, whose private getters
                // return the same fields as the others read directly.
                levelLabel.Text = Resources.StringLeftShort + Colonspace + levelValue + Space + levelUnit;
                pressureLabel.Text = Resources.StringPressureShort + Colonspace + PressureValue + Space + PressureUnit;
                stimulusLable.Text = Resources.StringStimulusShort + Colonspace + stimulusValue + Space + stimulusUnit;
                decayLabel.Text = Resources.DecayTextShort + Colonspace + decayValue + Space + decayUnit;
            }
            else
            {
                // At a width of 200 or more the full captions are used.
                levelLabel.Text = Resources.LevelText + Colonspace + levelValue + Space + levelUnit;
                pressureLabel.Text = Resources.StringPressure + Colonspace + PressureValue + Space + PressureUnit;
                stimulusLable.Text = Resources.StringStimulus + Colonspace + stimulusValue + Space + stimulusUnit;
                decayLabel.Text = Resources.StringDecay + Colonspace + decayValue + Space + decayUnit;
            }

            // View one label for each 'column'
            int indentLeft = Math.Max(levelLabel.Width, stimulusLable.Width) + 40;
            // Level and stimulus form the left column and pressure and decay the right one. The
            // left column is as wide as its wider label plus a 40-pixel gap, and the pair is
            // centered. Example: level 80 and stimulus 60 wide give indentLeft 120; pressure 70
            // and decay 90 give totalWidth 210; in a 300-wide control startLeft is 45 and
            // startRight 165. If totalWidth exceeds Width, startLeft goes negative and the left
            // column starts outside the control.
            int totalWidth = indentLeft + Math.Max(pressureLabel.Width, decayLabel.Width);
            int startLeft = (Width - totalWidth) / 2;
            int startRight = startLeft + indentLeft;

            // Set positions
            Point loc = levelLabel.Location;
            // Only X is changed; each label keeps its current Y, so the rows stay where the
            // designer resources put them.
            loc.X = startLeft;
            levelLabel.Location = loc;

            loc = stimulusLable.Location;
            loc.X = startLeft;
            stimulusLable.Location = loc;

            loc = pressureLabel.Location;
            loc.X = startRight;
            pressureLabel.Location = loc;

            loc = decayLabel.Location;
            loc.X = startRight;
            decayLabel.Location = loc;
        }

        // -------------
        public string LevelValue
        {
            // The getters are private, so outside code can only write values. Inside, they return
            // the stored string, which may already be the "-" replacement.
            private get
            {
                return levelValue;
            }
            set
            {
                // Only the exact string "32700" is replaced by "-"; any other text, including an
                // empty string, is shown as given.
                if (value == "32700")
                    value = @"-"; // Different from IMP

                levelValue = value;
                // Only this label's text is rebuilt; column positions are not recomputed, so a
                // longer text keeps its old X until the next Resize.
                if (Width < 200)
                    levelLabel.Text = Resources.StringLeftShort + Colonspace + levelValue + Space + LevelUnit;
                else
                    levelLabel.Text = Resources.LevelText + Colonspace + LevelValue + Space + LevelUnit;
            }
        }

        // -------------
        public string LevelUnit
        {
            private get
            {
                return levelUnit;
            }
            set
            {
                // The label is rebuilt from the stored value, so a value and its unit may be set
                // in either order.
                levelUnit = value;
                if (Width < 200)
                    levelLabel.Text = Resources.StringLeftShort + Colonspace + LevelValue + Space + LevelUnit;
                else
                    levelLabel.Text = Resources.LevelText + Colonspace + LevelValue + Space + LevelUnit;
            }
        }

        // -------------
        public string PressureValue
        {
            private get
            {
                return pressureValue;
            }
            set
            {
                // Same replacement rule as for level: only "32700" becomes "-".
                if (value == "32700")
                    value = @"-"; // Different from IMP

                pressureValue = value;
                if (Width < 200)
                    pressureLabel.Text = Resources.StringPressureShort + Colonspace + PressureValue + Space + PressureUnit;
                else
                    pressureLabel.Text = Resources.StringPressure + Colonspace + PressureValue + Space + PressureUnit;
            }
        }

        // -------------
        public string PressureUnit
        {
            private get
            {
                return pressureUnit;
            }
            set
            {
                pressureUnit = value;
                if (Width < 200)
                    pressureLabel.Text = Resources.StringPressureShort + Colonspace + PressureValue + Space + PressureUnit;
                else
                    pressureLabel.Text = Resources.StringPressure + Colonspace + PressureValue + Space + PressureUnit;
            }
        }

        // -------------
        public string StimulusValue
        {
            private get
            {
                return stimulusValue;
            }
            set
            {
                // Same replacement rule as for level and pressure.
                if (value == "32700")
                    value = @"-"; // Different from IMP

                stimulusValue = value;
                if (Width < 200)
                    stimulusLable.Text = Resources.StringStimulusShort + Colonspace + StimulusValue + Space + StimulusUnit;
                else
                    stimulusLable.Text = Resources.StringStimulus + Colonspace + StimulusValue + Space + StimulusUnit;
            }
        }

        // -------------
        public string StimulusUnit
        {
            private get
            {
                return stimulusUnit;
            }
            set
            {
                stimulusUnit = value;
                if (Width < 200)
                    stimulusLable.Text = Resources.StringStimulusShort + Colonspace + StimulusValue + Space + StimulusUnit;
                else
                    stimulusLable.Text = Resources.StringStimulus + Colonspace + StimulusValue + Space + StimulusUnit;
            }
        }

        // -------------
        public string DecayValue
        {
            private get
            {
                return decayValue;
            }
            set
            {
                // Unlike the other three values, decay also shows "-" for an empty string or the
                // text "NaN", not only for "32700".
                if (value == "32700" || value.Length == 0 || value == "NaN")
                    value = @"-"; // Different from IMP

                decayValue = value;
                if (Width < 200)
                    decayLabel.Text = Resources.DecayTextShort + Colonspace + DecayValue + Space + DecayUnit;
                else
                    decayLabel.Text = Resources.StringDecay + Colonspace + DecayValue + Space + DecayUnit;
            }
        }

        // -------------
        public string DecayUnit
        {
            private get
            {
                return decayUnit;
            }
            set
            {
                decayUnit = value;
                if (Width < 200)
                    decayLabel.Text = Resources.DecayTextShort + Colonspace + DecayValue + Space + DecayUnit;
                else
                    decayLabel.Text = Resources.StringDecay + Colonspace + DecayValue + Space + DecayUnit;
            }
        }
    }
}
