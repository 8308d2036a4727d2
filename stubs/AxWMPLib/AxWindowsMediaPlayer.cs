// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control's wrapper
// (generated from the WMP COM library, which no package registry serves). It keeps the file to
// play and the player settings the entertainment view sets, and shows the file's name; it plays
// nothing. The view creates it only where the WMPlayer.OCX COM class is registered.
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
    /// <summary>
    /// The media player control: the file it plays and how.
    /// </summary>
    public class AxWindowsMediaPlayer : Label, System.ComponentModel.ISupportInitialize
    {
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// The control's saved state.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// How the player plays.
        /// </summary>
        public WMPLib.IWMPSettings settings { get; } = new WMPLib.IWMPSettings();

        /// <summary>
        /// Whether the picture fills the control.
        /// </summary>
        public bool stretchToFit { get; set; }

        /// <summary>
        /// The file (or address) to play; the control shows its name.
        /// </summary>
        public string URL
        {
            get { return url; }
            set
            {
                url = value ?? "";
                Text = url.Length == 0 ? "" : Path.GetFileName(url);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
