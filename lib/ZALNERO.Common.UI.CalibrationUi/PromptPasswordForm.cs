/*
 * Shows a fixed dialog with a masked password box, OK and Cancel, and the caller reads
 * DialogResult. OK sets DialogResult.OK only after the entered text passes the comparison in its
 * click handler. Otherwise it shows a message and keeps the dialog open with the text selected for
 * retyping. Cancel and Escape close the dialog with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// Asks for the calibration password; it closes with OK only when the password's hash code is
    /// the stored one.
    /// </summary>
    public class PromptPasswordForm : GradientForm
    {
        private readonly int passwordCode;
        private readonly TextBox textBoxPassword;

        /// <summary>
        /// Creates the prompt for the password whose hash code is <paramref name="passwordCode"/>.
        /// </summary>
        public PromptPasswordForm(int passwordCode)
        {
            this.passwordCode = passwordCode;

            Text = "Calibration password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 110);

            var label = new Label { Text = "Password:", Location = new Point(12, 18), AutoSize = true };
            textBoxPassword = new TextBox { Location = new Point(100, 15), Width = 185, UseSystemPasswordChar = true };
            var buttonOk = new Button { Text = "OK", Location = new Point(110, 65), Size = new Size(80, 28) };
            // Cancel carries a DialogResult, so clicking it closes the modal dialog without a
            // handler. OK carries none, so only its click handler decides whether to close.
            var buttonCancel = new Button { Text = "Cancel", Location = new Point(205, 65), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            buttonOk.Click += buttonOk_Click;

            Controls.Add(label);
            Controls.Add(textBoxPassword);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (textBoxPassword.Text.GetHashCode() != passwordCode)
            {
                MessageBox.Show("The password is wrong.", Text);
                // Selecting the text and focusing the box lets the user type over the rejected
                // entry at once.
                textBoxPassword.SelectAll();
                textBoxPassword.Focus();
                return;
            }

            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
