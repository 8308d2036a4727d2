/*
 * Holds the raw 16-bit codes that describe how a signal was presented during audiometry, and
 * converts between those stored codes and the audiogram module's enums. Subclasses fill and
 * persist the fields through four abstract binary and XML hooks. The Get helpers turn module
 * values (ear side, conduction, pulse type, transducer, condition) into stored codes. The GetIA
 * helpers decode the stored codes back, so they only give meaningful results after subclass code
 * has set SignalOutput1, Condition1, PresentType1, SignalType1 or SignalType2. ToString, Equals
 * and GetHashCode all cover the same 36 fields declared here.
 */
using System;
using System.IO;
using System.Xml;
using SELDAVEX.Database.NoahDatabaseNext;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using InputTypes = ZALNERO.Common.AudiogramSuiteAndModuleInterface.InputTypes;
using THCondidtion = ZALNERO.Common.AudiogramSuiteAndModuleInterface.THCondidtion;

namespace MimeRen.NoahDatabase.AudioSession {
	/// <summary>
	/// Response conditions during audiometry
	/// </summary>
	public abstract class MeasuringConditions: IEquatable<MeasuringConditions>
	{
		/// <summary>
		/// Every field is a raw Int16 code, mostly in pairs numbered 1 and 2. Enum-typed codes are
		/// cast back to their enum only when a GetIA helper reads them or ToString prints them.
		/// Apart from SignalType2, the GetIA helpers read only the members numbered 1.
		/// </summary>
		protected Int16 SignalType1;                        // TSignalType - Type of signal
		protected Int16 SignalType2;                        // TSignalType
		// If the response masking was with warble tone (ResponseMasking.PrimaryMaskType = TMaskType.WarbleTone)
		protected Int16 WarbleModFreq1;                     // Frequency (THertz) of warble modulator  [1 ... 20 Hertz]
		protected Int16 WarbleModFreq2;                     
		protected Int16 WarbleModSize1;                     // Warble deviation  [1 ... 100 Hertz]
		protected Int16 WarbleModSize2;                     
															// One of defined parameters for the Focus audiometer (only fore Focus - IA.CommonConstants.AdditionalParameters.Xml.TMeasuringConditionsAUXParm)
		protected Int16 AUXParm1;                           // TMeasuringConditionsAUXParm
		protected Int16 AUXParm2;                           
		protected Int16 SignalOutput1;
		protected Int16 SignalOutput2;                      // TSignalOutput (RECEIVER_One, RECEIVER_Oth, RECEIVER_Two, BONE_RIGHT ...)
		protected Int16 PresentType1;                       // TPresentType (PRESENT_CONTINUOUS, PRESENT_INTERRUPTED, PRESENT_PULSED, ...)
		protected Int16 PresentType2;
		// If PresentInt=PRESENT_INTERRUPTED
		protected Int16 PulseModFreq1;                      // Frequency of pulse modulations in (ms) THertz10 [1 ... 9999]
		protected Int16 PulseModFreq2;
		protected Int16 PulseDutyCycle1;                    // Percentage of time that the signal is on [0 ... 100]
		protected Int16 PulseDutyCycle2;
		// If PresentInt=PRESENT_MODULATED_am
		protected Int16 AMModSize1;                         // Amplitude (dB scalled by 10) of AM [10 ... 99 dB]
		protected Int16 AMModSize2;
		// If PresentInt=PRESENT_MODULATED_fm
		protected Int16 FMModSize1;                         // Amplitude (dB scalled by 10) of FM [10 ... 99 dB]
		protected Int16 FMModSize2;
		// If PresentInt=PRESENT_INTERRUPTED
		protected Int16 OnTime1;                            // Length of time the tone is on (in milliseconds), THertz10  [1 ... 9999]
		protected Int16 onTime2;
		protected Int16 OffTime1;                           // Length of time the tone is off (in milliseconds), THertz10 [1 ... 9999]
		protected Int16 OffTime2;
		// If ResponseMasking.MaskType=TMaskType.SiSiMeasure
		protected Int16 SiSiParm1;                          // dB above PTA  [-90 ... 90 dB]
		protected Int16 SiSiParm2;
		protected Int16 TransType1;                         // TTransType (TRANSD_EARPHONE, TRANSD_LOUDSPKR, TRANSD_BONE, ...)
		protected Int16 TransType2;
		protected Int16 TransCalStand1;                     // TTransCalStand (TCSTD_ISO389filt, TCSTD_ISOEN60645, TCSTD)
		protected Int16 TransCalStand2;
		protected Int16 dBWeighting1;                       // TdBWeighting (dBweightingDBA, dBweightingDBB, dBweightingDBC, ...)
		protected Int16 dBWeighting2;
		protected Int16 Condition1;                         // THICondition (TIC_NORMAL,TIC_USENOISE,TIC_NOISE)
		protected Int16 Condition2;
		protected Int16 SpeechThresType;                    // TSpeechThresholdType - used if masking type is TSpeechThresholdMeasure (VA, NU)
		/// <summary>
		/// LenTransDescr is not interpreted here; it only takes part in equality, hashing and the
		/// printed dump.
		/// </summary>
		protected Int16 LenTransDescr;


