using System;

namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// What went wrong when calibration data was saved; several errors combine as flags.
    /// </summary>
    [Flags]
    public enum ErrorCodeSave
    {
        /// <summary>No Errors.</summary>
        NoErrors = 0,

        /// <summary>Probe (the same as <see cref="ProbeError"/>).</summary>
        Probe = ProbeError,

        /// <summary>Shoulder box (the same as <see cref="ShoulderBoxError"/>).</summary>
        ShoulderBox = ShoulderBoxError,

        /// <summary>Cable (the same as <see cref="CableBoxError"/>).</summary>
        Cable = CableBoxError
    ,

        /// <summary>Probe Error.</summary>
        ProbeError = 1,

        /// <summary>Shoulder Box Error.</summary>
        ShoulderBoxError = 2,

        /// <summary>Cable Box Error.</summary>
        CableBoxError = 4}
}
