namespace ZALNERO.Common.GeneralHardware.OAE
{
    /// <summary>
    /// When a DP test stops (flags).
    /// </summary>
    [System.Flags]
    public enum StopCondition
    {
        /// <summary>No stop condition.</summary>
        None = 0,

        /// <summary>Stop when the DP is found.</summary>
        DpCondition = 1,

        /// <summary>Stop when the residual noise is low enough.</summary>
        ResidualNoiseCondition = 2,

        /// <summary>Stop after the sequence.</summary>
        Sequence = 4,

        /// <summary>Stop when all points were changed by hand.</summary>
        AllPointsManuallyChanged = 8
    }
}