		/// <summary>
		/// Subclasses supply persistence through these four hooks. Nothing in this class calls them
		/// or assigns any field, so every value the GetIA helpers read comes from subclass code
		/// such as these readers.
		/// </summary>
		protected abstract void ReadMeasuringConditions(BinaryReader br);
		protected abstract void WriteMeasuringConditions(BinaryWriter bw);
		protected abstract void LoadFromXml(XmlElement measuredElement);
		protected abstract void SaveToXml(XmlElement toneNode);

		/// <summary>
		/// Returns false only when SignalOutput1 holds the undefined marker. Any other value counts
		/// as valid, including codes that GetIAEarSide and GetIAConduction reject, so passing this
		/// check does not mean those helpers will not throw. Overrides may add further checks.
		/// </summary>
		protected virtual bool IsValid() {
			// Level is undefined. Measurement with signal-off may have this
			if (SignalOutput1 == NoahDefinitions.UndefInt) 
				return false;

			return true;
		}
	

		/// <summary>
		/// Maps the module's input type to the stored signal code. Xmat becomes Xnoise, which
		/// GetIASignalType has no case for, so such a signal reads back as Pure. Unlisted inputs
		/// give the enum's zero value rather than an exception.
		/// </summary>
		protected TSignalType GetSignalType(InputTypes signalType) {
			switch (signalType) {
				case InputTypes.Pure: return TSignalType.STypePureSingle;
				case InputTypes.Warble: return TSignalType.STypeWarble;
				case InputTypes.LowpassFiltered: return TSignalType.STypeFilter;
				case InputTypes.Narrowbanded: return TSignalType.STypeNarrow;
				case InputTypes.Cubic: return TSignalType.STypeCubic;
				case InputTypes.Speech: return TSignalType.STypeSpeech;
				case InputTypes.Noise: return TSignalType.STypeNoise;
					case InputTypes.NotchedNoise: return TSignalType.STypeNotched;
					case InputTypes.Aux: return TSignalType.AUX;
					case InputTypes.Xmat: return TSignalType.Xnoise;
				default:
					return default(TSignalType);
			}
		}

		/// <summary>
		/// Left and Right swap, and BiNaural stays BiNaural. Any other value yields -1 cast to
		/// EarSide, so callers receive a value outside the three named sides instead of an
		/// exception.
		/// </summary>
		protected EarSide OppositeEar(EarSide earside) {
			switch (earside) {
				case EarSide.Left: return EarSide.Right;
				case EarSide.Right: return EarSide.Left;
				case EarSide.BiNaural: return EarSide.BiNaural;
				default:
					return (EarSide) (-1);
			}
		}

