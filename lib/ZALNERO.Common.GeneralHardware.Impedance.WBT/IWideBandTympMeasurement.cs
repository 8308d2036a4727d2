using System;
using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// A wideband tympanometry: a pressure sweep that measures the admittance at the four probe
    /// tones and the wideband absorbance at each pressure.
    /// </summary>
    public interface IWideBandTympMeasurement : IMeasurement
    {
        /// <summary>Gets or sets the probe tone the tympanogram is shown for.</summary>
        WideBandTympFrequency TympFrequency { get; set; }

        /// <summary>Gets or sets the pump speed of the sweep.</summary>
        TympPumpSpeed PumpSpeed { get; set; }

        /// <summary>Gets or sets the pressure the sweep starts at (daPa).</summary>
        double StartPressure { get; set; }

        /// <summary>Gets or sets the pressure the sweep stops at (daPa).</summary>
        double StopPressure { get; set; }

        /// <summary>Gets or sets the age group of the client.</summary>
        Age ClientAge { get; set; }

        /// <summary>Gets or sets what the pressure does after the measurement.</summary>
        PostMeasurementPressureMode PostMeasurementpressureMode { get; set; }

        /// <summary>Gets or sets the pressure held after the measurement (daPa).</summary>
        double PostMeasurementPressure { get; set; }

        /// <summary>Gets or sets the octave bands the absorbance is averaged in.</summary>
        OctaveResolution OctaveResolution { get; set; }

        /// <summary>Gets or sets the normative box's lowest pressure (daPa).</summary>
        double MinPressureNormBox { get; set; }

        /// <summary>Gets or sets the normative box's highest pressure (daPa).</summary>
        double MaxPressureNormBox { get; set; }

        /// <summary>Gets or sets the normative box's lowest compliance (ml).</summary>
        double MinComplianceNormBox { get; set; }

        /// <summary>Gets or sets the normative box's highest compliance (ml).</summary>
        double MaxComplianceNormBox { get; set; }

        /// <summary>Gets or sets whether the instrument keeps the curve.</summary>
        bool SaveCurve { get; set; }

        /// <summary>Gets or sets whether the test starts without waiting for a seal.</summary>
        bool ForcedStart { get; set; }

        /// <summary>Gets or sets whether the test starts by itself when the probe seals.</summary>
        bool AutoStart { get; set; }

        /// <summary>Occurs for each pressure step with its admittances and absorbance.</summary>
        event NewWideBandTympMeasurementDelegate NewMeasurement;

        /// <summary>Occurs when the ear canal volume is known.</summary>
        event TympEarVolumeDelegate EarVolume;

        /// <summary>Occurs when the results of an earlier run are to be cleared.</summary>
        event ClearWideBandTympData ClearData;

        /// <summary>Occurs with the tympanogram values of each probe tone.</summary>
        event WideBandTymp3DtValueDelegate NewTympValues;

        /// <summary>Occurs with the summary of the run.</summary>
        event WideBandTympanometryDataDelegate NewWBTDataValues;

        /// <summary>Occurs with a raw click recording.</summary>
        event WideBandTympanometryRawClickDelegate NewRawClick;

        /// <summary>Occurs with a click recording of the probe calibration.</summary>
        event NewCalibrationClickData NewCalibrationClickData;

        /// <summary>Occurs with the reflectance at one pressure.</summary>
        event Action<List<Tuple<double, double>>> NewReflectanceData;

        /// <summary>Occurs with the probe's characteristic impedance calibration.</summary>
        event Action<List<Tuple<double, double>>> NewZcCalData;
    }
}
