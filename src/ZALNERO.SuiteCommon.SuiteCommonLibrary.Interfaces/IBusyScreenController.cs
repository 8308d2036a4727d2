/*
 * Shows a busy screen with text and optional subtext, which defaults to empty, and hides it again.
 */
namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IBusyScreenController
    {
        void ShowBusyScreen(string text, string subtext="");
        void HideBusyScreen();
    }
}
