using System.Drawing;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The round green button that starts a test.
    /// </summary>
    public class StartButton : RoundButton
    {
        public StartButton()
        {
            GradientStartColor = Color.FromArgb(143, 200, 80);
            GradientEndColor = Color.FromArgb(52, 120, 20);
        }
    }
}