		/// <summary>
		/// The result depends on both inputs: for example, Right with BC gives Bone_Right, and
		/// BiNaural with AC_MASK gives Mask_Common. An unmatched ear side breaks out of its case
		/// and, like an unlisted conduction type, ends at UserDef. GetIAEarSide and GetIAConduction
		/// throw on UserDef, so that value cannot be decoded back through them.
		/// </summary>
		protected TSignalOutput GetOutputType(EarSide earside, ConductionTypes conductionType) {
			switch (conductionType) {
				case ConductionTypes.AC:
					if (earside == EarSide.Left) return TSignalOutput.Receiver_Left;
					if (earside == EarSide.Right) return TSignalOutput.Receiver_Right;
					if (earside == EarSide.BiNaural) return TSignalOutput.Receiver_Common;
					break;
				case ConductionTypes.AC_MASK:
					if (earside == EarSide.Left) return TSignalOutput.Mask_Left;
					if (earside == EarSide.Right) return TSignalOutput.Mask_Right;
					if (earside == EarSide.BiNaural) return TSignalOutput.Mask_Common;
					break;
				case ConductionTypes.BC:
					if (earside == EarSide.Left) return TSignalOutput.Bone_Left;
					if (earside == EarSide.Right) return TSignalOutput.Bone_Right;
					if (earside == EarSide.BiNaural) return TSignalOutput.Bone_Common;
					break;
				case ConductionTypes.BC_MASK:
					if (earside == EarSide.Left) return TSignalOutput.BoneMask_Left;
					if (earside == EarSide.Right) return TSignalOutput.BoneMask_Right;
					if (earside == EarSide.BiNaural) return TSignalOutput.BoneMask_Common;
					break;
			}

			return TSignalOutput.UserDef;
		}

		/// <summary>
		/// Pulsed and StairCase both become Present_Interrupted, so GetIAPresentationType returns a
		/// staircase presentation as Pulsed. Any other pulse type falls through to
		/// Present_Continuous.
		/// </summary>
		protected TPresentType GetPresentationType(PulseType pulsType) {
			switch (pulsType) {
				case PulseType.Pulsed: return TPresentType.Present_Interrupted;
				case PulseType.StairCase: return TPresentType.Present_Interrupted;
				case PulseType.Continuous: return TPresentType.Present_Continuous;
			}

			return TPresentType.Present_Continuous;
		}

		/// <summary>
		/// The two earphone models share TransDEarphone and the two bone models share TransDBone;
		/// EAR3A and the BAHA fixture both map to TransDSucOnFix. The long list that returns
		/// TransDUserDef gives the same result as the default branch, so moving a type out of that
		/// list only has effect if it gets its own return.
		/// </summary>
		protected TTransType GetTransducerType(TransducerTypes transducerType) {
			switch (transducerType) {
				case TransducerTypes.EARPHONE_TDH39:
				case TransducerTypes.EARPHONE_TDH49: return TTransType.TransDEarphone;
				case TransducerTypes.LOUDSPEAKER: return TTransType.TransDLoudspkr;
				case TransducerTypes.BONE_B71:
				case TransducerTypes.BONE_BCB2: return TTransType.TransDBone;
				case TransducerTypes.EARPHONE_EAR3A:
				case TransducerTypes.BAHAFIXTURE: return TTransType.TransDSucOnFix;
				case TransducerTypes.AMPLIFIER:
				case TransducerTypes.CROS:
				case TransducerTypes.FREEFIELD:
				case TransducerTypes.CUSTOM_EAR:
				case TransducerTypes.EARPHONE_IP30:
				case TransducerTypes.UNKNOWN_TRANSDUCER_TYPE:
				case TransducerTypes.NON_OF_THE_ABOVE:
				case TransducerTypes.EXTENDED_TYPE:
				case TransducerTypes.OTHER_TRANSDUCERS:
				case TransducerTypes.SPEECH:
				case TransducerTypes.NOTCHED_NOISE:
				case TransducerTypes.AUX_SIGNAL:
				case TransducerTypes.XNOISE:
					return TTransType.TransDUserDef;
				default:
					return TTransType.TransDUserDef;
			}
		}

		/// <summary>
		/// ClickMutesBehindEar maps to TUseNoise and ClickMutesInCanal to TNoise. Anything else,
		/// including unknown values, maps to Normal; GetIACondition performs the reverse mapping.
		/// </summary>
		protected THICondition GetCondition(THCondidtion thConduction) {
			switch (thConduction) {
				case THCondidtion.Normal: return THICondition.Normal;
				case THCondidtion.ClickMutesBehindEar: return THICondition.TUseNoise;
				case THCondidtion.ClickMutesInCanal: return THICondition.TNoise;
				default: return THICondition.Normal;
			}
		}

