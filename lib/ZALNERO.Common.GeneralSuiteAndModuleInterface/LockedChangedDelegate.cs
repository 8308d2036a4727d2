/*
 * Handler type telling whether the protected settings are now locked (true) or unlocked.
 */
namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public delegate void LockedChangedDelegate(bool locked);
}
