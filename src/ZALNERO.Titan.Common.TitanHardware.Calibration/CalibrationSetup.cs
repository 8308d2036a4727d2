/*
 * Keeps the instrument's view of which transducer type sits on each output, the probe and shoulder
 * box state and a derived cable type, and sends edits back to the device. The constructor reads a
 * resource listing the transducer types allowed per output and builds the impedance, ABRIS and
 * DPOAE setups around this object. Load queries the hardware; the indexer setter records edits in
 * outputsChanged, which Apply sends and then clears. Event_ProbeShoulderBoxStatus, registered
 * through Connect, rewrites the same outputTypes and outputsChanged from device reports, so edits
 * not yet applied can be replaced or withdrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.Common.Calibration;
using ZALNERO.Common.GeneralHardware.Common.RecordingParameters;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;
using ZALNERO.Common.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Emitters;
using ZALNERO.Titan.Common.TitanHardware.Properties;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    using OutputTransducer = ZALNERO.Common.GeneralHardware.Common.OutputTransducer;
    using TransducerType = ZALNERO.Common.GeneralHardware.Common.TransducerType;
    class CalibrationSetup : ICalibrationSetup, IProbeShoulderBoxStatus, IHardwareUser
    {
        readonly IHardware hardware;

        private short probeStatus;
        private ShoulderBoxStatus shoulderBoxStatus;
        private ShortExtensionCableStatus shortExtensionCableStatus;

        /// <summary>
        /// Current transducer type per output, empty until Load or a status event fills it, so the
        /// indexer getter throws KeyNotFoundException for an output not yet loaded.
        /// </summary>
        readonly Dictionary<OutputTransducer, TransducerType> outputTypes = new Dictionary<OutputTransducer, TransducerType>();
        /// <summary>
        /// Outputs edited through the indexer since the last Load or Apply; being a List, editing
        /// one output twice adds it twice. Apply passes it to the impedance and ABRIS setups before
        /// clearing it.
        /// </summary>
        readonly List<OutputTransducer> outputsChanged = new List<OutputTransducer>();

        readonly XmlDocument transducerSupportDocument = new XmlDocument();
        /// <summary>
        /// Allowed transducer types per output, built once in the constructor from the resource.
        /// </summary>
        readonly Dictionary<OutputTransducer, List<TransducerType>> transducerTypesList = new Dictionary<OutputTransducer, List<TransducerType>>();
        /// <summary>
        /// These three raw codes are set only by the status event handler and stay Unknown until
        /// its first call.
        /// </summary>
        HwTransducerType probeTransducerType = HwTransducerType.Unknown;
        HwTransducerType contraTransducerType = HwTransducerType.Unknown;
        HwTransducerType headsetTransducerType = HwTransducerType.Unknown;
        /// <summary>
        /// -2 marks that the current shoulder box cannot take cable programming: it is the start
        /// value, the value the event handler falls back to for any other shoulder box, and the
        /// value ProgramCableType refuses.
        /// </summary>
        CableType cableType = (CableType)(-2);

        private readonly ImpedanceSetup impedanceSetup;
        private readonly AbrisSetup abrisSetup;
        private readonly DpoaeSetup dpoaeSetup;

        public CalibrationSetup(IHardware hardware)
        {
            this.hardware = hardware;
            impedanceSetup = new ImpedanceSetup(this, hardware);
            abrisSetup = new AbrisSetup(this, hardware);
            // DpoaeSetup reads its transducer types back through this object's indexer.
            dpoaeSetup = new DpoaeSetup(this, hardware);

            transducerSupportDocument.LoadXml(Resources.OutputTransducerSetup);
            foreach (XmlElement node in XmlHelper.SelectNodes(transducerSupportDocument.DocumentElement, "OutputTransducer"))
            {
                // Elements reading as Undefined are skipped; a name appearing twice makes
                // Dictionary.Add throw, failing the constructor.
                var transducer = node.ReadValue<OutputTransducer>("@Name", OutputTransducer.Undefined);
                if (transducer != OutputTransducer.Undefined)
                {
                    // ToList fixes each list at construction, so later reads do not query the XML
                    // again.
                    var list = from XmlElement transducerType in XmlHelper.SelectNodes(node, "TransducerType") select transducerType.ReadValue<TransducerType>();
                    transducerTypesList.Add(transducer, list.ToList());
                }
            }

        }

        /// <summary>
        /// Returns all state to the device's view: outputTypes is cleared and fully reloaded before
        /// outputsChanged is emptied, so any unapplied edit is discarded. Transducer codes, cable
        /// type and short-extension-cable status are not touched here.
        /// </summary>
        public void Load()
        {
            var parameters = new Parameters();
            var communication = hardware.Communication;
            try
            {
                communication.SendCommand((ushort)Command.GetHardwareConfig, ref parameters);
            }
            catch (Exception)
            {
            }
            // The first two words of the reply are skipped; the probe status follows, then the
            // shoulder box status.
            parameters.ReadInt16();
            parameters.ReadInt16();
            probeStatus = parameters.ReadInt16();
            shoulderBoxStatus = (ShoulderBoxStatus)parameters.ReadInt16();
            outputTypes.Clear();
            // false loads all five outputs, not only the probe ones.
            LoadOutputTypes(false);
            outputsChanged.Clear();
        }

        public void BootedWithCalibrationFirmware() { }

        public void BootedWithImpFirmware() { }

        public event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        public HwTransducerType ProbeTransducerType
        {
            get { return probeTransducerType; }
        }

        public HwTransducerType ContraTransducerType
        {
            get { return contraTransducerType; }
        }

        public HwTransducerType HeadsetTranducerType
        {
            get { return headsetTransducerType; }
        }

        public IImpedanceSetup ImpedanceSetup
        {
            get { return impedanceSetup; }
        }

        public IAbrisSetup AbrisSetup
        {
            get { return abrisSetup; }
        }

        public ZALNERO.Common.GeneralHardware.OAE.Calibration.IDpoaeSetup DpoaeSetup
        {
            get { return dpoaeSetup; }
        }

        public IEnumerable<OutputTransducer> SupportedOutputs
        {
            get
            {
                yield return OutputTransducer.ProbeIpsi;
                yield return OutputTransducer.ProbeIpsiMagnitude;
                yield return OutputTransducer.ProbeContra;
                yield return OutputTransducer.Insert0;
                yield return OutputTransducer.Insert1;
            }
        }

        /// <summary>
        /// The setter records the output as changed even when the value is the same; nothing
        /// reaches the device until Apply.
        /// </summary>
        public TransducerType this[OutputTransducer output]
        {
            get
            {
                return outputTypes[output];
            }
            set
            {
                outputsChanged.Add(output);
                outputTypes[output] = value;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an output the resource does not list.
        /// </summary>
        public IEnumerable<TransducerType> GetSupportedTransducerTypes(OutputTransducer outputTransducer)
        {
            return transducerTypesList[outputTransducer];
        }

        /// <summary>
        /// Only a ProbeIpsi change is sent from here, as SetTransducerType with the hardware code
        /// followed by the word 3; other outputs are left to the impedance and ABRIS setups. If
        /// ConvertTransducerType throws NotSupportedException for a type without a hardware code,
        /// outputsChanged is kept.
        /// </summary>
        public void Apply()
        {
            if (outputsChanged.Contains(OutputTransducer.ProbeIpsi))
            {
                var parameters = new Parameters();
                parameters.Clear();
                parameters.Write((short)ConvertTransducerType(this[OutputTransducer.ProbeIpsi]));
                parameters.Write((short)3);
                hardware.Communication.SendCommand((ushort)Command.SetTransducerType, ref parameters);
            }
            impedanceSetup.Apply(outputsChanged);
            abrisSetup.Apply(outputsChanged);
            outputsChanged.Clear();
        }

        public bool ProbeStatusOn
        {
            get
            {
                // True only when the stored word is exactly 1.
                return probeStatus == 1;
            }
        }

        public bool ShoulderBoxStatusOn
        {
            get
            {
                if (shoulderBoxStatus == ShoulderBoxStatus.Disconnected)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// With the shoulder box disconnected only ProbeIpsi and ProbeIpsiMagnitude are re-read and
        /// the other outputs keep their values; outputsChanged is left as it is.
        /// </summary>
        public void Reload()
        {
            LoadOutputTypes(!ShoulderBoxStatusOn);
        }

        public ShoulderBoxStatus ShoulderBoxStatus
        {
            get { return shoulderBoxStatus; }
        }

        /// <summary>
        /// Disconnected is rejected before anything is sent, and the stored status changes only
        /// after SendCommand returns. Because the stored value then matches, a later event
        /// reporting the same status skips the branch that resets all outputs.
        /// </summary>
        public void ProgramShoulderBoxStatus(ShoulderBoxStatus status)
        {
            if (status == ShoulderBoxStatus.Disconnected)
                throw new ArgumentException("Shoulderbox Status can not be set to disconnected.");
            var pars = new Parameters();
            pars.Write((short)status);
            hardware.Communication.SendCommand((ushort)Command.SetShoulderBoxModelId, ref pars);
            shoulderBoxStatus = status;
        }

        public CableType CableType
        {
            get { return cableType; }
        }

        /// <summary>
        /// Allowed only for the cable-extension shoulder box and never with the -2 marker. After
        /// SetTransducerType it requests GetHardwareAndTransducerConfig and feeds the reply to the
        /// status handler, so transducer, output and cable state refresh at once and
        /// ProbeShoulderBoxStatusChanged fires as for a device event.
        /// </summary>
        public void ProgramCableType(CableType cableType, TransducerType transducerType)
        {
            if (shoulderBoxStatus != ShoulderBoxStatus.ProbeShoulderBoxCableExtensions)
                throw new NotSupportedException("The current shoulder box does not support cable programming.");
            if ((int)cableType == -2)
                throw new NotSupportedException("The cable cannot be set to unsupported mode.");

            var pars = new Parameters();
            // Transducer code first, then cable type; a type without a hardware code throws before
            // anything is sent.
            pars.Write((short)ConvertTransducerType(transducerType));
            pars.Write((short)cableType);
            hardware.Communication.SendCommand((ushort)Command.SetTransducerType, ref pars);

            pars = new Parameters();
            hardware.Communication.SendCommand((ushort)Command.GetHardwareAndTransducerConfig, ref pars);
            Event_ProbeShoulderBoxStatus((ushort)Command.GetHardwareAndTransducerConfig, pars, null, 0);
        }
 
        public ShortExtensionCableStatus ShortExtensionCableStatus
        {
            get { return shortExtensionCableStatus; }
        }

        /// <summary>
        /// Until this registration, the transducer codes and cable type change only through
        /// ProgramCableType.
        /// </summary>
        public void Connect(TitanHardware hardware)
        {
            hardware.SetEventReceiver(Events.ProbeShoulderBoxStatus, Event_ProbeShoulderBoxStatus);
        }

        public void Disconnect(TitanHardware hardware)
        {
            hardware.RemoveEventReceiver(Events.ProbeShoulderBoxStatus);
        }

        #region private methods
        /// <summary>
        /// Consumes one word, advancing the read position of parameters.
        /// </summary>
        private static TransducerType ReadNextType(ref Parameters parameters, bool abrType)
        {
            var type = (HwTransducerType)parameters.ReadInt16();
            return ConvertTransducerType(type, abrType);
        }

        /// <summary>
        /// With abrType true, EarTone3A and IP30 become their ABR variants. Any code without a
        /// case, Unknown and Undefined included, gives TransducerType.Unknown.
        /// </summary>
        private static TransducerType ConvertTransducerType(HwTransducerType hwTransducerType, bool abrType)
        {
            switch (hwTransducerType)
            {
                case HwTransducerType.IowProbe:
                    return TransducerType.IowProbe;
                case HwTransducerType.IowaProbe:
                    return TransducerType.IowaProbe;
                case HwTransducerType.TDH39:
                    return TransducerType.TDH39;
                case HwTransducerType.CIR55:
                    return TransducerType.CIR55;
                case HwTransducerType.EarTone3A:
                    if (abrType)
                        return TransducerType.EarTone3AAbr;
                    else
                        return TransducerType.EarTone3A;
                case HwTransducerType.EarTone5A:
                    return TransducerType.EarTone5A;
                case HwTransducerType.HDA200:
                    return TransducerType.HDA200;
                case HwTransducerType.HDA280:
                    return TransducerType.HDA280;
                case HwTransducerType.EarCupSanibel:
                    return TransducerType.EarCup;
                case HwTransducerType.DD45:
                    return TransducerType.DD45;
                case HwTransducerType.IP30:
                    if (abrType)
                        return TransducerType.IP30AbrType;
                    else
                        return TransducerType.IP30;
                case HwTransducerType.IP30EarCupsSanibel:
                    return TransducerType.IP30EarCupsSanibelType;
                default:
                    return TransducerType.Unknown;
            }
        }

        /// <summary>
        /// Both EarTone3A variants and both IP30 variants collapse to one hardware code, so the ABR
        /// distinction is not sent: EarTone3AAbr goes out as EarTone3A and, read back with abrType
        /// true, returns as EarTone3AAbr. Types without a case throw NotSupportedException.
        /// </summary>
        private static HwTransducerType ConvertTransducerType(TransducerType transducerType)
        {
            switch (transducerType)
            {
                case TransducerType.Unknown:
                    return HwTransducerType.Undefined;
                case TransducerType.IowProbe:
                    return HwTransducerType.IowProbe;
                case TransducerType.IowaProbe:
                    return HwTransducerType.IowaProbe;
                case TransducerType.TDH39:
                    return HwTransducerType.TDH39;
                case TransducerType.CIR55:
                    return HwTransducerType.CIR55;
                case TransducerType.EarTone3A:
                case TransducerType.EarTone3AAbr:
                    return HwTransducerType.EarTone3A;
                case TransducerType.EarTone5A:
                    return HwTransducerType.EarTone5A;
                case TransducerType.HDA200:
                    return HwTransducerType.HDA200;
                case TransducerType.HDA280:
                    return HwTransducerType.HDA280;
                case TransducerType.EarCup:
                    return HwTransducerType.EarCupSanibel;
                case TransducerType.DD45:
                    return HwTransducerType.DD45;
                case TransducerType.IP30:
                case TransducerType.IP30AbrType:
                    return HwTransducerType.IP30;
                case TransducerType.IP30EarCupsSanibelType:
                    return HwTransducerType.IP30EarCupsSanibel;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Three words in the order calibration type, output, signal.
        /// </summary>
        internal static Parameters GetParameters(HwOutputTransducer output, short calType, short calSignal)
        {
            Parameters parameters = new Parameters();
            parameters.Write(calType);
            parameters.Write((short)output);
            parameters.Write(calSignal);
            return parameters;
        }

        /// <summary>
        /// Parses seven words in fixed order: probe status, shoulder box status,
        /// short-extension-cable status, probe, contra and headset codes, then a cable-present
        /// flag. Probe and shoulder box status are compared with the stored values before being
        /// overwritten, which selects how outputTypes is updated.
        /// </summary>
        private void Event_ProbeShoulderBoxStatus(ushort command, Parameters parameters, System.IO.Stream data, int dataLength)
        {
            var probeStatus = parameters.ReadInt16();
            var shoulderBoxStatus = parameters.ReadInt16();
            var shortExtensionCableStatus = parameters.ReadInt16();
            this.probeTransducerType = (HwTransducerType)parameters.ReadInt16();
            this.contraTransducerType = (HwTransducerType)parameters.ReadInt16();
            this.headsetTransducerType = (HwTransducerType)parameters.ReadInt16();
            bool cablePresent = parameters.ReadInt16() != 0;

            if ((int)this.shoulderBoxStatus != shoulderBoxStatus)
            {
                // Shoulder box status changed -> default output types loaded and modifications lost
                SetOutputTypes(this.probeTransducerType, this.contraTransducerType, this.headsetTransducerType);
                outputsChanged.Clear();
            }
            else if (this.probeStatus != probeStatus)
            {
                // Only ProbeIpsi is updated in this branch; ProbeIpsiMagnitude and the other
                // outputs keep their values.
                if (probeStatus != 0)
                {
                    // Transducer type changed from unknown
                    this.outputTypes[OutputTransducer.ProbeIpsi] = ConvertTransducerType(this.probeTransducerType, false);
                }
                else
                {
                    // Transducer type changed to unknown
                    this.outputTypes[OutputTransducer.ProbeIpsi] = TransducerType.Unknown;
                }
                // The pending ProbeIpsi entry is withdrawn, since its value has just been replaced
                // by the device's.
                if (outputsChanged.Contains(OutputTransducer.ProbeIpsi))
                {
                    outputsChanged.Remove(OutputTransducer.ProbeIpsi);
                }
            }
            else
            {
                // No status change: every output is reset from the reported codes, but
                // outputsChanged keeps its entries, so the outputs listed there now carry the
                // reported values.
                SetOutputTypes(this.probeTransducerType, this.contraTransducerType, this.headsetTransducerType);
            }
            this.probeStatus = probeStatus;
            this.shoulderBoxStatus = (ShoulderBoxStatus)shoulderBoxStatus;
            this.shortExtensionCableStatus = (ShortExtensionCableStatus)shortExtensionCableStatus;
            // A nonzero contra code takes precedence over the headset code. Example: contra 0,
            // headset 0 and a nonzero cable word give HelpCable.
            if (this.shoulderBoxStatus == ShoulderBoxStatus.ProbeShoulderBoxCableExtensions)
            {
                if ((short)this.contraTransducerType != 0)
                {
                    this.cableType = CableType.ContraCableTypeUsed;
                }
                else if ((short)this.headsetTransducerType != 0)
                {
                    this.cableType = CableType.HeadsetCableTypeUsed;
                }
                else
                {
                    this.cableType = cablePresent ? CableType.HelpCable : CableType.NoCableConnected;
                }
            }
            else
                this.cableType = (CableType)(-2);
            // Subscribers get probe on for any nonzero probe word and shoulder box on for any
            // status but Disconnected.
            if (ProbeShoulderBoxStatusChanged != null)
                ProbeShoulderBoxStatusChanged(this.probeStatus != 0, this.shoulderBoxStatus != ShoulderBoxStatus.Disconnected);
        }

        /// <summary>
        /// probeOnly stops after the probe entry, leaving contra and insert outputs unchanged.
        /// Headset codes are read with abrType true, so EarTone3A and IP30 come back as their ABR
        /// variants.
        /// </summary>
        private void LoadOutputTypes(bool probeOnly)
        {
            // Get output transducer types from load calibration
            Parameters pars = new Parameters();
            hardware.Communication.SendCommand((ushort)Command.GetTransducerTypes, ref pars);

            // Reserved for length and command
            pars.ReadInt16();
            pars.ReadInt16();

            // Retrieve next transducer type
            TransducerType type = ReadNextType(ref pars, false);

            // Probe IPSI
            outputTypes[OutputTransducer.ProbeIpsi] = type;

            // Probe Magnitude
            outputTypes[OutputTransducer.ProbeIpsiMagnitude] = type;

            if (probeOnly)
                return;

            // Probe Contra
            outputTypes[OutputTransducer.ProbeContra] = ReadNextType(ref pars, false);

            // Reserved for Contra Phase
            ReadNextType(ref pars, false);

            // Read Headset transducer type
            TransducerType headsetType = ReadNextType(ref pars, true);

            // Insert 0
            outputTypes[OutputTransducer.Insert0] = headsetType;

            // Insert 1
            outputTypes[OutputTransducer.Insert1] = headsetType;
        }

        /// <summary>
        /// Same mapping as LoadOutputTypes, but from codes already parsed from a status event, and
        /// always covering all five outputs.
        /// </summary>
        private void SetOutputTypes(HwTransducerType probeTransducerType, HwTransducerType contraTransducerType, HwTransducerType headsetTransducerType)
        {
            // Probe IPSI
            outputTypes[OutputTransducer.ProbeIpsi] = CalibrationSetup.ConvertTransducerType(probeTransducerType, false);

            // Probe Magnitude
            outputTypes[OutputTransducer.ProbeIpsiMagnitude] = CalibrationSetup.ConvertTransducerType(probeTransducerType, false);
            
            // Probe Contra
            outputTypes[OutputTransducer.ProbeContra] = CalibrationSetup.ConvertTransducerType(contraTransducerType, false);

            // Insert 0
            outputTypes[OutputTransducer.Insert0] = CalibrationSetup.ConvertTransducerType(headsetTransducerType, true);

            // Insert 1
            outputTypes[OutputTransducer.Insert1] = CalibrationSetup.ConvertTransducerType(headsetTransducerType, true);
        }
        #endregion
    }
}
