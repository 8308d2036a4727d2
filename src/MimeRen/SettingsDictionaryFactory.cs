/*
 * Lazily creates one shared SettingsDictionary on first access and hands that same object to every
 * later caller.
 */
using DataConverterSeldavex;
using Ia.DataHandler.DataBase;
using NoahDatabaseNext;

namespace MimeRen
{
    public static class SettingsDictionaryFactory
    {
        private static SettingsDictionary _instance;
        public static SettingsDictionary Instance
        {
            get
            {
                // Null until the first read builds the dictionary.
                if (_instance == null)
                {
                    _instance = new SettingsDictionary();
                }
                return _instance;
            }
        }
    }
}
