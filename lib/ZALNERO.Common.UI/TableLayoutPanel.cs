using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A table layout panel that can fill its cells with a colour (<see cref="CellColor"/>).
    /// </summary>
    public class TableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
        private Color cellColor = Color.Empty;

        public TableLayoutPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The colour each cell is filled with; <see cref="Color.Empty"/> leaves the cells as the
        /// panel's background.
        /// </summary>
        public Color CellColor
        {
            get { return cellColor; }
            set { cellColor = value; Invalidate(); }
        }

        protected override void OnCellPaint(TableLayoutCellPaintEventArgs e)
        {
            if (!cellColor.IsEmpty)
            {
                using (var brush = new SolidBrush(cellColor))
                {
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }
            }

            base.OnCellPaint(e);
        }
    }
}
