/*
 * Holds the settings of a wideband absorbance test and the events that deliver its results:
 * absorbance spectra with pressure and click counts, admittance magnitude and angle, time data,
 * reflectance pairs and calibration clicks.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wide band absorbance measurement of an instrument.
    /// </summary>
    public interface IWideBandAbsorbanceMeasurement : IMeasurement
    {
        double Pressure { get; set; }

        double StimulusLevel { get; set; }

        /// <summary>
        /// An int here, where wideband tympanometry uses the OctaveResolution enum.
        /// </summary>
        int OctaveResolution { get; set; }

        event NewWideBandAbsorbanceMeasurement NewMeasurement;

        int StartFrequency { get; set; }

        int StopFrequency { get; set; }

        Age ClientAge { get; set; }

        bool SaveCurve { get; set; }

        bool ForcedStart { get; set; }

        event ReflexPressureLevelDelegate ReflexPressureLevel;

        event NewAdmittanceData NewAdmittanceData;

        event NewTimeData NewTimeData;

        event NewCalibrationClickData NewCalibrationClickData;

        event Action<List<Tuple<double, double>>> NewReflectanceData;

        bool AutoStart { get; set; }
    }
}
