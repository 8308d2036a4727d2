/*
 * Hands out ABRIS calibration objects. One AbrisStandard, built together with the factory, is
 * returned by every GetInterface call. CreateMeasurement builds a new transducer calibration or
 * electrode impedance test, bound to the factory's hardware, on each call.
 */
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Titan.Common.TitanHardware.ABRIS.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
	internal class MeasurementFactory : IMeasurementFactory
	{
		private readonly AbrisStandard standard = new AbrisStandard();
		private readonly IHardware hardware;

		public MeasurementFactory(IHardware hardware)
		{
			this.hardware = hardware;
		}

		public T GetInterface<T>()
		{
			if (typeof(T) == typeof(IAbrisStandard))
				return (T)(object)standard;
			// Any other requested type yields default(T), which is null for reference types,
			// instead of an exception.
			return default(T);
		}

		public T CreateMeasurement<T>()
		{
			var type = typeof (T);
			if (type == typeof(ITransducerCalibration))
				return (T)(object)new TransducerCalibration(hardware);
			if (type == typeof(IElectrodeImpedanceTest))
				return (T)(object)new ElectrodeImpedanceTest(hardware); 
			return default(T);
		}
	}
}
