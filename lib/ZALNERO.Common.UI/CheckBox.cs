using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A check box that can also be drawn as a table cell (<see cref="PaintTypes.Cell"/>): a
    /// framed box with the check mark in its middle.
    /// </summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        private PaintTypes paintType = PaintTypes.Normal;

        /// <summary>
        /// The ways a check box draws itself.
        /// </summary>
        public enum PaintTypes
        {
            Normal,
            Cell,
        }

        /// <summary>
        /// How the check box is drawn.
        /// </summary>
        public PaintTypes PaintType
        {
            get
            {
                return paintType;
            }

            set
            {
                paintType = value;
                if (value == PaintTypes.Cell)
                {
                    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                }

                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (paintType != PaintTypes.Cell)
            {
                base.OnPaint(pevent);
                return;
            }

            Graphics g = pevent.Graphics;
            g.Clear(BackColor.A == 255 ? BackColor : Parent?.BackColor ?? SystemColors.Window);
            using (var pen = new Pen(Color.FromArgb(160, 190, 196)))
            {
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }

            const int box = 13;
            var glyph = new Rectangle((Width - box) / 2, (Height - box) / 2, box, box);
            ButtonState state = CheckState == CheckState.Checked ? ButtonState.Checked : CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
            if (!Enabled)
            {
                state |= ButtonState.Inactive;
            }

            ControlPaint.DrawCheckBox(g, glyph, state | ButtonState.Flat);
            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -2, -2));
            }
        }
    }
}
