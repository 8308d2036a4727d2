using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A button of a module's test list: the active test is drawn in <see cref="Control.BackColor"/>,
    /// a check box at the left marks the test to run (<see cref="Checked"/>) and a tick at the
    /// right shows that the test has data (<see cref="HasDataChecked"/>).
    /// </summary>
    public class TestButton : Button
    {
        private const int BoxSize = 13;
        private bool isChecked;
        private bool active;
        private bool checkboxVisible = true;
        private bool hasDataChecked;
        private bool clickOnCheckBox;

        public TestButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(150, 30);
            TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Raised when the button becomes the active one.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Raised when <see cref="Checked"/> changes, by a click on the check box or from code.
        /// </summary>
        public event EventHandler CheckedStateChanged;

        /// <summary>
        /// Whether the test's check box is ticked.
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                bool changed = value != isChecked;
                isChecked = value;
                Invalidate();
                if (changed)
                {
                    CheckedStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Whether this is the selected test; becoming active raises <see cref="Activated"/>.
        /// </summary>
        public bool Active
        {
            get
            {
                return active;
            }

            set
            {
                bool activated = value && !active;
                active = value;
                Invalidate();
                if (activated)
                {
                    Activated?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Whether the check box is shown (and can be clicked).
        /// </summary>
        public bool CheckboxVisible
        {
            get { return checkboxVisible; }
            set { checkboxVisible = value; Invalidate(); }
        }

        /// <summary>
        /// Whether the tick for "this test has data" is shown.
        /// </summary>
        public bool HasDataChecked
        {
            get { return hasDataChecked; }
            set { hasDataChecked = value; Invalidate(); }
        }

        private Rectangle CheckBoxBounds => new Rectangle(6, (Height - BoxSize) / 2, BoxSize, BoxSize);

        /// <summary>
        /// A click on the shown check box toggles <see cref="Checked"/> instead of a click on the button.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            clickOnCheckBox = checkboxVisible && Enabled && e.Button == MouseButtons.Left && Rectangle.Inflate(CheckBoxBounds, 3, 3).Contains(e.Location);
            if (clickOnCheckBox)
            {
                Checked = !isChecked;
            }

            base.OnMouseUp(e);
            clickOnCheckBox = false;
        }

        protected override void OnClick(EventArgs e)
        {
            if (!clickOnCheckBox)
            {
                base.OnClick(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GradientPainter.PaintParent(g, this);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            Color fill = active ? BackColor : Color.FromArgb(236, 242, 244);
            if (!Enabled)
            {
                fill = SystemColors.Control;
            }

            using (GraphicsPath path = Shapes.GetRectanglePath(bounds, Corners.All, 4))
            using (var brush = new SolidBrush(fill))
            using (var pen = new Pen(active ? ControlPaint.Dark(BackColor) : Color.FromArgb(160, 190, 196)))
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
            }

            Color textColor = !Enabled ? SystemColors.GrayText : active ? Color.White : Color.Black;
            int textLeft = 8;
            if (checkboxVisible)
            {
                ControlPaint.DrawCheckBox(g, CheckBoxBounds, (isChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                textLeft = CheckBoxBounds.Right + 6;
            }

            int textRight = Width - 6;
            if (hasDataChecked)
            {
                var tick = new Rectangle(Width - 6 - BoxSize, (Height - BoxSize) / 2, BoxSize, BoxSize);
                using (var pen = new Pen(textColor, 2f))
                {
                    g.DrawLines(pen, new[] { new Point(tick.Left, tick.Top + tick.Height / 2), new Point(tick.Left + tick.Width / 3, tick.Bottom), new Point(tick.Right, tick.Top) });
                }

                textRight = tick.Left - 4;
            }

            var textArea = Rectangle.FromLTRB(textLeft, 0, textRight, Height);
            TextRenderer.DrawText(g, Text, Font, textArea, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }
}
