using System.Collections.Generic;

using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Titan.Common.Simulated;
using System.Threading;
using System.Linq;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    using ProbeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus;
    /// <summary>
    /// Simulated probe monitor: while started, it reports Calibrated every 100 ms and reports
    /// Connected on the first pass after each Start.
    /// </summary>
    sealed class ProbeStatusMonitor : IProbeStatusMonitor
    {
        #region Variables
        volatile bool probeConnected;
        volatile bool started;
        volatile Thread monitorThread;
        readonly SimulatedHardware hardware;
        #endregion

        #region Event
        event ProbeStatusDelegate probeStatusEvent;
        #endregion

        #region IsRunning
        public bool IsRunning { get; private set; }
        #endregion

        #region Type
        public ProbeStatusType Type { get; set; }
        #endregion

        #region ShoulderBoxStatusEvent
        public event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent = (a) => { };
        #endregion

        #region ProbeDataReady
        public event ProbeDataReadyDelegate ProbeDataReady = (a, b) => { };
        #endregion

        #region Constructor
        public ProbeStatusMonitor(SimulatedHardware hardware)
        {
            this.hardware = hardware;
            started = false;
            probeConnected = false;

            Type = ProbeStatusType.Normal;
        }
        #endregion

        #region Activate
        public void Activate()
        {
        }
        #endregion

        #region DeActivate
        public void DeActivate()
        {
        }
        #endregion

        #region Level
        public double Level { get; set; }
        #endregion

        #region ProbeStatus
        public ProbeStatus ProbeStatus { get; private set; }
        #endregion

        #region ProbeStatusEvent
        public event ProbeStatusDelegate ProbeStatusEvent
        {
            add
            {
                // Ignores a handler that is already subscribed, so the same delegate is never
                // invoked twice per status.
                if (probeStatusEvent == null || !ContainsDelegate(probeStatusEvent.GetInvocationList(), value))
                    probeStatusEvent += value;
            }
            remove
            {
                probeStatusEvent -= value;
            }
        }

        static bool ContainsDelegate(IEnumerable<System.Delegate> list, System.Delegate value)
        {
            return list.Contains(value);
        }
        #endregion

        #region Start
        /// <summary>
        /// Starts the utility. This method is asynchronous.
        /// </summary>
        public void Start()
        {
            // Start fails unless the simulated hardware reports that it is connected.
            if (!this.hardware.Connected)
                throw new HardwareNotConnectedException();

            // Checking and setting the flag under the lock makes repeat calls to Start create no
            // second monitor thread. Each call lets the thread report Connected again to the
            // handlers then attached, as the instrument reports the probe on every start.
            lock (this)
            {
                probeConnected = false;
                if (started)
                    return;
                started = true;
            }
            IsRunning = true;
            // Create monitor thread
            this.monitorThread = new Thread(MonitorThread);
            monitorThread.Name = "Probe Status Monitor thread";
            monitorThread.Start();
        }
        #endregion

        #region Stop
        /// <summary>
        /// Stops the utility.
        /// </summary>
        public void Stop()
        {
            // Clearing the flag lets the thread loop exit within about one sleep period; Join then
            // waits for it.
            lock (this)
                started = false;
            IsRunning = false;
            // Reads the field into a local because the thread sets it to null when it ends.
            Thread thread = monitorThread;
            if (thread != null) // thread may be null (may not be running)
                thread.Join();
        }
        #endregion

        #region MonitorThread
        void MonitorThread()
        {
            // The flag is checked again inside the lock so that no status is raised after Stop has
            // cleared it.
            while (started)
            {
                lock (this)
                {
                    if (!started)
                        break;
                    // Handlers run under the lock, so a handler that calls Stop from another
                    // thread and waits on this one would deadlock.
                    InvokeProbeStatus(ProbeStatus.Calibrated);
                    // The probeConnected field is cleared by Start, so Connected is raised once
                    // after each Start.
                    if (!probeConnected)
                    {
                        probeConnected = true;
                        InvokeProbeStatus(ProbeStatus.Connected);
                    }
                }
                Thread.Sleep(100);
            }
            this.monitorThread = null;
        }
        #endregion

        #region ProbeConnected
        public bool ProbeConnected
        {
            get { return true; }
        }
        #endregion

        #region ShoulderBoxConnected
        public bool ShoulderBoxConnected
        {
            get { return true; }
        }
        #endregion

        #region ShoulderBoxStatus
        public ShoulderBoxStatus ShoulderBoxStatus
        {
            get { throw new System.Exception("The method or operation is not implemented."); }
        }
        #endregion

        #region Frequency
        public int Frequency { get; set; }
        #endregion

        #region InvokeProbeStatus
        void InvokeProbeStatus(ProbeStatus status)
        {
            ProbeStatus = status;
            if (probeStatusEvent != null)
                probeStatusEvent(status);
        }
        #endregion
    }
}
