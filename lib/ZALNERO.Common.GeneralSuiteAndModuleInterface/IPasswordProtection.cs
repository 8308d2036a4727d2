namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// The suite's settings password: lets the user set it and unlock the protected settings.
    /// </summary>
    public interface IPasswordProtection
    {
        event LockedChangedDelegate LockedChanged;

        event PasswordChangedDelegate PasswordChanged;

        void ShowPasswordDialog();

        void ShowUnlockDialog();
    }
}