		/// <summary>
		/// Should be executed on tone reading. Data is read on wrong format and 
		/// following conver, He2NeEvokedResponseAudioSession.ConvertToTEnvelope().
		/// </summary>
		protected EarSide GetIAEarSide() {
			// Decodes SignalOutput1 only. Receiver, bone, bone-mask and mask outputs each split
			// into left, right and common. Receiver_One, Receiver_Oth and Receiver_Two are also
			// accepted, as Left, Right and BiNaural. Any other code, including UserDef or the
			// undefined marker, throws.
			switch ((TSignalOutput) SignalOutput1) {
				case TSignalOutput.Receiver_Left: return EarSide.Left;
				case TSignalOutput.Receiver_Right: return EarSide.Right;
				case TSignalOutput.Receiver_Common: return EarSide.BiNaural;
				case TSignalOutput.Receiver_One: return EarSide.Left;
				case TSignalOutput.Receiver_Oth: return EarSide.Right;
				case TSignalOutput.Receiver_Two: return EarSide.BiNaural;
				case TSignalOutput.Bone_Left: return EarSide.Left;
				case TSignalOutput.Bone_Right: return EarSide.Right;
				case TSignalOutput.Bone_Common: return EarSide.BiNaural;
				case TSignalOutput.BoneMask_Left: return EarSide.Left;
				case TSignalOutput.BoneMask_Right: return EarSide.Right;
				case TSignalOutput.BoneMask_Common: return EarSide.BiNaural;
				case TSignalOutput.Mask_Left: return EarSide.Left;
				case TSignalOutput.Mask_Right: return EarSide.Right;
				case TSignalOutput.Mask_Common: return EarSide.BiNaural;
				default:
					throw new Exception("Measuring condition has illigal SignalOutputType!");
			}
		}


		/// <summary>
		/// Should be executed on tone reading. Data is read on wrong format and 
		/// following converting outside this class.
		/// </summary>
		protected THCondidtion GetIACondition() {
			// Reads Condition1 only. TouchPulseMasking and any unlisted code collapse to Normal,
			// so GetCondition(GetIACondition()) turns a stored TouchPulseMasking into Normal.
			switch ((THICondition) Condition1) {
				case THICondition.TUseNoise: return THCondidtion.ClickMutesBehindEar;
				case THICondition.TNoise: return THCondidtion.ClickMutesInCanal;
				case THICondition.Normal:
				case THICondition.TouchPulseMasking:
					return THCondidtion.Normal;
				default: return THCondidtion.Normal;
			}
		}

		/// <summary>
		/// Conduction type, see IA.Common.CommonConstant.Constants.ConductionTypes (AudiogramData.CS) @ NoahConduction
		/// </summary>
		protected ConductionTypes GetIAConduction() {
			// Unlike GetIAEarSide, this does not accept Receiver_One, Receiver_Oth or
			// Receiver_Two; those codes throw here. The message shows the cast enum, which prints
			// its name, or its number if the code has no name.
			switch ((TSignalOutput) SignalOutput1) {
				case TSignalOutput.Receiver_Left:
				case TSignalOutput.Receiver_Right:
				case TSignalOutput.Receiver_Common:
					return ConductionTypes.AC;
				case TSignalOutput.Mask_Left:
				case TSignalOutput.Mask_Right:
				case TSignalOutput.Mask_Common:
					return ConductionTypes.AC_MASK;
				case TSignalOutput.BoneMask_Left:
				case TSignalOutput.BoneMask_Right:
				case TSignalOutput.BoneMask_Common:
					return ConductionTypes.BC_MASK;
				case TSignalOutput.Bone_Left:
				case TSignalOutput.Bone_Right:
				case TSignalOutput.Bone_Common:
					return ConductionTypes.BC;
				default: throw new Exception("AudioSession(...) output type (" + (TSignalOutput) SignalOutput1 + ") not supported.");
			}
		}

