using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A panel that scrolls its content with two scroll bars of its own: its first two child
    /// controls are the horizontal and the vertical <see cref="ScrollBarBase"/>, shown while the
    /// content is wider or taller than the panel; the content follows them. Controls can be added
    /// to it directly, or collected in <see cref="Items"/> and stacked top to bottom on an inner
    /// <see cref="Panel"/> by <see cref="FillItemsPanel"/>. <see cref="ScrollPaintType"/> chooses
    /// how the background is painted.
    /// </summary>
    public class ScrollPanel : Panel
    {
        /// <summary>The width of the vertical bar and the height of the horizontal one.</summary>
        private const int BarThickness = 12;

        private readonly List<Control> items = new List<Control>();
        private readonly HScrollBar hScrollBar;
        private readonly VScrollBar vScrollBar;
        private HScrollBar.PaintTypes scrollPaintType = HScrollBar.PaintTypes.Default;
        private Point scrollOffset;
        private Size contentSize;
        private bool updatingBars;
        private bool horizontalShown;
        private bool verticalShown;

        public ScrollPanel()
        {
            AutoScroll = false;
            hScrollBar = new HScrollBar { Height = BarThickness, Visible = false, TabStop = false, SmallChange = 16 };
            vScrollBar = new VScrollBar { Width = BarThickness, Visible = false, TabStop = false, SmallChange = 16 };
            hScrollBar.ValueChanged += ScrollBar_ValueChanged;
            vScrollBar.ValueChanged += ScrollBar_ValueChanged;
            Controls.Add(hScrollBar);
            Controls.Add(vScrollBar);
        }

        /// <summary>
        /// The content's area: the part of the panel the bars leave, moved by the scroll position
        /// and as large as the content.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Size view = ViewSize;
                return new Rectangle(-scrollOffset.X, -scrollOffset.Y, Math.Max(view.Width, contentSize.Width), Math.Max(view.Height, contentSize.Height));
            }
        }

        /// <summary>The client area less the bars shown.</summary>
        private Size ViewSize
        {
            get
            {
                Size client = ClientSize;
                int width = client.Width - (verticalShown ? BarThickness : 0);
                int height = client.Height - (horizontalShown ? BarThickness : 0);
                return new Size(Math.Max(0, width), Math.Max(0, height));
            }
        }

        /// <summary>
        /// The controls <see cref="FillItemsPanel"/> puts on <see cref="Panel"/>.
        /// </summary>
        public List<Control> Items => items;

        /// <summary>
        /// The panel holding <see cref="Items"/>, made by <see cref="FillItemsPanel"/>; null
        /// before that and after <see cref="Reset"/>.
        /// </summary>
        public System.Windows.Forms.Panel Panel { get; private set; }

        /// <summary>
        /// How the background is painted: <see cref="HScrollBar.PaintTypes.Opaque"/> in the back
        /// colour only, <see cref="HScrollBar.PaintTypes.Mixed"/> as a gradient, otherwise as a
        /// plain panel.
        /// </summary>
        public HScrollBar.PaintTypes ScrollPaintType
        {
            get { return scrollPaintType; }
            set { scrollPaintType = value; Invalidate(); }
        }

        /// <summary>
        /// Puts <see cref="Items"/> on <see cref="Panel"/> (made and added to this panel the first
        /// time), one under the other in their order.
        /// </summary>
        public void FillItemsPanel()
        {
            if (Panel == null)
            {
                Panel = new System.Windows.Forms.Panel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = Color.Transparent };
                Controls.Add(Panel);
            }

            Panel.SuspendLayout();
            Panel.Controls.Clear();
            for (int index = items.Count - 1; index >= 0; index--)
            {
                items[index].Dock = DockStyle.Top;
                Panel.Controls.Add(items[index]);
            }

            Panel.ResumeLayout(true);
        }

        /// <summary>
        /// Empties <see cref="Items"/> and throws <see cref="Panel"/> away.
        /// </summary>
        public void Reset()
        {
            items.Clear();
            if (Panel != null)
            {
                Panel.Parent?.Controls.Remove(Panel);
                Panel.Dispose();
                Panel = null;
            }
        }

        /// <summary>
        /// Takes all controls off the panel without disposing them, so they can be added again.
        /// </summary>
        public void Clear()
        {
            for (int index = Controls.Count - 1; index >= 0; index--)
            {
                if (!IsScrollBar(Controls[index]))
                {
                    Controls.RemoveAt(index);
                }
            }

            hScrollBar.Value = 0;
            vScrollBar.Value = 0;
        }

        /// <summary>
        /// Lays the content out, then shows the bars the content needs and sets their ranges.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (updatingBars || hScrollBar == null)
            {
                return;
            }

            updatingBars = true;
            try
            {
                for (int pass = 0; pass < 2; pass++)
                {
                    contentSize = MeasureContent();
                    Size client = ClientSize;
                    bool needVertical = contentSize.Height > client.Height;
                    bool needHorizontal = contentSize.Width > client.Width - (needVertical ? BarThickness : 0);
                    needVertical = needVertical || (needHorizontal && contentSize.Height > client.Height - BarThickness);
                    bool changed = needVertical != verticalShown || needHorizontal != horizontalShown;
                    horizontalShown = needHorizontal;
                    verticalShown = needVertical;
                    hScrollBar.Visible = needHorizontal;
                    vScrollBar.Visible = needVertical;
                    PlaceScrollBars();
                    if (!changed)
                    {
                        break;
                    }

                    base.OnLayout(levent);
                }
            }
            finally
            {
                updatingBars = false;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            PerformLayout();
        }

        private bool IsScrollBar(Control control)
        {
            return control == hScrollBar || control == vScrollBar;
        }

        /// <summary>
        /// The size of the content unscrolled: how far its controls reach to the right and down
        /// (a control docked to a side counts only across it). While the panel is hidden all
        /// controls count, their own visibility cannot be told then.
        /// </summary>
        private Size MeasureContent()
        {
            int width = 0;
            int height = 0;
            foreach (Control control in Controls)
            {
                if (IsScrollBar(control) || (Visible && !control.Visible))
                {
                    continue;
                }

                if (control.Dock != DockStyle.Top && control.Dock != DockStyle.Bottom && control.Dock != DockStyle.Fill)
                {
                    width = Math.Max(width, control.Right + scrollOffset.X);
                }

                if (control.Dock != DockStyle.Left && control.Dock != DockStyle.Right && control.Dock != DockStyle.Fill)
                {
                    height = Math.Max(height, control.Bottom + scrollOffset.Y);
                }
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Puts the vertical bar along the right edge and the horizontal one along the bottom, and
        /// gives each the range the content leaves beyond the view.
        /// </summary>
        private void PlaceScrollBars()
        {
            Size client = ClientSize;
            Size view = ViewSize;
            vScrollBar.SetBounds(client.Width - BarThickness, 0, BarThickness, view.Height);
            hScrollBar.SetBounds(0, client.Height - BarThickness, view.Width, BarThickness);
            vScrollBar.LargeChange = Math.Max(1, view.Height);
            hScrollBar.LargeChange = Math.Max(1, view.Width);
            vScrollBar.Maximum = verticalShown ? Math.Max(0, contentSize.Height - view.Height) : 0;
            hScrollBar.Maximum = horizontalShown ? Math.Max(0, contentSize.Width - view.Width) : 0;
        }

        /// <summary>
        /// Moves the content by the bars' change: controls placed by location directly, docked
        /// ones by laying them out in the moved <see cref="DisplayRectangle"/>.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            var offset = new Point(hScrollBar.Value, vScrollBar.Value);
            int dx = offset.X - scrollOffset.X;
            int dy = offset.Y - scrollOffset.Y;
            if (dx == 0 && dy == 0)
            {
                return;
            }

            scrollOffset = offset;
            SuspendLayout();
            foreach (Control control in Controls)
            {
                if (!IsScrollBar(control) && control.Dock == DockStyle.None)
                {
                    control.Location = new Point(control.Left - dx, control.Top - dy);
                }
            }

            ResumeLayout(true);
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            switch (scrollPaintType)
            {
                case HScrollBar.PaintTypes.Opaque:
                    // the nearest colour that is no see-through one: the panel's own or its parents'
                    Control opaque = this;
                    while (opaque.BackColor.A < 255 && opaque.Parent != null)
                    {
                        opaque = opaque.Parent;
                    }

                    e.Graphics.Clear(opaque.BackColor.A == 255 ? opaque.BackColor : SystemColors.Control);
                    break;
                case HScrollBar.PaintTypes.Mixed:
                    GradientPainter.Paint(e.Graphics, ClientRectangle, GradientPainter.LightColor, GradientPainter.DarkColor);
                    break;
                default:
                    base.OnPaintBackground(e);
                    break;
            }
        }
    }
}
