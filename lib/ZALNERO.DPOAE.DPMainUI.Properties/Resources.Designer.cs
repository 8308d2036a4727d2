namespace ZALNERO.DPOAE.DPMainUI.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.DPOAE.DPMainUI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string DpoaeNormData {
            get {
                return ResourceManager.GetString("DpoaeNormData", resourceCulture);
            }
        }

        public static string DPStability_Off {
            get {
                return ResourceManager.GetString("DPStability_Off", resourceCulture);
            }
        }

        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FrequencyXHertz {0}.
        /// </summary>
        public static string FrequencyXHertz {
            get {
                return ResourceManager.GetString("FrequencyXHertz", resourceCulture);
            }
        }

        public static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to LevelXDbSPL {0}.
        /// </summary>
        public static string LevelXDbSPL {
            get {
                return ResourceManager.GetString("LevelXDbSPL", resourceCulture);
            }
        }

        public static string MeasureOnlySelectedFrequency {
            get {
                return ResourceManager.GetString("MeasureOnlySelectedFrequency", resourceCulture);
            }
        }

        public static string MenuItemLowerPercentile {
            get {
                return ResourceManager.GetString("MenuItemLowerPercentile", resourceCulture);
            }
        }

        public static string MenuItemNextMeasurementPoint {
            get {
                return ResourceManager.GetString("MenuItemNextMeasurementPoint", resourceCulture);
            }
        }

        public static string MenuItemUpperPercentile {
            get {
                return ResourceManager.GetString("MenuItemUpperPercentile", resourceCulture);
            }
        }

        public static string MenuToolStripAdd {
            get {
                return ResourceManager.GetString("MenuToolStripAdd", resourceCulture);
            }
        }

        public static string MenuToolStripView {
            get {
                return ResourceManager.GetString("MenuToolStripView", resourceCulture);
            }
        }

        public static string MenuToolStripZoomIn {
            get {
                return ResourceManager.GetString("MenuToolStripZoomIn", resourceCulture);
            }
        }

        public static string MenuToolStripZoomOut {
            get {
                return ResourceManager.GetString("MenuToolStripZoomOut", resourceCulture);
            }
        }

        public static string MenuToolStripZoomRestore {
            get {
                return ResourceManager.GetString("MenuToolStripZoomRestore", resourceCulture);
            }
        }

        public static string NoMeasurePointSelected {
            get {
                return ResourceManager.GetString("NoMeasurePointSelected", resourceCulture);
            }
        }

        public static string NormCategory_Female {
            get {
                return ResourceManager.GetString("NormCategory_Female", resourceCulture);
            }
        }

        public static string NormCategory_Male {
            get {
                return ResourceManager.GetString("NormCategory_Male", resourceCulture);
            }
        }

        public static string NormCategory_Newborn {
            get {
                return ResourceManager.GetString("NormCategory_Newborn", resourceCulture);
            }
        }

        public static string NormCategory_None {
            get {
                return ResourceManager.GetString("NormCategory_None", resourceCulture);
            }
        }

        public static string OnlyAvailableForCurrentSession {
            get {
                return ResourceManager.GetString("OnlyAvailableForCurrentSession", resourceCulture);
            }
        }

        public static string ProbeCheck {
            get {
                return ResourceManager.GetString("ProbeCheck", resourceCulture);
            }
        }

        public static string Response {
            get {
                return ResourceManager.GetString("Response", resourceCulture);
            }
        }

        public static string UnableToAddFrequency {
            get {
                return ResourceManager.GetString("UnableToAddFrequency", resourceCulture);
            }
        }

        public static string UnableToAddLevel {
            get {
                return ResourceManager.GetString("UnableToAddLevel", resourceCulture);
            }
        }
    }
}