		/// <summary>
		/// Should be executed on tone reading. Data is read on wrong format and 
		/// following converted outside this class.
		/// </summary>
		protected PulseType GetIAPresentationType() {
			// Only Present_Interrupted decodes to Pulsed. Every other code, listed or not, gives
			// Continuous, so AM, FM, burst and other presentation kinds are not distinguished in
			// the result.
			switch ((TPresentType) PresentType1) {
				case TPresentType.Present_Continuous: return PulseType.Continuous;
				case TPresentType.Present_Pulsed: return PulseType.Continuous;
				case TPresentType.Present_Interrupted: return PulseType.Pulsed;
				case TPresentType.Present_Delayed: return PulseType.Continuous;
				case TPresentType.Present_Modulated_am: return PulseType.Continuous;
				case TPresentType.Present_Modulated_fm: return PulseType.Continuous;
				case TPresentType.Present_Intermittent: return PulseType.Continuous;
				case TPresentType.Present_Burst: return PulseType.Continuous;
				case TPresentType.Present_Reverberant: return PulseType.Continuous;
			}

			return PulseType.Continuous;
		}

		/// <summary>
		/// Should be executed on tone reading. Data is read on wrong format and 
		/// following converting outside this class.
		/// </summary>
		protected InputTypes GetIASignalTypeMasking() {
			// Reads SignalType2, the masking slot, and decodes only six basic types; speech,
			// notched noise, AUX and any unlisted code come back as Pure. Example: STypeNotched
			// stored in SignalType2 reads back as Pure here, while the same code in SignalType1
			// gives NotchedNoise through GetIASignalType.
			switch ((TSignalType) SignalType2) {
				case TSignalType.STypePureSingle: return InputTypes.Pure;
				case TSignalType.STypeWarble: return InputTypes.Warble;
				case TSignalType.STypeFilter: return InputTypes.LowpassFiltered;
				case TSignalType.STypeNarrow: return InputTypes.Narrowbanded;
				case TSignalType.STypeNoise: return InputTypes.Noise;
				case TSignalType.STypeCubic: return InputTypes.Cubic;
				
				default: 
					return InputTypes.Pure;
			}
		}

		/// <summary>
		/// Decodes SignalType1. Compared with the masking variant, it also handles Speech,
		/// NotchedNoise and Aux. Xnoise, which GetSignalType writes for Xmat, has no case and
		/// returns Pure.
		/// </summary>
		protected InputTypes GetIASignalType() {
			switch ((TSignalType) SignalType1) {
				case TSignalType.STypePureSingle: return InputTypes.Pure;
				case TSignalType.STypeWarble: return InputTypes.Warble;
				case TSignalType.STypeFilter: return InputTypes.LowpassFiltered;
				case TSignalType.STypeNarrow: return InputTypes.Narrowbanded;
				case TSignalType.STypeNoise: return InputTypes.Noise;
				case TSignalType.STypeCubic: return InputTypes.Cubic;
				case TSignalType.STypeSpeech: return InputTypes.Speech;
				case TSignalType.STypeNotched: return InputTypes.NotchedNoise;
				case TSignalType.AUX: return InputTypes.Aux;
				
				default: 
					return InputTypes.Pure;
			}
		}

