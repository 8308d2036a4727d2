using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The list box of the suite's screens; it may be given a transparent background. An
    /// owner-drawn box (the screens set OwnerDrawFixed) draws its items itself.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
        public ListBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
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
