using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;

namespace ZALNERO.Common.Logic.Tools
{
    /// <summary>
    /// The languages the program can be shown in: the neutral language of its resources and each culture
    /// for which the install folder holds a satellite resource folder.
    /// </summary>
    public class LanguageSupport
    {
        private readonly string installPath;
        private readonly ResourceManager resourceManager;

        private LanguageSupport(string installPath, ResourceManager resourceManager)
        {
            this.installPath = installPath;
            this.resourceManager = resourceManager;
        }

        /// <summary>
        /// The language support for the program installed in the folder, with its resources.
        /// </summary>
        public static LanguageSupport Instance(string installPath, ResourceManager resourceManager)
        {
            return new LanguageSupport(installPath, resourceManager);
        }

        /// <summary>
        /// The available languages, the neutral one (English) first, the others by display name.
        /// </summary>
        public IEnumerable<CultureInfo> GetListLanguages()
        {
            var languages = new List<CultureInfo> { CultureInfo.GetCultureInfo("en") };
            if (string.IsNullOrEmpty(installPath) || !Directory.Exists(installPath))
            {
                return languages;
            }

            var cultureNames = new HashSet<string>(CultureInfo.GetCultures(CultureTypes.AllCultures).Select(c => c.Name), StringComparer.OrdinalIgnoreCase);
            foreach (string directory in Directory.GetDirectories(installPath))
            {
                string name = Path.GetFileName(directory);
                if (string.IsNullOrEmpty(name) || !cultureNames.Contains(name) || !Directory.GetFiles(directory, "*.resources.dll").Any())
                {
                    continue;
                }

                CultureInfo culture = CultureInfo.GetCultureInfo(name);
                if (languages.All(l => l.Name != culture.Name) && HasResources(culture))
                {
                    languages.Add(culture);
                }
            }

            return languages.Take(1).Concat(languages.Skip(1).OrderBy(l => l.DisplayName)).ToList();
        }

        private bool HasResources(CultureInfo culture)
        {
            if (resourceManager == null)
            {
                return true;
            }

            try
            {
                return resourceManager.GetResourceSet(culture, true, false) != null;
            }
            catch (MissingManifestResourceException)
            {
                return false;
            }
        }
    }
}
