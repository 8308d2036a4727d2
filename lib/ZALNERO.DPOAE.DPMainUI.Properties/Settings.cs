using System.Configuration;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPMainUI.Properties
{
    /// <summary>
    /// The DPOAE screen's user settings, kept in the user's configuration file.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        /// <summary>
        /// Settings of an earlier version are to be taken over.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get => (bool)this["UpgradeRequired"];
            set => this["UpgradeRequired"] = value;
        }

        /// <summary>
        /// Points that stopped at their time limit are marked.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowTimeoutIcons
        {
            get => (bool)this["ShowTimeoutIcons"];
            set => this["ShowTimeoutIcons"] = value;
        }

        /// <summary>
        /// All of the client's sessions are listed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowAllSessions
        {
            get => (bool)this["ShowAllSessions"];
            set => this["ShowAllSessions"] = value;
        }

        /// <summary>
        /// Points that reached the residual noise are marked.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowResidualNoiseReachedIcons
        {
            get => (bool)this["ShowResidualNoiseReachedIcons"];
            set => this["ShowResidualNoiseReachedIcons"] = value;
        }

        /// <summary>
        /// Points whose noise was stable are marked.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowNoiseStabilityIcons
        {
            get => (bool)this["ShowNoiseStabilityIcons"];
            set => this["ShowNoiseStabilityIcons"] = value;
        }

        /// <summary>
        /// The pass/refer disclaimer is shown.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowDisclaimer
        {
            get => (bool)this["ShowDisclaimer"];
            set => this["ShowDisclaimer"] = value;
        }

        /// <summary>
        /// Found DPs are marked with a check mark.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowDPCheckmarks
        {
            get => (bool)this["ShowDPCheckmarks"];
            set => this["ShowDPCheckmarks"] = value;
        }

        /// <summary>
        /// The group of ears whose norm data is drawn.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("None")]
        public NormCategory SelectedNormCategory
        {
            get => (NormCategory)this["SelectedNormCategory"];
            set => this["SelectedNormCategory"] = value;
        }

        /// <summary>
        /// The upper percentile of the norm data drawn.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("P95")]
        public NormDataPercentile SelectedUpperPercentile
        {
            get => (NormDataPercentile)this["SelectedUpperPercentile"];
            set => this["SelectedUpperPercentile"] = value;
        }

        /// <summary>
        /// The lower percentile of the norm data drawn.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("P5")]
        public NormDataPercentile SelectedLowerPercentile
        {
            get => (NormDataPercentile)this["SelectedLowerPercentile"];
            set => this["SelectedLowerPercentile"] = value;
        }

        /// <summary>
        /// The norm data set in use.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedNormDataSetGuid
        {
            get => (string)this["SelectedNormDataSetGuid"];
            set => this["SelectedNormDataSetGuid"] = value;
        }

        /// <summary>
        /// The user guide is shown when the module starts.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowUserGuide
        {
            get => (bool)this["ShowUserGuide"];
            set => this["ShowUserGuide"] = value;
        }

        /// <summary>
        /// The rejection level is off.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool RejectionSliderOff
        {
            get => (bool)this["RejectionSliderOff"];
            set => this["RejectionSliderOff"] = value;
        }

        /// <summary>
        /// Both ears are shown.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowDualView
        {
            get => (bool)this["ShowDualView"];
            set => this["ShowDualView"] = value;
        }

        /// <summary>
        /// The basic view is shown rather than the advanced one.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowSimpleView
        {
            get => (bool)this["ShowSimpleView"];
            set => this["ShowSimpleView"] = value;
        }

        /// <summary>
        /// The summary tables are shown.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowSummaryView
        {
            get => (bool)this["ShowSummaryView"];
            set => this["ShowSummaryView"] = value;
        }
    }
}
