using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// A level combo box that draws its items itself: items whose level is above HighlightLevel
    /// on HighlightColor, the others on NonHighlightColor (items that are no number count as
    /// not above).
    /// </summary>
    public class IAOwnerDrawnColorComboBox : ZALNERO.Common.UI.ComboBox
    {
        public IAOwnerDrawnColorComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>The background of the items above HighlightLevel.</summary>
        public Color HighlightColor { get; set; } = Color.Yellow;

        /// <summary>The background of the other items.</summary>
        public Color NonHighlightColor { get; set; } = Color.White;

        /// <summary>The level above which an item is highlighted.</summary>
        public int HighlightLevel { get; set; }

        /// <summary>Whether the item's level is above HighlightLevel.</summary>
        private bool IsHighlighted(object item)
        {
            return item != null
                && double.TryParse(item.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double level)
                && level > HighlightLevel;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                base.OnDrawItem(e);
                return;
            }

            base.OnDrawItem(e);
            object item = Items[e.Index];
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit;
            Color background = selected ? SystemColors.Highlight : IsHighlighted(item) ? HighlightColor : NonHighlightColor;
            Color text = selected ? SystemColors.HighlightText : ForeColor;
            using (SolidBrush brush = new SolidBrush(background))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font ?? Font, e.Bounds, text, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }
    }
}
