namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The kinds of tympanometry.
    /// </summary>
    public enum TympType
    {
        /// <summary>Clinical.</summary>
        Clinical,

        /// <summary>Extended.</summary>
        Extended,

        /// <summary>Reversed.</summary>
        Reversed,

        /// <summary>Standard.</summary>
        Standard,

        /// <summary>Noise reduction test.</summary>
        NoiseReductionTest
    }
}
