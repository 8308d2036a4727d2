using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated wideband absorbance test at one pressure: 8 results, one every 250 ms, each the
    /// mean of 32 more clicks, with the absorbance of the simulated ear in the octave bands of the
    /// resolution; the admittance and the reflectance of the last result are reported at the end.
    /// </summary>
    internal class WideBandAbsorbanceMeasurement : MeasurementBase, IWideBandAbsorbanceMeasurement
    {
        private const int Results = 8;
        private const int ClicksPerResult = 32;
        private const int ResultInterval = 250;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public WideBandAbsorbanceMeasurement(IHardware hardware)
            : base(hardware)
        {
            StimulusLevel = 65;
            OctaveResolution = 24;
            StartFrequency = 226;
            StopFrequency = 8000;
            ClientAge = Age.Adult;
        }

        /// <summary>Raised with each result: frequencies, absorbance, pressure, clicks, rejected clicks, pressure difference.</summary>
        public event NewWideBandAbsorbanceMeasurement NewMeasurement;

        /// <summary>Raised with the pressure the test runs at.</summary>
        public event ReflexPressureLevelDelegate ReflexPressureLevel;

        /// <summary>Raised with the admittance magnitude and angle per band.</summary>
        public event NewAdmittanceData NewAdmittanceData;

        /// <summary>Raised with time data (none in the simulation).</summary>
        public event NewTimeData NewTimeData;

        /// <summary>Raised with calibration clicks (none in the simulation).</summary>
        public event NewCalibrationClickData NewCalibrationClickData;

        /// <summary>Raised with the reflectance (frequency, magnitude) per band.</summary>
        public event Action<List<Tuple<double, double>>> NewReflectanceData;

        /// <summary>Gets or sets the pressure (daPa).</summary>
        public double Pressure { get; set; }

        /// <summary>Gets or sets the click level (dB).</summary>
        public double StimulusLevel { get; set; }

        /// <summary>Gets or sets the bands per octave.</summary>
        public int OctaveResolution { get; set; }

        /// <summary>Gets or sets the lowest frequency (Hz).</summary>
        public int StartFrequency { get; set; }

        /// <summary>Gets or sets the highest frequency (Hz).</summary>
        public int StopFrequency { get; set; }

        /// <summary>Gets or sets the age group of the norms.</summary>
        public Age ClientAge { get; set; }

        /// <summary>Gets or sets whether the curve is saved.</summary>
        public bool SaveCurve { get; set; }

        /// <summary>Gets or sets whether the test starts without waiting for a seal.</summary>
        public bool ForcedStart { get; set; }

        /// <summary>Gets or sets whether the test starts by itself.</summary>
        public bool AutoStart { get; set; }

        /// <summary>Gets the measurement id (wideband absorbance).</summary>
        public override int MeasurementId => 0x20008;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IWideBandAbsorbanceMeasurement);

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Reports the results and, at the end, the admittance and reflectance.
        /// </summary>
        protected override void DoMeasurement()
        {
            ReflexPressureLevel?.Invoke(Pressure);
            double[] frequencies;
            new WideBandAbsorbanceAndFrequencyConverter().CalculateFrequenciesForOctaveAveraging(OctaveResolution, out frequencies);
            var absorbance = new double[frequencies.Length];
            for (int i = 0; i < frequencies.Length; i++)
            {
                absorbance[i] = SimulatedEar.Absorbance(frequencies[i], Pressure);
            }

            bool stopped = false;
            for (int result = 1; result <= Results; result++)
            {
                if (!WaitForNextMeasurement(result * ResultInterval))
                {
                    stopped = true;
                    break;
                }

                NewMeasurement?.Invoke(frequencies, absorbance, Pressure, result * ClicksPerResult, 0, 0);
            }

            if (!stopped)
            {
                var magnitude = new double[frequencies.Length];
                var angle = new double[frequencies.Length];
                var reflectance = new List<Tuple<double, double>>();
                for (int i = 0; i < frequencies.Length; i++)
                {
                    double r = Math.Sqrt(1 - absorbance[i]);
                    magnitude[i] = (1 - r) / (1 + r) * SimulatedEar.Compliance(frequencies[i], Pressure);
                    angle[i] = 90 * (1 - absorbance[i]);
                    reflectance.Add(new Tuple<double, double>(frequencies[i], r));
                }

                NewAdmittanceData?.Invoke(magnitude, angle);
                NewReflectanceData?.Invoke(reflectance);
            }

            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
