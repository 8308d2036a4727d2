namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The groups of measurements a DSP program serves.
    /// </summary>
    public enum MeasurementGroup
    {
        /// <summary>No program.</summary>
        None,

        /// <summary>Impedance (tympanometry and reflexes).</summary>
        Impedance,

        /// <summary>Tympanometry (the impedance program).</summary>
        Tympanometry = Impedance,

        /// <summary>DPOAE.</summary>
        OAE,

        /// <summary>TEOAE.</summary>
        TEOAE,

        /// <summary>ABRIS.</summary>
        ABRIS,

        /// <summary>Fitting.</summary>
        FittingProperty,

        /// <summary>Speech.</summary>
        Speech,

        /// <summary>Otoscope.</summary>
        Otoscope,

        /// <summary>No module.</summary>
        Empty
    }
}
