using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// A heading of the calibration tool's menu with the buttons of its pages beneath; a click on
    /// the heading shows or hides the buttons.
    /// </summary>
    public class SelectionControl : UserControl
    {
        private readonly Button header;
        private readonly FlowLayoutPanel items;
        private bool expanded;

        public SelectionControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            header = new Button { Dock = DockStyle.Top, Height = 28, TabStop = false };
            header.Click += (sender, e) => Expanded = !Expanded;
            items = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                Visible = false,
                BackColor = Color.Transparent,
            };
            Controls.Add(items);
            Controls.Add(header);
            Margin = new Padding(0, 0, 0, 2);
            Size = new Size(0x97, header.Height);
        }

        /// <summary>
        /// The heading.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        /// <summary>
        /// Whether the buttons beneath the heading are shown.
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                items.Visible = value;
                UpdateHeight();
            }
        }

        /// <summary>
        /// Adds a page's button beneath the heading.
        /// </summary>
        public void AddControl(Control control)
        {
            items.Controls.Add(control);
        }

        /// <summary>
        /// Sizes the control to its buttons once all are added.
        /// </summary>
        public void AllControlsAdded()
        {
            int width = header.Width;
            foreach (Control control in items.Controls)
                width = System.Math.Max(width, control.Width + control.Margin.Horizontal);
            Width = width;
            UpdateHeight();
        }

        private void UpdateHeight()
        {
            int height = header.Height;
            if (expanded)
            {
                foreach (Control control in items.Controls)
                    height += control.Height + control.Margin.Vertical;
            }
            Height = height;
        }
    }
}
