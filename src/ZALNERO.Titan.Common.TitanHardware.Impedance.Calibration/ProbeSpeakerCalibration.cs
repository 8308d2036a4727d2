using ZALNERO.Titan.Common.TitanHardware.Calibration;
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration
{
    /// <summary>
    /// Class for probe speaker calibration.
    /// </summary>
    internal class ProbeSpeakerCalibration : MeasurementBase, IProbeSpeakerCalibration
    {
        /// <summary>
        /// The reference level
        /// </summary>
        private const double ReferenceLevel = 105;

        /// <summary>
        /// The probe calibration command
        /// </summary>
        private const ushort ProbeCalibrationCommand = (ushort)Command.SetProbeToneAndMicLevelCalibration;

        /// <summary>
        /// The calibration value
        /// </summary>
        private double calibrationValue;
        /// <summary>
        /// The calibration norms
        /// </summary>
        private readonly ZALNERO.Titan.Common.TitanHardware.Calibration.CalibrationNorms calibrationNorms;

        /// <summary>
        /// The calibration error range
        /// </summary>
        private ErrorRange calibrationErrorRange;

        /// <summary>
        /// Gets or sets the coupler.
        /// </summary>
        /// <value>The coupler.</value>
        public Coupler Coupler
        {
            // Only the 2 cc coupler is offered, and setting any other coupler throws
            // NotSupportedException.
            get { return Coupler.TwoCc; }
            set
            {
                if (value != Coupler.TwoCc)
                {
                    throw new NotSupportedException("Only 2 cc coupler is supported.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <value>The frequency.</value>
        public int Frequency { get; set; }

        /// <summary>
        /// Gets or sets the calibration level.
        /// </summary>
        /// <value>The calibration level.</value>
        public double CalibrationLevel
        {
            get
            {
                // The level is fixed at 85, and the setter accepts only exactly 85.0.
                return 85;
            }
            set
            {
                if (value != 85.0)
                {
                    throw new NotSupportedException("Only 85 dB calibration level is supported.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the calibration value.
        /// </summary>
        /// <value>The calibration value.</value>
        public double CalibrationValue
        {
            get
            {
                return calibrationValue;
            }
            set
            {
                calibrationValue = value;
                Parameters parameters = new Parameters();
                parameters.Write<short>(Frequency);
                // The second word is 1 here and 0 in CalculateGain and Start. The last word is 1
                // in all three and 0 only in Stop.
                parameters.Write<short>((short)1);
                // The device takes the offset from ReferenceLevel in tenths. A value of 100 goes
                // out as (105 - 100) * 10 = 50. Convert.ToInt16 rounds, and throws
                // OverflowException when the result falls outside the short range.
                parameters.Write<short>(Convert.ToInt16((ReferenceLevel - value) * 10));
                parameters.Write<short>((short)0);
                parameters.Write<short>((short)1);
                this.hardware.Communication.SendCommand(ProbeCalibrationCommand, ref parameters);

                ErrorRange newRange = ErrorRange.Normal;
                double activeLimit = 0;
  
                // A value equal to either limit counts as Normal.
                if (calibrationValue < calibrationNorms.GetProbeSpeakerCalibrationNormMin(Frequency))
                {
                    newRange = ErrorRange.Low;
                    activeLimit = calibrationNorms.GetProbeSpeakerCalibrationNormMin(Frequency);
                }
                else if (calibrationValue > calibrationNorms.GetProbeSpeakerCalibrationNormMax(Frequency))
                {
                    newRange = ErrorRange.High;
                    activeLimit = calibrationNorms.GetProbeSpeakerCalibrationNormMax(Frequency);
                }
                // CalibrationValueRangeChanged fires only when the range differs from the one
                // stored by the previous set. Repeated values within one range raise nothing, and
                // a return to Normal reports a limit of 0.
                if (newRange != calibrationErrorRange)
                {
                    calibrationErrorRange = newRange;
                    if (CalibrationValueRangeChanged != null)
                    {
                        this.CalibrationValueRangeChanged(this.calibrationErrorRange, activeLimit);
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the gain.
        /// </summary>
        public void CalculateGain()
        {
            int frequency = this.Frequency;

            Parameters parameters = new Parameters();
            parameters.Write<short>(Frequency);
            parameters.Write<short>((short)0);
            parameters.Write<short>(Convert.ToInt16((ReferenceLevel - calibrationValue) * 10));
            parameters.Write<short>((short)1);
            parameters.Write<short>((short)1);
            this.hardware.Communication.SendCommand(ProbeCalibrationCommand, ref parameters);
            // The reply carries three words before the gain.
            parameters.ReadInt16();
            parameters.ReadInt16();
            parameters.ReadInt16();
            float gain = parameters.ReadSingle();
            if (this.ProbeMichrophoneResult != null)
            {
                this.ProbeMichrophoneResult(gain);
            }

            // Unlike CalibrationValue, these events fire on every call while the gain is out of
            // range, not only when the range changes.
            double limit = this.calibrationNorms.GetProbeMicrophoneGainNormMin(frequency);
            if (gain < limit && this.ProbeMichrophoneGainOutOfRange != null)
            {
                this.ProbeMichrophoneGainOutOfRange(ErrorRange.Low, limit);
            }

            limit = this.calibrationNorms.GetProbeMicrophoneGainNormMax(frequency);
            if (gain > limit && this.ProbeMichrophoneGainOutOfRange != null)
            {
                this.ProbeMichrophoneGainOutOfRange(ErrorRange.High, limit);
            }
        }

        /// <summary>
        /// Occurs when new probe michrophone result was presented.
        /// </summary>
        public event ProbeMichrophoneResultDelegate ProbeMichrophoneResult;
        /// <summary>
        /// Occurs when new probe michrophone gain out of range was presented.
        /// </summary>
        public event ProbeMichrophoneGainOutOfRangeDelegate ProbeMichrophoneGainOutOfRange;

        /// <summary>
        /// Occurs when calibration value range has changed
        /// </summary>
        public event CalibrationValueRangeChangedDelegate CalibrationValueRangeChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProbeSpeakerCalibration" /> class.
        /// </summary>
        /// <param name="hardware">The hardware.</param>
        public ProbeSpeakerCalibration(IHardware hardware)
            : base(hardware)
        {
            this.calibrationNorms = CalibrationNorms.Instance;
        }

        /// <summary>
        /// Updates the configuration.
        /// </summary>
        public void UpdateConfiguration()
        {
            this.Start();
        }

        /// <summary>
        /// Gets a logic value if the feature defined by the name is supported.
        /// </summary>
        /// <param name="name">the name of the feature</param>
        /// <returns><c>true</c> if the feature is supported, otherwise <c>false</c>.</returns>
        /// <remarks>Should always be implemented even if it just returns false.</remarks>
        public override bool GetFeatureSupported(string name)
        {
            // Names are matched case-sensitively.
            if (name == "Signal" || name == "Frequency" || name == "CalibrationLevel" || name == "CalibrationValue" ||
                name == "MinCalibrationValue" || name == "MaxCalibrationValue")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the type of this instance. Used to call <c>GetInterface</c> for the correct type.
        /// </summary>
        /// <value>The type of this instance.</value>
        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IProbeSpeakerCalibration);
            }
        }

        /// <summary>
        /// Gets the measurement id.
        /// </summary>
        /// <value>The measurement id.</value>
        public override int MeasurementId
        {
            get { return 1073872898; }
        }

        /// <summary>
        /// Starts the specified comm.
        /// </summary>
        /// <param name="comm">The comm.</param>
        /// <param name="commandLogMode">logic value indicating cmd log mode.</param>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            Parameters parameters = new Parameters();
            parameters.Write<short>(Frequency);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)0);
            parameters.Write<short>((short)1);
            comm.SendCommand(ProbeCalibrationCommand, ref parameters);
            // The reply is read back from the same parameters object. Two words are skipped, then
            // come the level word and the gain.
            parameters.ReadInt16();
            parameters.ReadInt16();
            // This is the inverse of the setter: a stored 50 gives 5.0, and then 105 - 5.0 = 100.
            // A stored 0 stays 0 instead of becoming 105.
            this.calibrationValue = parameters.ReadInt16() / 10.0;
            if (this.calibrationValue == 0)
            {
                this.calibrationValue = 0;
            }
            else
            {
                this.calibrationValue = ReferenceLevel - this.calibrationValue;
            }
            float gain = parameters.ReadSingle();
            if (this.ProbeMichrophoneResult != null)
            {
                this.ProbeMichrophoneResult(gain);
            }
        }

        /// <summary>
        /// Stops the specified comm.
        /// </summary>
        /// <param name="comm">The comm.</param>
        protected override void Stop(IStandardCommunication comm)
        {
            // Nothing is sent unless a run is active and the link is connected. The layout is the
            // same as Start, except that the last word is 0.
            if (this.running && comm.Connected)
            {
                Parameters parameters = new Parameters();
                parameters.Write<short>(Frequency);
                parameters.Write<short>((short)0);
                parameters.Write<short>((short)0);
                parameters.Write<short>((short)0);
                parameters.Write<short>((short)0);
                comm.SendCommand(ProbeCalibrationCommand, ref parameters);
            }
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }
    }
}
