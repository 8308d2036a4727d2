/*
 * Simulates a decay reflex measurement by replaying stored reflex curves instead of reading
 * hardware. SetData turns each row of the testReflex table into an Interpolation over a time axis
 * stretched to the stimulus duration plus 2000 ms, fading values toward zero after the stimulus
 * ends. It runs from the constructor and again whenever Duration changes. DoMeasurement then
 * samples the current curve every 10 ms through WaitForNextMeasurement, raises
 * NewReflexMeasurement for each sample, reports a final decay value through NewMeasurement and
 * ends the run. A static index alternates the curve, so consecutive runs, across all instances,
 * switch between the two rows.
 */
using System;

using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.MathTools;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    class DecayMeasurement : Simulated.MeasurementBase, IDecayMeasurement
    {
        /// <summary>
        /// Static, so every instance shares it: it picks the testReflex row and the testReflexDecay
        /// entry for the next run and flips between 0 and 1 after each run.
        /// </summary>
        static int measurementIndex;
        /// <summary>
        /// Sampling step in ms, used both as the DoMeasurement loop step and as padding in the
        /// SetData time axis.
        /// </summary>
        const int TimeInterval = 10;
        double testPressure;
        int tympFrequency = 226;
        int stimulusFrequency = 500;
        double level = 90;
        int duration = 7000;
        double startSearchLevel = 80;
        double maxSearchLevel = 120;
        double warningLevel = 200;
        private Interpolation[] interpolation;
        /// <summary>
        /// Each row is one reflex curve of 64 samples spaced evenly over the SetData time axis;
        /// values are divided by 1000 when reported.
        /// </summary>
        readonly double[,] testReflex = new double[,]
        { 
            {
                0, 7.5, 12.5, 10, 5, 42.5, 120, 172.5, 187.5, 187.5, 180, 172.5, 172.5, 177.5, 180,
                177.5, 172.5, 172.5, 177.5, 180, 180, 180, 180, 177.5, 175, 177.5, 180, 180, 180, 180,
                180, 180, 180, 180, 180, 180, 180, 180, 182.5, 187.5, 187.5, 182.5, 180, 180, 180, 180, 180, 
                180, 180, 180, 180, 180, 180, 180, 180, 180, 182.5, 187.5, 187.5, 182.5, 180, 182.5, 187.5, 187.5
            },
            {
                0, 90, 172.5, 202.5, 190, 172.5, 162.5, 162.5, 167.5, 170, 170, 170, 167.5, 162.5, 160, 160, 160, 160, 
                160, 160, 160, 160, 157.5, 152.5, 147.5, 145, 147.5, 150, 147.5, 142.5, 137.5, 132.5, 132.5, 137.5, 137.5, 
                132.5, 130, 130, 132.5, 137.5, 140, 140, 137.5, 132.5, 132.5, 135, 132.5, 127.5, 120, 112.5, 112.5, 115, 110,
                100, 90, 82.5, 82.5, 87.5, 85, 67.5, 45, 32.5, 30, 22.5
            }
        };
       /// <summary>
       /// Final value reported through NewMeasurement, indexed by the same measurementIndex as the
       /// testReflex row.
       /// </summary>
       readonly double [] testReflexDecay = { 0, -36 }; 
        public DecayMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            // Builds the interpolations before any run, since DoMeasurement indexes interpolation
            // without a null check.
            SetData();
            DisplayOptions = new ZALNERO.Titan.Common.TitanHardware.Impedance.ReflexDisplay();
        }

        public override int MeasurementId { get { return 0x20003; } }
        public override Type GetInterfaceType { get { return typeof(IDecayMeasurement); } }
        /// <summary>
        /// Reports every feature name as supported.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        protected override void DoMeasurement()
        {
            // Runs from 0 to duration + 2000 ms inclusive in 10 ms steps; with the default 7000 ms
            // duration that is 901 samples, the last at 9000 ms.
            for (int time = 0; time <= duration + 2000; time += TimeInterval)
            {
                // A false result stops sampling early, but the decay value is still reported, the
                // run still ends and the curve index still toggles below.
                if (!WaitForNextMeasurement(time))
                    break;
                // Table values are scaled by 1/1000, so 187.5 becomes 0.1875; the current level
                // and a zero are passed alongside.
                NewReflexMeasurement?.Invoke(time, interpolation[measurementIndex][time]/(1000.0), level, 0);
            }
            NewMeasurement?.Invoke(testReflexDecay[measurementIndex]);
            // running is cleared under the lock on this instance before MeasurementEnded is
            // called.
            lock (this)
                running = false;
            MeasurementEnded();
            // The toggle comes last, so the decay value reported above matches the curve just
            // played.
            measurementIndex = measurementIndex == 0 ? 1 : 0;
        }

        public event NewDecayMeasurementDelegate NewMeasurement;
        public event NewReflexMeasurementDelegate NewReflexMeasurement;
        /// <summary>
        /// Events with empty default handlers can be raised without a null check; NewMeasurement
        /// and NewReflexMeasurement have none, hence the ?.Invoke calls in DoMeasurement.
        /// </summary>
        public event ReflexStartDelegate ReflexStart = (a, b) => { }; 

        public bool AutoStart { get; set; } = true;
        public bool ForcedStart { get; set; }
        public bool SetPressureBeforeMeasuring { get; set;  }
        public double TestPressure
        {
            get { return testPressure; }
            set
            {
                // Bounds are inclusive, so -600 and 300 are accepted; an out-of-range value throws
                // and leaves the stored pressure unchanged.
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > 300)
                    throw new ArgumentOutOfRangeException();
                testPressure = value;
            }
        }
        public int TympFrequency
        {
            get { return tympFrequency; }
            set
            {
                if (value < 226)
                    throw new ArgumentOutOfRangeException();
                if (value > 2000)
                    throw new ArgumentOutOfRangeException();
                tympFrequency = value;
            }
        }
        /// <summary>
        /// Both accessors throw, so callers must neither read nor set this on the simulated device.
        /// </summary>
        public double TympLevel
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        public ReflexStimulusType StimulusType { get; set; }
        public int StimulusFrequency
        {
            get { return stimulusFrequency; }
            set
            {
                if (value < 125)
                    throw new ArgumentOutOfRangeException();
                if (value > 8000)
                    throw new ArgumentOutOfRangeException();
                stimulusFrequency = value;
            }
        }
        public bool PressureCompensation { get; set; }
        public OutputType OutputType { get; set; }
        public bool AutomaticLevelSearch { get; set; }
        public double StartSearchLevel
        {
            get { return startSearchLevel; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                startSearchLevel = value;
            }
        }
        public double MaxSearchLevel
        {
            get { return maxSearchLevel; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                maxSearchLevel = value;
            }
        }
        public event Action<double> ActualPressureMeasured = a => { };
        public event Action<double> NewMeasurementCompliance = a => { };
        public event Action<double, double, double, double> CompliancePhaseMeasured = (a, b, c, d) => { };
        public event Action<double, double> BaseComplianceMeasured = (a, b) => { };

        /// <summary>
        /// Only a lower bound is enforced; any non-negative value is accepted.
        /// </summary>
        public double SearchWarningLevel 
        {
            get { return warningLevel; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                warningLevel = value;
            }
        }
        public double Level 
        {
            get { return level; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                level = value;
            }
        }
        public int Duration
        {
            get { return duration; }
            set
            {
                // Accepts 250 to 30000 ms inclusive.
                if (value < 250)
                    throw new ArgumentOutOfRangeException();
                if (value > 30000)
                    throw new ArgumentOutOfRangeException();
                duration = value;
                // The curves' time axis depends on duration, so the interpolations are rebuilt;
                // without this, a run would replay curves stretched for the old duration.
                SetData();
            }
        }
        public IReflexDisplay DisplayOptions { get; }
        public bool AutomaticGainControl { get; set; }
        public bool DriftCompensation { get; set; }

        /// <summary>
        /// Builds one Interpolation per testReflex row, pairing each sample with a time point on a
        /// shared axis.
        /// </summary>
        private void SetData()
        {
            double[] x = new double[testReflex.GetLength(1)];
            double[] y = new double[testReflex.GetLength(1)];
            interpolation = new Interpolation[testReflex.GetLength(0)];
            // Spreads the 64 samples evenly over duration + 2010 ms; with the default 7000 ms, the
            // step is 9010 / 64 ≈ 140.78 ms, so the last sample sits near 8869 ms.
            double timeDivPoint = (duration + TimeInterval + 2000.0) / testReflex.GetLength(1);

            for (int set = 0; set < testReflex.GetLength(0); set++)
            {
                // time and fade restart for each row, so both curves get the same axis and fade.
                double time = 0;
                double fade = 1;
                for (int index = 0; index < testReflex.GetLength(1); index++)
                {
                    // fade stays 1 up to the stimulus end. After that it falls along 1 − sin over
                    // 2000 ms, from 1 to 0. For example, 1000 ms past duration gives fade ≈ 0.29.
                    if (time > duration)
                        fade = Math.Abs(1.0 - Math.Sin((time - duration) / (2000.0) * Math.PI / 2.0));
                    x[index] = time;
                    y[index] = testReflex[set, index] * fade;
                    time += timeDivPoint;
                }
                interpolation[set] = new Interpolation(x, y, 3);
            }
        }
    }
}
