/*
 * Declares the tympanometry contract on top of IMeasurement. It holds settings for the pressure
 * sweep, probe tone, stimulus and pump speed, plus display options and a pause call. Four events
 * report the ear volume, the pressure, each new tympanogram point and the final result.
 */
namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The tymp measurement of an instrument.
    /// </summary>
    public interface ITympMeasurement : IMeasurement
    {
        /// <summary>
        /// Handlers get the volume together with a flag that says whether it is valid.
        /// </summary>
        event TympEarVolumeDelegate EarVolumeMeasurement;

        event TympPressureDelegate PressureMeasurement;

        event NewTympMeasurementDelegate NewMeasurement;

        event TympResultDelegate TympResult;

        TympType TympType { get; set; }

        double StimulusLevel { get; set; }

        int ProbeFrequency { get; set; }

        double StartPressure { get; set; }

        double StopPressure { get; set; }

        TympPumpSpeed PumpSpeed { get; set; }

        double Resolution { get; set; }

        ZALNERO.Common.GeneralHardware.Impedance.PressureValueType AfterMeasurementPressureType { get; set; }

        double PressureAfterMeasurement { get; set; }

        ITympDisplay DisplayOptions { get; }

        void Pause();

        bool AutoStart { get; set; }

        bool ForcedStart { get; set; }
    }
}
