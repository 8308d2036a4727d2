using System.Drawing;
using System.IO;
using System.Linq;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteUi.CustomLogoManager
{
    /// <summary>
    /// The clinic's own logo for printouts: an image named CustomLogo (png, jpg, bmp or gif) in
    /// the installation folder; without one the standard logo is used.
    /// </summary>
    public class CustomLogoManager : ICustomLogoManager
    {
        private static readonly string[] Extensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };

        private readonly string logoFile;

        private Image customLogo;

        public CustomLogoManager(string installPath)
        {
            logoFile = Extensions
                .Select(extension => Path.Combine(installPath ?? string.Empty, "CustomLogo" + extension))
                .FirstOrDefault(File.Exists);
        }

        public bool CustomLogoEnabled => logoFile != null;

        /// <summary>The logo, read on first use; null when there is none.</summary>
        public Image CustomLogo
        {
            get
            {
                if (customLogo == null && logoFile != null)
                {
                    using (var stream = new MemoryStream(File.ReadAllBytes(logoFile)))
                    {
                        customLogo = new Bitmap(Image.FromStream(stream));
                    }
                }

                return customLogo;
            }
        }
    }
}
