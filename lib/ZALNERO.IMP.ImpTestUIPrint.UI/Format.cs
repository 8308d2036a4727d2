/*
 * Dialog with a font row and a border check box; Border reads and writes the box directly, so it
 * always matches what the box shows.
 */
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog for an impedance print element's font and border.
    /// </summary>
    public class Format : ElementDialog
    {
        private readonly CheckBox borderBox;

        public Format()
        {
            Text = Resources.StringPrintFormat;
            AddFontRow();
            borderBox = AddCheckBox(ZALNERO.Common.PrintWizard.Properties.Resources.Border);
        }

        public bool Border
        {
            get { return borderBox.Checked; }
            set { borderBox.Checked = value; }
        }
    }
}
