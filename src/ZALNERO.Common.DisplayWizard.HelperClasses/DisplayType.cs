/*
 * Two layout kinds for a panel; PanelExport starts every instance at SingleDisplay.
 */
namespace ZALNERO.Common.DisplayWizard.HelperClasses
{
	public enum DisplayType
	{
        SingleDisplay,
        CombinedDisplay,
    }
}
