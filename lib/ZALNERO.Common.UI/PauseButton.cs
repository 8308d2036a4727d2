using System.Drawing;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The round amber button that pauses or stops a running test.
    /// </summary>
    public class PauseButton : RoundButton
    {
        public PauseButton()
        {
            GradientStartColor = Color.FromArgb(250, 196, 90);
            GradientEndColor = Color.FromArgb(200, 120, 10);
        }
    }
}
