/*
 * Runs a two-channel output calibration on the device and lets the caller adjust its offset, gain
 * and distortion value while it runs. Start stores the connection, sends the current settings with
 * SetValues 0 and reads back the values the device holds. Any reply value outside its accepted
 * range is replaced by a default and written back. After that, each Level, Offset, Gain or Thd
 * change goes out at once through UpdateValues with SetValues 1. Stop sends the settings once more
 * with distortion and the extended range turned off.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.StandardCommunication;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class OutputCalibration : MeasurementBase, IOutputCalibration
    {
        /// <summary>
        /// Set only by Start. Until then UpdateValues sends nothing, so changes made before the
        /// first Start only update the fields.
        /// </summary>
        IStandardCommunication comm;
        int channel;
        int level;
        short offset;
        float gain;
        /// <summary>
        /// Starts true. Only the Level setter clears it, when given -20.
        /// </summary>
        bool extendedRangeOn;
        short distortionDacValue;

        public OutputCalibration(IHardware hardware)
            : base(hardware)
        {
            channel = 0;
            level = 0;
            extendedRangeOn = true;
        }

        public int ChannelCount
        {
            get { return 2; }
        }

        public int Channel
        {
            get
            {
                return channel;
            }
            set
            {
                // Only a real change restarts, so assigning the same channel sends nothing.
                if (channel != value)
                {
                    channel = value;
                    // While running, the measurement is stopped and started again so the new
                    // channel reaches the device.
                    if (running)
                    {
                        Stop();
                        Start();
                    }
                }
            }
        }

        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                // -20 stands for level 0 with the extended range off. Level = -20 and Level = 0
                // both read back as 0 and differ only in extendedRangeOn.
                if (value == -20)
                {
                    level = 0;
                    extendedRangeOn = false;
                }
                else
                {
                    level = value;
                    extendedRangeOn = true;
                }
                UpdateValues();
            }
        }

        public short Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
                UpdateValues();
            }
        }

        public float Gain
        {
            get
            {
                return gain;
            }
            set
            {
                gain = value;
                UpdateValues();
            }
        }

        public short Thd
        {
            get
            {
				return distortionDacValue;
            }
            set
            {
				distortionDacValue = value;
				UpdateValues();
            }
        }

        public IEnumerable<short> OffsetLimits
        {
            get { throw new NotImplementedException(); }
        }

        public IEnumerable<float> GainLimits
        {
            get { throw new NotImplementedException(); }
        }

        public IEnumerable<short> ThdLimits
        {
            get { throw new NotImplementedException(); }
        }

        public override bool GetFeatureSupported(string name)
		{
			// Thd has a setter but is not reported as a feature.
			if (name == "Level" || name == "Offset" || name == "Gain")
				return true;

			return false;
		}

		public override Type GetInterfaceType
        {
            get { return typeof(IOutputCalibration); }
        }

        public override int MeasurementId
        {
			get { return (int)MeasurementIds.OutputCalibration; }
        }

        /// <summary>
        /// Writes the request in the same word order as UpdateValues and Stop: channel, level,
        /// SetValues, offset, gain, UseDistortion, distortion value, extended range.
        /// </summary>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            this.comm = comm;
            Parameters parameters = new Parameters();

            // MeasurementMode
            parameters.Write((short)channel);
            // StimulusType
            parameters.Write((short)level);
            // SetValues
            parameters.Write((short)0); // false

            // OutputOffset
            parameters.Write(offset);
            // OutputGain
            parameters.Write(gain);

            // UseDistortion
            parameters.Write((short)1);
            // DistortionDacValue
            parameters.Write(distortionDacValue);

            // The extended-range flag goes last, written as a bool rather than a short.
            parameters.Write(extendedRangeOn);

            // The reply comes back in the same Parameters object and is read below as channel,
            // level, offset, gain and distortion value.
            comm.SendCommand((ushort)OtoAction.OutputCalibration, ref parameters);

            // Channel
            parameters.ReadInt16();

            // StimulusType
            parameters.ReadInt16();

            // Offset
            offset = parameters.ReadInt16();
            // Set when any reply value is replaced by a default, so the corrected set is written
            // back in one send at the end rather than once per field.
            bool updateOffsetGainTemporaryHardware = false;
            // For example, a reply offset of -1 is replaced by 3700.
            if (offset == 0 || offset == -1)
            {
                offset = 3700;
                updateOffsetGainTemporaryHardware = true;
            }
            
            // Gain
            gain = parameters.ReadSingle();
            // A zero, NaN or infinite gain is replaced by -2.
            if( gain == 0 || float.IsNaN(gain) || float.IsInfinity(gain))
            {
                gain = -2;
                updateOffsetGainTemporaryHardware = true;
            }
            
            // DistortionDacValue
            distortionDacValue = parameters.ReadInt16();
            // The accepted range is 0 to 4096 inclusive. A reply of 5000 becomes 2048.
            if (distortionDacValue < 0 || distortionDacValue > 4096)
            {
                distortionDacValue = 2048;
                updateOffsetGainTemporaryHardware = true;
            }

            if (updateOffsetGainTemporaryHardware)
            {
                // comm was stored at the top of Start, so this send happens whenever the
                // connection is up.
                UpdateValues();
            }
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // Sent only while running and connected.
            if (running && comm.Connected)
            {
                Parameters parameters = new Parameters();

                // MeasurementMode
                parameters.Write((short)channel);
                // StimulusType
                parameters.Write((short)level);
                // SetValues
                parameters.Write((short)0); // false

                // OutputOffset
                parameters.Write(offset);
                // OutputGain
                parameters.Write(gain);

                // UseDistortion
                parameters.Write((short)0);
                // DistortionDacValue
                parameters.Write(distortionDacValue);

                // The extended range is forced off here, whatever extendedRangeOn holds.
                parameters.Write(false);

                comm.SendCommand((ushort)OtoAction.OutputCalibration, ref parameters);
            }
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Uses the same layout as Start but with SetValues 1, and does not read the reply. Each
        /// value setter calls it, so every change is sent immediately.
        /// </summary>
        private void UpdateValues()
        {
            if (comm != null && comm.Connected)
            {
                Parameters parameters = new Parameters();

                // MeasurementMode
                parameters.Write((short)channel);
                // StimulusType
                parameters.Write((short)level);
                // SetValues
                parameters.Write((short)1);

                // OutputOffset
                parameters.Write(offset);
                // Gain
                parameters.Write(gain);

                // UseDistortion
                parameters.Write((short)1);
                // DistortionDacValue
                parameters.Write(distortionDacValue);

                parameters.Write(extendedRangeOn);

                comm.SendCommand((ushort)OtoAction.OutputCalibration, ref parameters);
            }
        }
    }
}
