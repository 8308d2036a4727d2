/*
 * A fixed dialog that changes the calibration password. It checks the typed current password
 * against a stored hash code and checks that the new password matches its repeat. Only then does
 * it close with OK, and the caller reads NewPassword. With passwordCode 0 the current-password
 * field is disabled and not checked. When a check fails, the dialog shows a message, focuses the
 * field at fault and stays open. Cancel closes it through the button's own DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI.CalibrationUi
{
    /// <summary>
    /// Changes the calibration password: asks for the current password (when one is set) and the
    /// new one twice. An empty new password removes the password.
    /// </summary>
    public class NewPasswordForm : GradientForm
    {
        /// <summary>
        /// The GetHashCode value of the current password; 0 means no password is set.
        /// </summary>
        private readonly int passwordCode;
        private readonly TextBox textBoxOldPassword;
        private readonly TextBox textBoxNewPassword;
        private readonly TextBox textBoxRepeatPassword;

        /// <summary>
        /// Creates the form for the password whose hash code is <paramref name="passwordCode"/>
        /// (0: no password is set).
        /// </summary>
        public NewPasswordForm(int passwordCode)
        {
            this.passwordCode = passwordCode;

            Text = "Change calibration password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(340, 170);

            textBoxOldPassword = AddField("Current password:", 15);
            // The field is disabled when there is nothing to compare against.
            textBoxOldPassword.Enabled = passwordCode != 0;
            textBoxNewPassword = AddField("New password:", 50);
            textBoxRepeatPassword = AddField("Repeat password:", 85);

            // OK has no DialogResult of its own, so a click does not close the form.
            // buttonOk_Click closes it only after its checks pass.
            var buttonOk = new Button { Text = "OK", Location = new Point(150, 128), Size = new Size(80, 28) };
            var buttonCancel = new Button { Text = "Cancel", Location = new Point(245, 128), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            buttonOk.Click += buttonOk_Click;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            // Enter runs the OK checks and Escape cancels.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The new password; empty when the password is removed.
        /// </summary>
        public string NewPassword
        {
            get { return textBoxNewPassword.Text; }
        }

        /// <summary>
        /// Each field is a caption on the left and a masked box at x 140. The label sits 3 px lower
        /// so that its text lines up with the box's text.
        /// </summary>
        private TextBox AddField(string caption, int top)
        {
            var label = new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true };
            var textBox = new TextBox { Location = new Point(140, top), Width = 185, UseSystemPasswordChar = true };
            Controls.Add(label);
            Controls.Add(textBox);
            return textBox;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only the hash codes are compared; the old password's text itself is never stored.
            if (passwordCode != 0 && textBoxOldPassword.Text.GetHashCode() != passwordCode)
            {
                MessageBox.Show("The current password is wrong.", Text);
                textBoxOldPassword.Focus();
                return;
            }

            // Two empty fields pass this check, which gives an empty NewPassword and so removes
            // the password.
            if (textBoxNewPassword.Text != textBoxRepeatPassword.Text)
            {
                MessageBox.Show("The new passwords differ.", Text);
                textBoxRepeatPassword.Focus();
                return;
            }

            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
