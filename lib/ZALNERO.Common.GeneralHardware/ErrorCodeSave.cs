namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// What went wrong when calibration data was saved.
    /// </summary>
    public enum ErrorCodeSave
    {
        /// <summary>Cable Box Error.</summary>
        CableBoxError,

        /// <summary>No Errors.</summary>
        NoErrors,

        /// <summary>Probe Error.</summary>
        ProbeError,

        /// <summary>Shoulder Box Error.</summary>
        ShoulderBoxError,

        /// <summary>Probe.</summary>
        Probe,

        /// <summary>Shoulder box.</summary>
        ShoulderBox,

        /// <summary>Cable.</summary>
        Cable
    }
}
