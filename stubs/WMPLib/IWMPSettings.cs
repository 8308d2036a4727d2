// Stand-in for WMPLib.IWMPSettings, the Windows Media Player COM library's player settings (see
// stubs/AxWMPLib): whether a file starts on loading and how often it is played.
namespace WMPLib
{
    /// <summary>
    /// The player's settings.
    /// </summary>
    public class IWMPSettings
    {
        /// <summary>Whether a file starts playing when it is set.</summary>
        public bool autoStart { get; set; } = true;

        /// <summary>How many times a file is played.</summary>
        public int playCount { get; set; } = 1;
    }
}
