using System;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated patulous Eustachian tube test: the compliance over the duration, every 100 ms,
    /// moving with the breathing of an open tube (0.25 Hz, ±0.05 ml around 0 ml, the middle of
    /// the ±0.25 ml the tube test's view shows).
    /// </summary>
    internal class EtfPatulousMeasurement : MeasurementBase, IEtfPatulousMeasurement
    {
        private const int SampleInterval = 100;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public EtfPatulousMeasurement(IHardware hardware)
            : base(hardware)
        {
            Duration = 20000;
        }

        /// <summary>Raised with each sample: time (ms) and compliance (ml).</summary>
        public event NewEtfPatulousMeasurementDelegate NewMeasurement;

        /// <summary>Raised when the recording starts.</summary>
        public event EtfPatulousMeasurementStartDelegate EtfPatulousMeasurementStart;

        /// <summary>Gets or sets the recording time (ms).</summary>
        public int Duration { get; set; }

        /// <summary>Gets or sets whether the test starts by itself.</summary>
        public bool AutoStart { get; set; }

        /// <summary>Gets the measurement id (ETF patulous).</summary>
        public override int MeasurementId => 0x20006;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IEtfPatulousMeasurement);

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Records the compliance for the duration.
        /// </summary>
        protected override void DoMeasurement()
        {
            EtfPatulousMeasurementStart?.Invoke();
            for (int time = 0; time <= Duration; time += SampleInterval)
            {
                if (!WaitForNextMeasurement(time))
                {
                    break;
                }

                NewMeasurement?.Invoke(time, 0.05 * Math.Sin(2 * Math.PI * 0.25 * time / 1000.0));
            }

            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
