/*
 * Gives typed access to the calibration's localized texts: each static property looks up a
 * resource by a fixed key through one shared ResourceManager, using the culture held in Culture.
 * The manager is built on first use from the embedded resource named after this class in this
 * assembly and reused after that. While Culture is null, lookups follow the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace Seldavex.Titan.TitanPlatformCalibration.Properties
{
    /// <summary>
    /// The texts of the Titan calibration: group headings, instrument status and save errors.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read.
        /// </summary>
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        /// <summary>
        /// The resource manager of these texts.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Seldavex.Titan.TitanPlatformCalibration.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the texts are looked up for; null for the current UI culture.
        /// </summary>
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            // Setting it changes the culture of every later lookup through these properties; the
            // manager itself is unchanged.
            set { resourceCulture = value; }
        }

        public static string Abr
        {
            // GetString returns null when no text is found under this key for the culture or its
            // fallbacks.
            get { return ResourceManager.GetString("Abr", resourceCulture); }
        }

        public static string Abris
        {
            get { return ResourceManager.GetString("Abris", resourceCulture); }
        }

        public static string Cable
        {
            get { return ResourceManager.GetString("Cable", resourceCulture); }
        }

        public static string Dpoae
        {
            get { return ResourceManager.GetString("Dpoae", resourceCulture); }
        }

        /// <summary>
        /// Each ErrorCodeSave_ property reads its own resource; the key is the full name,
        /// underscore included.
        /// </summary>
        public static string ErrorCodeSave_Cable
        {
            get { return ResourceManager.GetString("ErrorCodeSave_Cable", resourceCulture); }
        }

        public static string ErrorCodeSave_Probe
        {
            get { return ResourceManager.GetString("ErrorCodeSave_Probe", resourceCulture); }
        }

        public static string ErrorCodeSave_ShoulderBox
        {
            get { return ResourceManager.GetString("ErrorCodeSave_ShoulderBox", resourceCulture); }
        }

        public static string ErrorReloadHeading
        {
            get { return ResourceManager.GetString("ErrorReloadHeading", resourceCulture); }
        }

        public static string ErrorReloadMessage
        {
            get { return ResourceManager.GetString("ErrorReloadMessage", resourceCulture); }
        }

        public static string ErrorSaving
        {
            // ErrorSaving and ErrorSavingFailed are looked up under their own keys; neither falls
            // back to the other.
            get { return ResourceManager.GetString("ErrorSaving", resourceCulture); }
        }

        public static string ErrorSavingFailed
        {
            get { return ResourceManager.GetString("ErrorSavingFailed", resourceCulture); }
        }

        public static string General
        {
            // Every getter is the same one-line lookup; only the key differs.
            get { return ResourceManager.GetString("General", resourceCulture); }
        }

        public static string Hardware
        {
            get { return ResourceManager.GetString("Hardware", resourceCulture); }
        }

        /// <summary>
        /// Imp and Impedance, like Abr and Abris, are separate keys that may hold different texts.
        /// </summary>
        public static string Imp
        {
            get { return ResourceManager.GetString("Imp", resourceCulture); }
        }

        public static string Impedance
        {
            get { return ResourceManager.GetString("Impedance", resourceCulture); }
        }

        public static string Ipsi
        {
            get { return ResourceManager.GetString("Ipsi", resourceCulture); }
        }

        public static string Misc
        {
            get { return ResourceManager.GetString("Misc", resourceCulture); }
        }

        public static string MonitorClickWbtWarning
        {
            get { return ResourceManager.GetString("MonitorClickWbtWarning", resourceCulture); }
        }

        public static string NoHardware
        {
            get { return ResourceManager.GetString("NoHardware", resourceCulture); }
        }

        public static string None
        {
            get { return ResourceManager.GetString("None", resourceCulture); }
        }

        public static string Probe
        {
            get { return ResourceManager.GetString("Probe", resourceCulture); }
        }

        public static string Short
        {
            get { return ResourceManager.GetString("Short", resourceCulture); }
        }

        public static string ShoulderBox
        {
            get { return ResourceManager.GetString("ShoulderBox", resourceCulture); }
        }

        /// <summary>
        /// The key is a separate literal, so renaming this property leaves the lookup unchanged,
        /// while renaming the resource needs the literal changed too.
        /// </summary>
        public static string ShoulderBoxStatus_Undefined
        {
            get { return ResourceManager.GetString("ShoulderBoxStatus_Undefined", resourceCulture); }
        }

        public static string Teoae
        {
            get { return ResourceManager.GetString("Teoae", resourceCulture); }
        }

        public static string Test
        {
            // No property caches its text, so a change of Culture shows on the very next read.
            get { return ResourceManager.GetString("Test", resourceCulture); }
        }
    }
}
