namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How a tympanogram is shown on the instrument.
    /// </summary>
    public interface ITympDisplay
    {
        /// <summary>Gets or sets how the gradient is shown.</summary>
        TympGradientDisplay GradientDisplay { get; set; }

        /// <summary>Gets or sets whether admittance (Y) is shown.</summary>
        bool ShowY { get; set; }

        /// <summary>Gets or sets whether susceptance (B) is shown.</summary>
        bool ShowB { get; set; }

        /// <summary>Gets or sets whether conductance (G) is shown.</summary>
        bool ShowG { get; set; }

        /// <summary>Gets or sets the terms results are shown in.</summary>
        TympTerminology TympViewTerm { get; set; }

        /// <summary>Gets or sets the normative box's right pressure (daPa).</summary>
        short NormativBoxXMax { get; set; }

        /// <summary>Gets or sets the normative box's left pressure (daPa).</summary>
        short NormativBoxXMin { get; set; }

        /// <summary>Gets or sets the normative box's upper compliance (tenths of ml).</summary>
        byte NormativBoxYMax { get; set; }

        /// <summary>Gets or sets the normative box's lower compliance (tenths of ml).</summary>
        byte NormativBoxYMin { get; set; }
    }
}
