/*
 * Runs a tympanometry test on the hardware and turns its replies into ear volume, pressure, curve
 * and result events. Start packs the validated settings into one parameter block, and the TympType
 * chooses the start command. In live mode Start first subscribes handlers for the chosen type and
 * sends the forced-start flag. Results then arrive either as live events, whose closing handler
 * unsubscribes, or as a stored data record read by ProcessHardwareMeasurement. Each handler that
 * ends a run, and the stored-record reader, calls MeasurementEnded, and Stop also removes the
 * handlers.
 */
using System;
using ZALNERO.Common.CommunicationTools.Extentions;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal class TympMeasurement : MeasurementBase, ITympMeasurement
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event TympEarVolumeDelegate EarVolumeMeasurement = (_, _) => { };

        public event TympPressureDelegate PressureMeasurement = (_, _) => { };

        public event NewTympMeasurementDelegate NewMeasurement = (_, _, _) => { };

        public event TympResultDelegate TympResult = (_, _, _, _, _, _) => { };


        public TympMeasurement(TitanHardware hardware) : base(hardware)
        {
            startCounter = 0;
            DisplayOptions = new Impedance.TympDisplay();
        }

        public override int MeasurementId => 131073;

        public override Type GetInterfaceType => typeof(ITympMeasurement);

        public override bool GetFeatureSupported(string name) => name switch
        {
            "StartPressure" or "EndPressure" or "SweepSpeed" or "Frequency" => true,
            _ => false
        };

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Reset so that the reversed handler treats the next status event as this run's own
            // start.
            startCounter = 0;

            //Start up the tymp test and define the start and stop pressure, speed as well as resolution and start condition.
            if (!commandLogMode)
            {
                // Handlers are wired before any command is sent, and UnsubscribeEvents must see
                // the same tympType to remove them.
                switch (tympType)
                {
                    case TympType.Standard:
                    case TympType.Extended:
                        TitanHardware.SetEventReceiver(comm, Events.TympEarCanalVolumeData, Event_TympEarCanalVolumeData);
                        TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);
                        TitanHardware.SetEventReceiver(comm, Events.TympStaticComplianceTppGradient, Event_TympStaticComplianceTppGradient);
                        TitanHardware.SetEventReceiver(comm, Events.TympPressureData, Event_TympPressureData);
                        break;
                    case TympType.Reversed:
                        TitanHardware.SetEventReceiver(comm, Events.TympPressureCompliance, Event_TympPressureCompliance);
                        TitanHardware.SetEventReceiver(comm, Events.TympReversed, Event_ReversedTympDone);
                        TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, Event_ReversedTympStart);
                        break;
                }
            }

            //Force start
            Parameters parameters;
            // Command-log mode skips both the subscriptions and the forced start, and sends only
            // the parameter block.
            if (!commandLogMode)
            {
                parameters = new Parameters();
                parameters.Write<ushort>(ForcedStart);
                TitanHardware.SendCommand(comm, Command.SetForcedStart, ref parameters);
            }

            //Set parameters
            parameters = new Parameters();
            // Field order here is the wire layout: probe frequency, pump speed, start and stop
            // pressure, resolution, start mode, level, after-measurement pressure type and value,
            // gradient display, display byte, then the normative box.
            parameters.Write<ushort>(probeFrequency);
            parameters.Write<ushort>(pumpSpeed);
            parameters.Write<short>(startPressure);
            parameters.Write<short>(stopPressure);
            parameters.Write<ushort>(resolution);

            // AutoStart matters only in command-log mode; a live start always asks for automatic
            // start.
            if (commandLogMode)
            {
                parameters.Write<ushort>(AutoStart ? StartMode.Auto : StartMode.OnFly);
            }
            else
            {
                parameters.Write<ushort>(StartMode.Auto);
            }

            // The level is sent in tenths, so the default 85 goes out as 850.
            parameters.Write<ushort>(stimulusLevel * 10);
            parameters.Write<short>(afterMeasurementPressureType);
            parameters.Write<short>(pressureAfterMeasurement);
            parameters.Write<byte>(DisplayOptions.GradientDisplay);
            // Bits 0 to 2 flag the Y, B and G curves, and the view term sits from bit 4 up. For
            // example, Y and G shown with term 1 gives 0x05 + 0x10 = 0x15.
            byte displaySettings = 0;
            if (DisplayOptions.ShowY)
            {
                displaySettings |= 0x01;
            }

            if (DisplayOptions.ShowB)
            {
                displaySettings |= 0x02;
            }

            if (DisplayOptions.ShowG)
            {
                displaySettings |= 0x04;
            }

            var term = Convert.ToByte(DisplayOptions.TympViewTerm);
            var displayByte = (byte)(displaySettings + (term << 4));
            parameters.Write<byte>(displayByte);
            parameters.Write<short>(DisplayOptions.NormativBoxXMax);
            parameters.Write<short>(DisplayOptions.NormativBoxXMin);
            parameters.Write<byte>(DisplayOptions.NormativBoxYMax);
            parameters.Write<byte>(DisplayOptions.NormativBoxYMin);
            TitanHardware.SendCommand(comm, startCommand, ref parameters);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // The stop command is sent first, and then the handlers for the current tympType are
            // removed.
            base.Stop(comm);
            UnsubscribeEvents();
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            //Read static measurement
            probeFrequency = reader.ReadInt16();
            // The record's settings overwrite the configured ones directly, without the property
            // range checks.
            pumpSpeed = (TympPumpSpeed)reader.ReadUInt16();
            startPressure = reader.ReadInt16();
            stopPressure = reader.ReadInt16();

            reader.ReadSByte(); // initialPressureDirection, enumeration TpPumpDirectionType

            var dataQuality = reader.ReadSByte();
            var earVolume = reader.ReadInt16();
            var compliance = reader.ReadInt16();
            var tPP = reader.ReadInt16();
            var tPW = reader.ReadInt16();
            var gradient = reader.ReadInt16();
            // The fourth TympResult argument carries the raw gradient only when the display is set
            // to SDC and 0 otherwise. The fifth always carries it scaled by 1/100, for example 250
            // gives 2.5.
            var gradientOut = DisplayOptions.GradientDisplay == TympGradientDisplay.SDC ? gradient : (short)0;

            reader.ReadInt16(); // ImittanceGradientBeginPressurePa
            reader.ReadInt16(); // ImittanceGradientEndPressurePa
            reader.ReadInt16(); // N2TailCompensated
            reader.ReadByte(); // Filler
            reader.ReadByte(); // Filler2
            // The remaining fields must be read exactly as laid out, since the base class checks
            // the final position against the declared field length.
            var numPoints = reader.ReadInt16();

            // Stored ear volume is in thousandths, so 1200 reports 1.2, always flagged valid.
            EarVolumeMeasurement(earVolume / 1000.0, true);
            if (NewMeasurement != null)
            {
                // Each curve point is three Int16 values; pressure is divided by 1000 and the
                // other two are passed raw.
                for (int i = 0; i < numPoints; i++)
                {
                    double volume = reader.ReadInt16();
                    double pressure = reader.ReadInt16() / 1000.0;
                    double magnitude = reader.ReadInt16();
                    NewMeasurement(volume, pressure, magnitude);
                }
            }

            if (TympResult != null)
            {
                // A result is reported when TPP holds a value, or even without one when the
                // quality byte is 1.
                if (tPP != NoData || dataQuality == 1)
                {
                    TympResult(tPP, compliance / 1000.0, tPW / 1000.0, gradientOut, gradient / 100.0, dataQuality);
                }
            }

            // A stored record always ends the measurement without error.
            MeasurementEnded(ErrorCode.NoError);
        }

        private TympType tympType = TympType.Standard;
        public TympType TympType
        {
            get => tympType;
            set
            {
                // An unsupported value throws before tympType changes, so the previous type and
                // start command stay in force.
                switch (value)
                {
                    case TympType.Standard:
                        startCommand = Command.StartTympTest;
                        break;

                    case TympType.Reversed:
                        startCommand = Command.StartTympTestReversed;
                        break;

                    case TympType.Extended:
                        startCommand = Command.StartEtfNonPerforatedTest;
                        break;

                    default:
                        throw new NotSupportedException("Tymp type not supported.");
                }

                tympType = value;
            }
        }

        private double stimulusLevel = 85;
        /// <summary>
        /// Each range check here and below is inclusive at both ends: stimulus level 0 to 120,
        /// probe frequency 226 to 2000, pressures -600 to 300, resolution 1 to 10. A value outside
        /// its range throws ArgumentOutOfRangeException and keeps the old value.
        /// </summary>
        public double StimulusLevel
        {
            get => stimulusLevel;
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value > 120)
                {
                    throw new ArgumentOutOfRangeException();
                }

                stimulusLevel = value;
            }
        }

        private int probeFrequency = 226;
        public int ProbeFrequency
        {
            get => probeFrequency;
            set
            {
                if (value < 226)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value > 2000)
                {
                    throw new ArgumentOutOfRangeException();
                }

                probeFrequency = value;
            }
        }

        private double startPressure = 300;
        /// <summary>
        /// StartPressure and StopPressure are checked separately, so nothing requires the start to
        /// lie above the stop.
        /// </summary>
        public double StartPressure
        {
            get => startPressure;
            set
            {
                if (value < -600)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value > 300)
                {
                    throw new ArgumentOutOfRangeException();
                }

                startPressure = value;
            }
        }

        private double stopPressure = -600;
        public double StopPressure
        {
            get => stopPressure;
            set
            {
                if (value < -600)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value > 300)
                {
                    throw new ArgumentOutOfRangeException();
                }

                stopPressure = value;
            }
        }

        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Pps200;
        public TympPumpSpeed PumpSpeed
        {
            get => pumpSpeed;
            set => pumpSpeed = value;
        }

        /// <summary>
        /// Throws NotSupportedException on both get and set; PumpSpeed is what selects the speed
        /// sent to the hardware.
        /// </summary>
        public int PumpSpeedValue
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        private double resolution = 10;
        public double Resolution
        {
            get => resolution;
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value > 10)
                {
                    throw new ArgumentOutOfRangeException();
                }

                resolution = value;
            }
        }

        public void Halt()
        {
            throw new NotSupportedException();
        }

        private Command startCommand = Command.StartTympTest;

        private ZALNERO.Common.GeneralHardware.Impedance.PressureValueType afterMeasurementPressureType = PressureValueType.PressureValue;
        public ZALNERO.Common.GeneralHardware.Impedance.PressureValueType AfterMeasurementPressureType
        {
            get => afterMeasurementPressureType;
            set => afterMeasurementPressureType = value;
        }

        private double pressureAfterMeasurement;
        public double PressureAfterMeasurement
        {
            get => pressureAfterMeasurement;
            set
            {
                if (value < -600)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (value > 300)
                {
                    throw new ArgumentOutOfRangeException();
                }

                pressureAfterMeasurement = value;
            }
        }

        public ITympDisplay DisplayOptions { get; }

        public int InitialEndingPumpSpeed
        {
            get => throw new NotSupportedException("InitialEndingPumpSpeed is not supported by the Titan platform");
            set => throw new NotSupportedException("InitialEndingPumpSpeed is not supported by the Titan platform");
        }

        public void Pause()
        {
            throw new NotSupportedException();
        }

        public void Resume()
        {
            throw new NotSupportedException();
        }


        public bool AutoStopAfterPeak
        {
            get => false;
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Counts DspStatusMode events in a reversed run; each Start resets it.
        /// </summary>
        private int startCounter;

        /// <summary>
        /// Removes the handlers of the current tympType by registering null for each of its events,
        /// using hardware.Communication rather than the link Start was given.
        /// </summary>
        private void UnsubscribeEvents()
        {
            switch (tympType)
            {
                case TympType.Standard:
                case TympType.Extended:
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympEarCanalVolumeData, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureCompliance, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympStaticComplianceTppGradient, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureData, null);
                    break;

                case TympType.Reversed:
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.TympPressureCompliance, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.ReversedTympDone, null);
                    TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
                    break;
            }
        }

        private void Event_TympEarCanalVolumeData(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Volume comes in thousandths and is valid only when the following error code is 0.
            var volumeValue = parameters.ReadInt16() / 1000.0;
            var errorCode = parameters.ReadInt16();
            EarVolumeMeasurement(volumeValue, errorCode == 0);
        }

        private void Event_TympPressureData(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Air and ear pressure are passed on raw.
            var pAir = parameters.ReadInt16();
            var pEar = parameters.ReadInt16();
            PressureMeasurement(pAir, pEar);
        }

        private void Event_TympPressureCompliance(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            if (NewMeasurement != null)
            {
                //500, 1000, 2000, 3000, 4000
                for (int i = 0; i < 5; i++)
                {
                    // Each event holds five triples, one per listed point, read as raw pressure,
                    // volume in thousandths and raw magnitude.
                    double pressure = parameters.ReadInt16();
                    double volume = parameters.ReadInt16()/1000.0;
                    double magnitude = parameters.ReadInt16();
                    NewMeasurement(pressure, volume, magnitude);
                }
            }
        }

        private void Event_TympStaticComplianceTppGradient(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // Handlers are removed first so that no further live data arrives after the final
            // result.
            UnsubscribeEvents();
            if (TympResult != null)
            {
                // Volume and width are in thousandths and SDC in hundredths, for example 350 gives
                // 0.35 and 120 gives 1.2.
                var volume = parameters.ReadInt16()/1000.0;
                var tppValue = parameters.ReadInt16();
                var twpValue = parameters.ReadInt16()/1000.0;
                var gradientValue = parameters.ReadInt16();
                var sdc = parameters.ReadInt16()/100.0;


                //when tppValue is NoData the measurement has failed
                if (tppValue != NoData)
                {
                    // The live result carries no quality value, so -1 is passed in its place.
                    TympResult(tppValue, volume, twpValue, gradientValue, sdc, -1);
                }
            }

            // The measurement ends without error even when TPP was NoData and no result was
            // raised.
            MeasurementEnded(ErrorCode.NoError);
        }


        private void Event_ReversedTympDone(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            UnsubscribeEvents();
            MeasurementEnded(ErrorCode.NoError);
        }

        private void Event_ReversedTympStart(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            // The first status event is the run's own automatic start; any later one stops the
            // test and ends it as Cancelled.
            this.startCounter++;
            if (this.startCounter > 1) //Only automatically start reversed tympanometry once.
            {
                // Stop sends the stop command, removes the handlers and clears running before
                // MeasurementEnded raises the Cancelled code.
                this.Stop();
                this.MeasurementEnded(ErrorCode.Cancelled);
            }
        }


        #region ITympMeasurement Members

        public bool AutoStart { get; set; }
        /// <summary>
        /// Sent as the forced-start flag ahead of the parameters in a live start.
        /// </summary>
        public bool ForcedStart { get; set; }

        public bool SendEndEarVolume
        {
            get => false;
            set => throw new NotSupportedException();
        }

        #endregion
    }
}
