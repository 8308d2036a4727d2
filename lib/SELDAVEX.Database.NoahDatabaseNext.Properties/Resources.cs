/*
 * Gives the Noah database's localized texts by key from this assembly's embedded resources,
 * through one ResourceManager made on first use and shared by every lookup.
 */
using System.Globalization;
using System.Resources;

namespace SELDAVEX.Database.NoahDatabaseNext.Properties
{
    /// <summary>
    /// The Noah database's texts.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SELDAVEX.Database.NoahDatabaseNext.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// A null Culture makes lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string errorNoAvailableSpace
        {
            // Null when the resources hold no such key.
            get { return ResourceManager.GetString("errorNoAvailableSpace", Culture); }
        }
    }
}
