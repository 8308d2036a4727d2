/*
 * Acts as the OAE entry point for hardware consumers. GetInterface returns the shared standard and
 * calibration-norm objects, which are created with the factory, so Standards.xml is read at
 * construction. CreateMeasurement builds a new measurement per call, bound to the same hardware.
 */
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.OAE;
using ZALNERO.Common.GeneralHardware.OAE.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Oae.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    class MeasurementFactory : IMeasurementFactory
    {
        readonly IHardware hardware;

        readonly DpoaeStandard standard = new DpoaeStandard();
        readonly ICalibrationNorms calibrationNorms = CalibrationNorms.Instance;

        public MeasurementFactory(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IMeasurementFactory Members

        /// <summary>
        /// Matches the exact requested type and returns the same instance on every call. Any other
        /// type yields default(T), which is null for interfaces.
        /// </summary>
        public T GetInterface<T>()
        {
            var type = typeof(T);

            if (type == typeof(IDpoaeStandard)) return (T)(object)this.standard;
            if (type == typeof(ICalibrationNorms)) return (T)(object)this.calibrationNorms;

            return default(T);
        }

        /// <summary>
        /// Each call creates a fresh measurement object. An unsupported type yields default(T).
        /// </summary>
        public T CreateMeasurement<T>()
        {
            if (typeof(T) == typeof(ITransducerCalibration))
            {
                return (T)(object)new TransducerCalibration(this.hardware);
            }
            if (typeof(T) == typeof(IDpGramMeasurement))
            {
                return (T)(object)new DpGramMeasurement(this.hardware);
            }
            if (typeof(T) == typeof(IDpIoMeasurement))
            {
                return (T)(object)new DpIoMeasurement(this.hardware);
            }

            return default(T);
        }
        #endregion
    }
}
