using System;
using System.IO;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
    /// <summary>
    /// The ABRIS screening test on the instrument: Start sends StartABRISTest and the test ends
    /// with the instrument's ABRISTestDone event. Stored ABRIS records are read by the
    /// <see cref="AbrisParser"/>, not by the measurement.
    /// </summary>
    internal class ABRISMeasurement : MeasurementBase, IABRISMeasurement
    {
        /// <summary>
        /// Creates the test on an instrument.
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
        /// Returns false: the test has no optional features.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        /// <summary>
        /// Starts the test on the instrument (in command log mode only the command is written).
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            if (!commandLogMode)
            {
                TitanHardware.SetEventReceiver(comm, Events.ABRISTestDone, TestDone);
            }

            var parameters = new Parameters();
            TitanHardware.SendCommand(comm, Command.StartABRISTest, ref parameters);
        }

        /// <summary>
        /// Stops the test and stops listening for its end.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
            base.Stop(comm);
            if (comm.Connected)
            {
                TitanHardware.RemoveEventReceiver(comm, Events.ABRISTestDone);
            }
        }

        /// <summary>
        /// Always throws: ABRIS records are read by the ABRIS parser.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
        }

        private void TestDone(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            TitanHardware.RemoveEventReceiver(hardware.Communication, Events.ABRISTestDone);
            MeasurementEnded(ErrorCode.NoError);
        }
    }
}
