/*
 * Gives out the per-factory impedance standard and the shared CalibrationNorms instance through
 * GetInterface, and creates calibrations bound to the hardware through CreateMeasurement. Any
 * other requested type returns default, which is null for interfaces.
 */
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class MeasurementFactory : IMeasurementFactory
    {
        private readonly IHardware hardware;
        /// <summary>
        /// Created once and returned on every GetInterface call, so all callers share one instance.
        /// </summary>
        private readonly ImpedanceStandard standard = new ImpedanceStandard();
        private readonly ICalibrationNorms calibrationNorms = ZALNERO.Titan.Common.TitanHardware.Calibration.CalibrationNorms.Instance;

        public MeasurementFactory(IHardware hardware)
        {
            this.hardware = hardware;
        }

        public T GetInterface<T>()
        {
            if (typeof(T) == typeof(IImpedanceStandard))
                return (T)(object)this.standard;

            if (typeof(T) == typeof(ICalibrationNorms))
                return (T)this.calibrationNorms;

            return default;
        }

        /// <summary>
        /// Each call builds a new calibration object, so callers do not share calibration state.
        /// </summary>
        public T CreateMeasurement<T>()
        {
            if (typeof(T) == typeof(IProbeSpeakerCalibration))
                return (T)(object)new ProbeSpeakerCalibration(this.hardware);

            if (typeof(T) == typeof(ITransducerCalibration))
                return (T)(object)new TransducerCalibration(this.hardware);

            return default;
        }
    }
}
