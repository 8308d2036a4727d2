/*
 * Runs a volume calibration for a given frequency and cavity size in one synchronous exchange.
 * Start sends the request with the start flag, reads one float result and raises
 * VolumeCalibrationResult with it. It then ends the measurement and sends the same request with
 * flag 0. Frequency and CavitySize only store their values and send nothing until Start.
 */
using System;
using System.Timers;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;
 

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class VolumeCalibration : MeasurementBase, IVolumeCalibration
    {
        /// <summary>
        /// Public fields back the properties, and the setters store values with no validation or
        /// command.
        /// </summary>
        public int frequency;
        public CavitySize cavitySize;

        public VolumeCalibration(IHardware hardware) : base(hardware) { ; }

        #region IVolumeCalibration implementation
        public int Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }

        public CavitySize CavitySize
        {
            get
            {
                return cavitySize;
            }
            set
            {
                cavitySize = value;
            }
        }

        public override bool GetFeatureSupported(string name)
        {
            // Returns the same feature names as the pressure calibration.
            if (name == "SensorType" || name == "CalibrationPressure" || name == "0" || name == "-200")
                return true;

            return false;
        }

        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IVolumeCalibration);
            }
        }

        public override int MeasurementId
        {
            get
            {
                return (int)MeasurementIds.VolumeCalibration;
            }
        }
        #endregion

        #region MeasurementBase
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            Parameters parameters = new Parameters();
            parameters.Write((short)frequency);
            parameters.Write((short)cavitySize);
            // The last word, 1, starts the calibration. The second send below repeats the request
            // with 0.
            parameters.Write((short)0x1);

            comm.SendCommand((ushort)OtoAction.VolumeCalibration, ref parameters);
            // Two reply words are skipped, and the calibration result follows as a float.
            parameters.ReadInt16();
            parameters.ReadInt16();

            // The event starts as an empty delegate, so this test passes unless every handler is
            // removed.
            if (VolumeCalibrationResult != null)
            {
                VolumeCalibrationResult(parameters.ReadSingle());
            }

            // The measurement is reported as ended before the closing request is sent.
            MeasurementEnded(ErrorCode.NoError);

            // Clear lets the same Parameters object carry the second request.
            parameters.Clear();
            parameters.Write((short)frequency);
            parameters.Write((short)cavitySize);
            parameters.Write((short)0);
            comm.SendCommand((ushort)OtoAction.VolumeCalibration, ref parameters);
        }

        /// <summary>
        /// Start completes the calibration and ends the measurement itself, so there is nothing to
        /// stop here.
        /// </summary>
        protected override void Stop(IStandardCommunication comm)
        {
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }
        #endregion

		public event VolumeCalibrationResultDelegate VolumeCalibrationResult = delegate { };
		public event Action<CalibrationResult> CalibrationComplete = delegate { };
    }
}
