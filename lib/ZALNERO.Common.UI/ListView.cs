using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A list view in which a double click on an item with a check box need not toggle the check
    /// (<see cref="DoubleClickDoesCheck"/>).
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
        private const int WmLeftButtonDoubleClick = 0x0203;

        private bool doubleClickDoesCheck = true;
        private bool inDoubleClick;

        public ListView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Whether a double click on an item toggles its check box.
        /// </summary>
        public bool DoubleClickDoesCheck
        {
            get { return doubleClickDoesCheck; }
            set { doubleClickDoesCheck = value; }
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (inDoubleClick && !doubleClickDoesCheck)
            {
                ice.NewValue = ice.CurrentValue;
            }

            base.OnItemCheck(ice);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            inDoubleClick = e.Clicks > 1;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            inDoubleClick = false;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WmLeftButtonDoubleClick)
            {
                base.WndProc(ref m);
                return;
            }

            inDoubleClick = true;
            try
            {
                base.WndProc(ref m);
            }
            finally
            {
                inDoubleClick = false;
            }
        }
    }
}
