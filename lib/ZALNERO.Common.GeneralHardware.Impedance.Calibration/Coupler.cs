namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration couplers.
    /// </summary>
    public enum Coupler
    {
        /// <summary>Two Cc.</summary>
        TwoCc
    }
}
