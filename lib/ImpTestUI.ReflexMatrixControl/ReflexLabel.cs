using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// The level label of a reflex matrix cell. It shows whether a reflex was found at the cell: a
    /// found reflex (or the marked threshold) is written in bold, no reflex struck through, and a
    /// cell not measured yet plainly.
    /// </summary>
    public class ReflexLabel : Label
    {
        private ReflexLabalMode reflexLabalMode = ReflexLabalMode.None;

        public ReflexLabel()
        {
            Font = new Font(SystemFonts.DefaultFont.FontFamily, 7.5f, FontStyle.Regular);
        }

        /// <summary>
        /// What was found at the cell.
        /// </summary>
        public ReflexLabalMode ReflexLabalMode
        {
            get { return reflexLabalMode; }
            set
            {
                reflexLabalMode = value;
                FontStyle style;
                switch (value)
                {
                    case ReflexLabalMode.Reflex:
                        style = FontStyle.Bold;
                        break;
                    case ReflexLabalMode.NoReflex:
                        style = FontStyle.Strikeout;
                        break;
                    default:
                        style = FontStyle.Regular;
                        break;
                }
                if (Font.Style != style)
                {
                    Font = new Font(Font.FontFamily, Font.Size, style);
                }
            }
        }
    }
}
