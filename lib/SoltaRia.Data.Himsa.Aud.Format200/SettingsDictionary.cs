using System.Configuration;

namespace SoltaRia.Data.Himsa.Aud.Format200
{
    /// <summary>
    /// The converter settings the program's configuration gives (appSettings).
    /// </summary>
    internal class SettingsDictionary
    {
        /// <summary>
        /// Whether third-party audiograms are read as AkuWin writes them (appSetting
        /// "AkuWinCompatibilityForLoading", false when not given).
        /// </summary>
        public bool AkuWinCompatibilityForLoading
        {
            get
            {
                bool.TryParse(ConfigurationManager.AppSettings["AkuWinCompatibilityForLoading"], out bool value);
                return value;
            }
        }
    }
}
