namespace ZALNERO.Common.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// The stimulus signals of the click monitor.
    /// </summary>
    public enum SignalType
    {
        /// <summary>Calibration.</summary>
        Calibration,

        /// <summary>Reference.</summary>
        Reference,

        /// <summary>Reference tone.</summary>
        ReferenceTone,

        /// <summary>Click.</summary>
        Click
    }
}
