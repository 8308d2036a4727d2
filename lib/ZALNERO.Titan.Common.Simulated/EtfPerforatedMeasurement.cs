using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated Eustachian tube test of a perforated drum: the ear canal pressure over the
    /// duration, every 100 ms, starting at the start pressure; the patient swallows at a quarter,
    /// half and three quarters of the duration, each time the tube opens for 300 ms and lets
    /// 60 % of the pressure out.
    /// </summary>
    internal class EtfPerforatedMeasurement : MeasurementBase, IEtfPerforatedMeasurement
    {
        private const int SampleInterval = 100;
        private const int OpenTime = 300;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public EtfPerforatedMeasurement(IHardware hardware)
            : base(hardware)
        {
            StartPressure = 200;
            Duration = 40000;
        }

        /// <summary>Raised with each sample: time (ms) and pressure (daPa).</summary>
        public event NewEtfPerforatedMeasurementDelegate NewMeasurement;

        /// <summary>Raised when the tube opens, with the time and pressure.</summary>
        public event EustaticTubeOpenDelegate EustaticTubeOpen;

        /// <summary>Raised when the tube closes, with the time and pressure.</summary>
        public event EustaticTubeClosedDelegate EustaticTubeClosed;

        /// <summary>Gets or sets the pressure the test starts at (daPa).</summary>
        public double StartPressure { get; set; }

        /// <summary>Gets or sets the recording time (ms).</summary>
        public int Duration { get; set; }

        /// <summary>Gets or sets whether the test starts by itself.</summary>
        public bool AutoStart { get; set; }

        /// <summary>Gets or sets whether the test starts without waiting for a seal.</summary>
        public bool ForcedStart { get; set; }

        /// <summary>Gets the measurement id (ETF perforated).</summary>
        public override int MeasurementId => 0x20005;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IEtfPerforatedMeasurement);

        /// <summary>
        /// Always throws: the test cannot pause.
        /// </summary>
        public void Pause()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Records the pressure and the three swallows.
        /// </summary>
        protected override void DoMeasurement()
        {
            double pressure = StartPressure;
            int swallow = 1;
            int openedAt = -1;
            for (int time = 0; time <= Duration; time += SampleInterval)
            {
                if (!WaitForNextMeasurement(time))
                {
                    break;
                }

                if (openedAt < 0 && swallow <= 3 && time >= swallow * Duration / 4)
                {
                    openedAt = time;
                    EustaticTubeOpen?.Invoke(time, pressure);
                }

                if (openedAt >= 0)
                {
                    pressure *= Math.Pow(0.4, (double)SampleInterval / OpenTime);
                    if (time - openedAt >= OpenTime)
                    {
                        EustaticTubeClosed?.Invoke(time, pressure);
                        openedAt = -1;
                        swallow++;
                    }
                }

                NewMeasurement?.Invoke(time, Math.Round(pressure));
            }

            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
