/*
 * Reads and writes the transducer type of each output on the device. It also converts the output,
 * transducer and signal enums to the hardware codes. Connect registers the instance as
 * IAbrisSetup. The indexer getter sends GetTransducerTypes for one output and maps the reply back,
 * while the setter and both Apply overloads send SetTransducerType. Every exchange requires a
 * connected link and sets a 2000 ms wait only around its own command. TransducerCalibration uses
 * the static converters to build its parameter headers.
 */
using System;

using ZALNERO.Titan.Common.TitanHardware.Sync;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.ABRIS;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.LicenseInterface;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    internal class AbrisSetup : IHardwareUser, IAbrisSetup
    {
        public void Connect(TitanHardware hardware)
        {
            // Registers this instance with the hardware under IAbrisSetup; Disconnect does
            // nothing.
            hardware.Register<IAbrisSetup>(this);
        }

        public void Disconnect(TitanHardware hardware)
        {
        }

        public TransducerType this[OutputTransducer transducer]
        {
            get
            {
                IStandardCommunication comm = ((ILicensedFeature)this).Hardware.Communication;
                if (!comm.Connected)
                    throw new InvalidOperationException();

                Parameters param = new Parameters();
                // The request holds only the hardware output code. The reply reuses param, and its
                // first short is the transducer code.
                param.Write<short>((short)(ToHardwareOutput(transducer)));
                comm.TimeoutHandler = handle => handle.WaitOne(2000);
                comm.SendCommand((ushort)Command.GetTransducerTypes, ref param);
                comm.TimeoutHandler = null;
                // Unknown (-1) maps to Undefined, but HwTransducerType.Undefined (0) has no case,
                // so a reply of 0 throws FormatException. EarCupSanibel shares 128 with
                // EarCupDorrivex, so both return EarCup.
                switch ((HwTransducerType)param.ReadInt16())
                {
                    case HwTransducerType.Unknown:          return TransducerType.Undefined;
                    case HwTransducerType.IowProbe:         return TransducerType.IowProbe;
                    case HwTransducerType.IowaProbe:        return TransducerType.IowaProbe;
                    case HwTransducerType.HDA200:           return TransducerType.HDA200;
                    case HwTransducerType.HDA280:           return TransducerType.HDA280;
                    case HwTransducerType.IP30:             return TransducerType.IP30;
                    case HwTransducerType.EarTone3A:        return TransducerType.EarTone3A;
                    case HwTransducerType.EarTone5A:        return TransducerType.EarTone5A;
                    case HwTransducerType.EarCupDorrivex:    return TransducerType.EarCup;
                    case HwTransducerType.IP30EarCupsDorrivex:   return TransducerType.IP30EarCup;
                    case HwTransducerType.CIR55:            return TransducerType.CIR55;
                    case HwTransducerType.DD45:             return TransducerType.DD45;
                    case HwTransducerType.TDH39:            return TransducerType.TDH39;
                    default:
                        throw new FormatException("Invalid transducer type");
                }
            }

            set
            {
                // Undefined is ignored without an error. Any other type is written and then read
                // back with verify set.
                if (value != TransducerType.Undefined)
                {
                    Apply(transducer, value, true);
                }
            }
        }

        internal void Apply(OutputTransducer transducer)
        {
            // Both headset outputs always get IowProbe. Probe outputs leave type null and fall
            // through to the choice based on the device.
            TransducerType? type = null;
            switch (transducer)
            {
                case OutputTransducer.ProbeIpsi: 
                case OutputTransducer.ProbeContra: 
                    break;
                case OutputTransducer.Headset1Left: type = TransducerType.IowProbe; break;
                case OutputTransducer.Headset1Right: type = TransducerType.IowProbe; break;
            }

            ISetup setup = ((ILicensedFeature)this).Hardware.GetInterface<ISetup>();
            if (type != null)
            {
                Apply(transducer, type.Value, false);
                return;
            }

            // A null device or an Apa output passes Undefined, which the private Apply rejects
            // with FormatException. A probe type that matches no branch sends nothing.
            Device device = setup.Device;
            if (device == null)
                Apply(transducer, TransducerType.Undefined, false);
            else if (device.Output == OuputSystem.Apa)
                Apply(transducer, TransducerType.Undefined, false);
            else if (device.ProbeType == StandardTransducerType.H31AA_Iowa)
                Apply(transducer, TransducerType.IowaProbe, false);
            else if (device.ProbeType == StandardTransducerType.H31SP || device.ProbeType == StandardTransducerType.H31AA)
                Apply(transducer, TransducerType.IowProbe, false);
            else if (device.ProbeType == StandardTransducerType.H38SP)
                Apply(transducer, TransducerType.HDA280, false);
        }

        private void Apply(OutputTransducer transducer, TransducerType type, bool verify)
        {
            // Checks in order: a link that is not connected throws InvalidOperationException
            // before the type check, and Undefined throws FormatException before anything is sent.
            IStandardCommunication comm = ((ILicensedFeature)this).Hardware.Communication;
            if (!comm.Connected)
                throw new InvalidOperationException();

            if (type == TransducerType.Undefined)
                throw new FormatException("Invalid transducer type");

            Parameters param = new Parameters();
            param.Write<short>((short)(ToHardwareType(type)));
            param.Write<short>((short)(ToHardwareOutput(transducer)));
            param.Write<short>((short)1);
            comm.TimeoutHandler = handle => handle.WaitOne(2000);
            comm.SendCommand((ushort)Command.SetTransducerType, ref param);
            comm.TimeoutHandler = null;
            // Verification costs a second exchange through the getter. A type that does not match
            // what was read back throws InvalidOperationException.
            if (verify && this[transducer] != type)
                throw new InvalidOperationException();
        }

        /// <summary>
        /// ProbeContra maps to ProbeCh2 (2), not ContraPhone (4). Any other output throws
        /// InvalidOperationException.
        /// </summary>
        internal static HwOutputTransducer ToHardwareOutput(OutputTransducer transducer)
        {
            switch (transducer)
            {
                case OutputTransducer.ProbeIpsi: return HwOutputTransducer.ProbeIpsi;
                case OutputTransducer.ProbeContra: return HwOutputTransducer.ProbeCh2;
                case OutputTransducer.Headset1Left: return HwOutputTransducer.Headset1Left;
                case OutputTransducer.Headset1Right: return HwOutputTransducer.Headset1Right;
                default: throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// This is the reverse of the getter's mapping, with one difference: Undefined goes to
        /// HwTransducerType.Undefined (0), while the getter reads Unknown (-1) as Undefined.
        /// </summary>
        internal static HwTransducerType ToHardwareType(TransducerType type)
        {
            switch (type)
            {
                case TransducerType.Undefined: return HwTransducerType.Undefined;
                case TransducerType.HDA200: return HwTransducerType.HDA200;
                case TransducerType.HDA280: return HwTransducerType.HDA280;
                case TransducerType.IowProbe: return HwTransducerType.IowProbe;
                case TransducerType.IowaProbe: return HwTransducerType.IowaProbe;
                case TransducerType.IP30: return HwTransducerType.IP30;
                case TransducerType.CIR55: return HwTransducerType.CIR55;
                case TransducerType.DD45: return HwTransducerType.DD45;
                case TransducerType.EarCup: return HwTransducerType.EarCupDorrivex;
                case TransducerType.IP30EarCup: return HwTransducerType.IP30EarCupsDorrivex;
                case TransducerType.EarTone3A: return HwTransducerType.EarTone3A;
                case TransducerType.EarTone5A: return HwTransducerType.EarTone5A;
                case TransducerType.TDH39: return HwTransducerType.TDH39;
                default: throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Frequency matters only for NotchedNoise, where 250, 500, 1000, 2000 and 4000 give 1 to 5
        /// (for example, 1000 gives 3). Any other frequency throws ArgumentException, and an
        /// unmapped signal throws InvalidOperationException.
        /// </summary>
        internal static short GetStimulusParameter(SignalType signal, int frequency)
        {
            switch (signal)
            {
                case SignalType.Click: return 0;
                case SignalType.NotchedNoise:
                    switch (frequency)
                    {
                        case 250: return 1;
                        case 500: return 2;
                        case 1000: return 3;
                        case 2000: return 4;
                        case 4000: return 5;
                        default:
                            throw new ArgumentException("Unknown frequency");
                    }
                case SignalType.LowPassNoise: return 6;
                case SignalType.Reference: return 7;
                default: throw new InvalidOperationException();
            }
        }
    }
}
