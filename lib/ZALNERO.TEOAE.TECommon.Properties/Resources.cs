/*
 * Gives typed, static access to the strings and bitmaps stored in this assembly's embedded
 * resources. Each text or image property passes a key spelled exactly like its own name, together
 * with the shared culture field, to one ResourceManager. The ResourceManager property creates that
 * manager the first time it is read and keeps it from then on. String properties return
 * GetString's result directly; bitmap properties fetch through GetObject and cast the result.
 * Setting Culture changes the language of every later lookup, while text already read stays as it
 * was, and all state lives in the two static fields rather than in instances.
 */
namespace ZALNERO.TEOAE.TECommon.Properties
{
    /// <summary>
    /// The texts and images of the TE module, read from
    /// ZALNERO.TEOAE.TECommon.Properties.Resources.resources.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Cached manager, null until ResourceManager is first read. Every lookup in this class
        /// shares this one instance, so the resource sets it has loaded are reused instead of being
        /// reopened on each property read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture used by every lookup in this class; it starts as null. Because it is a static
        /// field, a value set from any thread or window applies to all of them at once, not per
        /// thread the way CurrentUICulture does.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal, so code outside this assembly cannot create instances. Every member is static,
        /// so an instance would hold nothing anyway.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// The resource manager of these resources.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager
        {
            // Built lazily: the first caller pays the cost of creating the manager, and later
            // callers get the cached one.
            get
            {
                // ReferenceEquals checks for plain null without any overloaded equality, so the
                // manager is created only while the field is still empty.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resources exactly: namespace plus
                    // class name, with no culture or extension. For other cultures the manager
                    // also looks for satellite assemblies next to this one. A wrong base name does
                    // not fail here; it fails with MissingManifestResourceException when the first
                    // string or image is looked up.
                    resourceMan = new global::System.Resources.ResourceManager("ZALNERO.TEOAE.TECommon.Properties.Resources", typeof(Resources).Assembly);
                }

                // The same instance serves every property below. Outside code can also use it
                // directly, for example to call GetResourceSet or to look up keys that have no
                // property here.
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the resources are looked up for; null is the current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            // Returns the stored field, so null, the default, shows that no culture has been
            // forced.
            get { return resourceCulture; }
            // No check and no reload happen here: the next property read passes the new culture to
            // the manager. The manager then searches that culture, its parent cultures, and
            // finally the neutral resources.
            set { resourceCulture = value; }
        }

        public static string AreYouSureCancel
        {
            // GetString returns null instead of throwing when no culture along the fallback chain
            // has the key, so callers can get null if the resources lack this entry. If the value
            // stored under the key is not a string, it throws InvalidOperationException.
            get { return ResourceManager.GetString("AreYouSureCancel", resourceCulture); }
        }

        public static string BandSummaryHeader
        {
            get { return ResourceManager.GetString("BandSummaryHeader", resourceCulture); }
        }

        public static string CFHz
        {
            // The property name and the key string are identical, as for every entry here.
            // Changing the string alone still compiles, but the property then returns null.
            get { return ResourceManager.GetString("CFHz", resourceCulture); }
        }

        public static string CheckBoxAcceptableNoiseLevelOff
        {
            get { return ResourceManager.GetString("CheckBoxAcceptableNoiseLevelOff", resourceCulture); }
        }

        public static string CheckBoxHandHeldCompatibleProtocol
        {
            get { return ResourceManager.GetString("CheckBoxHandHeldCompatibleProtocol", resourceCulture); }
        }

        public static string CheckBoxIncludeResidualNoiseAsStopCriteria
        {
            get { return ResourceManager.GetString("CheckBoxIncludeResidualNoiseAsStopCriteria", resourceCulture); }
        }

        public static string CheckBoxIncludeTeCriteriaAsStopCriteria
        {
            get { return ResourceManager.GetString("CheckBoxIncludeTeCriteriaAsStopCriteria", resourceCulture); }
        }

        public static string CheckBoxResponseWaveform
        {
            get { return ResourceManager.GetString("CheckBoxResponseWaveform", resourceCulture); }
        }

        public static string CheckBoxShowSnrLabels
        {
            get { return ResourceManager.GetString("CheckBoxShowSnrLabels", resourceCulture); }
        }

