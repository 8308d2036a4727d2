/*
 * Simulates a wideband tympanometry measurement by replaying per-pressure arrays held in fields.
 * DoMeasurement walks the pressures array in the direction set by StartPressure and StopPressure.
 * At each step it fills one WideBandTympSinglePressure from the parallel compliance, phase and
 * absorbance arrays, paces the step through WaitForNextMeasurement and raises NewMeasurement.
 * Along the way it tracks the highest compliance at each frequency and the pressure where it
 * occurred. If the sweep was not stopped, it then raises fixed tympanogram summaries and a
 * data-values event. In every case it next replays reflectance per step and the Zc calibration
 * pairs, clears running and calls MeasurementEnded.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.IACommunication;
using ZALNERO.Titan.Common.Simulated;
using ZALNERO.Titan.Common.Simulation;

namespace ZALNERO.Titan.Common.Simulation.WBT
{
    partial class WideBandTympMeasurement : MeasurementBase, IWideBandTympMeasurement
    {

        #region Private Variables

        /// <summary>
        /// The defaults of startPressure 0 and stopPressure -400 give a descending sweep, so
        /// DoMeasurement walks pressures from index 0 upward unless these are changed.
        /// </summary>
        private WideBandTympFrequency tympFrequency = WideBandTympFrequency.Hz226;
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.FASTEST;
        private PostMeasurementPressureMode postPressureMode = PostMeasurementPressureMode.HoldAtLastPressure;
        private double postPressure = 0;
        double startPressure = 0;
        double stopPressure = -400;
        Age clientAge = Age.Adult;
        double stimulusLevel = 26.4;
        /// <summary>
        /// earVolume is not changed in this class; it is passed unchanged to NewWBTDataValues at
        /// the end of a completed sweep.
        /// </summary>
        double earVolume = 75;
        bool saveCurve;
        bool autoRun;
        double tpp226, tpp678, tpp800, tpp1000, tppRes, tppAbs;
        double currentMax226, currentMax678, currentMax800, currentMax1000, currentMaxRes, currentMaxAbs;
        /// <summary>
        /// simData has one row per pressure index, and DoMeasurement reads 107 columns from each
        /// row as that step's absorbances, so every row needs at least 107 columns.
        /// </summary>
        double[,] simData;
        /// <summary>
        /// simulatedReflectance holds one row per pressure index of interleaved frequency and
        /// magnitude values; each row needs at least as many columns as simulatedZcCalibration has
        /// elements.
        /// </summary>
        double[,] simulatedReflectance;
        /// <summary>
        /// simulatedZcCalibration is a flat array laid out as frequency, magnitude, frequency,
        /// magnitude; its length also sets how many pairs are read from each reflectance row.
        /// </summary>
        double[] simulatedZcCalibration;
        /// <summary>
        /// DoMeasurement indexes every per-pressure array below with the same index it uses on
        /// pressures, so each of them must be at least as long as pressures.
        /// </summary>
        double[] pressures;
        double[] simulatedCompliance226;
        double[] simulatedCompliance678;
        double[] simulatedCompliance800;
        double[] simulatedCompliance1000;
        double[] simulatedComplianceResonance;
        double[] simulatedComplianceAverageTymp;
        double[] simulatedPhase226;
        double[] simulatedPhase678;
        double[] simulatedPhase800;
        double[] simulatedPhase1000;
        double[] simulatedPhaseResonance;
        private double minNormPressure = -400;
        private double maxNormPressure = 200;
        double minNormCompliance = 0;
        double maxNormCompliance = 4;
        WbtViewingOption viewingOption = WbtViewingOption.Absorbance;
        OctaveResolution octResolution = OctaveResolution.THIRD_OCTAVE;
        /// <summary>
        /// pressureResolution is recomputed and signed at the start of DoMeasurement, so this
        /// initial value is overwritten on every run.
        /// </summary>
        double pressureResolution = 5;
        #endregion Private Variables

        #region Public Events

        /// <summary>
        /// Raised once per emitted pressure step with the single WideBandTympSinglePressure
        /// instance that DoMeasurement refills on each step.
        /// </summary>
        public event NewWideBandTympMeasurementDelegate NewMeasurement;

        #endregion Public Events

        #region Public Properties

        public WideBandTympFrequency TympFrequency
        {
            get
            {
                return tympFrequency;
            }
            set
            {
                tympFrequency = value;
            }
        }

        public TympPumpSpeed PumpSpeed
        {
            get
            {
                return pumpSpeed;
            }
            set
            {
                pumpSpeed = value;
            }
        }

        public double StartPressure
        {
            get
            {
                return startPressure;
            }
            set
            {
                startPressure = value;
            }
        }

        public double StopPressure
        {
            get
            {
                return stopPressure;
            }
            set
            {
                stopPressure = value;
            }
        }
        public Age ClientAge
        {
            get
            {
                return clientAge;
            }
            set
            {
                clientAge = value;
            }
        }
        public double StimulusLevel
        {
            get
            {
                return stimulusLevel;
            }
            set
            {
                stimulusLevel = value;
            }
        }

        public PostMeasurementPressureMode PostMeasurementpressureMode
        {
            get
            {
                return postPressureMode;
            }
            set
            {
                postPressureMode = value;
            }
        }

        public double PostMeasurementPressure
        {
            get
            {
                return postPressure;
            }
            set
            {
                postPressure = value;
            }
        }
        public OctaveResolution OctaveResolution
        {
            get
            {
                return octResolution;
            }
            set
            {
                octResolution = value;
            }
        }
        public WbtViewingOption ViewingOption
        {
            get
            {
                return viewingOption;
            }
            set
            {
                viewingOption = value;
            }
        }
        public double MinPressureNormBox
        {
            get
            {
                return minNormPressure;
            }
            set
            {
                minNormPressure = value;
            }
        }
        public double MaxPressureNormBox
        {
            get
            {
                return maxNormPressure;
            }
            set
            {
                maxNormPressure = value;
            }
        }
        public double MinComplianceNormBox
        {
            get
            {
                return minNormCompliance;
            }
            set
            {
                minNormCompliance = value;
            }
        }
        public bool ForcedStart { get; set; }
        public double MaxComplianceNormBox
        {
            get
            {
                return maxNormCompliance;
            }
            set
            {
                maxNormCompliance = value;
            }
        }
        #endregion Public Properties

        #region Overriden Properties

        public override int MeasurementId
        {
            get { return 131081; }
        }

        /// <summary>
        /// Reports every feature name as supported, including null and empty names.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandTympMeasurement); }
        }

        #endregion Overriden Properties

        #region Overriden Methods

        /// <summary>
        /// Runs one simulated sweep on the calling thread and raises its events in order: per-step
        /// measurements, then tympanogram summaries and data values if the sweep was not stopped,
        /// then reflectance rows, then Zc calibration. It ends by clearing running.
        /// </summary>
        protected override void DoMeasurement()
        {
            // A single instance is created per run and its properties are overwritten at every
            // step before it is raised again.
            WideBandTympSinglePressure singlePressureMeas = new WideBandTympSinglePressure(175);
            double intervals = pressures.Length;
            // The step size is the span divided by the number of entries, not by the number of
            // gaps; for example, 0 to -400 over 80 entries gives 5. An empty pressures array
            // divides by zero and gives infinity, or NaN when the start and stop pressures are
            // equal.
            pressureResolution = Math.Abs(startPressure - stopPressure) / intervals;
            int indexStep, pressureIndex;
            // A descending sweep starts at index 0 and steps up, and an ascending one starts at
            // the last index and steps down. The filter below therefore selects the range
            // correctly only when pressures run from high to low across the indices.
            if (startPressure > stopPressure)
            {
                indexStep = 1;
                pressureIndex = 0;
            }
            else
            {
                indexStep = -1;
                pressureIndex = pressures.Length - 1;
            }
            double lastPressure = 0;
            // Maps pump speed to the value handed to WaitForNextMeasurement: FASTEST gives 200,
            // FAST 150 and SLOW 100, and any other speed falls through to 70.
            int measurementSpeed = 200;
            if (pumpSpeed == TympPumpSpeed.FASTEST)
            {
                measurementSpeed = 200;
            }
            else if (pumpSpeed == TympPumpSpeed.FAST)
            {
                measurementSpeed = 150;
            }
            else if (pumpSpeed == TympPumpSpeed.SLOW)
            {
                measurementSpeed = 100;
            }
            else
            {
                measurementSpeed = 70;
            }
            bool stopped = false;

            // Signs the step so that it points from start toward stop; with start 0 and stop -400
            // the 5 becomes -5. Equal start and stop pressures give a negative zero.
            if (startPressure < stopPressure)
            {
                pressureResolution = Math.Abs(pressureResolution);
            }
            else
            {
                pressureResolution = -Math.Abs(pressureResolution);
            }
            ResetStartTime();

            // When pressures is empty, the start index is either 0 or -1, so this loop and the
            // reflectance loop never run and only the end-of-run events fire.
            while (pressureIndex >= 0 && pressureIndex < pressures.Length)
            {
                // Leading entries outside the start pressure are skipped, and the first entry past
                // the stop pressure ends the sweep. With equal start and stop pressures, only
                // entries equal to that value are emitted.
                if (startPressure > stopPressure)
                {
                    if (pressures[pressureIndex] > startPressure)
                    {
                        pressureIndex += indexStep;
                        continue;
                    }
                    else if (pressures[pressureIndex] < stopPressure)
                    {
                        break;
                    }
                }
                else
                {
                    if (pressures[pressureIndex] < startPressure)
                    {
                        pressureIndex += indexStep;
                        continue;
                    }
                    else if (pressures[pressureIndex] > stopPressure)
                    {
                        break;
                    }
                }
                lastPressure = pressures[pressureIndex];
                // The average-tymp compliance array supplies both absorbance summary values, so
                // Absorbance795_2k always equals Absorbance226_2k here.
                singlePressureMeas.Absorbance226_2k = simulatedComplianceAverageTymp[pressureIndex];
                singlePressureMeas.Absorbance795_2k = singlePressureMeas.Absorbance226_2k;

                singlePressureMeas.Phase226Hz = simulatedPhase226[pressureIndex];
                singlePressureMeas.Phase678Hz = simulatedPhase678[pressureIndex];
                singlePressureMeas.Phase800Hz = simulatedPhase800[pressureIndex];
                singlePressureMeas.Phase1000Hz = simulatedPhase1000[pressureIndex];
                singlePressureMeas.PhaseResonanceFrequency = simulatedPhaseResonance[pressureIndex];
                singlePressureMeas.Pressure = lastPressure;

                singlePressureMeas.Compliance226Hz = simulatedCompliance226[pressureIndex];
                singlePressureMeas.Compliance678Hz = simulatedCompliance678[pressureIndex];
                singlePressureMeas.Compliance800Hz = simulatedCompliance800[pressureIndex];
                singlePressureMeas.Compliance1000Hz = simulatedCompliance1000[pressureIndex];
                singlePressureMeas.ComplianceResonanceFrequency = simulatedComplianceResonance[pressureIndex];

                // The comparisons are strict, so on a tie the earlier pressure is kept; compliance
                // 0.4 at -10 and then 0.4 at -15 leaves tpp226 at -10. This method does not reset
                // the maxima, so with their zero field defaults a value of zero or below is never
                // recorded.
                if (singlePressureMeas.Compliance226Hz > currentMax226)
                {
                    currentMax226 = singlePressureMeas.Compliance226Hz;
                    tpp226 = lastPressure;
                }
                if (singlePressureMeas.Compliance678Hz > currentMax678)
                {
                    currentMax678 = singlePressureMeas.Compliance678Hz;
                    tpp678 = lastPressure;
                }
                if (singlePressureMeas.Compliance800Hz > currentMax800)
                {
                    currentMax800 = singlePressureMeas.Compliance800Hz;
                    tpp800 = lastPressure;
                }

                if (singlePressureMeas.Compliance1000Hz > currentMax1000)
                {
                    currentMax1000 = singlePressureMeas.Compliance1000Hz;
                    tpp1000 = lastPressure;
                }
                if (singlePressureMeas.ComplianceResonanceFrequency > currentMaxRes)
                {
                    currentMaxRes = singlePressureMeas.ComplianceResonanceFrequency;
                    tppRes = lastPressure;
                }
                if (singlePressureMeas.Absorbance226_2k > currentMaxAbs)
                {
                    currentMaxAbs = singlePressureMeas.Absorbance226_2k;
                    tppAbs = lastPressure;
                }
                // A new absorbance array is built for each step, unlike the reused measurement
                // object, so one step's array is not overwritten by the next.
                double[] absorbances = new double[107];
                for (int i = 0; i < 107; i++)
                {
                    absorbances[i] = simData[pressureIndex, i];
                }
                double[] frequencies;
                WideBandAbsorbanceAndFrequencyConverter freqConverter = new WideBandAbsorbanceAndFrequencyConverter();
                freqConverter.CalculateFrequenciesForOctaveAveraging(24, out frequencies);
                // Whatever frequency the converter puts first is replaced by 226 before the array
                // is attached to the step.
                frequencies[0] = 226;
                singlePressureMeas.Frequencies = frequencies;
                singlePressureMeas.Absorbances = absorbances;
                // A false result marks the run as stopped and leaves the loop before
                // NewMeasurement is raised, so the step just prepared is never sent.
                if (WaitForNextMeasurement(measurementSpeed) == false)
                {
                    stopped = true;
                    break;
                }
                // The timer restarts after each wait and before the event is raised, so the next
                // wait is measured from this point.
                ResetStartTime();
                if (NewMeasurement != null)
                    NewMeasurement(singlePressureMeas);
                pressureIndex += indexStep;
            }

            // One instance is reused for all five summaries, with its fields overwritten between
            // raises.
            WideBandTymp3DtValues tympValues = new WideBandTymp3DtValues();
            if (!stopped)
            {
                tympValues.TympFrequency = 226;
                tympValues.PeakPressure = -13.000;
                tympValues.GradientVolume = 0.270;
                tympValues.GradientPressure = 76.000;
                tympValues.GradientRatio = 0.640;
                tympValues.Compliance = 0.450;
                if (NewTympValues != null)
                    NewTympValues(tympValues);
                tympValues.TympFrequency = 678;
                tympValues.PeakPressure = -4.000;
                tympValues.GradientVolume = 0.750;
                tympValues.GradientPressure = 34.000;
                tympValues.GradientRatio = 0.540;
                tympValues.Compliance = 1.230;
                if (NewTympValues != null)
                    NewTympValues(tympValues);
                tympValues.TympFrequency = 800;
                tympValues.PeakPressure = -13.000;
                tympValues.GradientVolume = 0.640;
                tympValues.GradientPressure = 90.000;
                tympValues.GradientRatio = 0.640;
                tympValues.Compliance = 1.110;
                if (NewTympValues != null)
                    NewTympValues(tympValues);
                tympValues.TympFrequency = 1000;
                tympValues.PeakPressure = 19.000;
                tympValues.GradientVolume = 0.190;
                tympValues.GradientPressure = 97.000;
                tympValues.GradientRatio = 0.380;
                tympValues.Compliance = 0.470;
                if (NewTympValues != null)
                    NewTympValues(tympValues);
                tympValues.TympFrequency = 123456;
                tympValues.PeakPressure = -13.000;
                tympValues.GradientVolume = 0.660;
                tympValues.GradientPressure = 90.000;
                tympValues.GradientRatio = 0.640;
                tympValues.Compliance = 1.140;
                if (NewTympValues != null)
                    NewTympValues(tympValues);
                // Only a sweep that was not stopped sends NewWBTDataValues, after all five
                // summaries.
                if (NewWBTDataValues != null)
                    NewWBTDataValues(751, earVolume, -4, true);
            }
            // Restarts at the same end as the first sweep and reuses indexStep and the same range
            // filter, so reflectance follows the same pressures in the same order. It runs even
            // after a stop, and then still covers the whole range rather than only the steps
            // already sent.
            if (startPressure > stopPressure)
            {
                pressureIndex = 0;
            }
            else
            {
                pressureIndex = pressures.Length - 1;
            }
            while (pressureIndex >= 0 && pressureIndex < pressures.Length)
            {
                if (startPressure > stopPressure)
                {
                    if (pressures[pressureIndex] > startPressure)
                    {
                        pressureIndex += indexStep;
                        continue;
                    }
                    else if (pressures[pressureIndex] < stopPressure)
                    {
                        break;
                    }
                }
                else
                {
                    if (pressures[pressureIndex] < startPressure)
                    {
                        pressureIndex += indexStep;
                        continue;
                    }
                    else if (pressures[pressureIndex] > stopPressure)
                    {
                        break;
                    }
                }
                List<Tuple<double, double>> reflectanceData = new List<Tuple<double, double>>();
                // The pair count comes from the calibration length, not from the reflectance row;
                // for example, a length of 10 reads columns 0 to 9 as five pairs, and an odd
                // length drops its last element.
                for (int i = 0; i < simulatedZcCalibration.Length / 2; i++)
                {
                    double frequency = simulatedReflectance[pressureIndex, i * 2];
                    double magnitude = simulatedReflectance[pressureIndex, i * 2 + 1];
                    reflectanceData.Add(new Tuple<double, double>(frequency, magnitude));
                }
                // Unlike the first sweep, reflectance rows are raised back to back with no
                // WaitForNextMeasurement between them.
                pressureIndex += indexStep;
                if (NewReflectanceData != null)
                    NewReflectanceData(reflectanceData);
            }
            // Calibration pairs are read from the flat array in the same frequency-then-magnitude
            // order and raised once, whether or not the sweep was stopped.
            List<Tuple<double, double>> zcCalData = new List<Tuple<double, double>>();
            for (int i = 0; i < simulatedZcCalibration.Length / 2; i++)
            {
                double frequency = simulatedZcCalibration[i * 2];
                double magnitude = simulatedZcCalibration[i * 2 + 1];
                zcCalData.Add(new Tuple<double, double>(frequency, magnitude));
            }
            if (NewZcCalData != null)
                NewZcCalData(zcCalData);
            // running is cleared under a lock on this instance, before MeasurementEnded is called.
            lock (this)
            {
                running = false;
            }
            MeasurementEnded();
        }
        #endregion Overriden Methods
        #region IWideBandTympMeasurement Members

        public event ClearWideBandTympData ClearData;

        public event WideBandTymp3DtValueDelegate NewTympValues;

        public event WideBandTympanometryDataDelegate NewWBTDataValues;

        public bool SaveCurve
        {
            get
            {
                return saveCurve;
            }
            set
            {
                saveCurve = value;
            }
        }

        public event Action<List<Tuple<double, double>>> NewReflectanceData;

        public event Action<List<Tuple<double, double>>> NewZcCalData;

        /// <summary>
        /// AutoStart reads and writes the autoRun field.
        /// </summary>
        public bool AutoStart
        {
            get
            {
                return autoRun;
            }
            set
            {
                autoRun = value;
            }
        }

        #endregion IWideBandTympMeasurement Members
    }
}
