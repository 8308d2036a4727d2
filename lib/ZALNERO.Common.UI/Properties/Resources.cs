/*
 * Gives typed access to the texts and bitmaps of this assembly's Resources resource set. One
 * ResourceManager is created on first use and shared by every property, and each property looks
 * its key up for the chosen culture. Strings come from GetString, and images come from GetObject
 * cast to Bitmap.
 */
namespace ZALNERO.Common.UI.Properties
{
    /// <summary>
    /// The texts and images of the shared controls, read from
    /// ZALNERO.Common.UI.Properties.Resources.resources.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read, and is reused after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// When left null, the lookups are passed a null culture, which ResourceManager treats as
        /// the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// The resource manager of these resources.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the embedded resource name. The assembly is the one
                    // holding this class.
                    resourceMan = new global::System.Resources.ResourceManager("ZALNERO.Common.UI.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the resources are looked up for; null is the current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string Apply
        {
            // ResourceManager.GetString returns null when the key is not found.
            get { return ResourceManager.GetString("Apply", resourceCulture); }
        }

        public static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", resourceCulture); }
        }

        public static string Ok
        {
            get { return ResourceManager.GetString("Ok", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap combined_view_32x32
        {
            get
            {
                // GetObject returns null when the key is absent, and the cast then yields a null
                // Bitmap. A non-bitmap object under the key would make the cast throw.
                object obj = ResourceManager.GetObject("combined_view_32x32", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap Down_green_24x24
        {
            get
            {
                object obj = ResourceManager.GetObject("Down_green_24x24", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap single_view_32x32
        {
            get
            {
                object obj = ResourceManager.GetObject("single_view_32x32", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap Up_green_24x24
        {
            get
            {
                object obj = ResourceManager.GetObject("Up_green_24x24", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }
    }
}
