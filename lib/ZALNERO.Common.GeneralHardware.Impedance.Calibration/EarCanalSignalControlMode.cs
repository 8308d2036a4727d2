namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Who controls the ear canal signal during a calibration.
    /// </summary>
    public enum EarCanalSignalControlMode : short
    {
        /// <summary>The instrument.</summary>
        Automatic = 0,

        /// <summary>The PC.</summary>
        PCControlled = 1
    }
}
