/*
 * Lets the user change a password in two stages. The dialog opens with the current password masked
 * and every field disabled; pressing the change button shows the new-password fields, clears all
 * three boxes and enables OK. OK accepts only when the typed current password equals the string
 * given to the constructor and both new entries match. The caller reads the new value through
 * Password after the dialog returns OK.
 */
using System;
using ZALNERO.SuiteCommon.SuiteResources.Properties;


namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Dialog for changing the password.
    /// </summary>
    public partial class PasswordSettingsDialog : GradientForm
	{
        /// <summary>
        /// The only value the typed old password is checked against; it must match exactly, case
        /// included.
        /// </summary>
        string oldPassword = "";

        public PasswordSettingsDialog(string currentPassword)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This runs after InitializeComponent because the controls are null before it. It also
            // disables the old-password box, so the mask can be seen but not edited until change
            // is pressed.
            EnablePasswordFields = false;
            this.textBoxPassword.Visible = false;
            this.labelPassword.Visible = false;
            this.textBoxPasswordConfirm.Visible = false;
            this.labelPasswordConfirm.Visible = false;

            // remember old password and show a mask instead
            oldPassword = currentPassword;
            textBoxOldPassword.Text = "********";
          
            // Disable Ok button
            this.buttonOK.Enabled = false;
            this.UpdateResources();
		}

        private void UpdateResources()
        {
            this.Text = Resources.StringPasswordDialogCaptionPasswordSettings;
            this.labelOldPassword.Text = Resources.CurrentPasswordLabel;
            this.labelPassword.Text = Resources.NewPasswordLabel;
            this.labelPasswordConfirm.Text = Resources.ConfirmPasswordLabel;
            this.buttonChange.Text = Resources.ChangePasswordTitle;
            this.buttonOK.Text = Resources.OkButton;
            this.buttonCancel.Text = Resources.CancelButton;
        }

        /// <summary>
        /// This property has no getter. It sets Enabled on all three boxes and all three labels
        /// together, the old-password pair included.
        /// </summary>
        private bool EnablePasswordFields
        {
            set
            {
                if (value == true)
                {
                    this.textBoxPassword.Enabled = true;
                    this.labelPassword.Enabled = true;
                    this.textBoxPasswordConfirm.Enabled = true;
                    this.labelPasswordConfirm.Enabled = true;
                    this.textBoxOldPassword.Enabled = true;
                    this.labelOldPassword.Enabled = true;
                }
                else
                {
                    this.textBoxPassword.Enabled = false;
                    this.labelPassword.Enabled = false;
                    this.textBoxPasswordConfirm.Enabled = false;
                    this.labelPasswordConfirm.Enabled = false;
                    this.textBoxOldPassword.Enabled = false;
                    this.labelOldPassword.Enabled = false;
                }
            }
        }

        /// <summary>
        /// This switches the dialog into edit mode. The guard drops mouse clicks made with any
        /// button but the left. A click raised by keyboard or code has an EventArgs that is not
        /// exactly MouseEventArgs, so it passes.
        /// </summary>
        private void buttonChange_Click(object sender, System.EventArgs e)
		{
            //Accept left clicks only
            if (e != null &&
                e.GetType() == typeof(System.Windows.Forms.MouseEventArgs) &&
                ((System.Windows.Forms.MouseEventArgs)e).Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            this.textBoxPassword.Visible = true;
            this.labelPassword.Visible = true;
            this.textBoxPasswordConfirm.Visible = true;
            this.labelPasswordConfirm.Visible = true;
            EnablePasswordFields = true;
            textBoxPasswordConfirm.Text = "";
            textBoxPassword.Text = "";
            // Clearing this box removes the mask, so the check in buttonOK_Click compares what the
            // user typed rather than the asterisks. Focus goes here because this box is checked
            // first.
            textBoxOldPassword.Text = "";
            textBoxOldPassword.Focus();
            this.buttonOK.Enabled = true;
			
		}

		/// <summary>
		/// The checks run in order. The first failure shows a message, moves focus to the box at
		/// fault and leaves DialogResult unset. Both comparisons are ordinal; two empty
		/// new-password boxes match and are accepted.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            //Accept left clicks only
            if (e != null &&
                e.GetType() == typeof(System.Windows.Forms.MouseEventArgs) &&
                ((System.Windows.Forms.MouseEventArgs)e).Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            //
            // Check that old password is correct
            //
            if (this.textBoxOldPassword.Text != this.oldPassword)
            {
                MessageBox.Show(SuiteCommon.SuiteResources.Properties.Resources.IncorrectPassword);
                this.textBoxOldPassword.Focus();
                return;
            }

			//
			//Check password pair is the same 
			//			
			if (this.textBoxPassword.Text != this.textBoxPasswordConfirm.Text)
			{
				MessageBox.Show (SuiteCommon.SuiteResources.Properties.Resources.CannotConfirmPassword);
				this.textBoxPasswordConfirm.Focus();
                return;
			}

			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            //Accept left clicks only
            if (e != null &&
                e.GetType() == typeof(System.Windows.Forms.MouseEventArgs) &&
                ((System.Windows.Forms.MouseEventArgs)e).Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

        /// <summary>
        /// Returns the new-password text as it stands, with no check of its own.
        /// </summary>
        public string Password
        {
            get
            {
                return textBoxPassword.Text;
            }
        }

    }
}
