/*
 * Draws a calibration page's instruction text itself: a faint translucent white box with a gray
 * frame, and the text word-wrapped inside a six-pixel margin. Setting Text triggers a repaint, and
 * the design-time attributes let the designer show and store Text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// Shows a calibration page's instructions: its text, wrapped in a framed box.
    /// </summary>
    public class InstructionsControl : UserControl
    {
        public InstructionsControl()
        {
            // UserPaint with double buffering draws everything in OnPaint without flicker, and
            // ResizeRedraw rewraps the text when the size changes.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(300, 80);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the frame's right and bottom lines inside the control.
            var frame = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var background = new SolidBrush(Color.FromArgb(40, 255, 255, 255)))
                e.Graphics.FillRectangle(background, frame);
            e.Graphics.DrawRectangle(Pens.Gray, frame);

            Rectangle textArea = Rectangle.Inflate(frame, -6, -6);
            TextRenderer.DrawText(e.Graphics, Text, Font, textArea, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
        }
    }
}
