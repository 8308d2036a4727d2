/*
 * Holds the settings of a manually driven tympanometry: pressure range, desired pressure, pump
 * speed, probe tone, stimulus level and resolution, with events for pressure readings, the
 * tympanogram result, the ear volume and each new measurement.
 */
using System;

namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// The manual tymp measurement of an instrument.
    /// </summary>
    public interface IManualTympMeasurement : IMeasurement
    {
        event TympPressureDelegate PressureMeasurement;

        event TympResultDelegate TympResult;

        /// <summary>
        /// A plain Action&lt;double&gt;, where wideband tympanometry has its own ear volume
        /// delegate.
        /// </summary>
        event Action<double> EarVolumeMeasurement;

        double StimulusLevel { get; set; }

        int ProbeFrequency { get; set; }

        double MinPressure { get; set; }

        double MaxPressure { get; set; }

        double DesiredPressure { get; set; }

        TympPumpSpeed PumpSpeed { get; set; }

        double Resolution { get; set; }

        event NewTympMeasurementDelegate NewMeasurement;

        bool ForcedStart { get; set; }

        bool AutoStart { get; set; }

        PressureValueType AfterMeasurementPressureType { get; set; }
    }
}
