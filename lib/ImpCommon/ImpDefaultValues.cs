using System;
using System.IO;

namespace ImpCommon
{
    /// <summary>
    /// Where the impedance module keeps its files, and the suite version its exports carry. The suite
    /// keeps its data under the common application data folder (Evrovex\Titan Suite), the module under
    /// its IMP folder there. Both paths end with a directory separator.
    /// </summary>
    public static class ImpDefaultValues
    {
        /// <summary>
        /// The suite's data folder.
        /// </summary>
        public static string SuiteDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Titan Suite");
                return path + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// The impedance module's folder in the suite's data folder.
        /// </summary>
        public static string ModuleDataPath
        {
            get { return SuiteDataPath + "IMP" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// The version of the running suite.
        /// </summary>
        public static Version SuiteVersion
        {
            get { return typeof(ImpDefaultValues).Assembly.GetName().Version; }
        }
    }
}
