using System.Configuration;
using System.IO;

namespace MimeRen
{
    /// <summary>
    /// The Noah module's settings from the program's configuration (appSettings).
    /// </summary>
    public class SettingsDictionary
    {
        /// <summary>
        /// The folder debugging files (load-me documents, flags) are looked for in, ending with a
        /// separator: appSetting "DebuggingPath", else the temporary folder's MimeRen folder.
        /// </summary>
        public string DebuggingPath
        {
            get
            {
                string path = ConfigurationManager.AppSettings["DebuggingPath"];
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "MimeRen");
                }

                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }
    }
}
