using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A row of tab buttons, one for each of <see cref="Items"/> (labelled with the item's text).
    /// A click on a tab asks <see cref="SelectedItemChanging"/> (the sender is the item clicked)
    /// and, unless a handler cancels, selects the item and raises
    /// <see cref="SelectedItemChanged"/>.
    /// </summary>
    public class TabPanel : Control
    {
        private const int TabGap = 2;
        private const int TabPadding = 16;

        private readonly ItemCollection items;
        private object selectedItem;
        private Color tabColor = Color.White;

        public TabPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            items = new ItemCollection(this);
            Size = new Size(400, 28);
        }

        /// <summary>
        /// Raised before a clicked tab is selected; the sender is the clicked item.
        /// </summary>
        public event CancelEventHandler SelectedItemChanging;

        /// <summary>
        /// Raised after a click selected another tab.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// The items shown as tabs.
        /// </summary>
        public Collection<object> Items => items;

        /// <summary>
        /// The item whose tab is selected; setting it raises no event.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; Invalidate(); }
        }

        /// <summary>
        /// The colour of the selected tab.
        /// </summary>
        public Color TabColor
        {
            get { return tabColor; }
            set { tabColor = value; Invalidate(); }
        }

        /// <summary>
        /// Lays the tabs out again and redraws them, after the items' texts changed.
        /// </summary>
        public void TriggerTabButtonsChanged()
        {
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            for (int index = 0; index < items.Count; index++)
            {
                if (!TabBounds(index).Contains(e.Location))
                {
                    continue;
                }

                object item = items[index];
                if (ReferenceEquals(item, selectedItem))
                {
                    return;
                }

                var args = new CancelEventArgs();
                SelectedItemChanging?.Invoke(item, args);
                if (args.Cancel)
                {
                    return;
                }

                SelectedItem = item;
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
                return;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            for (int index = 0; index < items.Count; index++)
            {
                Rectangle tab = TabBounds(index);
                bool selected = ReferenceEquals(items[index], selectedItem);
                Color fill = selected ? tabColor : Color.FromArgb(150, 190, 200);
                Shapes.DrawRectangle(g, tab, Corners.TopLeft | Corners.TopRight, 5, Enabled ? fill : SystemColors.Control);
                Color text = !Enabled ? SystemColors.GrayText : selected ? Colors.BackgroundColorDark : Color.White;
                TextRenderer.DrawText(g, Convert.ToString(items[index]), Font, tab, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Invalidate();
        }

        private Rectangle TabBounds(int index)
        {
            int left = 0;
            Rectangle bounds = Rectangle.Empty;
            for (int i = 0; i <= index; i++)
            {
                int width = TextRenderer.MeasureText(Convert.ToString(items[i]), Font).Width + TabPadding;
                bounds = new Rectangle(left, 0, width, Height);
                left += width + TabGap;
            }

            return bounds;
        }

        /// <summary>
        /// The items; any change redraws the tabs.
        /// </summary>
        private sealed class ItemCollection : Collection<object>
        {
            private readonly TabPanel owner;

            public ItemCollection(TabPanel owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, object item)
            {
                base.InsertItem(index, item);
                owner.Invalidate();
            }

            protected override void SetItem(int index, object item)
            {
                base.SetItem(index, item);
                owner.Invalidate();
            }

            protected override void RemoveItem(int index)
            {
                if (ReferenceEquals(this[index], owner.selectedItem))
                {
                    owner.selectedItem = null;
                }

                base.RemoveItem(index);
                owner.Invalidate();
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                owner.Invalidate();
            }
        }
    }
}
