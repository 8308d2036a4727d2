/*
 * Simulates a swept probe-tone impedance measurement. A background run steps through frequencies,
 * either linearly or along the shared octave frequency table, and raises NewMeasurement at each
 * step with a made-up impedance. The real part is random noise around a fixed base value. The
 * imaginary part follows an arctangent curve centred on a crossover frequency that DoMeasurement
 * sets before the sweep starts. When the sweep ends, the crossover is reported through
 * SweptProbeToneResult, the running flag is cleared, and MeasurementEnded is called.
 */
using System;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    class SweptProbeToneMeasurement : Simulated.MeasurementBase, ISweptProbeToneMeasurement
    {
        private Random random;

        private int startFrequency = 200;
        private int stopFrequency = 1000;
        private int measureTime = 10;

        private double testPressure;
        private SweepType sweepType;
        private int linearResolution = 5;
        private int octaveResolution = 12;

        private int crossOverFrequency;

        private const double baseImpedance = 2.0;
        private const double maxDeviation = 0.1;

        public SweptProbeToneMeasurement(Simulated.SimulatedHardware hardware)
            : base(hardware)
        {
            // The seed is the current time's binary form cast to int, which keeps only its low 32
            // bits, so instances created at different times produce different noise.
            random = new System.Random((int)System.DateTime.Now.ToBinary());
        }

        public override int MeasurementId
        {
            get
            {
                return 131079;
            }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ISweptProbeToneMeasurement); }
        }

        /// <summary>
        /// Only the pressure and sweep-speed features report as supported; "Frequency" and any
        /// unknown name return false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                    return true;

                case "Frequency":
                default:
                    return false;
            }
        }


        #region Background thread

        protected override void DoMeasurement()
        {
            // This must be set before the first SendMeasurement, because the imaginary part is
            // computed relative to it.
            crossOverFrequency = 400;

            int time = 0;
            if (sweepType == SweepType.Linear)
            {
                // The stop frequency is exclusive. With the defaults 200, 1000 and step 5, the
                // sweep sends 200, 205, … 995, which is 160 points.
                for (int frequency = startFrequency; frequency < stopFrequency;
                    frequency += linearResolution)
                {
                    SendMeasurement(frequency);

                    // A false return ends the sweep early, but the result event and the cleanup
                    // below still run.
                    if (!WaitForNextMeasurement(time))
                        break;

                    time += measureTime;
                }
            }
            else
            {
                // When there is no exact match, the complement of the result is the index of the
                // first table entry above startFrequency.
                int startbin = OctaveFrequencies.Frequencies.BinarySearch(startFrequency);

                if (startbin < 0)
                    startbin = ~startbin;

                int stopbin = OctaveFrequencies.Frequencies.BinarySearch(stopFrequency);

                // For the stop, the complement minus one gives the last entry below stopFrequency,
                // so both ends snap inward onto the table and the inclusive loop bound keeps exact
                // matches.
                if (stopbin < 0)
                    stopbin = ~stopbin - 1;

                for (int bin = startbin; bin <= stopbin; bin++)
                {
                    SendMeasurement(OctaveFrequencies.Frequencies[bin]);

                    if (!WaitForNextMeasurement(time))
                        break;

                    time += measureTime;
                }
            }

            // The result is raised only when a subscriber is attached.
            if(SweptProbeToneResult != null)
                SweptProbeToneResult(crossOverFrequency);

            // running is cleared under the same lock object as the instance, before
            // MeasurementEnded is notified.
            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }

        #endregion

        #region ISweptProbeToneMeasurement Members

        public double Pressure
        {
            get
            {
                return testPressure;
            }
            set
            {
                testPressure = value;
            }
        }

        public int StartFrequency
        {
            get
            {
                return startFrequency;
            }
            set
            {
                startFrequency = value;
            }
        }

        public int StopFrequency
        {
            get
            {
                return stopFrequency;
            }
            set
            {
                stopFrequency = value;
            }
        }

        public int MeasuringTime
        {
            get
            {
                return measureTime;
            }
            set
            {
                measureTime = value;
            }
        }

        public SweepType SweepType
        {
            get
            {
                return sweepType;
            }
            set
            {
                sweepType = value;
            }
        }

        public int LinearResolution
        {
            get
            {
                return linearResolution;
            }
            set
            {
                linearResolution = value;
            }
        }

        public int OctaveResolution
        {
            get
            {
                return octaveResolution;
            }
            set
            {
                octaveResolution = value;
            }
        }

        public event NewSweptProbeToneMeasurementDelegate NewMeasurement;

        public event SweptProbeToneResultDelegate SweptProbeToneResult;

        #endregion

        private void SendMeasurement(int frequency)
        {
            // The real part is uniform in [1.9, 2.1). For example, NextDouble 0.75 gives 0.5, then
            // 0.05, then 2.05.
            double reResult = random.NextDouble() * 2.0 - 1.0;
            reResult *= maxDeviation;
            reResult += baseImpedance;

            // The integer difference divided by 20.0 gives a double. At 400 the result is 0, at
            // 420 it is about −1.571, and at 380 it is about +1.571. Far from the crossover it
            // approaches ±π.
            double imResult = Math.Atan((frequency - crossOverFrequency) / 20.0)
                * -2.0;

            if (NewMeasurement != null)
                NewMeasurement(frequency, reResult, imResult);
        }
    }
}
