namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// A DP-I/O test: DPOAE measured at a list of stimulus levels.
    /// </summary>
    public interface IDpIoMeasurement : IDpGeneralMeasurement
    {
        /// <summary>Adds a level point to the test.</summary>
        void AddMeasurePoint(DPIoPoint newPoint);
    }
}
