/*
 * Parameterless signature of ISuiteLogic.ModuleChangeFailed.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void ModuleChangeFaildedDelegate();
}