		/// <summary>
		/// Builds a newline-separated dump with one "name = value" line per field in a fixed order.
		/// Enum-typed fields are cast so they print by name, or as a number when the code has no
		/// name. The unit tags in parentheses are text labels only; no scaling is applied to the
		/// values.
		/// </summary>
		public override string ToString() {
			string s = "";

			s += "SignalType1 = " + (TSignalType) SignalType1 + "\n"; 
			s += "SignalType2 = " + (TSignalType) SignalType2 + "\n"; 
			s += "SignalOutput1 = " + (TSignalOutput) SignalOutput1 + "\n";
			s += "SignalOutput2 = " + (TSignalOutput) SignalOutput2 + "\n";
			s += "WarbleModFreq1 = " + WarbleModFreq1 + " (THertz)\n";
			s += "WarbleModFreq2 = " + WarbleModFreq2 + " (THertz)\n";
			s += "WarbleModSize1 = " + WarbleModSize1 + " (THertz)\n";
			s += "WarbleModSize2 = " + WarbleModSize2 + " (THertz)\n";
			s += "AUXParm1 = " + (TAUXParm) AUXParm1 + "\n";
			s += "AUXParm2 = " + (TAUXParm) AUXParm2 + "\n";
			s += "PresentType1 = " + (TPresentType) PresentType1 + "\n";
			s += "PresentType2 = " + (TPresentType) PresentType2 + "\n";
			s += "PulseModFreq1 = " + PulseModFreq1 + " (THertz10)\n";
			s += "PulseModFreq2 = " + PulseModFreq2 + " (THertz10)\n";
			s += "PulseDutyCycle1 = " + PulseDutyCycle1 + " (TPct100)\n";
			s += "PulseDutyCycle2 = " + PulseDutyCycle2 + " (TPct100)\n";
			s += "AMModSize1 = " + AMModSize1 + " (TdB10)\n";
			s += "AMModSize2 = " + AMModSize2 + " (TdB10)\n";
			s += "FMModSize1 = " + FMModSize1 + " (TdB10)\n"; 
			s += "FMModSize2 = " + FMModSize2 + " (TdB10)\n"; 
			s += "OnTime1 = " + OnTime1 + " (TTime1000)\n";
			s += "onTime2 = " + onTime2 + " (TTime1000)\n";
			s += "OffTime1 = " + OffTime1 + " (TTime1000)\n";
			s += "OffTime2 = " + OffTime2 + " (TTime1000)\n";
			s += "SiSiParm1 = " + SiSiParm1 + " (TdB10)\n";
			s += "SiSiParm2 = " + SiSiParm2 + " (TdB10)\n";
			s += "TransType1 = " + (TTransType) TransType1 + "\n";
			s += "TransType2 = " + (TTransType) TransType2 + "\n";
			s += "TransCalStand1 = " + (TTransCalStand) TransCalStand1 + "\n";
			s += "TransCalStand2 = " + (TTransCalStand) TransCalStand2 + "\n";
			s += "dBWeighting1 = " + (TdBWeighting) dBWeighting1 + "\n";
			s += "dBWeighting2 = " + (TdBWeighting) dBWeighting2 + "\n";
			s += "Condition1 = " + (THICondition) Condition1 + "\n";
			s += "Condition2 = " + (THICondition) Condition2 + "\n";
			s += "SpeechThresType = " + (TSpeechThresholdType) SpeechThresType + "\n";
			s += "LenTransDescr = " + LenTransDescr + " (?)\n";

			return s;
		}


		/// <summary>
		/// To see IEquatable interface
		/// </summary>
		public bool Equals(MeasuringConditions other) {
			// Compares the 36 fields declared here one by one and stops at the first difference.
			// This overload does not check the runtime type, so two different subclasses with
			// equal base fields compare equal here, while Equals(object) returns false for them.
			// Fields declared in subclasses are not compared.
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;

			return (SignalType1 == other.SignalType1) &&
                   (SignalType2 == other.SignalType2) &&
                   (WarbleModFreq1 == other.WarbleModFreq1) &&
                   (WarbleModFreq2 == other.WarbleModFreq2) &&
                   (WarbleModSize1 == other.WarbleModSize1) &&
                   (WarbleModSize2 == other.WarbleModSize2) &&
                   (AUXParm1 == other.AUXParm1) &&
                   (AUXParm2 == other.AUXParm2) &&
                   (SignalOutput1 == other.SignalOutput1) &&
                   (SignalOutput2 == other.SignalOutput2) &&
                   (PresentType1 == other.PresentType1) &&
                   (PresentType2 == other.PresentType2) &&
                   (PulseModFreq1 == other.PulseModFreq1) &&
                   (PulseModFreq2 == other.PulseModFreq2) &&
                   (PulseDutyCycle1 == other.PulseDutyCycle1) &&
                   (PulseDutyCycle2 == other.PulseDutyCycle2) &&
                   (AMModSize1 == other.AMModSize1) &&
                   (AMModSize2 == other.AMModSize2) &&
                   (FMModSize1 == other.FMModSize1) &&
                   (FMModSize2 == other.FMModSize2) &&
                   (OnTime1 == other.OnTime1) &&
                   (onTime2 == other.onTime2) &&
                   (OffTime1 == other.OffTime1) &&
                   (OffTime2 == other.OffTime2) &&
                   (SiSiParm1 == other.SiSiParm1) &&
                   (SiSiParm2 == other.SiSiParm2) &&
                   (TransType1 == other.TransType1) &&
                   (TransType2 == other.TransType2) &&
                   (TransCalStand1 == other.TransCalStand1) &&
                   (TransCalStand2 == other.TransCalStand2) &&
                   (dBWeighting1 == other.dBWeighting1) &&
                   (dBWeighting2 == other.dBWeighting2) &&
                   (Condition1 == other.Condition1) &&
                   (Condition2 == other.Condition2) &&
                   (SpeechThresType == other.SpeechThresType) &&
                   (LenTransDescr == other.LenTransDescr);
        }

