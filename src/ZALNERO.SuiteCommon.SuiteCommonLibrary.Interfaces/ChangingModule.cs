/*
 * Signature of ISuiteLogic.OnChangingModule, carrying a single showSplash flag.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void ChangingModule(bool showSplash);
}
