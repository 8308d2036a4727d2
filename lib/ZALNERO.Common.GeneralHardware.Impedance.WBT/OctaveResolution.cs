namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The octave bands of wideband data.
    /// </summary>
    public enum OctaveResolution
    {
        /// <summary>Fifth.</summary>
        Fifth,

        /// <summary>THIRD OCTAVE.</summary>
        THIRD_OCTAVE,

        /// <summary>Eighth.</summary>
        Eighth
    }
}
