namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A DP-gram test: DPOAE measured at a list of F2 frequencies.
    /// </summary>
    public interface IDpGramMeasurement : IDpGeneralMeasurement
    {
        /// <summary>Gets or sets the F2 frequency (Hz).</summary>
        int F2 { get; set; }

        /// <summary>Sets the lowest DP level a point needs (dB SPL).</summary>
        int MinimumLevel { set; }

        /// <summary>Adds a frequency point to the test.</summary>
        void AddMeasurePoint(DPGramPoint newPoint);
    }
}
