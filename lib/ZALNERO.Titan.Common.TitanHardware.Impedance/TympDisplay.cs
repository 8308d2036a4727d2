using ZALNERO.Common.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    /// <summary>
    /// How the instrument's own screen and printout show a tympanogram. The tympanometry
    /// measurements send these values with their start command; the suite's modules leave them
    /// at their defaults: admittance (Y) only, no gradient, and the normative box of an adult
    /// ear (-100 to +50 daPa, 0.3 to 1.7 ml).
    /// </summary>
    internal class TympDisplay : ITympDisplay
    {
        /// <summary>Gets or sets how the gradient is shown; off by default.</summary>
        public TympGradientDisplay GradientDisplay { get; set; } = TympGradientDisplay.OFF;

        /// <summary>Gets or sets whether admittance (Y) is shown; on by default.</summary>
        public bool ShowY { get; set; } = true;

        /// <summary>Gets or sets whether susceptance (B) is shown.</summary>
        public bool ShowB { get; set; }

        /// <summary>Gets or sets whether conductance (G) is shown.</summary>
        public bool ShowG { get; set; }

        /// <summary>Gets or sets the terms results are shown in (sent in the upper nibble).</summary>
        public TympTerminology TympViewTerm { get; set; }

        /// <summary>Gets or sets the normative box's right pressure in daPa; +50 by default.</summary>
        public short NormativBoxXMax { get; set; } = 50;

        /// <summary>Gets or sets the normative box's left pressure in daPa; -100 by default.</summary>
        public short NormativBoxXMin { get; set; } = -100;

        /// <summary>Gets or sets the normative box's upper compliance in tenths of ml; 17 (1.7 ml) by default.</summary>
        public byte NormativBoxYMax { get; set; } = 17;

        /// <summary>Gets or sets the normative box's lower compliance in tenths of ml; 3 (0.3 ml) by default.</summary>
        public byte NormativBoxYMin { get; set; } = 3;
    }
}
