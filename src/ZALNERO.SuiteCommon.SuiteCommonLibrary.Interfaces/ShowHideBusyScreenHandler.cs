/*
 * Signature of ISuiteLogic.ShowHideBusyScreenEvent, matching the show flag and text of
 * ShowHideBusyScreen.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void ShowHideBusyScreen(bool show, string text);
}
