/*
 * Looks up the loader's icon and message text through a ResourceManager over the assembly's
 * embedded resources. When Culture is set, it picks the localized variant; when it is null, the
 * current UI culture is used.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TitanSuiteOtoAccessProxy.Properties
{
    /// <summary>
    /// The module loader's resources: its icon and the message shown when the suite program is missing.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on first access and reused for every later lookup.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TitanSuiteOtoAccessProxy.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap Icon
        {
            get { return (Bitmap)ResourceManager.GetObject("Icon", Culture); }
        }

        internal static string SuiteIsNotFoundX
        {
            get { return ResourceManager.GetString("SuiteIsNotFoundX", Culture); }
        }
    }
}
