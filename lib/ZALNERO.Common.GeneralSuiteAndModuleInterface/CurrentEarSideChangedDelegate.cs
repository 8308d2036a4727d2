/*
 * Handler type for a change of the current ear, receiving the new ear side.
 */
namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    public delegate void CurrentEarSideChangedDelegate(EarSide newEarSide);
}
