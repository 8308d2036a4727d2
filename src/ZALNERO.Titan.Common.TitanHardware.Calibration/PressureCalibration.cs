/*
 * Checks one or all pressure sensors against a reference pressure of 0 or -200 in a single
 * synchronous exchange. Start sends the sensor selection and the reference pressure, then reads
 * the three sensor pressures from the reply. It raises PressureCalibrationResult for each reported
 * sensor and then ends the measurement. The end code is an error if a reading falls outside the
 * window for that reference pressure, and NoError otherwise.
 */
using System;
using System.Linq;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class PressureCalibration : MeasurementBase, IPressureCalibration
    {
        /// <summary>
        /// Holds only 0 or -200, because the setter rejects every other value. IsOutsideRange picks
        /// its window from this value.
        /// </summary>
        int calibrationPressure;

        public PressureCalibration(IHardware hardware) : base(hardware) { ; }

        #region IPressureCalibration implementation

        public SensorType SensorType { get; set; }

        public int CalibrationPressure
        {
            get
            {
                return calibrationPressure;
            }
            set
            {
                if (value != 0 && value != -200)
                    throw new ArgumentOutOfRangeException("value", "CalibrationPressure must be 0 or -200");

                calibrationPressure = value;
            }
        }

        /// <summary>
        /// Raised once per reported sensor, with the pressure widened from short to double.
        /// </summary>
        public event Action<SensorType, double> PressureCalibrationResult;

        public override bool GetFeatureSupported(string name)
        {
            // Besides the property names, the two allowed pressure values are reported as features
            // by their text.
            if (name == "SensorType" || name == "CalibrationPressure" || name == "0" || name == "-200")
                return true;

            return false;
        }

        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IPressureCalibration);
            }
        }

        public override int MeasurementId
        {
            get
            {
                return (int)MeasurementIds.PressureCalibration;
            }
        }
        #endregion

        #region MeasurementBase
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            Parameters parameters = new Parameters();
            // The request is the sensor type followed by the reference pressure, each as a short.
            parameters.Write((short)SensorType);
            parameters.Write((short)calibrationPressure);

            comm.SendCommand((ushort)OtoAction.PressureLimitErrorCalibration, ref parameters);
            // The first two reply words are skipped. The three pressures follow in the order
            // probe, left shoulder box, right shoulder box.
            parameters.ReadInt16();
            parameters.ReadInt16();
            short probePressure = parameters.ReadInt16();
            short shoulderLeftPressure = parameters.ReadInt16();
            short shoulderRightPressure = parameters.ReadInt16();

            if (PressureCalibrationResult != null)
            {
                switch(SensorType)
                {
                    // No result is raised, and the measurement ends with NoError below.
                    case SensorType.None: 
                        break;
                    case SensorType.Probe:
                        // The result is raised before the range check, so listeners get the value
                        // even when the check fails.
                        PressureCalibrationResult(SensorType, probePressure);
                        if(IsOutsideRange(CalibrationPressure, probePressure))
                        {
                            MeasurementEnded(ErrorCode.PressureNotInSameAsCalibrationPressure);
                            // The early return keeps the NoError call at the end from also
                            // running.
                            return;
                        }
                        break;
                    case SensorType.ShoulderBoxLeft:
                        PressureCalibrationResult(SensorType, shoulderLeftPressure);
                        if(IsOutsideRange(CalibrationPressure, shoulderLeftPressure))
                        {
                            MeasurementEnded(ErrorCode.PressureNotInSameAsCalibrationPressure);
                            return;
                        }
                            break;
                    case SensorType.ShoulderBoxRight:
                        PressureCalibrationResult(SensorType, shoulderRightPressure);
                        if(IsOutsideRange(CalibrationPressure, shoulderRightPressure))
                        {
                            MeasurementEnded(ErrorCode.PressureNotInSameAsCalibrationPressure);
                            return; 
                        }

                        break;
                    // Raises three events, one per sensor, then runs one combined check that fails
                    // if any of the three readings is out of range.
                    case SensorType.AllSensors:
                        PressureCalibrationResult(SensorType.Probe, probePressure);
                        PressureCalibrationResult(SensorType.ShoulderBoxLeft, shoulderLeftPressure);
                        PressureCalibrationResult(SensorType.ShoulderBoxRight, shoulderRightPressure);

                        if(IsOutsideRange(CalibrationPressure, probePressure, shoulderLeftPressure, shoulderRightPressure))
                        {
                            MeasurementEnded(ErrorCode.PressureNotInSameAsCalibrationPressure);
                            return;
                        }
                        break;
                }
            }

            MeasurementEnded(ErrorCode.NoError);
        }

        /// <summary>
        /// Start completes the whole calibration and ends the measurement itself, so there is
        /// nothing to stop.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Both windows are inclusive: 2000..2400 for reference pressure 0 and 1800..2200 for -200.
        /// Any other reference value counts as outside. For example, at -200 the readings 1900,
        /// 2250 and 2000 fail because 2250 is above 2200.
        /// </summary>
        private static bool IsOutsideRange(int calibrationPressure, params short[] values)
        {
            const short lowLimit = 1800;
            const short highLimit = 2200;

            switch (calibrationPressure)
            {
                case 0:
                    return values.Any(value => value < 2000 || value > 2400 );
                case -200:
                    return values.Any(value => value < lowLimit || value > highLimit);
                default:
                    return true;
            }
        }
        #endregion
    }
}
