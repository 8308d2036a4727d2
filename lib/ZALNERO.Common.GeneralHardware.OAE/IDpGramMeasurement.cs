namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A DP-gram test: DPOAE measured at a list of F2 frequencies.
    /// </summary>
    public interface IDpGramMeasurement : IDpGeneralMeasurement
    {
        /// <summary>Adds a frequency point to the test.</summary>
        void AddMeasurePoint(DPGramPoint newPoint);
    }
}
