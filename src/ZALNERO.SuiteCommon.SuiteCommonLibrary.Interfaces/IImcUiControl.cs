/*
 * Minimal contract to show and hide a UI; IImcLogic declares the same pair.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IImcUiControl
    {
        void ShowUI();
        void HideUI();
    }
}
