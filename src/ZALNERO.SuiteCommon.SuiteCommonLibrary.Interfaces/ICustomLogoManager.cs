using System.Drawing;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Supplies the logo shown throughout the application.
    /// </summary>
    public interface ICustomLogoManager
    {
        /// <summary>
        /// Gets the bitmap of the custom logo to use in the whole application.
        /// </summary>
        Image CustomLogo { get; }

        /// <summary>
        /// Indicates whether or not to show the custom logo.
        /// </summary>
        bool CustomLogoEnabled { get; }

    }
}
