/*
 * Builds measurement objects for TEOAE hardware. CreateMeasurement checks whether T is exactly
 * ITeoaeCalibration and, if so, returns a new TeoaeCalibration bound to the hardware passed to the
 * constructor. Any other T gets default(T), and GetInterface always does.
 */
using ZALNERO.Titan.Common.TitanHardware.TEOAE.Calibration;
using ZALNERO.Common.GeneralHardware.TEOAE.Calibration;
using ZALNERO.Common.GeneralHardware;

namespace ZALNERO.Titan.Common.TitanHardware.TEOAE
{
    #region MeasurementFactory 

    internal class MeasurementFactory : IMeasurementFactory
    {
        private readonly GenericHardware hardware;

        public MeasurementFactory(GenericHardware hardware)
        {
            this.hardware = hardware;
        }


        public T GetInterface<T>()
        {
            
            return default(T);
        }

        public T CreateMeasurement<T>()
        {
            // The comparison is exact type equality, so asking for TeoaeCalibration or any other
            // type that implements the interface returns default(T).
            if (typeof(T) == typeof(ITeoaeCalibration))
            {
                // T has no constraint, so the object is cast to object before the cast to T.
                return (T)(object)new TeoaeCalibration(hardware);
            }
            return default(T);
        }
    }

    #endregion

}
