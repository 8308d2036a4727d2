using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// The pause of a protocol (and the instruction before a tube test's step): the comment for
    /// the tester and the media file to show the client; Continue goes on (OK), Pause stops
    /// (Cancel).
    /// </summary>
    public class PauseTestDialog : GradientForm, IClose
    {
        public PauseTestDialog(string mediaPath, string comment)
        {
            Text = Resources.Pause;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Size = new Size(420, 260);

            var commentLabel = new System.Windows.Forms.Label { Text = comment ?? string.Empty, Dock = DockStyle.Fill, BackColor = Color.Transparent, Padding = new Padding(8) };
            var mediaLabel = new System.Windows.Forms.Label
            {
                Text = string.IsNullOrEmpty(mediaPath) ? string.Empty : Path.GetFileName(mediaPath),
                Dock = DockStyle.Top,
                AutoSize = true,
                BackColor = Color.Transparent,
                Padding = new Padding(8)
            };
            var continueButton = new System.Windows.Forms.Button { Text = Resources.String_PauseDialogContinue, DialogResult = DialogResult.OK, AutoSize = true };
            var pauseButton = new System.Windows.Forms.Button { Text = Resources.String_PauseDialogPause, DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, BackColor = Color.Transparent };
            buttons.Controls.Add(pauseButton);
            buttons.Controls.Add(continueButton);
            AcceptButton = continueButton;
            CancelButton = pauseButton;
            Controls.Add(commentLabel);
            Controls.Add(mediaLabel);
            Controls.Add(buttons);
            // The dialog opens on Continue, so that Enter goes on as its accept button (a focused Pause takes Enter).
            ActiveControl = continueButton;
        }

        /// <summary>Closes the dialog as if Continue was pressed.</summary>
        public void CloseDialog()
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
