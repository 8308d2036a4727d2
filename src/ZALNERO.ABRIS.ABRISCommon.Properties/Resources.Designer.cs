namespace ZALNERO.ABRIS.ABRISCommon.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("IA.ABRIS.ABRISCommon.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ABRISElectrodes {
            get {
                return ResourceManager.GetString("ABRISElectrodes", resourceCulture);
            }
        }

        public static string ABRISFactorySettings {
            get {
                return ResourceManager.GetString("ABRISFactorySettings", resourceCulture);
            }
        }
        public static string AutoStartBeraPhoneOnly {
            get {
                return ResourceManager.GetString("AutoStartBeraPhoneOnly", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Baby_head_front_70x90 {
            get {
                object obj = ResourceManager.GetObject("Baby_head_front_70x90", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Baby_head_side_70x90 {
            get {
                object obj = ResourceManager.GetObject("Baby_head_side_70x90", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap BERAphone_left {
            get {
                object obj = ResourceManager.GetObject("BERAphone_left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap BERAphone_right {
            get {
                object obj = ResourceManager.GetObject("BERAphone_right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string CheckBoxShowRejectionLevelButtons {
            get {
                return ResourceManager.GetString("CheckBoxShowRejectionLevelButtons", resourceCulture);
            }
        }

        public static string Curve {
            get {
                return ResourceManager.GetString("Curve", resourceCulture);
            }
        }
        public static string ErrorInfo_ElectrodeFallOff {
            get {
                return ResourceManager.GetString("ErrorInfo_ElectrodeFallOff", resourceCulture);
            }
        }
        public static string GroupBoxHeaderTestConditions {
            get {
                return ResourceManager.GetString("GroupBoxHeaderTestConditions", resourceCulture);
            }
        }

        public static string High {
            get {
                return ResourceManager.GetString("High", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap IOWLeft {
            get {
                object obj = ResourceManager.GetObject("IOWLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap IOWRight {
            get {
                object obj = ResourceManager.GetObject("IOWRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap IP30_Left {
            get {
                object obj = ResourceManager.GetObject("IP30_Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap IP30_Right {
            get {
                object obj = ResourceManager.GetObject("IP30_Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap IP30Cup_Left {
            get {
                object obj = ResourceManager.GetObject("IP30Cup_Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap IP30Cup_Right {
            get {
                object obj = ResourceManager.GetObject("IP30Cup_Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string LabelPatientNoise {
            get {
                return ResourceManager.GetString("LabelPatientNoise", resourceCulture);
            }
        }
        public static string LabelResidualNoiseLimit {
            get {
                return ResourceManager.GetString("LabelResidualNoiseLimit", resourceCulture);
            }
        }
        public static string LabelTimeLimit {
            get {
                return ResourceManager.GetString("LabelTimeLimit", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap LeftInsert {
            get {
                object obj = ResourceManager.GetObject("LeftInsert", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }
        public static string MastoidMontage {
            get {
                return ResourceManager.GetString("MastoidMontage", resourceCulture);
            }
        }
        public static string MonauralTestingParantheses {
            get {
                return ResourceManager.GetString("MonauralTestingParantheses", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap MuffinLeft {
            get {
                object obj = ResourceManager.GetObject("MuffinLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap MuffinRight {
            get {
                object obj = ResourceManager.GetObject("MuffinRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string NapeMontage {
            get {
                return ResourceManager.GetString("NapeMontage", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap PCBaby1 {
            get {
                object obj = ResourceManager.GetObject("PCBaby1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static string ResidualNoiseNanoVolt {
            get {
                return ResourceManager.GetString("ResidualNoiseNanoVolt", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap RightInsert {
            get {
                object obj = ResourceManager.GetObject("RightInsert", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap rtransducer3 {
            get {
                object obj = ResourceManager.GetObject("rtransducer3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string SelectTransducerDialogHeader {
            get {
                return ResourceManager.GetString("SelectTransducerDialogHeader", resourceCulture);
            }
        }

        public static string SelectWhichTransducerToUse {
            get {
                return ResourceManager.GetString("SelectWhichTransducerToUse", resourceCulture);
            }
        }
        public static string ShowEegAsColon {
            get {
                return ResourceManager.GetString("ShowEegAsColon", resourceCulture);
            }
        }
        public static string ShowOutputResultAsColon {
            get {
                return ResourceManager.GetString("ShowOutputResultAsColon", resourceCulture);
            }
        }
        public static string SimultaneousBinauralTestingParantheses {
            get {
                return ResourceManager.GetString("SimultaneousBinauralTestingParantheses", resourceCulture);
            }
        }
        public static string StopTestingAtNanoVolt {
            get {
                return ResourceManager.GetString("StopTestingAtNanoVolt", resourceCulture);
            }
        }
        public static string Str_dBnHL {
            get {
                return ResourceManager.GetString("Str_dBnHL", resourceCulture);
            }
        }
        public static string Str_High {
            get {
                return ResourceManager.GetString("Str_High", resourceCulture);
            }
        }
        public static string Str_Left {
            get {
                return ResourceManager.GetString("Str_Left", resourceCulture);
            }
        }
        public static string Str_Low {
            get {
                return ResourceManager.GetString("Str_Low", resourceCulture);
            }
        }
        public static string Str_nV {
            get {
                return ResourceManager.GetString("Str_nV", resourceCulture);
            }
        }
        public static string Str_Ohm {
            get {
                return ResourceManager.GetString("Str_Ohm", resourceCulture);
            }
        }
        public static string Str_Right {
            get {
                return ResourceManager.GetString("Str_Right", resourceCulture);
            }
        }
        public static string Str_SaveException {
            get {
                return ResourceManager.GetString("Str_SaveException", resourceCulture);
            }
        }
        public static string Str_Sec {
            get {
                return ResourceManager.GetString("Str_Sec", resourceCulture);
            }
        }
        public static string Str_UnableToSaveSettings {
            get {
                return ResourceManager.GetString("Str_UnableToSaveSettings", resourceCulture);
            }
        }
        public static string String_µV {
            get {
                return ResourceManager.GetString("String_µV", resourceCulture);
            }
        }
        public static string String_ABRIS {
            get {
                return ResourceManager.GetString("String_ABRIS", resourceCulture);
            }
        }
        public static string String_ABRISCalibrationMissing {
            get {
                return ResourceManager.GetString("String_ABRISCalibrationMissing", resourceCulture);
            }
        }
        public static string String_ABRISreport {
            get {
                return ResourceManager.GetString("String_ABRISreport", resourceCulture);
            }
        }
        public static string String_ABRISresult {
            get {
                return ResourceManager.GetString("String_ABRISresult", resourceCulture);
            }
        }
        public static string String_B71 {
            get {
                return ResourceManager.GetString("String_B71", resourceCulture);
            }
        }
        public static string String_BarView {
            get {
                return ResourceManager.GetString("String_BarView", resourceCulture);
            }
        }
        public static string String_BERAPhone {
            get {
                return ResourceManager.GetString("String_BERAPhone", resourceCulture);
            }
        }
        public static string String_ButtonStartTooltip {
            get {
                return ResourceManager.GetString("String_ButtonStartTooltip", resourceCulture);
            }
        }
        public static string String_CancelUnsavedSettings {
            get {
                return ResourceManager.GetString("String_CancelUnsavedSettings", resourceCulture);
            }
        }
        public static string String_ChangeProtocolname1 {
            get {
                return ResourceManager.GetString("String_ChangeProtocolname1", resourceCulture);
            }
        }
        public static string String_ChangeProtocolname2 {
            get {
                return ResourceManager.GetString("String_ChangeProtocolname2", resourceCulture);
            }
        }
        public static string String_CheckDiscardChange {
            get {
                return ResourceManager.GetString("String_CheckDiscardChange", resourceCulture);
            }
        }
        public static string String_CheckPatientState {
            get {
                return ResourceManager.GetString("String_CheckPatientState", resourceCulture);
            }
        }
        public static string String_Chirp {
            get {
                return ResourceManager.GetString("String_Chirp", resourceCulture);
            }
        }
        public static string String_Click {
            get {
                return ResourceManager.GetString("String_Click", resourceCulture);
            }
        }
        public static string String_ConnectionLost {
            get {
                return ResourceManager.GetString("String_ConnectionLost", resourceCulture);
            }
        }
        public static string String_ConnectPreAmp {
            get {
                return ResourceManager.GetString("String_ConnectPreAmp", resourceCulture);
            }
        }
        public static string String_ConnectTransducer {
            get {
                return ResourceManager.GetString("String_ConnectTransducer", resourceCulture);
            }
        }
        public static string String_Copy {
            get {
                return ResourceManager.GetString("String_Copy", resourceCulture);
            }
        }
        public static string String_CopyError {
            get {
                return ResourceManager.GetString("String_CopyError", resourceCulture);
            }
        }
        public static string String_CreateCopy {
            get {
                return ResourceManager.GetString("String_CreateCopy", resourceCulture);
            }
        }
        public static string String_DBnHL {
            get {
                return ResourceManager.GetString("String_DBnHL", resourceCulture);
            }
        }
        public static string String_EarChangeTooltip {
            get {
                return ResourceManager.GetString("String_EarChangeTooltip", resourceCulture);
            }
        }
        public static string String_EarCup {
            get {
                return ResourceManager.GetString("String_EarCup", resourceCulture);
            }
        }
        public static string String_EarCups {
            get {
                return ResourceManager.GetString("String_EarCups", resourceCulture);
            }
        }
        public static string String_EEG {
            get {
                return ResourceManager.GetString("String_EEG", resourceCulture);
            }
        }
        public static string String_EEGTooHigh {
            get {
                return ResourceManager.GetString("String_EEGTooHigh", resourceCulture);
            }
        }
        public static string String_EEGTooLow {
            get {
                return ResourceManager.GetString("String_EEGTooLow", resourceCulture);
            }
        }
        public static string String_ElectrodeImpedances {
            get {
                return ResourceManager.GetString("String_ElectrodeImpedances", resourceCulture);
            }
        }
        public static string String_FileNotFound {
            get {
                return ResourceManager.GetString("String_FileNotFound", resourceCulture);
            }
        }
        public static string String_GraphView {
            get {
                return ResourceManager.GetString("String_GraphView", resourceCulture);
            }
        }
        public static string String_Headset {
            get {
                return ResourceManager.GetString("String_Headset", resourceCulture);
            }
        }
        public static string String_Headsets {
            get {
                return ResourceManager.GetString("String_Headsets", resourceCulture);
            }
        }
        public static string string_hi {
            get {
                return ResourceManager.GetString("string_hi", resourceCulture);
            }
        }
        public static string String_High {
            get {
                return ResourceManager.GetString("String_High", resourceCulture);
            }
        }
        public static string String_HILOChirp {
            get {
                return ResourceManager.GetString("String_HILOChirp", resourceCulture);
            }
        }
        public static string String_Impedances {
            get {
                return ResourceManager.GetString("String_Impedances", resourceCulture);
            }
        }
        public static string String_ImpedancesSemicolon {
            get {
                return ResourceManager.GetString("String_ImpedancesSemicolon", resourceCulture);
            }
        }
        public static string String_importerror {
            get {
                return ResourceManager.GetString("String_importerror", resourceCulture);
            }
        }
        public static string String_ImportReadOnly {
            get {
                return ResourceManager.GetString("String_ImportReadOnly", resourceCulture);
            }
        }
        public static string String_INCOMPLETE {
            get {
                return ResourceManager.GetString("String_INCOMPLETE", resourceCulture);
            }
        }
        public static string String_Insert {
            get {
                return ResourceManager.GetString("String_Insert", resourceCulture);
            }
        }
        public static string String_Inserts {
            get {
                return ResourceManager.GetString("String_Inserts", resourceCulture);
            }
        }
        public static string String_Invalid {
            get {
                return ResourceManager.GetString("String_Invalid", resourceCulture);
            }
        }
        public static string String_ItemsToDisplay {
            get {
                return ResourceManager.GetString("String_ItemsToDisplay", resourceCulture);
            }
        }
        public static string String_kHz {
            get {
                return ResourceManager.GetString("String_kHz", resourceCulture);
            }
        }
        public static string String_Left {
            get {
                return ResourceManager.GetString("String_Left", resourceCulture);
            }
        }
        public static string string_lo {
            get {
                return ResourceManager.GetString("string_lo", resourceCulture);
            }
        }
        public static string String_Low {
            get {
                return ResourceManager.GetString("String_Low", resourceCulture);
            }
        }
        public static string String_MainsNoiseWarning {
            get {
                return ResourceManager.GetString("String_MainsNoiseWarning", resourceCulture);
            }
        }
        public static string String_min {
            get {
                return ResourceManager.GetString("String_min", resourceCulture);
            }
        }
        public static string String_Minus {
            get {
                return ResourceManager.GetString("String_Minus", resourceCulture);
            }
        }
        public static string String_MissingLicense {
            get {
                return ResourceManager.GetString("String_MissingLicense", resourceCulture);
            }
        }
        public static string String_mVolt {
            get {
                return ResourceManager.GetString("String_mVolt", resourceCulture);
            }
        }
        public static string String_NameMissing {
            get {
                return ResourceManager.GetString("String_NameMissing", resourceCulture);
            }
        }
        public static string String_NBChirp {
            get {
                return ResourceManager.GetString("String_NBChirp", resourceCulture);
            }
        }
        public static string String_NoStimuliLicenses {
            get {
                return ResourceManager.GetString("String_NoStimuliLicenses", resourceCulture);
            }
        }
        public static string String_nV {
            get {
                return ResourceManager.GetString("String_nV", resourceCulture);
            }
        }
        public static string String_Off {
            get {
                return ResourceManager.GetString("String_Off", resourceCulture);
            }
        }
        public static string String_OverwriteFile {
            get {
                return ResourceManager.GetString("String_OverwriteFile", resourceCulture);
            }
        }
        public static string String_PASS {
            get {
                return ResourceManager.GetString("String_PASS", resourceCulture);
            }
        }
        public static string String_PassReferDisclaimer {
            get {
                return ResourceManager.GetString("String_PassReferDisclaimer", resourceCulture);
            }
        }
        public static string String_PlusMinus {
            get {
                return ResourceManager.GetString("String_PlusMinus", resourceCulture);
            }
        }
        public static string String_PlusMinusmVolt {
            get {
                return ResourceManager.GetString("String_PlusMinusmVolt", resourceCulture);
            }
        }
        public static string String_PrintSessionTooltip {
            get {
                return ResourceManager.GetString("String_PrintSessionTooltip", resourceCulture);
            }
        }
        public static string String_Probe {
            get {
                return ResourceManager.GetString("String_Probe", resourceCulture);
            }
        }
        public static string String_ProbeNotCalibrated {
            get {
                return ResourceManager.GetString("String_ProbeNotCalibrated", resourceCulture);
            }
        }
        public static string String_ProtocolExist {
            get {
                return ResourceManager.GetString("String_ProtocolExist", resourceCulture);
            }
        }
        public static string String_ReduceRejection {
            get {
                return ResourceManager.GetString("String_ReduceRejection", resourceCulture);
            }
        }
        public static string String_REFER {
            get {
                return ResourceManager.GetString("String_REFER", resourceCulture);
            }
        }
        public static string String_RegistratedMark {
            get {
                return ResourceManager.GetString("String_RegistratedMark", resourceCulture);
            }
        }
        public static string String_ResetGuidance {
            get {
                return ResourceManager.GetString("String_ResetGuidance", resourceCulture);
            }
        }
        public static string String_ResidualNoise {
            get {
                return ResourceManager.GetString("String_ResidualNoise", resourceCulture);
            }
        }
        public static string String_ResidualNoiseSemicColon {
            get {
                return ResourceManager.GetString("String_ResidualNoiseSemicColon", resourceCulture);
            }
        }
        public static string String_Response {
            get {
                return ResourceManager.GetString("String_Response", resourceCulture);
            }
        }
        public static string String_Right {
            get {
                return ResourceManager.GetString("String_Right", resourceCulture);
            }
        }
        public static string String_Rotate {
            get {
                return ResourceManager.GetString("String_Rotate", resourceCulture);
            }
        }
        public static string String_SaveBeforeProtocol {
            get {
                return ResourceManager.GetString("String_SaveBeforeProtocol", resourceCulture);
            }
        }
        public static string String_SaveReadOnly {
            get {
                return ResourceManager.GetString("String_SaveReadOnly", resourceCulture);
            }
        }
        public static string String_SaveSession {
            get {
                return ResourceManager.GetString("String_SaveSession", resourceCulture);
            }
        }
        public static string String_SaveSessionTooltip {
            get {
                return ResourceManager.GetString("String_SaveSessionTooltip", resourceCulture);
            }
        }
        public static string String_SelectEar {
            get {
                return ResourceManager.GetString("String_SelectEar", resourceCulture);
            }
        }
        public static string String_SelectResults {
            get {
                return ResourceManager.GetString("String_SelectResults", resourceCulture);
            }
        }
        public static string String_SelectView {
            get {
                return ResourceManager.GetString("String_SelectView", resourceCulture);
            }
        }
        public static string String_SimulationMissing {
            get {
                return ResourceManager.GetString("String_SimulationMissing", resourceCulture);
            }
        }
        public static string String_StimIntensity {
            get {
                return ResourceManager.GetString("String_StimIntensity", resourceCulture);
            }
        }
        public static string String_StimIntensitySemicolon {
            get {
                return ResourceManager.GetString("String_StimIntensitySemicolon", resourceCulture);
            }
        }
        public static string String_StimType {
            get {
                return ResourceManager.GetString("String_StimType", resourceCulture);
            }
        }
        public static string String_StimTypeSemicolon {
            get {
                return ResourceManager.GetString("String_StimTypeSemicolon", resourceCulture);
            }
        }
        public static string String_TestSummary {
            get {
                return ResourceManager.GetString("String_TestSummary", resourceCulture);
            }
        }
        public static string String_TestTime {
            get {
                return ResourceManager.GetString("String_TestTime", resourceCulture);
            }
        }
        public static string String_TestTimeSemicolon {
            get {
                return ResourceManager.GetString("String_TestTimeSemicolon", resourceCulture);
            }
        }
        public static string String_Timeout {
            get {
                return ResourceManager.GetString("String_Timeout", resourceCulture);
            }
        }
        public static string String_ToggleBorder {
            get {
                return ResourceManager.GetString("String_ToggleBorder", resourceCulture);
            }
        }
        public static string String_Transducer {
            get {
                return ResourceManager.GetString("String_Transducer", resourceCulture);
            }
        }
        public static string String_TransducerSemicolon {
            get {
                return ResourceManager.GetString("String_TransducerSemicolon", resourceCulture);
            }
        }
        public static string String_UnableToReadPDF {
            get {
                return ResourceManager.GetString("String_UnableToReadPDF", resourceCulture);
            }
        }
        public static string String_UnlockFailed {
            get {
                return ResourceManager.GetString("String_UnlockFailed", resourceCulture);
            }
        }
        public static string StringButtonStart {
            get {
                return ResourceManager.GetString("StringButtonStart", resourceCulture);
            }
        }
        public static string StringButtonStop {
            get {
                return ResourceManager.GetString("StringButtonStop", resourceCulture);
            }
        }
        public static string StringCannotEnterShowHideProtocol {
            get {
                return ResourceManager.GetString("StringCannotEnterShowHideProtocol", resourceCulture);
            }
        }
        public static string StringCurrentSession {
            get {
                return ResourceManager.GetString("StringCurrentSession", resourceCulture);
            }
        }
        public static string StringErrorExporting {
            get {
                return ResourceManager.GetString("StringErrorExporting", resourceCulture);
            }
        }
        public static string StringImpedanceNotOK {
            get {
                return ResourceManager.GetString("StringImpedanceNotOK", resourceCulture);
            }
        }
        public static string StringLoadSessionError {
            get {
                return ResourceManager.GetString("StringLoadSessionError", resourceCulture);
            }
        }
        public static string StringNoProbe {
            get {
                return ResourceManager.GetString("StringNoProbe", resourceCulture);
            }
        }
        public static string StringOverWriteData {
            get {
                return ResourceManager.GetString("StringOverWriteData", resourceCulture);
            }
        }
        public static string StringPause {
            get {
                return ResourceManager.GetString("StringPause", resourceCulture);
            }
        }
        public static string StringProbeBlocked {
            get {
                return ResourceManager.GetString("StringProbeBlocked", resourceCulture);
            }
        }
        public static string StringProbeEarwax {
            get {
                return ResourceManager.GetString("StringProbeEarwax", resourceCulture);
            }
        }
        public static string StringProbeError {
            get {
                return ResourceManager.GetString("StringProbeError", resourceCulture);
            }
        }
        public static string StringProbeInEar {
            get {
                return ResourceManager.GetString("StringProbeInEar", resourceCulture);
            }
        }
        public static string StringProbeLeaking {
            get {
                return ResourceManager.GetString("StringProbeLeaking", resourceCulture);
            }
        }
        public static string StringProbeOutOfEar {
            get {
                return ResourceManager.GetString("StringProbeOutOfEar", resourceCulture);
            }
        }
        public static string StringRestartLanguage {
            get {
                return ResourceManager.GetString("StringRestartLanguage", resourceCulture);
            }
        }
        public static string StringResume {
            get {
                return ResourceManager.GetString("StringResume", resourceCulture);
            }
        }
        public static string StringSaveBeforeSimulation {
            get {
                return ResourceManager.GetString("StringSaveBeforeSimulation", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap TDH39_left {
            get {
                object obj = ResourceManager.GetObject("TDH39_left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap TDH39_right {
            get {
                object obj = ResourceManager.GetObject("TDH39_right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap tdh39Left {
            get {
                object obj = ResourceManager.GetObject("tdh39Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap tdh39Right {
            get {
                object obj = ResourceManager.GetObject("tdh39Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Unknown {
            get {
                object obj = ResourceManager.GetObject("Unknown", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap UserGuide1 {
            get {
                object obj = ResourceManager.GetObject("UserGuide1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap UserGuide2 {
            get {
                object obj = ResourceManager.GetObject("UserGuide2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap UserGuide3 {
            get {
                object obj = ResourceManager.GetObject("UserGuide3", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap UserGuide4 {
            get {
                object obj = ResourceManager.GetObject("UserGuide4", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static string UserGuideText1 {
            get {
                return ResourceManager.GetString("UserGuideText1", resourceCulture);
            }
        }
        public static string UserGuideText2 {
            get {
                return ResourceManager.GetString("UserGuideText2", resourceCulture);
            }
        }
        public static string UserGuideText3 {
            get {
                return ResourceManager.GetString("UserGuideText3", resourceCulture);
            }
        }
        public static string UserGuideText4 {
            get {
                return ResourceManager.GetString("UserGuideText4", resourceCulture);
            }
        }
    }
}
