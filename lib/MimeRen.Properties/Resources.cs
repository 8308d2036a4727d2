/*
 * Reads the module's action descriptions by key from the resource table embedded in this assembly,
 * in the culture held by Culture.
 */
using System.Globalization;
using System.Resources;

namespace MimeRen.Properties
{
    /// <summary>
    /// The Noah module's texts (descriptions of the actions it stores).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first use and then reused.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("MimeRen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// When this is null, GetString uses the thread's current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string textABRISActionDescription
        {
            // Each property name is its resource key. GetString returns null when the key is
            // missing.
            get { return ResourceManager.GetString("textABRISActionDescription", Culture); }
        }

        internal static string testASSRActionDescription
        {
            get { return ResourceManager.GetString("testASSRActionDescription", Culture); }
        }

        internal static string textREMActionDescriptionLeft
        {
            get { return ResourceManager.GetString("textREMActionDescriptionLeft", Culture); }
        }

        internal static string textREMActionDescriptionRight
        {
            get { return ResourceManager.GetString("textREMActionDescriptionRight", Culture); }
        }
    }
}
