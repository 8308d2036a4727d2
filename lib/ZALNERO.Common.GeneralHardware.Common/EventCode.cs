namespace ZALNERO.Common.GeneralHardware.Common
{
    /// <summary>
    /// Instrument event numbers of the calibrations.
    /// </summary>
    public static class EventCode
    {
        /// <summary>A new resonance measurement of the wideband calibration.</summary>
        public const ushort NewResonanceMeasurement = 0x14C9;

        /// <summary>The click monitor's microphone gain was measured.</summary>
        public const ushort ClickMonitorMeasured = 0x14C7;
    }
}
