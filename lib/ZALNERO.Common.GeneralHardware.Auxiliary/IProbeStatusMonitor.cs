/*
 * Monitors a probe and its shoulder box, holding a check type, frequency and level and the latest
 * probe and shoulder box states, with spectra and state changes raised as events.
 */
using System;

namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The probe status monitor of an instrument.
    /// </summary>
    public interface IProbeStatusMonitor
    {
        event ProbeDataReadyDelegate ProbeDataReady;

        bool IsRunning { get; }

        ProbeStatusType Type { get; set; }

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        int Frequency { get; set; }

        double Level { get; set; }

        ProbeStatus ProbeStatus { get; }

        event ProbeStatusDelegate ProbeStatusEvent;

        event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent;

        void Start();

        void Stop();

        void Activate();

        void DeActivate();
    }
}
