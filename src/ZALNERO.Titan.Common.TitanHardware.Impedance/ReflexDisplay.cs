/*
 * Settings for multiple reflex graphs. The defaults are a 0.25 maximum scale, positive display on,
 * reflex values hidden, and no reduction in the number of printed graphs.
 */
using ZALNERO.Common.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class ReflexDisplay : IMultiReflexDisplay
    {
        public ReflexDisplay()
        {
            this.MaxScale = 0.25;
            this.DisplayPositive = true;
            this.ShowReflexValue = false;
            this.ReduceNumberOfGraphsPrinted = false;
        }

        public double MaxScale { get; set; }
        public bool DisplayPositive { get; set; }
        public bool ShowReflexValue { get; set; }
        public bool ReduceNumberOfGraphsPrinted { get; set; }
    }
}
