namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The instrument commands and events of the hardware calibrations, by their command numbers.
    /// </summary>
    public enum OtoAction : ushort
    {
        /// <summary>Sets the output level calibration.</summary>
        OutputCalibration = 0x0732,

        /// <summary>Sets the calibration of the pressure sensors.</summary>
        PressureLimitErrorCalibration = 0x0738,

        /// <summary>Sets the volume calibration.</summary>
        VolumeCalibration = 0x0737,

        /// <summary>Plays a pure tone at a level.</summary>
        OutputPure = 0x0742,

        /// <summary>Sets the shoulder box output switch.</summary>
        UserSetSBExtSwitch = 0x0747,

        /// <summary>Sets the pressure.</summary>
        SetPressure = 0x0741,

        /// <summary>Reads the pressure sensor.</summary>
        ReadSensorStatus = 0x0746,

        /// <summary>Event: a new pressure from the pump.</summary>
        NewPressurePump = 0x14C3,

        /// <summary>Stores the calibration data in the instrument's flash.</summary>
        SaveCriticalMeasurementData = 0x073C,

        /// <summary>Sets who controls the ear canal signal (PC or instrument).</summary>
        EarCanalSignalControlMode = 0x0757
    }
}
