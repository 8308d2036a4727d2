/*
 * Placeholder ETF3 panel with no child controls. Its height is zero and it starts hidden, so it
 * takes up no space in the panel.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualETF3Settings : ManualUserControl
    {
        public ManualETF3Settings()
        {
            InitializeComponent();
            this.Width = Convert.ToInt32(250);
            this.controlHeight = 0; // This control is not being used in NXTG
            this.Visible = false;
        }
    }
}
