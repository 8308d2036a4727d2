/*
 * Dialog with one check box each for the admittance, susceptance and conductance curves, added in
 * the order Y, B, G. Each property reads and writes its own box directly, so the three are
 * independent and nothing here links one choice to another.
 */
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog choosing the tympanogram components printed: admittance (Y), susceptance (B) and
    /// conductance (G).
    /// </summary>
    public class YBGGraphSelector : ElementDialog
    {
        private readonly CheckBox showYBox;
        private readonly CheckBox showBBox;
        private readonly CheckBox showGBox;

        public YBGGraphSelector()
        {
            Text = Resources.StringPrintSelectGraphToShow;
            showYBox = AddCheckBox(Resources.StringShowY);
            showBBox = AddCheckBox(Resources.StringShowB);
            showGBox = AddCheckBox(Resources.StringShowG);
        }

        /// <summary>
        /// Reflects the box's state at the moment it is read; there is no separate stored value.
        /// </summary>
        public bool ShowY
        {
            get { return showYBox.Checked; }
            set { showYBox.Checked = value; }
        }

        public bool ShowB
        {
            get { return showBBox.Checked; }
            set { showBBox.Checked = value; }
        }

        public bool ShowG
        {
            get { return showGBox.Checked; }
            set { showGBox.Checked = value; }
        }
    }
}
