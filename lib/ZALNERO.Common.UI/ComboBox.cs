using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The combo box of the suite's screens. A transparent back colour, as the setup screens give
    /// it, leaves the box in the window colour (Mono's combo box and its edit field take only
    /// opaque colours). An owner-drawn box (the screens set OwnerDrawFixed) draws its items itself.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value.A < 255 ? SystemColors.Window : value; }
        }

        /// <summary>
        /// Draws the item's background and text (a selected item in the highlight colours), then
        /// raises DrawItem.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                e.DrawBackground();
                Color text = Enabled ? e.ForeColor : SystemColors.GrayText;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, text, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }

            base.OnDrawItem(e);
        }
    }
}
