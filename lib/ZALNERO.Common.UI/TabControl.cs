using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A tab control with drawn tabs (<see cref="PaintType"/>, <see cref="TabColor"/>) that can
    /// carry a close cross (<see cref="CloseableTabs"/>): a click on it raises
    /// <see cref="ClosingTab"/> with that tab selected and, unless a handler cancels, removes the
    /// tab.
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        private const int CrossSize = 8;

        private bool closeableTabs;
        private PaintTypes paintType = PaintTypes.Flat;
        private Color tabColor = Color.FromArgb(230, 241, 244);

        /// <summary>
        /// Handles <see cref="ClosingTab"/>; set <see cref="CancelEventArgs.Cancel"/> to keep the tab.
        /// </summary>
        public delegate void ClosingTabEventHandler(object sender, CancelEventArgs e);

        /// <summary>
        /// The ways the tabs are drawn.
        /// </summary>
        public enum PaintTypes
        {
            Flat,
            Material,
        }

        public TabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Padding = new Point(12, 4);
        }

        /// <summary>
        /// Raised when the user clicks the close cross of the selected tab.
        /// </summary>
        public event ClosingTabEventHandler ClosingTab;

        /// <summary>
        /// Whether the tabs carry a close cross.
        /// </summary>
        public bool CloseableTabs
        {
            get
            {
                return closeableTabs;
            }

            set
            {
                closeableTabs = value;
                Padding = new Point(value ? 20 : 12, 4);
                Invalidate();
            }
        }

        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        /// <summary>
        /// The colour of the selected tab.
        /// </summary>
        public Color TabColor
        {
            get { return tabColor; }
            set { tabColor = value; Invalidate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            Color fill = selected ? tabColor : ControlPaint.Dark(tabColor, 0.05f);
            using (var brush = new SolidBrush(fill))
            {
                g.FillRectangle(brush, bounds);
            }

            if (paintType == PaintTypes.Material && selected)
            {
                using (var brush = new SolidBrush(Colors.BackgroundColorDark))
                {
                    g.FillRectangle(brush, bounds.Left, bounds.Bottom - 3, bounds.Width, 3);
                }
            }
            else if (paintType == PaintTypes.Flat)
            {
                using (var pen = new Pen(Color.FromArgb(160, 190, 196)))
                {
                    g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
                }
            }

            Rectangle textArea = bounds;
            if (closeableTabs)
            {
                Rectangle cross = CrossBounds(bounds);
                textArea.Width -= CrossSize + 6;
                using (var pen = new Pen(Colors.BackgroundColorDark, 1.5f))
                {
                    g.DrawLine(pen, cross.Left, cross.Top, cross.Right, cross.Bottom);
                    g.DrawLine(pen, cross.Left, cross.Bottom, cross.Right, cross.Top);
                }
            }

            TextRenderer.DrawText(g, TabPages[e.Index].Text, Font, textArea, Enabled ? Color.Black : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!closeableTabs || e.Button != MouseButtons.Left)
            {
                return;
            }

            for (int index = 0; index < TabCount; index++)
            {
                if (!Rectangle.Inflate(CrossBounds(GetTabRect(index)), 3, 3).Contains(e.Location))
                {
                    continue;
                }

                SelectedIndex = index;
                var args = new CancelEventArgs();
                ClosingTab?.Invoke(this, args);
                if (!args.Cancel)
                {
                    TabPages.RemoveAt(index);
                }

                return;
            }
        }

        private static Rectangle CrossBounds(Rectangle tab)
        {
            return new Rectangle(tab.Right - CrossSize - 6, tab.Top + (tab.Height - CrossSize) / 2, CrossSize, CrossSize);
        }
    }
}
