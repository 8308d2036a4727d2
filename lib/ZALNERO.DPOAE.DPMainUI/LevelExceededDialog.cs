using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using Button = ZALNERO.Common.UI.Button;
using Label = ZALNERO.Common.UI.Label;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// Shown while the noise in the ear exceeds the rejection level during a test: the test waits
    /// for the noise to drop (the dialog is then closed by the screen), or the user stops the test
    /// or skips the point.
    /// </summary>
    public class LevelExceededDialog : GradientForm
    {
        public LevelExceededDialog()
        {
            Text = DPCommon.DPStatic.MessageCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 130);
            var message = new Label { Text = "The noise exceeds the acceptable noise level.", AutoSize = false, Location = new Point(12, 12), Size = new Size(336, 50) };
            var stop = new Button { Text = "Stop", Location = new Point(174, 84), Size = new Size(80, 30) };
            var skip = new Button { Text = "Skip", Location = new Point(268, 84), Size = new Size(80, 30) };
            stop.Click += (sender, e) =>
            {
                Stopped?.Invoke(this, EventArgs.Empty);
                Close();
            };
            skip.Click += (sender, e) =>
            {
                Skipped?.Invoke(this, EventArgs.Empty);
                Close();
            };
            Controls.Add(message);
            Controls.Add(stop);
            Controls.Add(skip);
        }

        /// <summary>
        /// The user stopped the test.
        /// </summary>
        public event EventHandler Stopped;

        /// <summary>
        /// The user skipped the point.
        /// </summary>
        public event EventHandler Skipped;
    }
}
