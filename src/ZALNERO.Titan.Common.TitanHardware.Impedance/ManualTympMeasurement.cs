/*
 * Runs a manual tympanometry test on the Titan hardware: settings are held in range-checked
 * fields, and Start sends them in one StartTympTestManual command. While the test runs, the
 * hardware reports pressure and compliance points as TympPressureCompliance events. The handler
 * queues each point, and a BackgroundWorker drains the queue in arrival order, raising
 * NewMeasurement once per point. DesiredPressure, PumpSpeed and ForcedStart also send a changed
 * value to the device mid-test, through the communication channel that Start saves and Stop
 * clears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    /// <summary>
    /// An object representing a single tympanometry measurement.
    /// </summary>
    internal class ManualTympMeasurement : MeasurementBase, IManualTympMeasurement
    {
        /// <summary>
        /// These events start with empty handlers so they can be raised without a null check;
        /// NewMeasurement has no initial handler and is checked before use.
        /// </summary>
        public event TympPressureDelegate PressureMeasurement =
           (a, b) => { };
        public event Action<double> PeakPressureResult = a => { };
        public event TympResultDelegate TympResult =
 (a, b, c, d, e, f) => { };
        public event Action<double> EarVolumeMeasurement =
 (a) => { };
        /// <summary>
        /// Defaults used when nothing is set before Start; the desired pressure starts at 0.
        /// </summary>
        private double desiredPressure;
        private double minPressure = -600;
        private double maxPressure = 300;
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Normal;
        private double resolution = 10;
        private int probeFrequency = 226;
        private double stimulusLevel = 85;

        public ManualTympMeasurement(TitanHardware hardware)
            : base(hardware)
        {
            // The worker and its DoWork delegate are created once and reused for every burst of
            // incoming points.
            newMeasurementProvider = new BackgroundWorker();
            newMeasurementProviderDoWork = NewMeasurementProvider;
            pressurePointList = new List<double>();
            impedancePointList = new List<double>();
            phasePointList = new List<double>();
        }

        #region MeasurementBase overrides

        public override int MeasurementId
        {
            get { return 0x21000; }
        }


        /// <summary>
        /// Only DesiredPressure, SweepSpeed and Frequency are reported as supported; any other
        /// name, including null, falls to false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "DesiredPressure":
                case "SweepSpeed":
                case "Frequency":
                    return true;
                default:
                    return false;
            }
        }

        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IManualTympMeasurement);
            }
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {            
            // The receiver is registered before any command is sent, so compliance events are
            // handled from the moment the test starts.
            TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);

            Parameters parameters = new Parameters();
            parameters.Write<ushort>(forcedStart);
            TitanHardware.SendCommand(comm, Command.SetForcedStart, ref parameters);

            // currentComm must be set before the DesiredPressure and PumpSpeed setters run,
            // because when running is true they send through it.
            currentComm = comm;
            DesiredPressure = desiredPressure;
            PumpSpeed = pumpSpeed;

            // The same Parameters object is reused, so the forced-start value is cleared before
            // the start block is written.
            parameters.Clear();
            parameters.Write<ushort>(probeFrequency); //Probe frequency
            parameters.Write<short>((short)0);//SweepSpeed. No longer relevant.
            parameters.Write<short>(maxPressure);//Maximum pressure.
            parameters.Write<short>(minPressure);//Minimum pressure
            parameters.Write<ushort>(resolution);

            // In command-log mode the start mode is Auto when AutoStart is set and
            // EquipmentCalibration otherwise; outside command-log mode it is always Auto.
            parameters.Write<ushort>(commandLogMode ? 
                (autoStart? StartMode.Auto : StartMode.EquipmentCalibration) :
                StartMode.Auto);
            
            // The stimulus level is sent in tenths, so 85 goes out as 850.
            parameters.Write<ushort>(stimulusLevel * 10);
            parameters.Write<ushort>(pumpSpeed);
            TitanHardware.SendCommand(comm, Command.StartTympTestManual, ref parameters);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);
            // Clearing currentComm stops ForcedStart from sending commands after the test ends.
            currentComm = null;
            TitanHardware.RemoveEventReceiver(comm, Events.TympPressureCompliance);
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            // Points arrive through Event_TympPressureCompliance instead, so this path always
            // throws.
            throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }

        #endregion MeasurementBase overrides

        #region IManualTympMeasurement implementation

        public double StimulusLevel
        {
            get
            {
                return stimulusLevel;
            }
            set
            {
                // Accepted range is 0 to 120 inclusive; the value is only stored and takes effect
                // at the next Start.
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();
                stimulusLevel = value;
            }
        }

        public int ProbeFrequency
        {
            get
            {
                return probeFrequency;
            }
            set
            {
                // Accepted range is 226 to 2000 inclusive; the value is applied only at the next
                // Start.
                if (value < 226) throw new ArgumentOutOfRangeException();
                if (value > 2000) throw new ArgumentOutOfRangeException();
                probeFrequency = value;
            }
        }

        public double MinPressure
        {
            get
            {
                return minPressure;
            }
            set
            {
                // Both pressure limits accept -600 to 300 inclusive and are sent only at Start.
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                minPressure = value;
            }
        }

        public double MaxPressure
        {
            get
            {
                return maxPressure;
            }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                maxPressure = value;
            }
        }
        public double DesiredPressure
        {
            get
            {
                return desiredPressure;
            }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                desiredPressure = value;

                // Outside a running test the value is only stored for Start to send; during a test
                // it is sent at once as a short at parameter offset 4.
                if (!running) return;
                Parameters parameters = new Parameters();
                parameters.Position = 4;
                parameters.Write<short>(desiredPressure);
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                TitanHardware.SendCommand(currentComm, Command.SetTympPressureManual, ref parameters);
                stopwatch.Stop();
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
                if (running)
                {
                    Parameters parameters = new Parameters();
                    // LowNotVerified is sent as the raw value 8; every other speed is sent as its
                    // own enum value.
                    if (pumpSpeed == TympPumpSpeed.LowNotVerified)
                    {
                        parameters.Write<short>((short)8);
                    }
                    else
                    {
                        parameters.Write<short>(pumpSpeed);
                    }
                    TitanHardware.SendCommand(currentComm, Command.SetPumpSpeed, ref parameters);
                }
            }
        }

        public int PumpSpeedValue
        {
            get
            {
                // Pump speed is exposed only as the TympPumpSpeed enum through PumpSpeed, so both
                // accessors throw.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }


        public double Resolution
        {
            get
            {
                return resolution;
            }
            set
            {
                // Accepted range is 1 to 10 inclusive, sent only at Start.
                if (value < 1) throw new ArgumentOutOfRangeException();
                if (value > 10) throw new ArgumentOutOfRangeException();
                resolution = value;
            }
        }

        public void Halt()
        {
            Stop();
        }

        public event NewTympMeasurementDelegate NewMeasurement;

        #endregion IManualTympMeasurement implementation

        #region Hardware event subscriber

        /// <summary>
        /// Set by Start and cleared by Stop; null means the ForcedStart setter has no channel to
        /// send on.
        /// </summary>
        private IStandardCommunication currentComm;
        private readonly BackgroundWorker newMeasurementProvider;
        private readonly DoWorkEventHandler newMeasurementProviderDoWork;
        /// <summary>
        /// These are parallel queues: entry i of each list belongs to the same reported point, so
        /// entries are always added and removed together under the lock on pressurePointList.
        /// </summary>
        private readonly List<double> pressurePointList;
        private readonly List<double> impedancePointList;
        private readonly List<double> phasePointList;

        private void Event_TympPressureCompliance(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            lock (pressurePointList)
            {
                // Three Int16 values are read in order: pressure, compliance in thousandths (1250
                // becomes 1.25), then phase.
                pressurePointList.Add(parameters.ReadInt16());
                impedancePointList.Add(parameters.ReadInt16() / 1000.0);
                phasePointList.Add(parameters.ReadInt16());
            }

            // Only one drain runs at a time; while the worker is busy, its loop picks up this
            // newly queued point.
            if (!newMeasurementProvider.IsBusy)
            {
                // The point lists are shared with the worker thread under a lock on pressurePointList.
                newMeasurementProvider.DoWork -= newMeasurementProviderDoWork;
                // Removing the handler before adding it keeps exactly one DoWork subscription,
                // however many times the worker is restarted.
                newMeasurementProvider.DoWork += newMeasurementProviderDoWork;
                newMeasurementProvider.RunWorkerAsync();
            }
        }

        private void NewMeasurementProvider(object sender, DoWorkEventArgs e)
        {
            // Each point is read under the lock and delivered outside it, so the hardware handler
            // can keep queueing while subscribers run. The point is removed only afterwards, and
            // the loop ends when the queue is empty.
            while (true)
            {
                double pressure, impedance, phase;
                lock (pressurePointList)
                {
                    if (phasePointList.Count == 0) break;
                    pressure = pressurePointList[0];
                    impedance = impedancePointList[0];
                    phase = phasePointList[0];
                }
                // Copying the event to a local keeps a subscriber that detaches between the null
                // check and the call from causing a null invocation.
                var newTympDelegate = NewMeasurement;
                if (newTympDelegate != null)
                {
                    newTympDelegate(pressure, impedance, phase);
                }
                lock (pressurePointList)
                {
                    pressurePointList.RemoveAt(0);
                    impedancePointList.RemoveAt(0);
                    phasePointList.RemoveAt(0);
                }
            }
        }
        #endregion Hardware event subscriber

        private bool forcedStart;
        public bool ForcedStart
        {
            get
            {
                return forcedStart;
            }
            set
            {
                forcedStart = value;
                // The value is sent immediately only between Start and Stop; otherwise Start sends
                // the stored value.
                if (currentComm != null)
                {
                    Parameters parameters = new Parameters();
                    parameters.Write<ushort>(forcedStart);
                    TitanHardware.SendCommand(currentComm, Command.SetForcedStart, ref parameters);
                }
            }
        }

        private bool autoStart;
        public bool AutoStart
        {
            get
            {
                return autoStart;
            }
            set
            {
                // Only Start reads this, and only in command-log mode.
                autoStart = value;
            }
        }

        public bool ExpansionChamber
        {
            get
            {
                // No expansion chamber is ever reported, and setting one is unsupported.
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public PressureValueType AfterMeasurementPressureType { get; set; }
    }
}