        public static string CheckBoxStimuliAndProbeCheck
        {
            get { return ResourceManager.GetString("CheckBoxStimuliAndProbeCheck", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Check_White_10x10
        {
            get
            {
                // GetObject returns whatever object the resources store under the key, or null if
                // the key is absent.
                object obj = ResourceManager.GetObject("Check_White_10x10", resourceCulture);
                // The cast passes null through unchanged. It throws InvalidCastException if the
                // stored object is not a Bitmap, for example if the entry held an Icon or a plain
                // string.
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap Check_p0_10x10
        {
            get
            {
                // Same lookup as Check_White_10x10 with a different key, so each check image can
                // be replaced on its own in the resources or overridden per culture.
                object obj = ResourceManager.GetObject("Check_p0_10x10", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap Check_p_10x10
        {
            get
            {
                object obj = ResourceManager.GetObject("Check_p_10x10", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static string EmptyText
        {
            get { return ResourceManager.GetString("EmptyText", resourceCulture); }
        }

        public static string ForcedStart
        {
            get { return ResourceManager.GetString("ForcedStart", resourceCulture); }
        }

        public static string GroupBoxHeaderAdditionalViews
        {
            get { return ResourceManager.GetString("GroupBoxHeaderAdditionalViews", resourceCulture); }
        }

        public static string GroupBoxHeaderBandSettings
        {
            get { return ResourceManager.GetString("GroupBoxHeaderBandSettings", resourceCulture); }
        }

        public static string GroupBoxHeaderLowerLimit
        {
            get { return ResourceManager.GetString("GroupBoxHeaderLowerLimit", resourceCulture); }
        }

        public static string GroupBoxHeaderMethod
        {
            get { return ResourceManager.GetString("GroupBoxHeaderMethod", resourceCulture); }
        }

        public static string GroupBoxHeaderSelectedTeoaeNormData
        {
            get { return ResourceManager.GetString("GroupBoxHeaderSelectedTeoaeNormData", resourceCulture); }
        }

        public static string GroupBoxHeaderStartupEar
        {
            get { return ResourceManager.GetString("GroupBoxHeaderStartupEar", resourceCulture); }
        }

        public static string GroupBoxHeaderUpperLimit
        {
            get { return ResourceManager.GetString("GroupBoxHeaderUpperLimit", resourceCulture); }
        }

        public static string GroupBoxHeaderViewTe
        {
            get { return ResourceManager.GetString("GroupBoxHeaderViewTe", resourceCulture); }
        }

        public static string LabelHighPassFilter
        {
            get { return ResourceManager.GetString("LabelHighPassFilter", resourceCulture); }
        }

        public static string LabelMinimumNumberOfBandsThatNeedsToPass
        {
            get { return ResourceManager.GetString("LabelMinimumNumberOfBandsThatNeedsToPass", resourceCulture); }
        }

        public static string LongRecordingWindowMilliseconds
        {
            get { return ResourceManager.GetString("LongRecordingWindowMilliseconds", resourceCulture); }
        }

        public static string LongRecordingWindowMillisecondsForEclipse
        {
            // The key differs from the previous one only by its suffix. Both entries must exist
            // separately, because the manager matches keys whole, not by prefix.
            get { return ResourceManager.GetString("LongRecordingWindowMillisecondsForEclipse", resourceCulture); }
        }

        public static string MaxTestDuration
        {
            get { return ResourceManager.GetString("MaxTestDuration", resourceCulture); }
        }

        public static string MinTotalOae
        {
            get { return ResourceManager.GetString("MinTotalOae", resourceCulture); }
        }

        public static string MinimumNumberOfBandsRequiredForAPass
        {
            get { return ResourceManager.GetString("MinimumNumberOfBandsRequiredForAPass", resourceCulture); }
        }

        public static string MinimumReproducibilityAbbreviated
        {
            get { return ResourceManager.GetString("MinimumReproducibilityAbbreviated", resourceCulture); }
        }

        public static string MinimumSweepsAbbreviated
        {
            get { return ResourceManager.GetString("MinimumSweepsAbbreviated", resourceCulture); }
        }

        public static string MinimumTeLevelAbbreviated
        {
            get { return ResourceManager.GetString("MinimumTeLevelAbbreviated", resourceCulture); }
        }

        public static string NormDataSettings_Off
        {
            // To ResourceManager the underscore is just part of an opaque key; it implies no
            // grouping or nesting of entries.
            get { return ResourceManager.GetString("NormDataSettings_Off", resourceCulture); }
        }

        public static string NotesRegardingRecordingConditions
        {
            get { return ResourceManager.GetString("NotesRegardingRecordingConditions", resourceCulture); }
        }

        public static string ProbeCheck
        {
            get { return ResourceManager.GetString("ProbeCheck", resourceCulture); }
        }

        public static string ProbeCheckDisabledDuringTesting
        {
            get { return ResourceManager.GetString("ProbeCheckDisabledDuringTesting", resourceCulture); }
        }

        public static string ProbeFit
        {
            get { return ResourceManager.GetString("ProbeFit", resourceCulture); }
        }

        public static string RadioButtonInSeconds
        {
            get { return ResourceManager.GetString("RadioButtonInSeconds", resourceCulture); }
        }

        public static string RadioButtonInSweeps
        {
            get { return ResourceManager.GetString("RadioButtonInSweeps", resourceCulture); }
        }

        public static string RecordingWindow
        {
            get { return ResourceManager.GetString("RecordingWindow", resourceCulture); }
        }

        public static string RecordingWindowSettings
        {
            get { return ResourceManager.GetString("RecordingWindowSettings", resourceCulture); }
        }

        public static string ResponseWaveform
        {
            get { return ResourceManager.GetString("ResponseWaveform", resourceCulture); }
        }

        public static string SelectNormDataCategory
        {
            get { return ResourceManager.GetString("SelectNormDataCategory", resourceCulture); }
        }

        public static string Stimulus
        {
            get { return ResourceManager.GetString("Stimulus", resourceCulture); }
        }

        public static string Str_DPOAE
        {
            get { return ResourceManager.GetString("Str_DPOAE", resourceCulture); }
        }

        public static string Str_Eclipse
        {
            get { return ResourceManager.GetString("Str_Eclipse", resourceCulture); }
        }

        public static string Str_MissingPressureLicense
        {
            get { return ResourceManager.GetString("Str_MissingPressureLicense", resourceCulture); }
        }

        public static string Str_Pause
        {
            get { return ResourceManager.GetString("Str_Pause", resourceCulture); }
        }

        public static string Str_Resume
        {
            get { return ResourceManager.GetString("Str_Resume", resourceCulture); }
        }

        public static string Str_SaveData
        {
            get { return ResourceManager.GetString("Str_SaveData", resourceCulture); }
        }

        public static string Str_Start
        {
            get { return ResourceManager.GetString("Str_Start", resourceCulture); }
        }

        public static string Str_TEOAE
        {
            get { return ResourceManager.GetString("Str_TEOAE", resourceCulture); }
        }

        public static string String_AddTestBefore
        {
            get { return ResourceManager.GetString("String_AddTestBefore", resourceCulture); }
        }

        public static string String_BandCountSmall
        {
            get { return ResourceManager.GetString("String_BandCountSmall", resourceCulture); }
        }

        public static string String_CannotRemove
        {
            get { return ResourceManager.GetString("String_CannotRemove", resourceCulture); }
        }

        public static string String_Center
        {
            get { return ResourceManager.GetString("String_Center", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_ChangeProtocolname {0} {1}.
        /// </summary>
        public static string String_ChangeProtocolname
        {
            // The text comes back unformatted. Placeholders are filled only when the caller passes
            // it to string.Format, which throws FormatException if the text uses an index beyond
            // the arguments supplied.
            get { return ResourceManager.GetString("String_ChangeProtocolname", resourceCulture); }
        }

        public static string String_ClickRateUnit
        {
            get { return ResourceManager.GetString("String_ClickRateUnit", resourceCulture); }
        }

        public static string String_Copy
        {
            get { return ResourceManager.GetString("String_Copy", resourceCulture); }
        }

        public static string String_CreateProtocolCopy
        {
            get { return ResourceManager.GetString("String_CreateProtocolCopy", resourceCulture); }
        }

        public static string String_Custom
        {
            get { return ResourceManager.GetString("String_Custom", resourceCulture); }
        }

        public static string String_DiscardUnsavedSettings
        {
            get { return ResourceManager.GetString("String_DiscardUnsavedSettings", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_EndCounts {0} {1}.
        /// </summary>
        public static string String_EndCounts
        {
            get { return ResourceManager.GetString("String_EndCounts", resourceCulture); }
        }

        public static string String_EnterFileName
        {
            get { return ResourceManager.GetString("String_EnterFileName", resourceCulture); }
        }

        public static string String_ErrorLoadingProtocol
        {
            get { return ResourceManager.GetString("String_ErrorLoadingProtocol", resourceCulture); }
        }

        public static string String_ExportFailed
        {
            get { return ResourceManager.GetString("String_ExportFailed", resourceCulture); }
        }

        public static string String_FileExported
        {
            get { return ResourceManager.GetString("String_FileExported", resourceCulture); }
        }

        public static string String_FirstFrequencyLowest
        {
            get { return ResourceManager.GetString("String_FirstFrequencyLowest", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_ImportReadOnly {0}.
        /// </summary>
        public static string String_ImportReadOnly
        {
            get { return ResourceManager.GetString("String_ImportReadOnly", resourceCulture); }
        }

        public static string String_InvalidCharacters
        {
            get { return ResourceManager.GetString("String_InvalidCharacters", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_InvalidFrequency2 {0} {1} {2}.
        /// </summary>
        public static string String_InvalidFrequency2
        {
            get { return ResourceManager.GetString("String_InvalidFrequency2", resourceCulture); }
        }

        public static string String_InvalidNumber
        {
            get { return ResourceManager.GetString("String_InvalidNumber", resourceCulture); }
        }

        public static string String_MissingExtendedTimeLicense
        {
            get { return ResourceManager.GetString("String_MissingExtendedTimeLicense", resourceCulture); }
        }

        public static string String_MissingLicense
        {
            get { return ResourceManager.GetString("String_MissingLicense", resourceCulture); }
        }

        public static string String_NameIsEmpty
        {
            get { return ResourceManager.GetString("String_NameIsEmpty", resourceCulture); }
        }

        public static string String_Off
        {
            // A separate entry from NormDataSettings_Off, looked up by its own key, so the two
            // texts can be translated independently.
            get { return ResourceManager.GetString("String_Off", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_OverlapWarning {0}.
        /// </summary>
        public static string String_OverlapWarning
        {
            get { return ResourceManager.GetString("String_OverlapWarning", resourceCulture); }
        }

        public static string String_PrintFailed
        {
            get { return ResourceManager.GetString("String_PrintFailed", resourceCulture); }
        }

        public static string String_ProtocolName
        {
            get { return ResourceManager.GetString("String_ProtocolName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_RecordingWindow {0} {1}.
        /// </summary>
        public static string String_RecordingWindow
        {
            get { return ResourceManager.GetString("String_RecordingWindow", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to String_RunningCounts {0} {1} {2} {3} {4}.
        /// </summary>
        public static string String_RunningCounts
        {
            // If the text uses the indexes {0} to {4}, as its summary shows, a translation that
            // drops or reorders them still formats. A translation that adds an index past {4}
            // makes string.Format throw at the call site.
            get { return ResourceManager.GetString("String_RunningCounts", resourceCulture); }
        }

        public static string String_SameProtocolName
        {
            get { return ResourceManager.GetString("String_SameProtocolName", resourceCulture); }
        }

        public static string String_SaveChanges
        {
            get { return ResourceManager.GetString("String_SaveChanges", resourceCulture); }
        }

        public static string String_SpecifyName
        {
            get { return ResourceManager.GetString("String_SpecifyName", resourceCulture); }
        }

        public static string String_Sweeps
        {
            get { return ResourceManager.GetString("String_Sweeps", resourceCulture); }
        }

        public static string String_TESettingsOverrideInEar
        {
            get { return ResourceManager.GetString("String_TESettingsOverrideInEar", resourceCulture); }
        }

        public static string String_TemporarySettings
        {
            get { return ResourceManager.GetString("String_TemporarySettings", resourceCulture); }
        }

        public static string String_TestEnded
        {
            get { return ResourceManager.GetString("String_TestEnded", resourceCulture); }
        }

        public static string String_TestNotStarted
        {
            get { return ResourceManager.GetString("String_TestNotStarted", resourceCulture); }
        }

        public static string String_Testing
        {
            get { return ResourceManager.GetString("String_Testing", resourceCulture); }
        }

        public static string String_TooManyBands
        {
            get { return ResourceManager.GetString("String_TooManyBands", resourceCulture); }
        }

        public static string String_Unconfigured
        {
            get { return ResourceManager.GetString("String_Unconfigured", resourceCulture); }
        }

        public static string String_UnlicencedHalfOctave
        {
            get { return ResourceManager.GetString("String_UnlicencedHalfOctave", resourceCulture); }
        }

        public static string String_UnlicencesTabItems
        {
            get { return ResourceManager.GetString("String_UnlicencesTabItems", resourceCulture); }
        }

        public static string String_UnlicensedBandCount
        {
            get { return ResourceManager.GetString("String_UnlicensedBandCount", resourceCulture); }
        }

        public static string String_UnlicensedCustom
        {
            get { return ResourceManager.GetString("String_UnlicensedCustom", resourceCulture); }
        }

        public static string String_UnlicensedFrequency
        {
            get { return ResourceManager.GetString("String_UnlicensedFrequency", resourceCulture); }
        }

        public static string String_UnlicensedIntensity
        {
            get { return ResourceManager.GetString("String_UnlicensedIntensity", resourceCulture); }
        }

        public static string String_UnlicensedTestType
        {
            get { return ResourceManager.GetString("String_UnlicensedTestType", resourceCulture); }
        }

        public static string String_Unlimited
        {
            get { return ResourceManager.GetString("String_Unlimited", resourceCulture); }
        }

        public static string String_saveAsReadOnly
        {
            // The key starts with a lowercase s. Lookups are case-sensitive while the manager's
            // IgnoreCase stays false, as it does here, so this string must keep the exact casing
            // of the entry in the resources.
            get { return ResourceManager.GetString("String_saveAsReadOnly", resourceCulture); }
        }

        public static string Summary_AcceptedSweeps
        {
            get { return ResourceManager.GetString("Summary_AcceptedSweeps", resourceCulture); }
        }

        public static string Summary_Pressure
        {
            get { return ResourceManager.GetString("Summary_Pressure", resourceCulture); }
        }

        public static string Summary_ProbeFit
        {
            get { return ResourceManager.GetString("Summary_ProbeFit", resourceCulture); }
        }

        public static string Summary_RejectedSweeps
        {
            get { return ResourceManager.GetString("Summary_RejectedSweeps", resourceCulture); }
        }

        public static string Summary_Reproducibility
        {
            get { return ResourceManager.GetString("Summary_Reproducibility", resourceCulture); }
        }

        public static string Summary_Result
        {
            get { return ResourceManager.GetString("Summary_Result", resourceCulture); }
        }

        public static string Summary_StimulusLevel
        {
            get { return ResourceManager.GetString("Summary_StimulusLevel", resourceCulture); }
        }

        public static string Summary_StimulusStability
        {
            get { return ResourceManager.GetString("Summary_StimulusStability", resourceCulture); }
        }

        public static string Summary_Time
        {
            get { return ResourceManager.GetString("Summary_Time", resourceCulture); }
        }

        public static string Summary_TotalOAE
        {
            get { return ResourceManager.GetString("Summary_TotalOAE", resourceCulture); }
        }

        /// <summary>
        /// Nothing is cached in this class apart from the manager. Each read of a menu text queries
        /// the manager again, so a read after Culture changes returns text in the new language.
        /// </summary>
        public static string TEGraphMenu1
        {
            get { return ResourceManager.GetString("TEGraphMenu1", resourceCulture); }
        }

        public static string TEGraphMenu10
        {
            get { return ResourceManager.GetString("TEGraphMenu10", resourceCulture); }
        }

        public static string TEGraphMenu1_12Octave
        {
            get { return ResourceManager.GetString("TEGraphMenu1_12Octave", resourceCulture); }
        }

        public static string TEGraphMenu1_1Octave
        {
            get { return ResourceManager.GetString("TEGraphMenu1_1Octave", resourceCulture); }
        }

        public static string TEGraphMenu1_2Octave
        {
            get { return ResourceManager.GetString("TEGraphMenu1_2Octave", resourceCulture); }
        }

        public static string TEGraphMenu1_3Octave
        {
            get { return ResourceManager.GetString("TEGraphMenu1_3Octave", resourceCulture); }
        }

        public static string TEGraphMenu1_6Octave
        {
            get { return ResourceManager.GetString("TEGraphMenu1_6Octave", resourceCulture); }
        }

        public static string TEGraphMenu5
        {
            get { return ResourceManager.GetString("TEGraphMenu5", resourceCulture); }
        }

        public static string TEGraphMenu90
        {
            get { return ResourceManager.GetString("TEGraphMenu90", resourceCulture); }
        }

        public static string TEGraphMenu95
        {
            get { return ResourceManager.GetString("TEGraphMenu95", resourceCulture); }
        }

        public static string TEGraphMenu99
        {
            get { return ResourceManager.GetString("TEGraphMenu99", resourceCulture); }
        }

        public static string TEGraphMenuABBuffer
        {
            get { return ResourceManager.GetString("TEGraphMenuABBuffer", resourceCulture); }
        }

        public static string TEGraphMenuAverage
        {
            get { return ResourceManager.GetString("TEGraphMenuAverage", resourceCulture); }
        }

        public static string TEGraphMenuExtend
        {
            get { return ResourceManager.GetString("TEGraphMenuExtend", resourceCulture); }
        }

        public static string TEGraphMenuFFT
        {
            get { return ResourceManager.GetString("TEGraphMenuFFT", resourceCulture); }
        }

        public static string TEGraphMenuFemale
        {
            get { return ResourceManager.GetString("TEGraphMenuFemale", resourceCulture); }
        }

        public static string TEGraphMenuLowerPercentile
        {
            get { return ResourceManager.GetString("TEGraphMenuLowerPercentile", resourceCulture); }
        }

        public static string TEGraphMenuMale
        {
            get { return ResourceManager.GetString("TEGraphMenuMale", resourceCulture); }
        }

        public static string TEGraphMenuNewborn
        {
            get { return ResourceManager.GetString("TEGraphMenuNewborn", resourceCulture); }
        }

        public static string TEGraphMenuNone
        {
            get { return ResourceManager.GetString("TEGraphMenuNone", resourceCulture); }
        }

        public static string TEGraphMenuOriginal
        {
            get { return ResourceManager.GetString("TEGraphMenuOriginal", resourceCulture); }
        }

        public static string TEGraphMenuUpperpercentile
        {
            get { return ResourceManager.GetString("TEGraphMenuUpperpercentile", resourceCulture); }
        }

        public static string TEGraphMenuViews
        {
            get { return ResourceManager.GetString("TEGraphMenuViews", resourceCulture); }
        }

        public static string TEGraphmenuNoise
        {
            // The key keeps a lowercase m, unlike the other TEGraphMenu keys. Because lookups are
            // case-sensitive, the string must match the resource entry as it is, even if the
            // property itself is renamed.
            get { return ResourceManager.GetString("TEGraphmenuNoise", resourceCulture); }
        }

        public static string TEResponse
        {
            get { return ResourceManager.GetString("TEResponse", resourceCulture); }
        }

        public static string TESettingsCenterFrequencies
        {
            get { return ResourceManager.GetString("TESettingsCenterFrequencies", resourceCulture); }
        }

        public static string TESettingsStopCriteriaMaxTestTime
        {
            get { return ResourceManager.GetString("TESettingsStopCriteriaMaxTestTime", resourceCulture); }
        }

        public static string TeCriteriaSettings
        {
            get { return ResourceManager.GetString("TeCriteriaSettings", resourceCulture); }
        }

        public static string TeoaeNormData
        {
            get { return ResourceManager.GetString("TeoaeNormData", resourceCulture); }
        }

        public static string ToolTipToleranceOfTheLevels
        {
            get { return ResourceManager.GetString("ToolTipToleranceOfTheLevels", resourceCulture); }
        }

        public static string UnconfiguredTests
        {
            get { return ResourceManager.GetString("UnconfiguredTests", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap UserGuide1
        {
            get
            {
                // Images follow the same culture fallback as strings. A satellite resource set can
                // supply a language-specific picture under this key; otherwise the neutral one is
                // used.
                object obj = ResourceManager.GetObject("UserGuide1", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap UserGuide2
        {
            get
            {
                object obj = ResourceManager.GetObject("UserGuide2", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap UserGuide3
        {
            get
            {
                object obj = ResourceManager.GetObject("UserGuide3", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap UserGuide4
        {
            get
            {
                object obj = ResourceManager.GetObject("UserGuide4", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static string UserGuideText1
        {
            // A returned string does not change when Culture is set later. Callers that keep it
            // must read the property again to pick up a new language.
            get { return ResourceManager.GetString("UserGuideText1", resourceCulture); }
        }

        public static string UserGuideText2
        {
            get { return ResourceManager.GetString("UserGuideText2", resourceCulture); }
        }

        public static string UserGuideText3
        {
            get { return ResourceManager.GetString("UserGuideText3", resourceCulture); }
        }

        public static string UserGuideText4
        {
            // Nothing here enumerates the resource set. Each new resource needs its own property
            // whose key string matches the entry's name exactly, including case.
            get { return ResourceManager.GetString("UserGuideText4", resourceCulture); }
        }
    }
}
