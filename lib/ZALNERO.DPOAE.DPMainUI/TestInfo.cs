/*
 * A borderless, topmost, light-yellow window that sizes itself to one label. SetSettings fills the
 * label with the test name and then, by test type, either the fixed F2 with the list of L1 levels
 * or the fixed L1/L2 pair with the list of F2 frequencies. It is shown without taking focus, so
 * the window under the mouse stays active.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// The small window shown while the mouse rests on a test button: the test's stimulus and
    /// points.
    /// </summary>
    public class TestInfo : Form
    {
        private readonly Label text;

        public TestInfo()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = Color.LightYellow;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // The label auto-sizes to its text, and the form grows and shrinks around it, so no
            // form size is set here.
            text = new Label { AutoSize = true, Padding = new Padding(6), Location = new Point(0, 0) };
            Controls.Add(text);
        }

        /// <summary>
        /// Returning true stops the window from being activated when it is shown.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// Describes the test's settings.
        /// </summary>
        public void SetSettings(TestSettings settings)
        {
            if (settings == null)
            {
                // With no settings the label is blanked, and the window shrinks to the label's
                // padding.
                text.Text = string.Empty;
                return;
            }

            CommonSettings common = settings.CommonSettings;
            var builder = new StringBuilder();
            builder.AppendLine(settings.TestName);
            if (common.TestType == TestType.DpIo)
            {
                builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "F2 {0} Hz, F2/F1 {1:0.00}", common.Frequency.Value, common.FrequencyRatio));
                // An input/output test keeps F2 fixed and steps L1, so the second line lists
                // levels instead of frequencies.
                builder.Append("L1 " + string.Join(", ", common.Levels.Select(level => level.Value.ToString(CultureInfo.CurrentCulture))) + " dB SPL");
            }
            else
            {
                // L2 is L1 minus the level relation. With Level 65 and LevelRelation 10 the line
                // reads "L1/L2 65/55 dB SPL".
                builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "L1/L2 {0}/{1} dB SPL, F2/F1 {2:0.00}", common.Level.Value, common.Level.Value - common.LevelRelation, common.FrequencyRatio));
                builder.Append("F2 " + string.Join(", ", common.Frequencies.Select(frequency => frequency.Value.ToString(CultureInfo.CurrentCulture))) + " Hz");
            }

            text.Text = builder.ToString();
        }
    }
}
