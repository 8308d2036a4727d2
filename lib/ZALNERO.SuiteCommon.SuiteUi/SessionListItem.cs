using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// One session in a session list: its text, a check box and the colour it is drawn in.
    /// </summary>
    public class SessionListItem
    {
        public SessionListItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        /// <summary>The item's position in its list, set when it is drawn.</summary>
        public object Tag { get; set; }

        public bool Checked { get; set; }

        /// <summary>A disabled item cannot be checked.</summary>
        public bool Enabled { get; set; } = true;

        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>The look of the item's check box.</summary>
        public CheckBoxState GetState()
        {
            if (!Enabled)
            {
                return Checked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
            }

            return Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
        }

        /// <summary>Draws the check box and the text on the background colour into bounds.</summary>
        public void DrawItem(Graphics graphics, Rectangle bounds, Color backgroundColor, bool selected)
        {
            using (var background = new SolidBrush(backgroundColor))
            {
                graphics.FillRectangle(background, bounds);
            }

            Size box = CheckBoxRenderer.GetGlyphSize(graphics, GetState());
            var boxLocation = new Point(bounds.X + 2, bounds.Y + (bounds.Height - box.Height) / 2);
            CheckBoxRenderer.DrawCheckBox(graphics, boxLocation, GetState());

            var textBounds = new Rectangle(bounds.X + box.Width + 6, bounds.Y, bounds.Width - box.Width - 6, bounds.Height);
            Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
            using (Font font = new Font(SystemFonts.DefaultFont, selected ? FontStyle.Bold : FontStyle.Regular))
            {
                TextRenderer.DrawText(graphics, Text ?? string.Empty, font, textBounds, textColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
