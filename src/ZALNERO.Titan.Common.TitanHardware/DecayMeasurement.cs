/*
 * Runs an acoustic reflex decay test on the Titan hardware through the reflex base class. Start
 * turns the mode and level properties into the base fields startLevel, maxLevel and reflexType,
 * then starts the base test with the decay command. Outside command log mode it also registers
 * five device-event receivers, and Stop removes them. During a run, a reflex start sets
 * currentLevel and clears stimulusOffTimestamp, and data events use both to label samples. A decay
 * event reports the result through NewMeasurement and ends the measurement.
 */
using System;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary>
    /// Acoustic reflex decay test. In manual mode one level is presented; in automatic mode the
    /// level is searched between the start and max search levels.
    /// </summary>
    internal class DecayMeasurement : ReflexMeasurementBase, IDecayMeasurement
    {
        /// <summary>
        /// These four events start with no-op handlers, so they are never null.
        /// </summary>
        public event Action<double> ActualPressureMeasured = a => { };
        public event Action<double> NewMeasurementCompliance = a => { };
        public event Action<double, double, double, double> CompliancePhaseMeasured = (a, b, c, d) => { };
        public event Action<double, double> BaseComplianceMeasured = (a, b) => { };
        private bool automaticLevelSearch;
        /// <summary>
        /// A value of 0 means that no stimulus-off time is set for the current sub-reflex. The
        /// first kept sample in Event_ReflexData sets it. Event_ReflexStart and Event_SubReflexDone
        /// clear it.
        /// </summary>
        private int stimulusOffTimestamp;
        /// <summary>
        /// Level is used only in manual mode. The search levels on the next two lines are used only
        /// in automatic mode.
        /// </summary>
        private double level = 90;
        private double startSearchLevel = 80;
        private double maxSearchLevel = 100;
        /// <summary>
        /// This value is passed to the base Start on each run, so a change to AutoStart applies
        /// from the next Start.
        /// </summary>
        private Boolean autoRun = true;

        /// <summary>
        /// OnTime is in the same units as the sample times in Event_ReflexData, because the two are
        /// added there to find the stimulus-off time.
        /// </summary>
        public DecayMeasurement(TitanHardware hardware)
            : base(hardware)
        {
            this.levelIncrement = 5.0;
            this.OnTime = 10000;
            this.OffTime = 2000;
            this.driftCompensation = PressureDriftCompensation.None;
            this.sensitivity = AutoReflexSensitivity.Medium;
            this.autoStop = true;
            this.probeLevel = 85.0;
        }

        public override int MeasurementId
        {
            get { return 131075; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IDecayMeasurement); }
        }

        /// <summary>
        /// Returns true for any name, including null.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// The receivers are registered before the base Start call. In command log mode no
        /// receivers are registered.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            if (!commandLogMode)
            {
                TitanHardware.SetEventReceiver(comm, Events.ReflexStart,        Event_ReflexStart);
                TitanHardware.SetEventReceiver(comm, Events.ReflexData,         Event_ReflexData);
                TitanHardware.SetEventReceiver(comm, Events.SubReflexDone,      Event_SubReflexDone);
                TitanHardware.SetEventReceiver(comm, Events.ReflexDecay,        Event_ReflexDecayDone);
                TitanHardware.SetEventReceiver(comm, Events.ReflexPressureData, Event_ReflexPressureData);
            }
            // Manual mode sets maxLevel to 0, which the base class receives in place of a search
            // ceiling.
            if (this.automaticLevelSearch)
            {
                this.startLevel = startSearchLevel;
                this.maxLevel = maxSearchLevel;
            }
            else
            {
                this.startLevel = level;
                this.maxLevel = 0;
            }

            // Automatic mode with command logging gives TriggerWaveLog, and automatic mode alone
            // gives Decay. Manual mode always gives Normal, whether or not logging is on.
            if (this.automaticLevelSearch)
            {
                if (commandLogMode)
                {
                    // In command log mode the trigger wave log type replaces the decay type. No
                    // event receivers are set in that mode.
                    this.reflexType = ReflexType.TriggerWaveLog;
                }
                else
                {
                    this.reflexType = ReflexType.Decay;
                }
            }
            else
            {
                this.reflexType = ReflexType.Normal;
            }
            // For example, in manual mode with Level 90 this starts with startLevel 90, maxLevel 0
            // and ReflexType.Normal.
            Start(comm, Command.StartReflexDecayTest, commandLogMode, autoRun);
        }

        /// <summary>
        /// The base Stop runs first. The five receivers are then removed even if none were
        /// registered, as happens in command log mode.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);

            // Remove event receivers
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexStart);
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexData);
            TitanHardware.RemoveEventReceiver(comm, Events.SubReflexDone);
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexDecay);
            TitanHardware.RemoveEventReceiver(comm, Events.ReflexPressureData);
        }

        /// <summary>
        /// Any get or set of this property throws.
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

        /// <summary>
        /// Stores into the base field forcedstart with no checks.
        /// </summary>
        public bool ForcedStart
        {
            get
            {
                return this.forcedstart;
            }
            set
            {
                this.forcedstart = value;
            }
        }

        public bool AutomaticLevelSearch
        {
            get
            {
                return this.automaticLevelSearch;
            }
            set
            {
                this.automaticLevelSearch = value;
            }
        }

        /// <summary>
        /// The value must be from 0 to 120 inclusive. It is not compared with MaxSearchLevel.
        /// </summary>
        public double StartSearchLevel
        {
            get
            {
                return this.startSearchLevel;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                this.startSearchLevel = value;

            }
        }

        public double MaxSearchLevel
        {
            get
            {
                return this.maxSearchLevel;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                this.maxSearchLevel = value;

            }
        }

        /// <summary>
        /// Only negative values are rejected, so the value has no upper limit.
        /// </summary>
        public double SearchWarningLevel
        {
            get
            {
                return this.warningLevel;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                this.warningLevel = value;
            }
        }

        /// <summary>
        /// The value must be from 0 to 120 inclusive.
        /// </summary>
        public double Level
        {
            get
            {
                return this.level;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (value > 120)
                    throw new ArgumentOutOfRangeException();
                this.level = value;
            }
        }

        /// <summary>
        /// Duration is the base OnTime and must be from 250 to 30000 inclusive. It also sets how
        /// long after the first sample the stimulus counts as on in Event_ReflexData.
        /// </summary>
        public int Duration
        {
            get
            {
                return this.OnTime;
            }
            set
            {
                if (value < 250)
                    throw new ArgumentOutOfRangeException();
                if (value > 30000)
                    throw new ArgumentOutOfRangeException();
   
                this.OnTime = value;
            }
        }

        IReflexDisplay IDecayMeasurement.DisplayOptions
        {
            get { return DisplayOptions; }
        }

        public event NewDecayMeasurementDelegate NewMeasurement;

        /// <summary>
        /// Setting true stores Slow, which has the same value as Drift. The getter returns true for
        /// any value other than None, so Pressure also reads as true.
        /// </summary>
        public bool DriftCompensation
        {
            get
            {
                return driftCompensation != PressureDriftCompensation.None;
            }
            set
            {
                driftCompensation = (value) ?
                PressureDriftCompensation.Slow :
                PressureDriftCompensation.None;
            }
        }
        
        public event NewReflexMeasurementDelegate NewReflexMeasurement;

        public event ReflexPressureLevelDelegate ReflexPressureLevel;

        /// <summary>
        /// Forwards a sample from the base class to NewReflexMeasurement when a listener exists.
        /// </summary>
        protected override void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
        {
            if (NewReflexMeasurement != null)
                NewReflexMeasurement(time, impedance, stimulusLevel, pressureLevel);
        }

        /// <summary>
        /// deflectionValue is dropped. NewMeasurement also carries the decay value from
        /// Event_ReflexDecayDone, so listeners get both kinds of value through one event.
        /// </summary>
        protected override void SendAuxLevel(double level, double deflectionValue)
        {
            if (NewMeasurement != null)
            {
                NewMeasurement(level);
            }
        }
        

        /// <summary>
        /// The parameters are read in a fixed order: level, auto-attenuation result, then the Int16
        /// passed to SendReflexStart. Reordering the reads would shift every value.
        /// </summary>
        private void Event_ReflexStart(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The level is sent in tenths, so 905 becomes 90.5.
            currentLevel = parameters.ReadUInt16()/10.0;
            stimulusOffTimestamp = 0;
            int autoAttenuationResult = parameters.ReadUInt16();
            // A nonzero result ends the measurement, but the reflex start is still forwarded
            // below.
            switch (autoAttenuationResult)
            {
                case 1:
                    MeasurementEnded(ErrorCode.AutoAttenuationFailed);
                    break;
                case 2:
                    MeasurementEnded(ErrorCode.SoundLevelFailure);
                    break;
                case 0:
                    break;
                default:
                    MeasurementEnded(ErrorCode.Unknown);
                    break;
            }
            // The last value is read after the switch, so it is consumed and forwarded even when
            // the measurement has just been ended.
            SendReflexStart(currentLevel, parameters.ReadInt16());
            
        }

        private void Event_ReflexData(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            if (NewReflexMeasurement != null)
            {
                // Each data event carries five fixed samples of time, impedance and pressure. The
                // loop always reads all five, but only when a listener exists.
                for (int index = 0; index < 5; index++)
                {
                    int time = parameters.ReadUInt16();
                    short impedance = parameters.ReadInt16();
                    // Pressure is passed on as the raw Int16 value, converted to double without
                    // scaling.
                    double pressureLevel = parameters.ReadInt16();
                    // The NoData value marks a sample to be dropped; it produces no event.
                    if (impedance != NoData) // Not Calibration settling artifact
                    {
                        // Impedance arrives in thousandths; 1250 becomes 1.25.
                        double admittance = impedance / 1000.0; 
                        // Because 0 means unset, this test needs time + OnTime to be nonzero,
                        // which holds for unsigned times and an OnTime of at least 250. For
                        // example, with an off time of 10500, a sample at 10600 is reported with
                        // stimulus level 0.
                        if (stimulusOffTimestamp == 0)
                        {
                            // The stimulus-off time is fixed from the first kept sample of each
                            // sub-reflex. With a first time of 500 and OnTime of 10000, it becomes
                            // 10500.
                            stimulusOffTimestamp = time + OnTime;
                        }
                        // filter Double Reflex artifact
                        NewReflexMeasurement(time, admittance, time > stimulusOffTimestamp ? 0 :currentLevel, pressureLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Event_ReflexStart also clears the timestamp, so either event starts a fresh stimulus
        /// window.
        /// </summary>
        private void Event_SubReflexDone(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Clearing the timestamp lets the next sub-reflex set its own stimulus-off time.
            stimulusOffTimestamp = 0;
        }

        /// <summary>
        /// The raw Int16 decay value is raised before MeasurementEnded, so listeners see the result
        /// before the run ends. The measurement ends even when no one is listening.
        /// </summary>
        private void Event_ReflexDecayDone(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            double decay = parameters.ReadInt16();

            if (NewMeasurement != null)
                NewMeasurement(decay);

            MeasurementEnded(ErrorCode.None);
        }

        /// <summary>
        /// The raw pressure value is forwarded only through ReflexPressureLevel.
        /// </summary>
        private void Event_ReflexPressureData(UInt16 command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            double pressure = parameters.ReadInt16();

            if (ReflexPressureLevel != null)
                ReflexPressureLevel(pressure);
        }

        /// <summary>
        /// Defaults to true and is read at each Start.
        /// </summary>
        public bool AutoStart
        {
            get
            {
                return this.autoRun;
            }
            set
            {
                this.autoRun = value;
            }
        }
    }
}
