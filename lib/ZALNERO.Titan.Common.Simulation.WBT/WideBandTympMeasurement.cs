using System;
using System.Numerics;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.Simulation.WBT
{
    /// <summary>
    /// The simulated wideband tympanometry's data, computed once from the <see cref="SimulatedEar"/>
    /// model: one row per pressure from +200 to -400 daPa in steps of 5 (highest first, as the
    /// sweep expects), with the admittance and phase at the four probe tones and at the ear's
    /// resonance, the absorbance in the 107 bands of 1/24 octave, and the complex reflectance (real,
    /// imaginary) at the 363 spectrum points the instrument sends per pressure, with the probe's
    /// calibration at the same points.
    /// </summary>
    internal partial class WideBandTympMeasurement
    {
        /// <summary>The number of absorbance bands of a simulated row (1/24 octave).</summary>
        private const int Bands = 107;

        /// <summary>
        /// The reflectance points the instrument sends per pressure and in its calibration: the bins
        /// of 22050/1024 Hz from the 10th on, up to about 8 kHz.
        /// </summary>
        private const int ReflectancePoints = 363;

        /// <summary>The probe's calibrated characteristic impedance of the ear canal (1000 over about 12 mmho).</summary>
        private const double CanalImpedance = 1000.0 / 12.0;

        /// <summary>The simulated ear's resonance frequency (Hz), where the phase crosses zero.</summary>
        private const double ResonanceFrequency = 1100.0;

        /// <summary>Occurs with the ear canal volume; the simulation reports it in its summary instead.</summary>
        public event TympEarVolumeDelegate EarVolume;

        /// <summary>Occurs with a raw click recording; the simulation records none.</summary>
        public event WideBandTympanometryRawClickDelegate NewRawClick;

        /// <summary>Occurs with a probe calibration click; the simulation records none.</summary>
        public event NewCalibrationClickData NewCalibrationClickData;

        /// <summary>
        /// Creates the simulated measurement on a simulated instrument and fills its data.
        /// </summary>
        public WideBandTympMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            double[] frequencies;
            new WideBandAbsorbanceAndFrequencyConverter().CalculateFrequenciesForOctaveAveraging(24, out frequencies);
            if (frequencies.Length < Bands)
            {
                throw new InvalidOperationException("The absorbance bands are fewer than the simulation's " + Bands + ".");
            }

            // The ear canal volume the run's summary reports, in ml as the instrument reports it.
            earVolume = SimulatedEar.EarCanalVolume;
            const int count = (200 - (-400)) / 5 + 1;
            pressures = new double[count];
            simulatedCompliance226 = new double[count];
            simulatedCompliance678 = new double[count];
            simulatedCompliance800 = new double[count];
            simulatedCompliance1000 = new double[count];
            simulatedComplianceResonance = new double[count];
            simulatedComplianceAverageTymp = new double[count];
            simulatedPhase226 = new double[count];
            simulatedPhase678 = new double[count];
            simulatedPhase800 = new double[count];
            simulatedPhase1000 = new double[count];
            simulatedPhaseResonance = new double[count];
            simData = new double[count, Bands];
            simulatedReflectance = new double[count, 2 * ReflectancePoints];
            simulatedZcCalibration = new double[2 * ReflectancePoints];

            for (int p = 0; p < count; p++)
            {
                double pressure = 200 - 5 * p;
                pressures[p] = pressure;
                simulatedCompliance226[p] = SimulatedEar.Compliance(226, pressure);
                simulatedCompliance678[p] = SimulatedEar.Compliance(678, pressure);
                simulatedCompliance800[p] = SimulatedEar.Compliance(800, pressure);
                simulatedCompliance1000[p] = SimulatedEar.Compliance(1000, pressure);
                simulatedComplianceResonance[p] = SimulatedEar.Compliance(ResonanceFrequency, pressure);
                simulatedPhase226[p] = Phase(226, pressure);
                simulatedPhase678[p] = Phase(678, pressure);
                simulatedPhase800[p] = Phase(800, pressure);
                simulatedPhase1000[p] = Phase(1000, pressure);
                simulatedPhaseResonance[p] = Phase(ResonanceFrequency, pressure);

                // The average absorbance from 226 Hz to 2 kHz, as the instrument reports it.
                double sum = 0;
                int inRange = 0;
                for (int b = 0; b < Bands; b++)
                {
                    double absorbance = SimulatedEar.Absorbance(frequencies[b], pressure);
                    simData[p, b] = absorbance;
                    if (frequencies[b] <= 2000)
                    {
                        sum += absorbance;
                        inRange++;
                    }
                }

                simulatedComplianceAverageTymp[p] = inRange == 0 ? 0 : sum / inRange;

                // The reflectance of the ear's admittance Y at each point, (1 - Y·Zc) / (1 + Y·Zc) with
                // Y·Zc in thousandths, so that the admittance reckoned back from it is the ear's.
                for (int r = 0; r < ReflectancePoints; r++)
                {
                    double frequency = (10 + r) * 22050.0 / 1024;
                    Complex y = Complex.FromPolarCoordinates(SimulatedEar.Compliance(frequency, pressure), Phase(frequency, pressure)) * CanalImpedance / 1000;
                    Complex reflectance = (1 - y) / (1 + y);
                    simulatedReflectance[p, 2 * r] = reflectance.Real;
                    simulatedReflectance[p, 2 * r + 1] = reflectance.Imaginary;
                }
            }

            // The probe's calibration: the canal's characteristic impedance, real, at every point.
            for (int r = 0; r < ReflectancePoints; r++)
            {
                simulatedZcCalibration[2 * r] = CanalImpedance;
            }
        }

        /// <summary>
        /// The admittance phase (radians) of the simulated ear: a stiff ear (+90°) far below the
        /// resonance, falling towards 0 at it; pressure away from the peak stiffens the drum.
        /// </summary>
        private static double Phase(double probeFrequency, double pressure)
        {
            double offset = (pressure - SimulatedEar.PeakPressure) / 150.0;
            double stiffness = 1.0 - Math.Exp(-offset * offset);
            double ratio = Math.Min(1.0, probeFrequency / ResonanceFrequency);
            double phase = (Math.PI / 2) * (1.0 - ratio * ratio);
            return phase + (Math.PI / 2 - phase) * stiffness;
        }
    }
}
