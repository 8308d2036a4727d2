/*
 * Handler type receiving the settings password as it stands after a change.
 */
namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public delegate void PasswordChangedDelegate(string password);
}
