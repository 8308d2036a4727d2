using System.Drawing;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// A piece of text with the colour it is drawn in.
    /// </summary>
    public struct TextElement
    {
        /// <summary>
        /// text
        /// </summary>
        public string Text;
        /// <summary>
        /// color of the text
        /// </summary>
        public Color Color;
    }
}
