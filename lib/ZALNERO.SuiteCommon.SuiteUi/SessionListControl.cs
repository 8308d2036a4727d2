using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// The session list of a module's side panel: a header showing the selected session with a button
    /// that expands or collapses the list, the list of sessions (each with a check box that marks it
    /// for overlay) and a grip below it for dragging the list's height. The owner moves its panels and
    /// sets the height: the control raises Expanded, Collapsed and the drag events, and the owner
    /// answers with Expand(height, false).
    /// </summary>
    public class SessionListControl : UserControl
    {
        /// <summary>The height of the collapsed list (header and grip).</summary>
        private const int CollapsedHeight = 46;

        private const int GripHeight = 6;

        private readonly List<SessionListItem> items = new List<SessionListItem>();
        private readonly Panel header = new Panel();
        private readonly Label selectedLabel = new Label();
        private readonly Panel toggle = new Panel();
        private readonly ListBox list = new ListBox();
        private readonly Panel grip = new Panel();
        private int selectedIndex = -1;
        private bool enableResize;

        public SessionListControl()
        {
            header.Dock = DockStyle.Top;
            header.Height = CollapsedHeight - GripHeight;
            header.BackColor = Color.Transparent;

            toggle.Dock = DockStyle.Right;
            toggle.Width = 24;
            toggle.Cursor = Cursors.Hand;
            toggle.Paint += Toggle_Paint;
            toggle.Click += Toggle_Click;

            selectedLabel.Dock = DockStyle.Fill;
            selectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            selectedLabel.BackColor = Color.Transparent;
            selectedLabel.Click += Toggle_Click;

            header.Controls.Add(selectedLabel);
            header.Controls.Add(toggle);

            list.Dock = DockStyle.Fill;
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.ItemHeight = 18;
            list.IntegralHeight = false;
            list.SelectionMode = SelectionMode.None;
            list.BorderStyle = BorderStyle.FixedSingle;
            list.Visible = false;
            list.DrawItem += List_DrawItem;
            list.MouseDown += List_MouseDown;

            grip.Dock = DockStyle.Bottom;
            grip.Height = GripHeight;
            grip.Cursor = Cursors.SizeNS;
            grip.Visible = false;
            grip.Paint += Grip_Paint;
            grip.MouseDown += (sender, args) => DragMouseDown?.Invoke(this, EventArgs.Empty);
            grip.MouseMove += (sender, args) =>
            {
                if (args.Button == MouseButtons.Left)
                {
                    DragMouseMove?.Invoke(this, EventArgs.Empty);
                }
            };
            grip.MouseUp += (sender, args) => DragMouseUp?.Invoke(this, EventArgs.Empty);

            Controls.Add(list);
            Controls.Add(grip);
            Controls.Add(header);
            Size = new Size(226, CollapsedHeight);
        }

        /// <summary>Raised when another session is selected.</summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised with the SessionListItem as sender when the user checks or unchecks it.</summary>
        public event EventHandler CheckedChanged;

        public event EventHandler DragMouseDown;

        public event EventHandler DragMouseUp;

        public event EventHandler DragMouseMove;

        /// <summary>Raised when the list is to collapse; the owner then sets the collapsed height.</summary>
        public event EventHandler Collapsed;

        /// <summary>Raised when the list is to expand; the owner then sets the expanded height.</summary>
        public event EventHandler Expanded;

        /// <summary>Whether the sessions show check boxes that mark them for overlay.</summary>
        public bool EnableCheckboxes { get; set; }

        /// <summary>Whether more than one session may be checked at a time.</summary>
        public bool EnableMultiCheck { get; set; }

        /// <summary>Whether the grip below the list lets the user drag its height.</summary>
        public bool EnableResize
        {
            get
            {
                return enableResize;
            }

            set
            {
                enableResize = value;
                grip.Visible = value;
            }
        }

        /// <summary>The height the list has when expanded.</summary>
        public int ExpandedHeight { get; set; }

        /// <summary>Whether the list is expanded (taller than its header).</summary>
        private bool IsExpanded
        {
            get { return Height > CollapsedHeight; }
        }

        /// <summary>The selected session's position, -1 for none; a change raises SelectedIndexChanged.</summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }

            set
            {
                int index = value < 0 || value >= items.Count ? -1 : value;
                if (index == selectedIndex)
                {
                    return;
                }

                selectedIndex = index;
                ShowSelection();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int GetItemCount()
        {
            return items.Count;
        }

        /// <summary>The checked sessions.</summary>
        public IEnumerable<SessionListItem> GetActiveitems()
        {
            return items.Where(item => item.Checked).ToList();
        }

        /// <summary>
        /// Fills the list with the sessions' texts (each item's Tag is its position, its colour the
        /// list's) and selects selectedIndex.
        /// </summary>
        public void SetSessions(IList<string> sessions, int selectedIndex)
        {
            items.Clear();
            list.Items.Clear();
            for (int index = 0; index < sessions.Count; index++)
            {
                var item = new SessionListItem(sessions[index]) { Tag = index, ForeColor = ForeColor };
                items.Add(item);
                list.Items.Add(item);
            }

            SelectedIndex = selectedIndex;
            ShowSelection();
        }

        /// <summary>Checks or unchecks the item; CheckedChanged is not raised.</summary>
        public void SetItemCheck(int index, bool check)
        {
            items[index].Checked = check;
            list.Invalidate();
        }

        /// <summary>Lets the item be checked or not.</summary>
        public void SetItemEnable(int index, bool enable)
        {
            items[index].Enabled = enable;
            list.Invalidate();
        }

        /// <summary>No unchecked item can be checked any more.</summary>
        public void DisableUncheckedItems()
        {
            foreach (SessionListItem item in items.Where(item => !item.Checked))
            {
                item.Enabled = false;
            }

            list.Invalidate();
        }

        /// <summary>
        /// Expands or collapses the list. A list may expand only while there is room below it
        /// (availableSpace not negative). With raiseEvents, Expanded or Collapsed is raised for the owner
        /// to set the height (only when the state changes, if onlyOnChange); without, the list takes
        /// ExpandedHeight or the collapsed height itself.
        /// </summary>
        public void Expand(bool expand, int availableSpace, bool raiseEvents, bool onlyOnChange)
        {
            if (expand && availableSpace < 0)
            {
                return;
            }

            if (onlyOnChange && expand == IsExpanded)
            {
                return;
            }

            if (raiseEvents)
            {
                RaiseExpandEvent(expand);
                return;
            }

            Expand(expand ? ExpandedHeight : CollapsedHeight, false);
        }

        /// <summary>
        /// Sets the list's height (at least the collapsed height); with raiseEvents, Expanded or
        /// Collapsed is raised when the list changes state.
        /// </summary>
        public void Expand(int height, bool raiseEvents)
        {
            bool wasExpanded = IsExpanded;
            Height = Math.Max(CollapsedHeight, height);
            list.Visible = IsExpanded;
            toggle.Invalidate();
            if (raiseEvents && wasExpanded != IsExpanded)
            {
                RaiseExpandEvent(IsExpanded);
            }
        }

        private void RaiseExpandEvent(bool expand)
        {
            if (expand)
            {
                Expanded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                Collapsed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ShowSelection()
        {
            selectedLabel.Text = selectedIndex >= 0 ? items[selectedIndex].Text : string.Empty;
            if (selectedIndex >= 0 && list.Items.Count > 0)
            {
                list.TopIndex = Math.Min(list.TopIndex, selectedIndex);
            }

            list.Invalidate();
        }

        private void Toggle_Click(object sender, EventArgs args)
        {
            if (Enabled)
            {
                RaiseExpandEvent(!IsExpanded);
            }
        }

        private void Toggle_Paint(object sender, PaintEventArgs args)
        {
            // A triangle pointing down while collapsed (click to expand) and up while expanded.
            int middleX = toggle.Width / 2;
            int middleY = toggle.Height / 2;
            Point[] triangle = IsExpanded
                ? new[] { new Point(middleX - 6, middleY + 3), new Point(middleX + 6, middleY + 3), new Point(middleX, middleY - 4) }
                : new[] { new Point(middleX - 6, middleY - 3), new Point(middleX + 6, middleY - 3), new Point(middleX, middleY + 4) };
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                args.Graphics.FillPolygon(brush, triangle);
            }
        }

        private void Grip_Paint(object sender, PaintEventArgs args)
        {
            int middleY = grip.Height / 2;
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                args.Graphics.DrawLine(pen, grip.Width / 2 - 15, middleY, grip.Width / 2 + 15, middleY);
            }
        }

        private void List_DrawItem(object sender, DrawItemEventArgs args)
        {
            if (args.Index < 0 || args.Index >= items.Count)
            {
                return;
            }

            SessionListItem item = items[args.Index];
            bool selected = args.Index == selectedIndex;
            Color background = selected ? Color.BurlyWood : Color.White;
            if (EnableCheckboxes)
            {
                item.DrawItem(args.Graphics, args.Bounds, background, selected);
                return;
            }

            using (var brush = new SolidBrush(background))
            {
                args.Graphics.FillRectangle(brush, args.Bounds);
            }

            using (Font font = new Font(Font, selected ? FontStyle.Bold : FontStyle.Regular))
            {
                TextRenderer.DrawText(args.Graphics, item.Text ?? string.Empty, font, args.Bounds, item.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// A press on an item's check box checks or unchecks it (a disabled item stays as it is; with
        /// single check the other items are unchecked) and raises CheckedChanged; elsewhere on the item
        /// it selects it.
        /// </summary>
        private void List_MouseDown(object sender, MouseEventArgs args)
        {
            int index = list.IndexFromPoint(args.Location);
            if (index < 0 || index >= items.Count || args.Button != MouseButtons.Left)
            {
                return;
            }

            SessionListItem item = items[index];
            int boxWidth;
            using (Graphics graphics = list.CreateGraphics())
            {
                boxWidth = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal).Width + 4;
            }

            if (!EnableCheckboxes || args.X > boxWidth)
            {
                SelectedIndex = index;
                return;
            }

            if (!item.Enabled)
            {
                return;
            }

            item.Checked = !item.Checked;
            if (item.Checked && !EnableMultiCheck)
            {
                foreach (SessionListItem other in items.Where(other => !ReferenceEquals(other, item)))
                {
                    other.Checked = false;
                }
            }

            list.Invalidate();
            CheckedChanged?.Invoke(item, EventArgs.Empty);
        }
    }
}
