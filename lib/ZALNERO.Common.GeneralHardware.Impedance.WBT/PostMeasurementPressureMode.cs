namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// What the pressure does after a measurement.
    /// </summary>
    public enum PostMeasurementPressureMode
    {
        /// <summary>Hold At Last Pressure.</summary>
        HoldAtLastPressure,

        /// <summary>Auto reset.</summary>
        AutoReset
    }
}