        /// <summary>
        /// To see Object interface
        /// </summary>
        public override bool Equals(object obj) {
            // A null argument or a different runtime type returns false before the cast, so the
            // cast below cannot fail. The same instance returns true at once.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MeasuringConditions) obj);
        }

        /// <summary>
        /// To see object interface.
        /// </summary>
        public override int GetHashCode() {
            // Folds the same fields as Equals, in the same order. Each step multiplies the running
            // value by 397 and XORs in the next field's hash; with running value h and next field
            // hash k, a step yields (h * 397) ^ k. Instances that are equal under Equals therefore
            // get equal hashes. unchecked makes overflow wrap around instead of throwing in a
            // checked build. When a field is added to Equals, it must be added here too.
            unchecked {
                var hashCode = SignalType1.GetHashCode();
                hashCode = (hashCode * 397) ^ SignalType2.GetHashCode();
                hashCode = (hashCode * 397) ^ WarbleModFreq1.GetHashCode();
                hashCode = (hashCode * 397) ^ WarbleModFreq2.GetHashCode();
                hashCode = (hashCode * 397) ^ WarbleModSize1.GetHashCode();
                hashCode = (hashCode * 397) ^ WarbleModSize2.GetHashCode();
                hashCode = (hashCode * 397) ^ AUXParm1.GetHashCode();
                hashCode = (hashCode * 397) ^ AUXParm2.GetHashCode();
                hashCode = (hashCode * 397) ^ SignalOutput1.GetHashCode();
                hashCode = (hashCode * 397) ^ SignalOutput2.GetHashCode();
                hashCode = (hashCode * 397) ^ PresentType1.GetHashCode();
                hashCode = (hashCode * 397) ^ PresentType2.GetHashCode();
                hashCode = (hashCode * 397) ^ PulseModFreq1.GetHashCode();
                hashCode = (hashCode * 397) ^ PulseModFreq2.GetHashCode();
                hashCode = (hashCode * 397) ^ PulseDutyCycle1.GetHashCode();
                hashCode = (hashCode * 397) ^ PulseDutyCycle2.GetHashCode();
                hashCode = (hashCode * 397) ^ AMModSize1.GetHashCode();
                hashCode = (hashCode * 397) ^ AMModSize2.GetHashCode();
                hashCode = (hashCode * 397) ^ FMModSize1.GetHashCode();
                hashCode = (hashCode * 397) ^ FMModSize2.GetHashCode();
                hashCode = (hashCode * 397) ^ OnTime1.GetHashCode();
                hashCode = (hashCode * 397) ^ onTime2.GetHashCode();
                hashCode = (hashCode * 397) ^ OffTime1.GetHashCode();
                hashCode = (hashCode * 397) ^ OffTime2.GetHashCode();
                hashCode = (hashCode * 397) ^ SiSiParm1.GetHashCode();
                hashCode = (hashCode * 397) ^ SiSiParm2.GetHashCode();
                hashCode = (hashCode * 397) ^ TransType1.GetHashCode();
                hashCode = (hashCode * 397) ^ TransType2.GetHashCode();
                hashCode = (hashCode * 397) ^ TransCalStand1.GetHashCode();
                hashCode = (hashCode * 397) ^ TransCalStand2.GetHashCode();
                hashCode = (hashCode * 397) ^ dBWeighting1.GetHashCode();
                hashCode = (hashCode * 397) ^ dBWeighting2.GetHashCode();
                hashCode = (hashCode * 397) ^ Condition1.GetHashCode();
                hashCode = (hashCode * 397) ^ Condition2.GetHashCode();
                hashCode = (hashCode * 397) ^ SpeechThresType.GetHashCode();
                hashCode = (hashCode * 397) ^ LenTransDescr.GetHashCode();
                return hashCode;
            }
        }
    }
}
