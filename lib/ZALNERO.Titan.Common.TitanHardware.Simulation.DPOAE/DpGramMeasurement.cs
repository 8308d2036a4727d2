using System;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.DPOAE
{
    /// <summary>
    /// The simulated DP-gram: the points are F2 frequencies, all at the test's L1.
    /// </summary>
    internal class DpGramMeasurement : DpSimulationBase, IDpGramMeasurement
    {
        /// <summary>Creates the DP-gram on the simulated instrument.</summary>
        public DpGramMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        /// <inheritdoc />
        public override int MeasurementId => (int)Feature.DPGram;

        /// <inheritdoc />
        public override Type GetInterfaceType => typeof(IDpGramMeasurement);

        /// <summary>Adds an F2 frequency to the test.</summary>
        public void AddMeasurePoint(DPGramPoint newPoint)
        {
            Points.Add(new SimulatedPoint
            {
                F2 = newPoint.F2,
                Guid = newPoint.FrequencyGuid,
                Mandatory = newPoint.Mandatory,
                MinimumLevel = newPoint.MinimumLevel != 0 ? newPoint.MinimumLevel : -10,
                ResidualNoise = newPoint.ResidualNoise,
                SignalNoiseRelation = newPoint.SignalNoiseRelation,
            });
        }

        /// <inheritdoc />
        protected override void GetStimulus(SimulatedPoint point, out double f2, out double l1)
        {
            f2 = point.F2;
            l1 = L1;
        }
    }
}
