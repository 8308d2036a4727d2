namespace ZALNERO.DPOAE.DPCommon.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.DPOAE.DPCommon.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AcceptableNoiseLevelOff {
            get {
                return ResourceManager.GetString("AcceptableNoiseLevelOff", resourceCulture);
            }
        }

        public static string AddedPointsDeletion {
            get {
                return ResourceManager.GetString("AddedPointsDeletion", resourceCulture);
            }
        }

        public static string AddTest {
            get {
                return ResourceManager.GetString("AddTest", resourceCulture);
            }
        }

        public static string AreYouSureCancel {
            get {
                return ResourceManager.GetString("AreYouSureCancel", resourceCulture);
            }
        }

        public static string AutoRun {
            get {
                return ResourceManager.GetString("AutoRun", resourceCulture);
            }
        }

        public static string ButtonAddSeries {
            get {
                return ResourceManager.GetString("ButtonAddSeries", resourceCulture);
            }
        }

        public static string CannotCreateSeriesOfValues {
            get {
                return ResourceManager.GetString("CannotCreateSeriesOfValues", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ChangeProtocolName {0} {1}.
        /// </summary>
        public static string ChangeProtocolName {
            get {
                return ResourceManager.GetString("ChangeProtocolName", resourceCulture);
            }
        }

        public static string CurrentSessionNoData {
            get {
                return ResourceManager.GetString("CurrentSessionNoData", resourceCulture);
            }
        }

        public static string DisplayProbeCheckGraph {
            get {
                return ResourceManager.GetString("DisplayProbeCheckGraph", resourceCulture);
            }
        }

        public static string DisplayResponseGraph {
            get {
                return ResourceManager.GetString("DisplayResponseGraph", resourceCulture);
            }
        }

        public static string DpCriteria {
            get {
                return ResourceManager.GetString("DpCriteria", resourceCulture);
            }
        }

        public static string DpFiles {
            get {
                return ResourceManager.GetString("DpFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DPIOSettings {0}.
        /// </summary>
        public static string DPIOSettings {
            get {
                return ResourceManager.GetString("DPIOSettings", resourceCulture);
            }
        }

        public static string DPProtocol_AddSeries_NumberOfFrequencies {
            get {
                return ResourceManager.GetString("DPProtocol_AddSeries_NumberOfFrequencies", resourceCulture);
            }
        }

        public static string DPReliability {
            get {
                return ResourceManager.GetString("DPReliability", resourceCulture);
            }
        }

        public static string DPSettingAddSeries {
            get {
                return ResourceManager.GetString("DPSettingAddSeries", resourceCulture);
            }
        }

        public static string DPSettingsCreate {
            get {
                return ResourceManager.GetString("DPSettingsCreate", resourceCulture);
            }
        }

        public static string DpToleranceTableHeader {
            get {
                return ResourceManager.GetString("DpToleranceTableHeader", resourceCulture);
            }
        }

        public static string EmptyText {
            get {
                return ResourceManager.GetString("EmptyText", resourceCulture);
            }
        }

        public static string EquipmentIntensityWarningChangeProtocolSettings {
            get {
                return ResourceManager.GetString("EquipmentIntensityWarningChangeProtocolSettings", resourceCulture);
            }
        }

        public static string ErrorImportingFile {
            get {
                return ResourceManager.GetString("ErrorImportingFile", resourceCulture);
            }
        }

        public static string ErrorSavingFile {
            get {
                return ResourceManager.GetString("ErrorSavingFile", resourceCulture);
            }
        }

        public static string ErrorSavingSession {
            get {
                return ResourceManager.GetString("ErrorSavingSession", resourceCulture);
            }
        }

        public static string F2LowerCase {
            get {
                return ResourceManager.GetString("F2LowerCase", resourceCulture);
            }
        }

        public static string FrequencyF2 {
            get {
                return ResourceManager.GetString("FrequencyF2", resourceCulture);
            }
        }

        public static string IlligalDPIOSettings {
            get {
                return ResourceManager.GetString("IlligalDPIOSettings", resourceCulture);
            }
        }

        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }

        public static string LabelEndingLevel {
            get {
                return ResourceManager.GetString("LabelEndingLevel", resourceCulture);
            }
        }

        public static string LabelStartFrequency {
            get {
                return ResourceManager.GetString("LabelStartFrequency", resourceCulture);
            }
        }

        public static string LabelStartingLevel {
            get {
                return ResourceManager.GetString("LabelStartingLevel", resourceCulture);
            }
        }

        public static string LabelStopFrequency {
            get {
                return ResourceManager.GetString("LabelStopFrequency", resourceCulture);
            }
        }

        public static string LevelL1 {
            get {
                return ResourceManager.GetString("LevelL1", resourceCulture);
            }
        }

        public static string LevelTolerance {
            get {
                return ResourceManager.GetString("LevelTolerance", resourceCulture);
            }
        }

        public static string MaximalsExceededIO {
            get {
                return ResourceManager.GetString("MaximalsExceededIO", resourceCulture);
            }
        }

        public static string MeasureAtAmbientPressure {
            get {
                return ResourceManager.GetString("MeasureAtAmbientPressure", resourceCulture);
            }
        }

        public static string MinimumDpLevelTableHeader {
            get {
                return ResourceManager.GetString("MinimumDpLevelTableHeader", resourceCulture);
            }
        }

        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }

        public static string MissingLicense {
            get {
                return ResourceManager.GetString("MissingLicense", resourceCulture);
            }
        }

        public static string NameExists {
            get {
                return ResourceManager.GetString("NameExists", resourceCulture);
            }
        }

        public static string NoLicense {
            get {
                return ResourceManager.GetString("NoLicense", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NoLicenseToProtocol {0}.
        /// </summary>
        public static string NoLicenseToProtocol {
            get {
                return ResourceManager.GetString("NoLicenseToProtocol", resourceCulture);
            }
        }

        public static string NoProbeConnected {
            get {
                return ResourceManager.GetString("NoProbeConnected", resourceCulture);
            }
        }

        public static string NotAValidNumber {
            get {
                return ResourceManager.GetString("NotAValidNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NotInValidRange {0} {1}.
        /// </summary>
        public static string NotInValidRange {
            get {
                return ResourceManager.GetString("NotInValidRange", resourceCulture);
            }
        }

        public static string NumberOfLevels {
            get {
                return ResourceManager.GetString("NumberOfLevels", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Peak {0}.
        /// </summary>
        public static string Peak {
            get {
                return ResourceManager.GetString("Peak", resourceCulture);
            }
        }

        public static string ProbeBlocking {
            get {
                return ResourceManager.GetString("ProbeBlocking", resourceCulture);
            }
        }

        public static string ProbeDisconnectedDuringTest {
            get {
                return ResourceManager.GetString("ProbeDisconnectedDuringTest", resourceCulture);
            }
        }

        public static string ProbeInEar {
            get {
                return ResourceManager.GetString("ProbeInEar", resourceCulture);
            }
        }

        public static string ProbeLeaking {
            get {
                return ResourceManager.GetString("ProbeLeaking", resourceCulture);
            }
        }

        public static string ProbeNoProbe {
            get {
                return ResourceManager.GetString("ProbeNoProbe", resourceCulture);
            }
        }

        public static string ProbeOpen {
            get {
                return ResourceManager.GetString("ProbeOpen", resourceCulture);
            }
        }

        public static string ProbeStatus_String_NotCalibrated {
            get {
                return ResourceManager.GetString("ProbeStatus_String_NotCalibrated", resourceCulture);
            }
        }

        public static string ProbeUncalibrated {
            get {
                return ResourceManager.GetString("ProbeUncalibrated", resourceCulture);
            }
        }

        public static string ProtocolIsFactory {
            get {
                return ResourceManager.GetString("ProtocolIsFactory", resourceCulture);
            }
        }

        public static string RatioF2F1 {
            get {
                return ResourceManager.GetString("RatioF2F1", resourceCulture);
            }
        }

        public static string ReadOnlyFile {
            get {
                return ResourceManager.GetString("ReadOnlyFile", resourceCulture);
            }
        }

        public static string RelationL1L2 {
            get {
                return ResourceManager.GetString("RelationL1L2", resourceCulture);
            }
        }

        public static string ReliabilityFast {
            get {
                return ResourceManager.GetString("ReliabilityFast", resourceCulture);
            }
        }

        public static string ReliabilityReliable {
            get {
                return ResourceManager.GetString("ReliabilityReliable", resourceCulture);
            }
        }

        public static string RequiredForPassTableHeader {
            get {
                return ResourceManager.GetString("RequiredForPassTableHeader", resourceCulture);
            }
        }

        public static string ResidualNoiseTableHeader {
            get {
                return ResourceManager.GetString("ResidualNoiseTableHeader", resourceCulture);
            }
        }

        public static string RunDescending {
            get {
                return ResourceManager.GetString("RunDescending", resourceCulture);
            }
        }

        public static string SaveAllDataMessage {
            get {
                return ResourceManager.GetString("SaveAllDataMessage", resourceCulture);
            }
        }

        public static string SaveBeforeSimulation {
            get {
                return ResourceManager.GetString("SaveBeforeSimulation", resourceCulture);
            }
        }

        public static string Saving {
            get {
                return ResourceManager.GetString("Saving", resourceCulture);
            }
        }

        public static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }

        public static string SnrTableHeader {
            get {
                return ResourceManager.GetString("SnrTableHeader", resourceCulture);
            }
        }

        public static string Stability2dB {
            get {
                return ResourceManager.GetString("Stability2dB", resourceCulture);
            }
        }

        public static string Stability4dB {
            get {
                return ResourceManager.GetString("Stability4dB", resourceCulture);
            }
        }

        public static string StabilityOff {
            get {
                return ResourceManager.GetString("StabilityOff", resourceCulture);
            }
        }

        public static string String_Copy {
            get {
                return ResourceManager.GetString("String_Copy", resourceCulture);
            }
        }

        public static string String_CopyProtocol {
            get {
                return ResourceManager.GetString("String_CopyProtocol", resourceCulture);
            }
        }

        public static string String_DiscardUnsavedSettings {
            get {
                return ResourceManager.GetString("String_DiscardUnsavedSettings", resourceCulture);
            }
        }

        public static string String_DPSettings_IncludeDPCriteria {
            get {
                return ResourceManager.GetString("String_DPSettings_IncludeDPCriteria", resourceCulture);
            }
        }

        public static string String_DPSettings_IncludeResidualnoise {
            get {
                return ResourceManager.GetString("String_DPSettings_IncludeResidualnoise", resourceCulture);
            }
        }

        public static string String_DPSettings_MaxPointTime {
            get {
                return ResourceManager.GetString("String_DPSettings_MaxPointTime", resourceCulture);
            }
        }

        public static string String_DPSettings_MaxTestTime {
            get {
                return ResourceManager.GetString("String_DPSettings_MaxTestTime", resourceCulture);
            }
        }

        public static string String_DPSettings_MinNoOfPointsForPass {
            get {
                return ResourceManager.GetString("String_DPSettings_MinNoOfPointsForPass", resourceCulture);
            }
        }

        public static string String_DPSettings_OverrideInEar {
            get {
                return ResourceManager.GetString("String_DPSettings_OverrideInEar", resourceCulture);
            }
        }

        public static string String_DPSettings_RunInLoops {
            get {
                return ResourceManager.GetString("String_DPSettings_RunInLoops", resourceCulture);
            }
        }

        public static string String_EnterName {
            get {
                return ResourceManager.GetString("String_EnterName", resourceCulture);
            }
        }

        public static string String_ErrorTransferingNormdataToPrint {
            get {
                return ResourceManager.GetString("String_ErrorTransferingNormdataToPrint", resourceCulture);
            }
        }

        public static string String_FactoryProtocolName {
            get {
                return ResourceManager.GetString("String_FactoryProtocolName", resourceCulture);
            }
        }

        public static string String_FileIsReadOnly {
            get {
                return ResourceManager.GetString("String_FileIsReadOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_ImportreadOnly {0}.
        /// </summary>
        public static string String_ImportreadOnly {
            get {
                return ResourceManager.GetString("String_ImportreadOnly", resourceCulture);
            }
        }

        public static string String_Logarithmic {
            get {
                return ResourceManager.GetString("String_Logarithmic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_MaximalsEceeded {0}.
        /// </summary>
        public static string String_MaximalsEceeded {
            get {
                return ResourceManager.GetString("String_MaximalsEceeded", resourceCulture);
            }
        }

        public static string String_ProbeStatus_LevelAdjust {
            get {
                return ResourceManager.GetString("String_ProbeStatus_LevelAdjust", resourceCulture);
            }
        }

        public static string String_TransducerConfigError {
            get {
                return ResourceManager.GetString("String_TransducerConfigError", resourceCulture);
            }
        }

        public static string String_UnableToReadPDF {
            get {
                return ResourceManager.GetString("String_UnableToReadPDF", resourceCulture);
            }
        }

        public static string TestsContainingDataMessage {
            get {
                return ResourceManager.GetString("TestsContainingDataMessage", resourceCulture);
            }
        }

        public static string TextBoxInvalidRangeInput {
            get {
                return ResourceManager.GetString("TextBoxInvalidRangeInput", resourceCulture);
            }
        }

        public static string TheScreenerIsNotLicensed {
            get {
                return ResourceManager.GetString("TheScreenerIsNotLicensed", resourceCulture);
            }
        }

        public static string ToolTip_ToleranceLevels {
            get {
                return ResourceManager.GetString("ToolTip_ToleranceLevels", resourceCulture);
            }
        }

        public static string TooNoisy {
            get {
                return ResourceManager.GetString("TooNoisy", resourceCulture);
            }
        }

        public static string UnableToSaveDataInSimulationMode {
            get {
                return ResourceManager.GetString("UnableToSaveDataInSimulationMode", resourceCulture);
            }
        }

        public static string Unconfigured {
            get {
                return ResourceManager.GetString("Unconfigured", resourceCulture);
            }
        }

        public static string UnconfiguredTest {
            get {
                return ResourceManager.GetString("UnconfiguredTest", resourceCulture);
            }
        }

        public static string UnconfiguredTests {
            get {
                return ResourceManager.GetString("UnconfiguredTests", resourceCulture);
            }
        }

        public static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }

        public static string UseMicrophoneCompensation {
            get {
                return ResourceManager.GetString("UseMicrophoneCompensation", resourceCulture);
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
