using System.Configuration;

namespace ZALNERO.TEOAE.TEMainUI.Properties
{
    /// <summary>
    /// The TE screen's user settings: the norm data sheet chosen, and whether the settings of an
    /// earlier version still have to be taken over.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get { return (bool)this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }

        /// <summary>
        /// The identity of the norm data sheet drawn with the results.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedNormDataSetGuid
        {
            get { return (string)this["SelectedNormDataSetGuid"]; }
            set { this["SelectedNormDataSetGuid"] = value; }
        }
    }
}
