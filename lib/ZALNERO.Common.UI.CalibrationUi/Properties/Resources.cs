/*
 * Exposes the calibration pages' localized texts as static string properties. One ResourceManager
 * backs them all, reading the embedded resources named
 * ZALNERO.Common.UI.CalibrationUi.Properties.Resources from this assembly. The manager is created
 * on first use, and each property asks it for the entry with the property's own name in the
 * culture held by Culture. Culture is a single static field, so setting it affects every later
 * lookup of every property.
 */
using System.Globalization;
using System.Resources;

namespace ZALNERO.Common.UI.CalibrationUi.Properties
{
    /// <summary>
    /// The texts of the calibration pages.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        /// <summary>
        /// The resource manager of these texts.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access, so the resources are not loaded until a text is first
                // requested.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ZALNERO.Common.UI.CalibrationUi.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the texts are looked up for; null for the current UI culture.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            // The setter changes lookups for the whole process, since the field is static.
            set { resourceCulture = value; }
        }

        public static string InvalidFileFormat
        {
            // GetString with a null culture uses the current UI culture and falls back to the
            // neutral resources. It returns null when no entry has this name.
            get { return ResourceManager.GetString("InvalidFileFormat", resourceCulture); }
        }

        public static string InvalidFileFormatHeader
        {
            get { return ResourceManager.GetString("InvalidFileFormatHeader", resourceCulture); }
        }

        public static string OperationSucceeded
        {
            get { return ResourceManager.GetString("OperationSucceeded", resourceCulture); }
        }

        public static string SaveChanges
        {
            get { return ResourceManager.GetString("SaveChanges", resourceCulture); }
        }

        public static string SaveChangesHeader
        {
            get { return ResourceManager.GetString("SaveChangesHeader", resourceCulture); }
        }

        public static string SavingCalibration
        {
            get { return ResourceManager.GetString("SavingCalibration", resourceCulture); }
        }

        public static string ValuesReadSuccessfully
        {
            get { return ResourceManager.GetString("ValuesReadSuccessfully", resourceCulture); }
        }

        public static string ValuesWrittenSuccessfully
        {
            get { return ResourceManager.GetString("ValuesWrittenSuccessfully", resourceCulture); }
        }

        public static string Warning
        {
            get { return ResourceManager.GetString("Warning", resourceCulture); }
        }

        public static string WarningGainIsToHigh
        {
            get { return ResourceManager.GetString("WarningGainIsToHigh", resourceCulture); }
        }

        public static string WarningGainIsToLow
        {
            get { return ResourceManager.GetString("WarningGainIsToLow", resourceCulture); }
        }
    }
}
