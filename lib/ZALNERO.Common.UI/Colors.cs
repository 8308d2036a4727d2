using System.Drawing;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The colours the suite's screens share: blue for the left ear, red for the right ear, and
    /// the light tones used to mark states.
    /// </summary>
    public static class Colors
    {
        /// <summary>Left ear.</summary>
        public static readonly Color Blue = Color.FromArgb(0, 84, 214);

        /// <summary>Right ear.</summary>
        public static readonly Color Red = Color.FromArgb(214, 28, 28);

        public static readonly Color GreenLight = Color.FromArgb(192, 235, 192);

        public static readonly Color LightGreen = Color.FromArgb(204, 236, 204);

        public static readonly Color LightBlue = Color.FromArgb(204, 226, 248);

        public static readonly Color LightYellow = Color.FromArgb(255, 244, 176);

        public static readonly Color LightOrange = Color.FromArgb(255, 214, 160);

        /// <summary>The dark teal of title bars and frames.</summary>
        public static readonly Color BackgroundColorDark = Color.FromArgb(0, 98, 109);

        /// <summary>White at half opacity, for panels laid over a drawing.</summary>
        public static readonly Color WhiteTransparent = Color.FromArgb(128, 255, 255, 255);
    }
}
