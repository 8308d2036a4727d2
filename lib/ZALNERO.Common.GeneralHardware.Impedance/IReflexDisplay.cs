namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How reflex graphs are shown on the instrument.
    /// </summary>
    public interface IReflexDisplay
    {
        /// <summary>Gets or sets the full scale of the reflex graph.</summary>
        double MaxScale { get; set; }

        /// <summary>Gets or sets whether reflexes are drawn upwards.</summary>
        bool DisplayPositive { get; set; }

        /// <summary>Gets or sets whether the reflex value is shown.</summary>
        bool ShowReflexValue { get; set; }
    }
}
