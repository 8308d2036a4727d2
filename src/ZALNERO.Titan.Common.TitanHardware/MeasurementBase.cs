/*
 * Provides the shared lifecycle for hardware measurements. Start registers the measurement as the
 * hardware's running one and hands the link to the subclass Start. Stop sends a stop control
 * command and unregisters, and MeasurementEnded does the same bookkeeping from the subclass side
 * before raising EndMeasurement with the error code. ProcessHardwareData parses the common header
 * of a stored data field and lets the subclass read the body; it then checks the declared field
 * length, or skips to it, so the next field starts in the right place. GetHardwareSetup reuses the
 * subclass Start in command-log mode without registering or checking the connection.
 */
using System;
using System.IO;
using ZALNERO.Common.CommunicationTools.Extentions;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal abstract class MeasurementBase : IMeasurement, Sync.ISyncMeasurement
    {
        protected IHardware hardware;

        /// <summary>
        /// Volatile so that writes made outside the lock in Stop and MeasurementEnded are seen by
        /// Running.
        /// </summary>
        protected volatile bool running;

        protected bool syncMode;

        /// <summary>
        /// Sentinel raw value that subclasses compare results against to detect that nothing was
        /// measured.
        /// </summary>
        internal const short NoData = 32700;

        public abstract int MeasurementId
        {
            get;
        }

        public abstract bool GetFeatureSupported(string name);

        public abstract Type GetInterfaceType
        {
            get;
        }

        protected abstract void Start(IStandardCommunication comm, bool commandLogMode);

        protected MeasurementBase(IHardware hardware)
        {
            this.hardware = hardware;
            running = false;
            syncMode = false;
        }

        public bool Running
        {
            get
            {
                lock (this)
                {
                    return running;
                }
            }
        }

        private EndMeasurementDelegate endMeasurement;

        public void Start()
        {
            lock (this)
            {
                // Registration happens once per run; a second Start while running skips it but
                // still sends the start commands.
                if (!running)
                {
                    hardware.RunningMeasurement = this;
                    running = true;
                }
            }

            if (hardware.Communication == null || !hardware.Communication.Connected)
            {
                throw new HardwareNotConnectedException();
            }

            Start(hardware.Communication, false);
        }

        public void Stop()
        {
            this.Stop(hardware.Communication);
            running = false;
            if (hardware.RunningMeasurement == this)
            {
                hardware.RunningMeasurement = null;
            }
        }

        public event EndMeasurementDelegate EndMeasurement
        {
            add
            {
                endMeasurement += value;
            }
            remove
            {
                endMeasurement -= value;
            }
        }

        protected virtual void Stop(IStandardCommunication comm)
        {
            if (comm.Connected)
            {
                Parameters parameters;

                parameters = new Parameters();
                parameters.Write<ushort>(ControlCommand.Stop);
                TitanHardware.SendCommand(comm, Command.SetControlMeasurement, ref parameters);
            }
        }

        protected void PumpToZero(IStandardCommunication comm)
        {
            if (comm.Connected)
            {
                Parameters parameters;

                parameters = new Parameters();
                parameters.Position = 4;
                parameters.Write<short>(0);
                TitanHardware.SendCommand(comm, Command.SetTympPressureManual, ref parameters);
            }
        }

        public void GetHardwareSetup(IStandardCommunication comm)
        {
            this.Start(comm, commandLogMode: true);
        }

        protected abstract void ProcessHardwareMeasurement(BinaryReader reader, byte version);

        public virtual void ProcessHardwareData(BinaryReader reader)
        {
            long dataFieldStartPosition = reader.BaseStream.Position;
            // A reader already at the end of the stream means there is no field to read.
            if (dataFieldStartPosition == reader.BaseStream.Length)
            {
                return;
            }

            // The declared length covers the whole field from its start, header included. With a
            // field starting at 100 and a length of 60, a body that ends at 150 is skipped to 160,
            // and one that ends at 170 raises FormatException.
            ushort dataFieldLength = reader.ReadUInt16();
            byte version = reader.ReadByte();
            // Versions 0 to 4 are accepted, and the version is passed on to the subclass reader.
            if (version > 4)
            {
                throw new NotSupportedException(string.Format("The version ({0}) of the data format on the hardware is not supported by this version ({1}) of the PC software.",
                    version, (ushort)4));
            }
            reader.ReadByte(); //reserve
            uint type = reader.ReadUInt32();
            type &= 0xffff0fff;

            ProcessHardwareMeasurement(reader, version);

            //test if we have read exactly the length of the dataphrase
            long dataFieldEndPosition = reader.BaseStream.Position;

            if (dataFieldEndPosition > dataFieldStartPosition + dataFieldLength)
            {
                throw new FormatException("Invalid data format.");
            }

            if (dataFieldEndPosition < dataFieldStartPosition + dataFieldLength)
            {
                reader.BaseStream.Position = dataFieldStartPosition + dataFieldLength;
            }
        }

        protected void MeasurementEnded(Enum errorCode)
        {
            running = false;
            if (hardware.RunningMeasurement == this)
            {
                hardware.RunningMeasurement = null;
            }

            // The enum is boxed and then unboxed to int, so its underlying type must be int or an
            // InvalidCastException is thrown.
            endMeasurement?.Invoke((int)(object)errorCode);
        }
    }
}
