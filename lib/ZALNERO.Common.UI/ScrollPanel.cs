using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A panel that scrolls its content. Controls can be added to it directly, or collected in
    /// <see cref="Items"/> and stacked top to bottom on an inner <see cref="Panel"/> by
    /// <see cref="FillItemsPanel"/>. <see cref="ScrollPaintType"/> chooses how the background is
    /// painted.
    /// </summary>
    public class ScrollPanel : Panel
    {
        private readonly List<Control> items = new List<Control>();
        private HScrollBar.PaintTypes scrollPaintType = HScrollBar.PaintTypes.Default;

        public ScrollPanel()
        {
            AutoScroll = true;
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
            Controls.Clear();
            AutoScrollPosition = Point.Empty;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            switch (scrollPaintType)
            {
                case HScrollBar.PaintTypes.Opaque:
                    e.Graphics.Clear(BackColor.A == 255 ? BackColor : Parent?.BackColor ?? SystemColors.Control);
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
