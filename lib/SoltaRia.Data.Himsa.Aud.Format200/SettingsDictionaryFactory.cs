namespace SoltaRia.Data.Himsa.Aud.Format200
{
    internal static class SettingsDictionaryFactory
    {
        private static SettingsDictionary instance;

        /// <summary>
        /// The one settings dictionary, made on first use.
        /// </summary>
        public static SettingsDictionary Instance
        {
            get { return instance ?? (instance = new SettingsDictionary()); }
        }
    }
}
