/*
 * Simulates a manual tympanometry run by moving a pressure value step by step toward
 * DesiredPressure and reporting an admittance read from a fixed pressure-to-volume curve.
 * DoMeasurement loops until WaitForNextMeasurement returns false. On each pass it moves
 * currentPressure by at most Resolution and raises NewMeasurement. PumpSpeed sets pauseTime, which
 * together with resolution sets how far the count given to WaitForNextMeasurement advances per
 * pass. DesiredPressure is clamped to MinPressure and MaxPressure as they stand when it is set, so
 * those limits should be set first.
 */
using System;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.Simulated;
using ZALNERO.Common.MathTools;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    class ManualTympMeasurement : Simulated.MeasurementBase, IManualTympMeasurement
    {
        #region IMeasurement
        public override int MeasurementId
        {
            get { return 131073; }
        }
        public override Type GetInterfaceType
        {
            get { return typeof(IManualTympMeasurement); }
        }
        /// <summary>
        /// Only StartPressure, EndPressure and SweepSpeed give true. Frequency, any other name and
        /// null all give false.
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
                    return false;

                default:
                    return false;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new manual tympanometry measurement element.
        /// </summary>
        /// <param name="hardware">The simulated hardware.</param>
        public ManualTympMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            AutoStart = false;
            // Field initializers run before this body, so both tables are already filled when they
            // are passed in.
            interpolation = new Interpolation((testTympPressure), (testTympVolume), 3);
            // Assigning through the property rather than the field runs its switch, so pauseTime
            // becomes 5 for Normal instead of keeping its initial 3.
            PumpSpeed = pumpSpeed;
        }
        #endregion

        #region Events
        /// <summary>
        /// Each event starts with an empty handler so it can be raised without a null check.
        /// NewMeasurement starts as null instead and is checked before it is raised.
        /// </summary>
        public event TympPressureDelegate PressureMeasurement = (a, b) => { };
        public event Action<double> PeakPressureResult = (a) => { };
        public event TympResultDelegate TympResult = (a, b, c, d, e, f) => { };
        public event Action<double> EarVolumeMeasurement = (a) => { };

        #endregion

        // simulation var points

        private readonly double[] testTympPressure = new double[]{340, 330, 320, 310, 300, 294, 283, 273, 263, 253, 243, 233, 222, 212, 202,
            191, 181, 171, 161, 151, 141, 130, 120, 110, 99, 89, 79, 69, 59, 49, 38, 28, 18, 7, -3, -13, -23, -33, -43, -54, -64, -74,
            -85, -95, -105, -115, -125, -135, -146, -156, -166, -177, -187, -197, -207, -217, -227, -238, -248, -258, -269, -279, -289, -299, -309, -319,
            -330, -340, -350, -361, -371, -381, -391, -401, -411, -422, -432, -442, -453, -463, -474, -484, -494, -505, -515, -525, -536, -546, -556,-566, -576, -586, -600, -610, -620, -630};

        /// <summary>
        /// Pairs index by index with testTympPressure; both hold 96 values. Volume peaks at 5.777
        /// at index 36, which matches pressure -23.
        /// </summary>
        private readonly double[] testTympVolume = new double[]{1.370, 1.370, 1.370, 1.370, 1.370666667, 1.368500, 1.380500, 1.399000, 1.410750, 1.418500, 1.424750, 1.431000, 1.437750, 1.443250, 1.449750,
            1.458750, 1.467000, 1.474000, 1.482000, 1.490750, 1.498500, 1.508750, 1.523250, 1.537250, 1.552500, 1.570250, 1.589000, 1.610500, 1.631500, 1.659250, 1.698500, 1.743750, 1.806000, 1.933500,
            2.159000, 2.942000, 5.777000, 4.023000, 2.833000, 2.406000, 2.198000, 2.101000, 1.996000, 1.915000, 1.848250, 1.792250, 1.745000, 1.713500, 1.689000, 1.663250, 1.641750, 1.629000, 1.620000,
            1.610000, 1.602750, 1.599000, 1.594500, 1.583500, 1.564000, 1.545000, 1.533000, 1.520750, 1.505250, 1.490500, 1.477250, 1.465250, 1.452750, 1.441250, 1.430250, 1.415250, 1.400750, 1.390500,
            1.381000, 1.369750, 1.354750, 1.339500, 1.326750, 1.312500, 1.298500, 1.285500, 1.270000, 1.256000, 1.245000, 1.231250, 1.216250, 1.203250, 1.191500, 1.181000, 1.169250, 1.157250, 1.145750,
            1.136666667, 1.100000, 1.100000, 1.100000, 1.100000 };

        private double minPressure = -400;
        private double maxPressure = 300;
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Normal;
        /// <summary>
        /// Used both as the largest pressure step per pass and as a factor in the wait count.
        /// </summary>
        private double resolution = 10;
        private int probeFrequency = 226;
        private double stimulusLevel = 85;
        /// <summary>
        /// Replaced in the constructor through PumpSpeed; Slow gives 10, Fast 3, Normal 5.
        /// </summary>
        private double pauseTime = 3;

        #region Description

        #region StimulusLevel
        public double StimulusLevel
        {
            get { return stimulusLevel; }
            set
            {
                // Accepts 0 to 120 inclusive; anything outside throws and leaves the old value.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                else if (value > 120)
                    throw new ArgumentOutOfRangeException();
                else
                    stimulusLevel = value;
            }
        }
        #endregion

        #region ProbeFrequency
        public int ProbeFrequency
        {
            get { return probeFrequency; }
            set
            {
                // Accepts 226 to 2000 inclusive.
                if (value < 226)
                    throw new ArgumentOutOfRangeException();
                else if (value > 2000)
                    throw new ArgumentOutOfRangeException();
                else
                    probeFrequency = value;
            }
        }
        #endregion

        #region MinPressure
        public double MinPressure
        {
            get { return minPressure; }
            set
            {
                // Accepts -600 to 300 inclusive; the same range holds for MaxPressure.
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                else if (value > 300)
                    throw new ArgumentOutOfRangeException();
                else
                    minPressure = value;
            }
        }
        #endregion

        #region MaxPressure
        public double MaxPressure
        {
            get { return maxPressure; }
            set
            {
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                else if (value > 300)
                    throw new ArgumentOutOfRangeException();
                else
                    maxPressure = value;
            }
        }
        #endregion

        #region DesiredPressure
        /// <summary>
        /// The desired pump pressure (between MaxPressure and MinPressure).
        /// </summary>
        public double DesiredPressure
        {
            get { return desiredPressure; }
            set
            {
                // Clamps instead of throwing: with limits -400 and 300, setting 350 stores 300 and
                // -500 stores -400. Changing the limits later does not clamp a value already
                // stored.
                if (value > maxPressure)
                    desiredPressure = maxPressure;
                else if (value < minPressure)
                    desiredPressure = minPressure;
                else
                    desiredPressure = value;
            }
        }
        #endregion

        #region PumpSpeed
        /// <summary>
        /// Will set the speed of the pump (slow, normal or fast).
        /// </summary>
        public TympPumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set
            {
                pumpSpeed = value;
                // Normal and any unlisted enum value fall to the default of 5.
                lock (this)
                {
                    switch (pumpSpeed)
                    {
                        case TympPumpSpeed.Slow:
                            pauseTime = 10;
                            break;

                        case TympPumpSpeed.Fast:
                            pauseTime = 3;
                            break;

                        default:
                            pauseTime = 5;
                            break;
                    }
                }
            }
        }
        #endregion

        #region PumpSpeedValue
        /// <summary>
        /// Throws on both get and set; speed is set only through PumpSpeed.
        /// </summary>
        public int PumpSpeedValue
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        #endregion

        #region Resolution
        public double Resolution
        {
            get { return resolution; }
            set
            {
                // Accepts 1 to 10 inclusive; a smaller value gives finer pressure steps and slower
                // count growth.
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (value > 10)
                    throw new ArgumentOutOfRangeException();
                resolution = value;
            }
        }
        #endregion

        #region Halt
        public void Halt()
        {
            Stop();
        }
        #endregion

        #endregion

        #region NewMeasurement
        /// <summary>
        /// Both pressures start at 0. currentPressure is not reset by DoMeasurement, so a new run
        /// continues from where the last one stopped.
        /// </summary>
        private double desiredPressure;
        private double currentPressure;
        private double hfScale;
        private readonly Interpolation interpolation;
        private Random random;

        public event NewTympMeasurementDelegate NewMeasurement = null;
        #endregion

        #region AutoStart
        public bool AutoStart { get; set; }
        #endregion

        #region ForcedStart
        public bool ForcedStart { get; set; }
        #endregion

        #region ExpansionChamber
        public bool ExpansionChamber
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }
        #endregion

        #region AfterMeasurementPressureType
        public PressureValueType AfterMeasurementPressureType
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        #endregion

        #region DoMeasurement
        /// <summary>
        /// Moves the pressure towards the desired pressure and reports the simulated admittance.
        /// </summary>
        protected override void DoMeasurement()
        {
            // Reseeded on each run from the current time, so each run gets a new curve offset and
            // scale.
            random = new Random((int)DateTime.Now.ToBinary());
            hfScale = 0.8;

            // Everyone is different!
            double intercept = 100 * random.NextDouble() - 50;
            double peakScale = random.NextDouble() / 2 + 0.5;

            double count = 0;
            for (; ; )
            {
                // The count advanced so far is passed in; a false return ends the run.
                if (!WaitForNextMeasurement((int)count))
                    break;

                // The wait comes before this step, so the first pass passes 0; at Normal with
                // resolution 10 the count then goes 50, 100, 150.
                count += pauseTime * resolution;

                double diff = Math.Abs(currentPressure - desiredPressure);
                // Once the target is reached, no sample is raised and the count and start time
                // restart, so timing begins again when DesiredPressure next changes.
                if (diff < 0.00001)
                {
                    count = 0;
                    ResetStartTime(); // to start at zero
                }
                else
                {
                    // Step is the smaller of the gap and resolution: from 0 toward -25 with
                    // resolution 10, pressure goes -10, -20, -25.
                    double pressureStep = diff < resolution ? diff : resolution;
                    if (desiredPressure > currentPressure)
                        currentPressure += pressureStep;
                    else
                        currentPressure -= pressureStep;

                    // Calculate admittance
                    double amplitude = peakScale * hfScale * interpolation[currentPressure + intercept] / 10;

                    // Raised with pressure, amplitude and 0 as the third argument.
                    if (NewMeasurement != null)
                        NewMeasurement(currentPressure, amplitude, 0);
                }
            }

            // Cleared under the same lock used elsewhere for this object, after the loop has
            // ended.
            lock (this)
                running = false;
        }
        #endregion
    }
}
