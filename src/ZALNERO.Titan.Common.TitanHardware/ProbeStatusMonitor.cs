/*
 * Drives a probe check over the hardware communication link and reports probe and shoulder box
 * state to subscribers. Start registers receivers for device status events and bulk maxima data,
 * subscribes to shoulder box changes, and sends a query command. If the query reports a probe, it
 * then sends a chirp or regular check command. Device events, shoulder box callbacks and command
 * failures all pass through InvokeProbeStatus. Under a shared lock, InvokeProbeStatus turns any
 * status into ProbeOut while no probe is known to be connected. Stop removes the receivers and
 * sends the matching check command with an off flag.
 */
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.StandardCommunication;
using System;
using System.IO;
using System.Linq;
using GeneralProbeStatus = ZALNERO.Common.GeneralHardware.Auxiliary.ProbeStatus;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal sealed class ProbeStatusMonitor : IProbeStatusMonitor
    {
        private const ushort EventProbeStatus = 5120;
        private const ushort EventProbeCheckMaximaBulk = 38400;
        private const ushort CmdProbeCheckMaxima = 1871;
        private const ushort CmdProbeCheckTypeTest = 1792;
        private const ushort CmdProbeCheckRegular = 1600;
        private const uint VdacOverVoltageErrorCode = 67305504u;

        /// <summary>
        /// Set once Start has sent its start command. The shoulder box handler reads it to decide
        /// whether a start should be resent when the probe comes back.
        /// </summary>
        private volatile bool started;
        private readonly TitanHardware hardware;
        private readonly IProbeShoulderBoxStatus probeShoulderBoxStatus;

        private bool probeConnected = false;
        private ShoulderBoxStatus shoulderBoxStatus;

        public event ProbeDataReadyDelegate ProbeDataReady;

        public bool IsRunning { get; private set; } = false;
        public ProbeStatusType Type { get; set; } = ProbeStatusType.Chirp;

        public ProbeStatusMonitor(TitanHardware hardware)
        {
            this.hardware = hardware;

            // The shoulder box interface is fetched once and used for both subscribing to changes
            // and reading the current box status.
            probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();

            started = false;
            Type = ProbeStatusType.Chirp;
            Frequency = 226;
            Level = 85.0;
        }

        /// <summary>
        /// Begins with an empty handler, and removing subscribers never removes it, so invoking the
        /// event needs no subscriber present.
        /// </summary>
        private ProbeStatusDelegate probeStatusEvent = delegate { };

        private readonly object lockObject = new object();

        public bool ProbeConnected
        {
            get { return probeConnected; }
        }

        public bool ShoulderBoxConnected
        {
            get { return shoulderBoxStatus != ShoulderBoxStatus.ShoulderBoxNotPresent; }
        }

        public ShoulderBoxStatus ShoulderBoxStatus
        {
            get { return shoulderBoxStatus; }
        }

        public int Frequency { get; set; }

        public double Level { get; set; }

        public GeneralProbeStatus ProbeStatus { get; private set; }

        public event ProbeStatusDelegate ProbeStatusEvent
        {
            add
            {
                // A handler already in the invocation list is not added again, so subscribing
                // twice still gives one call per status. Delegate equality means the same method
                // on the same target.
                if (probeStatusEvent == null || !ContainsDelegate(probeStatusEvent.GetInvocationList(), value))
                {
                    probeStatusEvent += value;
                }
            }
            remove { probeStatusEvent -= value; }
        }
        public event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent;

        public void Connect() { }

        private void ProbeCheckBulkEvent(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            double[] ch1Fft = new double[512];
            double[] ch2Fft = new double[512];

            // Rewinds first so all 512 values are read from the start of the payload, whatever
            // position the stream was left at.
            data.Seek(0, SeekOrigin.Begin);
            BinaryReader reader = new BinaryReader(data);
            for (int i = 0; i < 512; i++)
            {
                try
                {
                    // Each little-endian Int16 is in tenths, so a raw 853 becomes 85.3. If the
                    // data runs short, the loop stops and the remaining bins stay 0. The second
                    // channel array is never filled and is passed on as all zeros.
                    int maximum = reader.ReadInt16();
                    ch1Fft[i] = maximum / 10.0F;
                }
                catch (EndOfStreamException) { break; }
            }

            InvokeProbeDataReady(ch1Fft, ch2Fft);
        }

        private static bool ContainsDelegate(System.Collections.Generic.IEnumerable<Delegate> list, Delegate value)
        {
            return list.Contains(value);
        }

        public void Start()
        {
            hardware.Communication.SetEventReceiver(EventProbeStatus, Event_ProbeStatus);
            hardware.Communication.SetEventReceiver(EventProbeCheckMaximaBulk, ProbeCheckBulkEvent);

            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += Event_ProbeShoulderBoxStatus;

            // If an earlier start found no probe, the monitor is left started but not running, and
            // no start command is sent here. Resending is left to Event_ProbeShoulderBoxStatus
            // when the probe is reported back.
            if (started && !IsRunning) { return; }

            SendStartCommand();
            started = true;
        }

        public void Stop()
        {
            hardware.Communication.RemoveEventReceiver(EventProbeStatus);
            hardware.Communication.RemoveEventReceiver(EventProbeCheckMaximaBulk);

            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Event_ProbeShoulderBoxStatus;

            if (!started) { return; }

            SendStopCommand();
            started = false;
        }

        public void Activate() { }

        public void DeActivate() { }

        private void SendStartCommand()
        {
            lock (lockObject)
            {
                // With no link or a disconnected device, nothing is sent and IsRunning stays
                // false.
                if (hardware.Communication == null || !hardware.Connected) { return; }

                Parameters inParameters = new Parameters();

                try
                {
                    hardware.Communication.SendCommand(CmdProbeCheckMaxima, ref inParameters);
                }
                catch { return; }

                // The reply's first two Int16 values are skipped. The third is 1 when a probe is
                // present, and the fourth holds the shoulder box status.
                inParameters.ReadInt16();
                inParameters.ReadInt16();
                probeConnected = inParameters.Read<short>() == 1;

                GeneralProbeStatus status = probeConnected ? GeneralProbeStatus.NormalOper : GeneralProbeStatus.ProbeOut;
                InvokeProbeStatus(status);

                // With no probe, the monitor is reset to not started and not running, and no check
                // command is sent.
                if (status == GeneralProbeStatus.ProbeOut)
                {
                    started = false;
                    IsRunning = false;
                    return;
                }

                ShoulderBoxStatus newShoulderBoxStatus = (ShoulderBoxStatus)inParameters.Read<short>();
                // The shoulder box event is raised only when the queried status differs from the
                // stored one.
                if (newShoulderBoxStatus != shoulderBoxStatus)
                {
                    shoulderBoxStatus = newShoulderBoxStatus;
                    ShoulderBoxStatusEvent?.Invoke(shoulderBoxStatus);
                }

                inParameters = new Parameters();
                // The leading 1 switches the check on; SendStopCommand sends 0 to switch it off.
                // For a chirp, the frequency and the level scaled by ten follow, so the defaults
                // send 226 and 850.
                inParameters.Write<short>(1);

                try
                {
                    switch (Type)
                    {
                        case ProbeStatusType.Chirp:
                            inParameters.Write<short>(Frequency);
                            inParameters.Write<short>(Level * 10.0);

                            hardware.Communication.SendCommand(CmdProbeCheckTypeTest, ref inParameters);
                            break;

                        case ProbeStatusType.Regular:
                            hardware.Communication.SendCommand(CmdProbeCheckRegular, ref inParameters);
                            break;
                    }

                    // Reached only if the command did not throw. A CommandFailedException leaves
                    // IsRunning false.
                    IsRunning = true;
                }
                catch (CommandFailedException cfe)
                {
                    // The over-voltage error code is reported as StimulusOverVoltage. Any other
                    // command failure is reported as ProbeOut, which also clears probeConnected.
                    InvokeProbeStatus(cfe.ErrorCode == VdacOverVoltageErrorCode ? GeneralProbeStatus.StimulusOverVoltage : GeneralProbeStatus.ProbeOut);
                    return;
                }
            }
        }

        private void SendStopCommand()
        {
            // The off command is sent only while a probe is known to be connected, but IsRunning
            // is cleared in every case that returns normally.
            if (hardware.Communication != null && hardware.Connected && probeConnected)
            {
                Parameters inParameters = new Parameters();
                inParameters.Write<short>(0);

                if (Type == ProbeStatusType.Chirp)
                {
                    hardware.Communication.SendCommand(CmdProbeCheckTypeTest, ref inParameters);
                }
                else
                {
                    hardware.Communication.SendCommand(CmdProbeCheckRegular, ref inParameters);
                }
            }

            IsRunning = false;
        }

        private void Event_ProbeShoulderBoxStatus(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            if (probeStatusOn)
            {
                // A probe that reappears after a start restarts the check. That start's query is
                // the only place probeConnected becomes true again; otherwise InvokeProbeStatus
                // reports the NormalOper below as ProbeOut.
                if (started && !IsRunning) { SendStartCommand(); }
                InvokeProbeStatus(GeneralProbeStatus.NormalOper);
            }
            else
            {
                IsRunning = false;
                InvokeProbeStatus(GeneralProbeStatus.ProbeOut);
            }

            // Unlike the start path, this raises the shoulder box event on every callback, changed
            // or not.
            shoulderBoxStatus = probeShoulderBoxStatus.ShoulderBoxStatus;
            ShoulderBoxStatusEvent?.Invoke(shoulderBoxStatus);
        }

        private void InvokeProbeDataReady(double[] ch1Fft, double[] ch2Fft)
        {
            // Data is dropped unless a probe is currently known to be connected.
            if (ProbeDataReady != null && probeConnected)
            { ProbeDataReady(ch1Fft, ch2Fft); }
        }

        private void Event_ProbeStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            GeneralProbeStatus status;

            // The first UInt16 of the event parameters is the device status code. Error and
            // TestEnd are ignored without any notification, and unrecognised codes are reported as
            // Unknown.
            switch ((Titan.Common.TitanHardware.ProbeStatus)parameters.ReadUInt16())
            {
                case Titan.Common.TitanHardware.ProbeStatus.Error: case Titan.Common.TitanHardware.ProbeStatus.TestEnd: return;
                case Titan.Common.TitanHardware.ProbeStatus.Blocked: status = GeneralProbeStatus.Blocked; break;
                case Titan.Common.TitanHardware.ProbeStatus.InEar: case Titan.Common.TitanHardware.ProbeStatus.InEarAndSeal: status = GeneralProbeStatus.InEar; break;
                case Titan.Common.TitanHardware.ProbeStatus.Testing: case Titan.Common.TitanHardware.ProbeStatus.Pause: status = GeneralProbeStatus.TestRunning; break;
                case Titan.Common.TitanHardware.ProbeStatus.InEarLeaking: status = GeneralProbeStatus.InEarLeaking; break;
                case Titan.Common.TitanHardware.ProbeStatus.EarWax: status = GeneralProbeStatus.EarWax; break;
                case Titan.Common.TitanHardware.ProbeStatus.Noisy: status = GeneralProbeStatus.Noisy; break;
                case Titan.Common.TitanHardware.ProbeStatus.StimulusLevelExceeded: status = GeneralProbeStatus.StimulusLevelExceeded; break;
                case Titan.Common.TitanHardware.ProbeStatus.Off: status = GeneralProbeStatus.Stopping; break;
                default: status = GeneralProbeStatus.Unknown; break;
            }

            InvokeProbeStatus(status);
        }

        private void InvokeProbeStatus(GeneralProbeStatus status)
        {
            // SendStartCommand calls this while already holding lockObject. Monitor locks are
            // re-entrant, so the same thread does not block. Subscribers run inside the lock.
            lock (lockObject)
            {
                if (!probeConnected) { status = GeneralProbeStatus.ProbeOut; }

                ProbeStatus = status;

                probeStatusEvent?.Invoke(status);

                // A reported ProbeOut clears the connected flag, so later statuses are also forced
                // to ProbeOut until a start query finds the probe again.
                if (status == GeneralProbeStatus.ProbeOut)
                {
                    probeConnected = false;
                }
            }
        }
    }
}
