/*
 * Manual latency panel that holds only a volume measurement control and has a fixed width and
 * height.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualLatencySettings : ManualUserControl
    {
        public ManualLatencySettings()
        {
            InitializeComponent();
            this.Width = Convert.ToInt32(250);
            this.controlHeight = 150;
        }

        public override int CurrentIndex
        {
            get
            {
                return base.CurrentIndex;
            }
            set
            {
                base.CurrentIndex = value;
                // Passes each index to the child so both refer to the same test; the designer
                // starts the child at -1.
                this.manuamlVM.CurrentIndex = value;
            }
        }



    }
}
