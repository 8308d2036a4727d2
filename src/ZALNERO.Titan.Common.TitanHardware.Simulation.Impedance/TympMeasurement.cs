namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    using System;
    using ZALNERO.Common.GeneralHardware;
    using ZALNERO.Common.GeneralHardware.Impedance;
    using ZALNERO.Common.MathTools;
    using ZALNERO.Titan.Common.TitanHardware.Impedance;
    using Simulated;

    /// <summary>
    ///   Implements a <see cref="ITympMeasurement" /> for the demonstration version of Titan.
    /// </summary>
    internal class TympMeasurement : MeasurementBase, ITympMeasurement
    {
        #region "Local Variables"

        /// <summary>
        /// These are pressures in daPa, one for each entry of testTympVolume, in the same order.
        /// The two arrays must stay the same length.
        /// </summary>
        private readonly double[] testTympPressure = { 340, 330, 320, 310, 300, 294, 283, 273, 263, 253, 243, 233, 222,
                                                       212, 202, 191, 181, 171, 161, 151, 141, 130, 120, 110, 99, 89,
                                                       79, 69, 59, 49, 38, 28, 18, 7, -3, -13, -23, -33, -43, -54, -64,
                                                       -74, -85, -95, -105, -115, -125, -135, -146, -156, -166, -177,
                                                       -187, -197, -207, -217, -227, -238, -248, -258, -269, -279, -289,
                                                       -299, -309, -319, -330, -340, -350, -361, -371, -381, -391, -401,
                                                       -411, -422, -432, -442, -453, -463, -474, -484, -494, -505, -515,
                                                       -525, -536, -546, -556, -566, -576, -586, -600, -610, -620, -630
                                                     };

        /// <summary>
        /// These are the reference compliances read through the interpolation. The peak lies near 0
        /// daPa.
        /// </summary>
        private readonly double[] testTympVolume = { 1.37, 1.37, 1.37, 1.37, 1.370666667, 1.3685, 1.3805, 1.399, 1.41075, 1.4185, 1.42475,
                                                     1.431, 1.43775, 1.44325, 1.44975, 1.45875, 1.467, 1.474, 1.482, 1.49075, 1.4985, 1.50875,
                                                     1.52325, 1.53725, 1.5525, 1.57025, 1.589, 1.6105, 1.6315, 1.65925, 1.6985, 1.74375, 1.806,
                                                     1.9335, 2.159, 2.942, 5.777, 4.023, 2.833, 2.406, 2.198, 2.101, 1.996, 1.915,
                                                     1.84825, 1.79225, 1.745, 1.7135, 1.689, 1.66325, 1.64175, 1.629, 1.62, 1.61, 1.60275,
                                                     1.599, 1.5945, 1.5835, 1.564, 1.545, 1.533, 1.52075, 1.50525, 1.4905, 1.47725, 1.46525,
                                                     1.45275, 1.44125, 1.43025, 1.41525, 1.40075, 1.3905, 1.381, 1.36975, 1.35475, 1.3395, 1.32675,
                                                     1.3125, 1.2985, 1.2855, 1.27, 1.256, 1.245, 1.23125, 1.21625, 1.20325, 1.1915, 1.181,
                                                     1.16925, 1.15725, 1.14575, 1.136666667, 1.1, 1.1, 1.1, 1.1
                                                   };

        private double startPressure = 300;
        private double stopPressure = -600;
        private double resolution = 10;

        private readonly Interpolation interpolation;

        private int probeFrequency = 226;
        private Random random;
        private double stimulusLevel = 85;
        private double pressureAfterMeasurement;
        private double hfScale;

        #endregion

        /// <summary>
        ///   Instantiates a new instance of the <see cref="TympMeasurement" /> class.
        /// </summary>
        /// <param name="hardware">The hardware that implements this object.</param>
        public TympMeasurement(SimulatedHardware hardware) : base(hardware)
        {
            // The stored pressures run from 340 down to -630. That covers the settable range of
            // -600 to 300 plus the ±50 look-ups and the random shift of up to ±50.
            interpolation = new Interpolation(testTympPressure, testTympVolume, 3);
            DisplayOptions = new TympDisplay();
        }

        /// <summary>
        ///   Gets an identifier which identifies this measurement type.
        /// </summary>
        /// <value>The measurement id as an integer.</value>
        public override int MeasurementId
        {
            // This fixed id identifies the tympanometry measurement type.
            get { return 0x20001; }
        }

        /// <summary>
        ///   Gets the type of interface that operates this hardware.
        /// </summary>
        /// <value>The type of interface that will operate this hardware.</value>
        public override Type GetInterfaceType
        {
            get { return typeof(ITympMeasurement); }
        }

        #region ITympMeasurement Members

        /// <summary>
        ///   Occurs when a new ear volume measurement is made.
        /// </summary>
        public event TympEarVolumeDelegate EarVolumeMeasurement = delegate { };

        /// <summary>
        ///   Occurs when a new tympanogram is measured
        /// </summary>
        public event TympResultDelegate TympResult;

        /// <summary>
        ///   Occurs when a new measurement point for the current tympanogram has been taken.
        /// </summary>
        public event NewTympMeasurementDelegate NewMeasurement = delegate { };

        /// <summary>
        ///   Occurs when a new pressure measurement is made.
        /// </summary>
        public event TympPressureDelegate PressureMeasurement = delegate { };

        /// <summary>
        ///   Gets or sets the type of tympanogram that will be measured.
        /// </summary>
        /// <value>The type of tympanogram that will be measured.</value>
        public TympType TympType { get; set; } = TympType.Clinical;

        /// <summary>
        ///   Specifies the speed of the pump
        ///   during a tympanometry measurement.
        /// </summary>
        public TympPumpSpeed PumpSpeed { get; set; } = TympPumpSpeed.Normal75;

        /// <summary>
        ///   Gets or sets the type of pressure measurement to use when
        ///   measuring after a tympanometry measurement has concluded.
        /// </summary>
        /// <value>The type of pressure completion value.</value>
        public PressureValueType AfterMeasurementPressureType { get; set; } = PressureValueType.AbsolutePressure;

        /// <summary>
        ///   Gets or sets the stimulus level in dB (spl).
        /// </summary>
        /// <value>The stimulus level.</value>
        public double StimulusLevel
        {
            get { return stimulusLevel; }

            set
            {
                // The stimulus level must lie between 0 and 120 dB inclusive. Anything outside
                // throws.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                stimulusLevel = value;
            }
        }

        /// <summary>
        ///   Gets or sets a boolean property that specifies whether
        ///   the caller will be waiting for 5 seconds for a seal before the measurement
        ///   starts, and sending that volume with the start command.
        /// </summary>
        /// <value><c>true</c> if it must  <c>false</c>.</value>
        public bool ForcedStart { get; set; }



        /// <summary>
        ///   Gets or sets a boolean specifying whether an EV message
        ///   should be sent after the measurement has finished.
        /// </summary>
        /// <value><c>true</c> if [send end ear volume]; otherwise, <c>false</c>.</value>
        public bool SendEndEarVolume
        {
            // This simulation never sends a closing ear-volume message. Setting the property
            // always throws.
            get { return false; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        ///   Gets or sets the tympanometry test frequency in Hertz
        /// </summary>
        /// <value>The tympanometry test frequency in hertz.</value>
        public int ProbeFrequency
        {
            get { return probeFrequency; }

            set
            {
                // The lower bound keeps hfScale at 1 or above. At 226 Hz it is exactly 1, and at
                // 2000 Hz it is about 8.85.
                if (value < 226)
                    throw new ArgumentOutOfRangeException();
                if (value > 2000)
                    throw new ArgumentOutOfRangeException();
                probeFrequency = value;
            }
        }

       
        
        /// <summary>
        ///   Gets or sets the start pressure
        /// </summary>
        /// <value>The start pressure in daPascals</value>
        public double StartPressure
        {
            get { return startPressure; }

            set
            {
                // The same -600 to 300 daPa range applies to the start, stop and after-measurement
                // pressures.
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > 300)
                    throw new ArgumentOutOfRangeException();
                startPressure = value;
            }
        }

        /// <summary>
        ///   Gets or sets the stop pressure.
        /// </summary>
        /// <value>The stop pressure in daPascals.</value>
        public double StopPressure
        {
            get { return stopPressure; }

            set
            {
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > 300)
                    throw new ArgumentOutOfRangeException();
                stopPressure = value;
            }
        }


        /// <summary>
        ///   Gets or sets the pump speed in daPascals /second
        /// </summary>
        /// <value>The pump speed value.</value>
        public int PumpSpeedValue { get; set; }

        /// <summary>
        ///   Gets or sets the tympanogram resolution (time for one sweep)
        /// </summary>
        /// <value>The resolution in seconds.</value>
        public double Resolution
        {
            get { return resolution; }

            set
            {
                // Resolution is also the pressure step of the sweep loops. It must stay positive,
                // or the loops would never end.
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (value > 10)
                    throw new ArgumentOutOfRangeException();
                resolution = value;
            }
        }

        /// <summary>
        ///   Terminates the current measurement
        /// </summary>
        public void Halt()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///   Gets or Sets the pressure parameters after a test has been made.
        /// </summary>
        /// <value>The pressure after measurement in daPascals.</value>
        public double PressureAfterMeasurement
        {
            get { return pressureAfterMeasurement; }
            set
            {
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > 300)
                    throw new ArgumentOutOfRangeException();
                pressureAfterMeasurement = value;
            }
        }

        #region Features

        /// <summary>
        ///   Returns a display object based on the version of Titan that is using it.
        /// </summary>
        /// <value>An object that implements the <see cref="ITympDisplay" /> interface configured for the current device.</value>
        public ITympDisplay DisplayOptions { get; }



        /// <summary>
        ///   Gets or sets a Boolean value that specifies if the graph should be displayed at 0Y.
        /// </summary>
        /// <value><c>true</c> if the Y component should be displayed; otherwise, <c>false</c>.</value>
        public bool ShowY { get; set; }

        /// <summary>
        ///   Gets or sets a Boolean value that specifies if the graph should include the B component.
        /// </summary>
        /// <value><c>true</c> if the B component should be displayed; otherwise, <c>false</c>.</value>
        public bool ShowB { get; set; }

        /// <summary>
        ///   Gets or sets a Boolean value that specifies if the graph should include the G component.
        /// </summary>
        /// <value><c>true</c> if the G component should be displayed; otherwise, <c>false</c>.</value>
        public bool ShowG { get; set; }

        /// <summary>
        ///   Gets or sets the pressure at which the pump will be left after the measurement has finished.
        /// </summary>
        /// <value>The pump speed as an integer.</value>
        public int InitialEndingPumpSpeed { get; set; }

        /// <summary>
        ///   Gets or sets a value indicating whether to automatically start the measurement
        ///   when pressure equilibrium requirements are met.
        /// </summary>
        /// <value><c>true</c> if [automatic start]; otherwise, <c>false</c>.</value>
        public bool AutoStart { get; set; }

        /// <summary>
        ///   Pauses the current measurement.
        /// </summary>
        public void Pause()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///   Resumes the current measurement if it was paused.
        /// </summary>
        public void Resume()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///   Gets or sets a boolean which specifies if the measurement should be automatically
        ///   aborted after the 'peak' is found.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic stop after peak]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoStopAfterPeak { get; set; }




        /// <summary>
        ///   Gets or sets how we show the start and end level.
        /// </summary>
        /// <value>The type of terminology to use when showing the start Delta V and End Delta V.</value>
        public TympTerminology TympViewTerm { get; set; }

        #endregion

        #endregion

        #region IFeatureSupport Overridden Methods

        /// <summary>
        ///   Determines whether [is feature supported] [the specified feature name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if [is feature supported] [the specified feature name]; otherwise, <c>false</c>.
        /// </returns>
        public override bool GetFeatureSupported(string name)
        {
            // Only these names report as supported. Any other name, including null, returns false.
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                case "Frequency":
                    return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        ///   Does the measurement.
        /// </summary>
        protected override void DoMeasurement()
        {
            // Create a new random number generator that is unlikely to return the same number during a test.
            random = new Random((int)DateTime.Now.ToBinary());

            // hfScale will be 1 for all tympanograms measured at the standard frequency of 226 Hz.
            // for higher frequency tympanometry, hfScale will be the rise in compliance of that tympanogram,
            // relative to what it would be at 226 Hz.
            hfScale = probeFrequency / 226.0;

            double seconds;

            //Determine how long it would take for the pump to
            //reach the pump speed in daPa/sec
            switch (PumpSpeed)
            {
                // Seconds are multiplied by resolution to give each point's delay step. Fast is 1,
                // Slow is 5, and every other speed, including the default Normal75, is 3.
                case TympPumpSpeed.Fast:
                    seconds = 1.0;
                    break;
                case TympPumpSpeed.Slow:
                    seconds = 5.0;
                    break;
                default:
                    seconds = 3.0;
                    break;
            }

            // pressureOffset should be some random positive or negative offset between -50 and 50.
            var pressureOffset = (100.0 * random.NextDouble() - 50.0);

            // Randomly generate the shape of the 
            //tympanogram depending on compliance of the ear canal
            double amplitudeScale = random.NextDouble() / 2.0 + 0.5;
            // These start at MinValue so that the first point always replaces them. An empty sweep
            // cannot happen here, since the first point always satisfies the loop condition.
            double maxCompliance = double.MinValue;
            var maxPressure = double.MinValue;
            var delayTime = 0.0;
            // This default of 2.0 is used only if no point sets it. Every sweep sets it on its
            // first point.
            var earVolumeGateValue = 2.0;

            // The comparison picks the sweep direction. If start and stop are equal, the upward
            // branch runs a single point.
            if (stopPressure < startPressure)
            {
                // If resolution does not divide the span evenly, the last point falls short of
                // stopPressure rather than passing it.
                for (var pressure = startPressure; pressure >= stopPressure; pressure -= resolution)
                {
                    // Returning early skips TympResult and MeasurementEnded. Only the running flag
                    // is cleared.
                    if (!WaitForNextMeasurement((int)delayTime))
                    {
                        lock (this)
                        {
                            // The flag is changed under the same lock that is used at the normal
                            // end of the measurement.
                            running = false;
                        }
                        return;
                    }

                    // In a downward sweep, the reference curve is read at a randomly shifted
                    // pressure and scaled by a random amplitude between 0.5 and 1.0. This moves
                    // and resizes the peak on each run.
                    var compliance = amplitudeScale * hfScale * interpolation[pressure + pressureOffset];
                    // This exact equality holds only on the first pass, because the loop variable
                    // starts at startPressure and then moves by whole steps.
                    if (pressure == startPressure)
                    {
                        // The first point of the sweep becomes the ear-canal volume. Dividing by
                        // hfScale reports it on the 226 Hz scale whatever the probe frequency.
                        earVolumeGateValue = compliance / hfScale;
                        EarVolumeMeasurement(earVolumeGateValue, true);
                    }

                    if (compliance > maxCompliance)
                    {
                        maxCompliance = compliance;
                        maxPressure = pressure;
                    }

                    NewMeasurement(pressure, compliance, 0);
                    // The wait grows linearly with the number of points, so it reads as a time
                    // measured from the start of the sweep. With Normal speed (3 s) and a
                    // resolution of 10, each point adds 30 to the wait.
                    delayTime += seconds * resolution;
                }
            }
            else
            {
                // The upward sweep has no random amplitude or shift.
                amplitudeScale = 1.0;
                pressureOffset = 0.0;
                for (var pressure = startPressure; pressure <= stopPressure; pressure += resolution)
                {
                    if (!WaitForNextMeasurement((int)delayTime))
                    {
                        lock (this)
                        {
                            running = false;
                        }
                        return;
                    }

                    // The upward sweep reads the reference curve unshifted and unscaled, so every
                    // upward run gives the same curve apart from hfScale.
                    var compliance = hfScale*interpolation[pressure];
                    if (pressure == startPressure)
                    {
                        earVolumeGateValue = compliance/hfScale;
                        EarVolumeMeasurement(earVolumeGateValue, true);
                    }

                    if (compliance > maxCompliance)
                    {
                        maxCompliance = compliance;
                        maxPressure = pressure;
                    }
                    NewMeasurement(pressure, compliance, 0);
                    delayTime += seconds * resolution;
                }
            }
            // Only average 100 daPascals worth of Volume, either using subtraction or multiplication
            if (TympResult != null)
            {
                // The peak height is measured against the mean of the swept curve 50 daPa to
                // each side of the peak. For example, a peak of 3.0 with neighbours 2.0 and 1.6
                // gives deltaV = 1.2.
                var deltaV = maxCompliance - amplitudeScale * hfScale * (interpolation[maxPressure + pressureOffset + 50] +
                                              interpolation[maxPressure + pressureOffset - 50]) / 2.0;
                // This is the relative drop, deltaV divided by the peak. For example, 1.2 / 3.0 =
                // 0.4.
                var deltaC = deltaV / maxCompliance;
                // 50% of vpos- vneg
                var halfHeightCompliance = (maxCompliance / hfScale - earVolumeGateValue) / 2.0 + earVolumeGateValue;

                var halfHeightPressure = maxPressure;
                // Walks the pressure upward one daPa at a time until the swept curve (on the 226 Hz
                // scale) falls to halfHeightCompliance or meets the sweep limit. The step of 1 is fixed and does
                // not follow resolution.
                while (amplitudeScale * interpolation[halfHeightPressure + pressureOffset] > halfHeightCompliance)
                {
                    halfHeightPressure++;
                    // The break fires on whichever limit is higher, so in a downward sweep the walk
                    // stops at startPressure, never at stopPressure. A walk that starts at a limit
                    // takes one step and then stops.
                    if (halfHeightPressure >= startPressure && halfHeightPressure >= stopPressure)
                        break;
                }

                // Holds the upper half-height crossing. The lower crossing is subtracted from it
                // below, giving the width in daPa.
                var width = halfHeightPressure;
                halfHeightPressure = maxPressure;
                while (amplitudeScale * interpolation[halfHeightPressure + pressureOffset] > halfHeightCompliance)
                {
                    halfHeightPressure--;
                    if (halfHeightPressure <= startPressure && halfHeightPressure <= stopPressure)
                        break;
                }

                width -= halfHeightPressure;
                TympResult(maxPressure, maxCompliance - earVolumeGateValue, deltaV, width, deltaC, 0);
            }

            // The running flag is cleared before MeasurementEnded, so listeners see the
            // measurement as stopped.
            lock (this)
            {
                running = false;
            }
            MeasurementEnded();
        }
    }
}
