namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A DP-I/O test: DPOAE measured at a list of stimulus levels.
    /// </summary>
    public interface IDpIoMeasurement : IDpGeneralMeasurement
    {
        /// <summary>Gets or sets the L1 level (dB SPL).</summary>
        int L1 { get; set; }

        /// <summary>Sets how many points must pass for the test to pass.</summary>
        int MinNumberOfPassedTestPoints { set; }

        /// <summary>Adds a level point to the test.</summary>
        void AddMeasurePoint(DPIoPoint newPoint);
    }
}
