/*
 * Runs an electrode impedance check on the hardware. Start registers a handler for the impedance
 * event and sends the test command with argument 1, and Stop sends the same command with 0. Each
 * incoming event is unpacked into three impedance values and passed on to NewImpedanceMeasured
 * subscribers.
 */
using System.IO;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS.Calibration
{
	internal class ElectrodeImpedanceTest : MeasurementBase, IElectrodeImpedanceTest
	{
		public ElectrodeImpedanceTest(IHardware hardware) : base(hardware)
		{
		}

		public override System.Type GetInterfaceType
		{
			get { return typeof (IElectrodeImpedanceTest); }
		}

		public override int MeasurementId
		{
			get { return 0x40050002; }
		}

		public event NewImpedanceMeasuredDelegate NewImpedanceMeasured;

		protected override void Start(IStandardCommunication comm, bool commandLogMode)
		{
			// The receiver is registered before the start command is sent, so events produced in
			// response to that command already have a handler.
			comm.SetEventReceiver((ushort)Events.ElectrodeImpCalib, OnElectrodeImpCalib);
			var param = new Parameters();
			param.Write((short) 1);
			comm.SendCommand((ushort)Command.TestElectrodeImp, ref param);
		}

		protected override void Stop(IStandardCommunication comm)
		{
			// The stop command is skipped when the measurement is not running or the link is down.
			if (running && comm.Connected)
			{
				var param = new Parameters();
				param.Write((short)0);
				comm.SendCommand((ushort)Command.TestElectrodeImp, ref param);
			}
		}

		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
		{
			throw new System.NotSupportedException("The method or operation is not supported.");
		}

		public override bool GetFeatureSupported(string name)
		{
			return false;
		}
		private void OnElectrodeImpCalib(ushort command, Parameters parameters, Stream stream, int length)
		{
			// The parameters are read in sequence, so this order fixes which impedance reaches
			// each event argument.
			var imp1 = parameters.Read<short>();
			var imp2 = parameters.Read<short>();
			var imp3 = parameters.Read<short>();
			if (NewImpedanceMeasured != null)
				NewImpedanceMeasured(imp1, imp2, imp3);
		}
	}
}
