using System;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated ABRIS screening test: it runs for the test time and ends without error.
    /// </summary>
    internal class ABRISMeasurement : MeasurementBase, IABRISMeasurement
    {
        private const int TestTime = 3000;

        /// <summary>
        /// Creates the test on the simulated instrument.
        /// </summary>
        public ABRISMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        /// <summary>Gets the measurement id (the ABRIS module's records).</summary>
        public override int MeasurementId => 0x50000;

        /// <summary>Gets the interface the measurement is made for.</summary>
        public override Type GetInterfaceType => typeof(IABRISMeasurement);

        /// <summary>
        /// Returns true: the simulation has every feature.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// Runs the test for its time.
        /// </summary>
        protected override void DoMeasurement()
        {
            WaitForNextMeasurement(TestTime);
            lock (this)
            {
                running = false;
            }

            MeasurementEnded();
        }
    }
}
