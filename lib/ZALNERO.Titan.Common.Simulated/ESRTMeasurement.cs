using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated electrically evoked stapedius reflex test: 10 s of samples every 100 ms, the
    /// compliance (in thousandths of ml) showing a reflex of 0.1 ml during each second half
    /// second of stimulation, at the start pressure.
    /// </summary>
    internal class ESRTMeasurement : MeasurementBase, IESRTMeasurement
    {
        private const int SampleInterval = 100;
        private const int TestTime = 10000;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public ESRTMeasurement(IHardware hardware)
            : base(hardware)
        {
            ProbeFrequency = 226;
        }

        /// <summary>Raised with each sample: time (ms), compliance (thousandths of ml) and pressure (daPa).</summary>
        public event NewESTRMeasurementDelegate NewMeasurement;

        /// <summary>Raised when the recording starts.</summary>
        public event ESTRMeasurementStartDelegate ESTRMeasurementStart;

        /// <summary>Raised when the recording stops, with its last time.</summary>
        public event ESRTMeasurementStopDelegate ESRTMeasurementStop;

        /// <summary>Gets or sets the probe tone frequency (Hz).</summary>
        public int ProbeFrequency { get; set; }

        /// <summary>Gets or sets the pressure (daPa).</summary>
        public int StartPressure { get; set; }

        /// <summary>Gets or sets how strongly the curve is smoothed.</summary>
        public int SmoothinIndex { get; set; }

        /// <summary>Gets the measurement id (ESRT).</summary>
        public override int MeasurementId => 0x2000C;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IESRTMeasurement);

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Records the reflexes.
        /// </summary>
        protected override void DoMeasurement()
        {
            ESTRMeasurementStart?.Invoke();
            int last = 0;
            for (int time = 0; time <= TestTime; time += SampleInterval)
            {
                if (!WaitForNextMeasurement(time))
                {
                    break;
                }

                bool stimulated = time % 1000 >= 500;
                NewMeasurement?.Invoke(time, stimulated ? 400 : 500, StartPressure);
                last = time;
            }

            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
            ESRTMeasurementStop?.Invoke(last);
        }
    }
}
