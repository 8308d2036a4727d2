using System;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.DPOAE
{
    /// <summary>
    /// The simulated DP-I/O: the points are L1 levels, all at the test's F2.
    /// </summary>
    internal class DpIoMeasurement : DpSimulationBase, IDpIoMeasurement
    {
        /// <summary>Creates the DP-I/O on the simulated instrument.</summary>
        public DpIoMeasurement(IHardware hardware)
            : base(hardware)
        {
        }

        /// <inheritdoc />
        public override int MeasurementId => 196610;

        /// <inheritdoc />
        public override Type GetInterfaceType => typeof(IDpIoMeasurement);

        /// <summary>Adds an L1 level to the test.</summary>
        public void AddMeasurePoint(DPIoPoint newPoint)
        {
            Points.Add(new SimulatedPoint
            {
                L1 = newPoint.L1,
                Guid = newPoint.LevelGuid,
                Mandatory = newPoint.Mandatory,
                ResidualNoise = newPoint.ResidualNoise,
                SignalNoiseRelation = newPoint.SignalNoiseRelation,
            });
        }

        /// <inheritdoc />
        protected override void GetStimulus(SimulatedPoint point, out double f2, out double l1)
        {
            f2 = F2;
            l1 = point.L1;
        }
    }
}
