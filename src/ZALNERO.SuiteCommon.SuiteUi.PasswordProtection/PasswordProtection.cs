/*
 * Holds a password and a lock flag, raising PasswordChanged and LockedChanged only when a value
 * really changes. Any non-empty password locks; the unlock dialog clears the lock when the typed
 * text matches.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;

namespace ZALNERO.SuiteCommon.SuiteUi.PasswordProtection
{
    public class PasswordProtection : IPasswordProtection
    {
        private bool locked;
        private string password = "";

        public PasswordProtection(string password)
        {
            Password = password ?? string.Empty;
        }

        public void ShowPasswordDialog()
        {
            var dlg = new PasswordSettingsDialog(Password);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Password = dlg.Password;
            }
        }

        public void ShowUnlockDialog()
        {
            var dlg = new PasswordForm();
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            // A mismatch keeps Locked true, while cancelling returns earlier and leaves the lock
            // state unchanged.
            Locked = dlg.Password != Password;
            if (!Locked)
                return;
            MessageBox.Show(SuiteResources.Properties.Resources.textWrongPassword, SuiteResources.Properties.Resources.WrongPasswordHeader);
            // Prompts again recursively until the user enters the matching password or cancels.
            ShowUnlockDialog();
        }

        private string Password
        {
            get { return password; }
            set
            {
                bool changed = password != value;
                password = value;
                if (changed && PasswordChanged != null)
                    PasswordChanged(password);
                // This runs even when the value is unchanged, so confirming the settings dialog
                // with the same non-empty password locks again, while an empty password unlocks.
                Locked = password != "";
            }
        }

        public bool Locked
        {
            get { return locked; }
            set
            {
                var changed = (locked != value);
                locked = value;
                if (changed && LockedChanged != null)
                    LockedChanged(locked);
            }
        }
        public event LockedChangedDelegate LockedChanged;
        public event PasswordChangedDelegate PasswordChanged;
    }
}
